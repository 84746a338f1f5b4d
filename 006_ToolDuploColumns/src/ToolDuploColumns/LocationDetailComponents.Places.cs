using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static AppHttpClientExtensions;
using Places = FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationPlaceCuo>>>;

namespace ToolDuploColumns
{
    // The location editor's server calls (lost from the first commit; called by the places grid and
    // the form's save button): the places of a location (GET /api/v1/Locations/Places), a place
    // saved (POST/PUT) or deleted, the location saved (POST /api/v1/Locations, PUT /api/v1/Locations/{id}).
    internal static partial class LocationDetailComponents
    {
        static void SetPlaces(Places places, LoadingState<FSharpList<LocationPlaceCuo>> value) =>
            TransactionModule.transact(FuncConvert.FromAction(() => places.Value = value));

        /// <summary>The location's places, in the order of their dimensions.</summary>
        internal static async Task<Unit> LoadPlaces(int locationId, ProcessApi processApi, Places places, Unit _)
        {
            var current = places.Value;
            SetPlaces(places, current is LoadingState<FSharpList<LocationPlaceCuo>>.Loaded l ? LoadingState<FSharpList<LocationPlaceCuo>>.NewReloading(l.Item) : LoadingState<FSharpList<LocationPlaceCuo>>.Loading);
            var queries = ListModule.OfSeq(new[] { Query.NewFilter($"LocationId eq {locationId}"), Query.NewOrderBy("Dim1,Dim2,Dim3") });
            FSharpResult<ODataResult<LocationPlaceCuo>, HttpError> result = await processApi.http.ODataQuery<LocationPlaceCuo>(
                "/api/v1/Locations/Places", FSharpOption<ODataQueryContext<LocationPlaceCuo>>.Some(new ODataQueryContext<LocationPlaceCuo>(queries)), FSharpOption<bool>.Some(true), null, null, null);
            SetPlaces(places, LoadingState<FSharpList<LocationPlaceCuo>>.NewLoaded(result.IsOk ? result.ResultValue.Value : FSharpList<LocationPlaceCuo>.Empty));
            return null;
        }

        /// <summary>A new place (id 0) is added to the location, a stored one saved; the places load again.</summary>
        internal static async Task SavePlace(int locationId, ProcessApi processApi, Places places, LocationPlaceCuo place)
        {
            AppHttpClient http = processApi.http;
            FSharpResult<int, HttpError> saved = place.Id == 0
                ? await http.Post<LocationPlaceCuo, int>("/api/v1/Locations/Places", place, null, null)
                : await http.Put<LocationPlaceCuo, int>($"/api/v1/Locations/Places/{place.Id}", place, null, null);
            await LoadPlaces(locationId, processApi, places, null);
        }

        /// <summary>The place is deleted and leaves the list.</summary>
        internal static async Task<Unit> DeletePlace(ProcessApi processApi, Places places, int placeId)
        {
            FSharpResult<Unit, HttpError> deleted = await processApi.http.Delete($"/api/v1/Locations/Places/{placeId}", null, null);
            if (deleted.IsOk && places.Value is LoadingState<FSharpList<LocationPlaceCuo>>.Loaded l)
                SetPlaces(places, LoadingState<FSharpList<LocationPlaceCuo>>.NewLoaded(ListModule.Filter(FuncConvert.FromFunc<LocationPlaceCuo, bool>(p => p.Id != placeId), l.Item)));
            return null;
        }

        /// <summary>The form's location is added (when creating) or saved; then the caller hears whether it was new, and the dialog closes.</summary>
        internal static async Task SaveLocation(FSharpOption<FSharpFunc<bool, Unit>> onSave, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ProcessApi processApi, ChangeableValue<bool> isLoading, AdaptiveForm<LocationCuo, string> locationForm, FSharpRef<bool> isCreating, Unit _)
        {
            LocationCuo location = locationForm.GetValue();
            AppHttpClient http = processApi.http;
            TransactionModule.transact(FuncConvert.FromAction(() => isLoading.Value = true));
            FSharpResult<int, HttpError> saved = isCreating.Value
                ? await http.Post<LocationCuo, int>("/api/v1/Locations", location, null, null)
                : await http.Put<LocationCuo, int>($"/api/v1/Locations/{location.LocationId}", location, null, null);
            TransactionModule.transact(FuncConvert.FromAction(() => isLoading.Value = false));
            if (saved.IsOk)
            {
                if (onSave != null)
                    onSave.Value.Invoke(isCreating.Value);
                onClose.Invoke(null);
            }
        }
    }
}
