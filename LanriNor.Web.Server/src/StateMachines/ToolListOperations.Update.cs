/*
 * Copies each present field of a ToolListToolUpdateDto onto a ToolList entity and returns Ok at
 * once, so callers can chain it like the asynchronous steps. Saving the changed entity is left to
 * the caller.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace StateMachines
{
    internal static partial class ToolListOperations
    {
        /// <summary>
        /// Writes the given fields of the update onto the tool-list entry; a field left out (None)
        /// keeps its value. Nothing is saved here.
        /// </summary>
        internal static Task<FSharpResult<Unit, ResponseError<string>>> ApplyToolUpdate(ToolListToolUpdateDto info, LanriNor.Data.ToolList link, Unit unitVar)
        {
            // Each field is tested on its own, so any mix of present fields works and an all-None
            // update changes nothing.
            if (info.T != null) link.T = info.T.Value;
            if (info.Rem != null) link.Rem = info.Rem.Value;
            if (info.How != null) link.How = info.How.Value;
            // Time, OperatingTime, ToolQuantity and Size are cast to float, so any finer value is
            // rounded.
            if (info.Time != null) link.Time = (float)info.Time.Value;
            if (info.OperatingTime != null) link.OperatingTime = (float)info.OperatingTime.Value;
            if (info.ToolQuantity != null) link.ToolQuantity = (float)info.ToolQuantity.Value;
            if (info.D != null) link.D = info.D.Value;
            if (info.D2 != null) link.D2 = info.D2.Value;
            if (info.D3 != null) link.D3 = info.D3.Value;
            if (info.H != null) link.H = info.H.Value;
            if (info.H2 != null) link.H2 = info.H2.Value;
            if (info.H3 != null) link.H3 = info.H3.Value;
            // The DTO's S sets the entity's Speed.
            if (info.S != null) link.Speed = info.S.Value;
            if (info.Size != null) link.Size = (float)info.Size.Value;
            if (info.Revolver != null) link.Revolver = info.Revolver.Value;
            if (info.Station != null) link.Station = info.Station.Value;
            if (info.Orientation != null) link.Orientation = info.Orientation.Value;
            // Always Ok; nothing here can fail.
            return Task.FromResult(FSharpResult<Unit, ResponseError<string>>.NewOk(null));
        }
    }
}
