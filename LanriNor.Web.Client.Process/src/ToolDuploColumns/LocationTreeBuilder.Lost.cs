using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Process.Location;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    // The location tree's bodies that the first commit lost, written from their fields, their
    // callers and the closures beside them: the children of a node, the tree over the app's
    // location list, the item template and an item's body.
    internal static partial class LocationTreeBuilder
    {
        /// <summary>
        /// The children of a node, by name: the locations under it, or, at the root while a
        /// search text is set, every location whose name holds that text.
        /// </summary>
        internal static Task<HashSet<MlocationDetail>> LoadChildrenAsync(FSharpList<MlocationDetail> locations, FSharpOption<MlocationDetail> rootLocation, string filterStr, MlocationDetail parent) =>
            Task.FromResult(new HashSet<MlocationDetail>(
                SeqModule.SortBy(LocationNameSelector.Instance, SeqModule.Filter(new LocationFilterPredicate(rootLocation, filterStr, parent), locations))));

        internal sealed partial class TreeRenderState
        {
            /// <summary>The tree follows the app's location list (a loader while it loads).</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var locations = LanriNor.Client.Components.Hooks_AppBasic.LocationsHook(hook, null);
                return DslAdaptive.adapt.Run(AValModule.bind(
                    new TreeNodesBuilder(selectedId, onSelect, filterItem, canExpandItem, allowEdit, hook, filterStr, i18n, isAutoLoadedSelectedIdFirstTime),
                    AValModule.map(new LoadingStateUnpacker(FSharpList<MlocationDetail>.Empty), locations))).Invoke(comp, builder, index);
            }
        }

        internal sealed partial class NodesHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }

        internal sealed partial class ItemTemplateRenderer
        {
            /// <summary>A tree item per location the caller's filter keeps (all without one).</summary>
            internal RenderFragment Invoke(TreeItemData<MlocationDetail> data)
            {
                MlocationDetail item = data.Value;
                if (filterItem != null && !filterItem.Value.Invoke(item))
                    return new RenderFragment(tb => { });
                NodeRenderFragment treeItem = BuildTreeItem(onSelect, canExpandItem, allowEdit, hook, i18n, rootLocation, setFilterStr, selectedId, item, isAutoLoadedSelectedIdFirstTime, null);
                return new RenderFragment(new RootRenderInvoker(treeItem, comp).Invoke);
            }
        }

        internal sealed partial class ItemBodyData
        {
            /// <summary>
            /// The item's name (bold when selected) and, where editing is allowed, the button that
            /// opens the location's dialog; after it the node loads again.
            /// </summary>
            internal RenderFragment Invoke(MudTreeViewItem<MlocationDetail> ctx)
            {
                NodeRenderFragment body = new NodeRenderFragment((c, builder, index) =>
                {
                    builder.OpenElement(index, "div");
                    builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; width: 100%; ");
                    builder.OpenElement(index + 2, "span");
                    builder.AddAttribute(index + 3, "style", isSelected ? "font-weight: bold; flex: 1; " : "flex: 1; ");
                    builder.AddContent(index + 4, item.Name);
                    builder.CloseElement();
                    int next = index + 5;
                    if (Operators.DefaultArg(allowEdit, true))
                        next = LocationDetail.DialogBtn(
                            FSharpOption<FSharpFunc<bool, Unit>>.Some(new DeletedReloadHandler(onSelect, setFilterStr, item, ctx)),
                            FSharpOption<int>.Some(item.UpLocationId),
                            FSharpOption<int>.Some(item.LocationId),
                            FSharpOption<Size>.Some(Size.Small),
                            null, null, null,
                            allowEdit,
                            FSharpOption<Variant>.Some(Variant.Text),
                            null).Invoke(c, builder, next);
                    builder.CloseElement();
                    return next;
                });
                return new RenderFragment(new ComponentRenderInvoker(body, comp).Invoke);
            }
        }
    }
}
