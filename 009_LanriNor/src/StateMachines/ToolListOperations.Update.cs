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
            if (info.Type != null) link.T = info.Type.Value;
            if (info.Rem != null) link.Rem = info.Rem.Value;
            if (info.How != null) link.How = info.How.Value;
            if (info.Time != null) link.Time = (float)info.Time.Value;
            if (info.OperatingTime != null) link.OperatingTime = (float)info.OperatingTime.Value;
            if (info.ToolQuantity != null) link.ToolQuantity = (float)info.ToolQuantity.Value;
            if (info.Diameter != null) link.D = info.Diameter.Value;
            if (info.Diameter2 != null) link.D2 = info.Diameter2.Value;
            if (info.Diameter3 != null) link.D3 = info.Diameter3.Value;
            if (info.Height != null) link.H = info.Height.Value;
            if (info.Height2 != null) link.H2 = info.Height2.Value;
            if (info.Height3 != null) link.H3 = info.Height3.Value;
            if (info.Speed != null) link.Speed = info.Speed.Value;
            if (info.Size != null) link.Size = (float)info.Size.Value;
            if (info.Revolver != null) link.Revolver = info.Revolver.Value;
            if (info.Station != null) link.Station = info.Station.Value;
            if (info.Orientation != null) link.Orientation = info.Orientation.Value;
            return Task.FromResult(FSharpResult<Unit, ResponseError<string>>.NewOk(null));
        }
    }
}
