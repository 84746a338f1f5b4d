using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using static LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Components.Tool;

// The tool page's grid reload, lost from the first commit (as the tool-list page's RefreshGrid).
public static partial class Hooks
{
    /// <summary>Loads the tools grid again (from the first page if resetPage); with no grid yet, nothing.</summary>
    public static async Task<Unit> ReloadGrid(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage)
    {
        FSharpOption<DataGridContext<ToolBrief, ToolFilter>> grid = CreateGridRefValue(hook).Value;
        if (grid != null)
            await grid.Value.Reload(resetPage, rebuild);
        return null;
    }

    /// <summary>After the page's filter changed: the grid loads again.</summary>
    public static Task<Unit> Update(IComponentHook hook, [OptionalArgument] FSharpOption<bool> rebuild, [OptionalArgument] FSharpOption<bool> resetPage) =>
        ReloadGrid(hook, rebuild, resetPage);
}
