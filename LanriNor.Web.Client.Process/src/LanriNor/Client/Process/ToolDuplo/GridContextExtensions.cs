using LanriNor.Client.Components;

namespace LanriNor.Client.Process.ToolDuplo
{
    /// <summary>
    /// The redraw the duplo screen asks of its grid context after an edit (the context's own
    /// member is missing from the first commit): the grid loads its rows again.
    /// </summary>
    internal static class GridContextExtensions
    {
        internal static void StateHasChanged<TItem, TFilter>(this global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<TItem, TFilter> ctx) =>
            _ = ctx.Reload(null, null);
    }
}
