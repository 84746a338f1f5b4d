using System.Threading.Tasks;
using LanriNor.Share.Process;
using Microsoft.FSharp.Core;
using MudBlazor;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Process.ToolDuplo
{
    public static partial class Hooks
    {
        /// <summary>
        /// A page of places for a grid that shows no job's duplos (the transfer dialog's places):
        /// the page load fbg without job ids; onlyWithDuplo keeps only the places holding a duplo.
        /// </summary>
        internal static Task<GridData<LocationPlaceDuplo>> LoadDataGrid(Fun.Blazor.IComponentHook hook, FSharpFunc<Unit, ToolDuploFilter> getFilter,
            DataGridExtensions.DataGridContext<LocationPlaceDuplo, ToolDuploFilter> context, FSharpOption<bool> withJobDuplos, FSharpOption<bool> onlyWithDuplo) =>
            fbg(hook, getFilter, context, null, onlyWithDuplo);
    }
}
