using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Process;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Process
{
    /// <summary>
    /// The location tree as other screens place it (the tree's closures are LocationTreeBuilder's):
    /// the selected location follows selectedId, a click hands the location (None when cleared) to onSelect.
    /// </summary>
    public static class LocationTreeView
    {
        public static NodeRenderFragment tree(
            [OptionalArgument] FSharpOption<IAdaptiveValue<FSharpOption<int>>> selectedId,
            [OptionalArgument] FSharpOption<FSharpFunc<FSharpOption<MlocationDetail>, Unit>> onSelect,
            [OptionalArgument] FSharpOption<FSharpFunc<MlocationDetail, bool>> filterItem,
            [OptionalArgument] FSharpOption<FSharpFunc<MlocationDetail, bool>> canExpandItem,
            [OptionalArgument] FSharpOption<bool> allowEdit)
        {
            IAdaptiveValue<FSharpOption<int>> selected = selectedId != null ? selectedId.Value : AValModule.constant<FSharpOption<int>>(null);
            FSharpFunc<FSharpOption<MlocationDetail>, Unit> select = onSelect != null ? onSelect.Value : FuncConvert.FromAction<FSharpOption<MlocationDetail>>(_ => { });
            return new NodeRenderFragment(new global::ToolDuploColumns.LocationTreeBuilder.LocationTreeComponent(selected, select, filterItem, canExpandItem, allowEdit).Invoke);
        }
    }
}
