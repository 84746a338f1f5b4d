/*
 * Copies a create-or-update request's fields onto an existing location-place entity and wraps a
 * possibly-null location in an F# option.
 */
namespace StateMachines
{
    using Microsoft.FSharp.Core;
    using LanriNor.Data;
    using LanriNor.Server.Domain;

    internal static class LocationPlaceMapping
    {
        internal static LocationPlaces ApplyUpdate(CreateOrUpdateLocationPlace request, LocationPlaces dbItem)
        {
            LocationPlaces dbItem0002 = dbItem;
            // F# represents None as null, so this check turns None into a null Name.
            FSharpOption<string> v = request.data.Name;
            string x;
            if (v != null)
            {
                x = v.Value;
            }
            else
            {
                x = null;
            }

            dbItem0002.Name = x;
            // The remaining fields are copied unchanged; the passed-in entity itself is changed
            // and returned.
            dbItem.Dim1 = request.data.Dim1;
            dbItem.Dim2 = request.data.Dim2;
            dbItem.Dim3 = request.data.Dim3;
            dbItem.DefTool = request.data.DefTool;
            dbItem.DefDuploNr = request.data.DefDuploNr;
            dbItem.LocationId = request.data.LocationId;
            return dbItem;
        }

        internal static FSharpOption<Locations> ToOption(Locations value)
        {
            if (value is null)
            {
                // A null option is F#'s None.
                return null;
            }
            else
            {
                return FSharpOption<Locations>.Some(value);
            }
        }
    }
}
