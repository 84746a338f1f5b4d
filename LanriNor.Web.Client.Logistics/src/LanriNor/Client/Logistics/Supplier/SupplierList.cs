/*
 * Builds the supplier list panel as a Fun.Blazor render fragment. supplierList wraps
 * SupplierListComponentRenderer, which mounts a keyed DI component whose render function,
 * AsyncListRenderer, reads the supplier loading state and the shared selected-supplier state from
 * hooks and hands them to a filtered list view. Small closure classes supply the sorting,
 * filtering, caption rendering, per-row buttons and selection checks. Each render-tree writer
 * takes a starting sequence number and returns the next free one, so writers can be chained. The
 * header button and a row pick both change the selected-supplier value inside an adaptive
 * transaction, so every view bound to it updates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.Supplier
{
    [AutoOpen]
    public static partial class SupplierList
    {
        /// <summary>
        /// Entry point; isDisabled is captured here and flows down to the clear button and every
        /// row's icon button.
        /// </summary>
        public static NodeRenderFragment supplierList(bool isDisabled)
        {
            // Only the renderer's Invoke method is handed over, so the fragment writes the DI
            // component when the parent builds its tree.
            return new NodeRenderFragment(new SupplierListComponentRenderer(isDisabled).Invoke);
        }

        internal static class IdentityIndexer
        {
            /// <summary>
            /// Writes nothing and returns the index unchanged, so chaining it uses up no sequence
            /// numbers.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class LoadingStateToView : FSharpFunc<LoadingState<FSharpList<SupplierCuo>>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal LoadingStateToView()
            {
            }

            internal static readonly LoadingStateToView Instance = new LoadingStateToView();

            /// <summary>
            /// Passed to AValModule.bind in AsyncListRenderer, so the loading fragment is
            /// recomputed whenever the supplier state changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<SupplierCuo>> state) => LoadingFragments.ForState(state);
        }

        internal sealed class ContentRenderer
        {
            public object Content;

            public ContentRenderer(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Emits a single content frame and returns the next free number; starting at 4, it
            /// uses 4 and returns 5.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed partial class SelectionSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The shared selected-supplier cell that Invoke overwrites.
            /// </summary>
            public ChangeableValue<FSharpOption<SupplierCuo>> @this;
            public FSharpOption<SupplierCuo> Value;

            internal SelectionSetter(ChangeableValue<FSharpOption<SupplierCuo>> thisArg, FSharpOption<SupplierCuo> ValueArg)
            {
                this.@this = thisArg;
                this.Value = ValueArg;
            }

            /// <summary>
            /// Must run inside a transaction, because the adaptive library accepts changes to a
            /// changeable value only there; the returned null is how F# represents unit.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                @this.Value = Value;
                return null;
            }
        }

        internal sealed class ClearSelectionHandler
        {
            public IComponentHook hook;

            public ClearSelectionHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Selection is set to Some with SupplierCuo.defaultValue rather than to None, so
            /// IsSelectedBinder still compares by Nr against that default record.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                ChangeableValue<FSharpOption<SupplierCuo>> selection = Hooks.SelectedSupplierState(hook);
                FSharpOption<SupplierCuo> newSupplier = FSharpOption<SupplierCuo>.Some(SupplierCuo.defaultValue);
                TransactionModule.transact<Unit>(new SelectionSetter(selection, newSupplier));
            }
        }

        internal sealed class ClearButtonRenderer
        {
            public bool isDisabled;
            public IComponentHook hook;

            public ClearButtonRenderer(bool isDisabled, IComponentHook hook)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
            }

            /// <summary>
            /// Uses five sequence numbers for the icon button; starting at 10, it uses 10 to 14 and
            /// returns 15. The numbers must stay fixed from one render to the next so Blazor's diff
            /// can match frames.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>");
                builder.AddAttribute(index + 2, "Size", (object)Size.Small);
                // A new handler is created on every render; it reads the selection cell from the
                // hook only when a click occurs.
                builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearSelectionHandler(hook).Invoke)));
                builder.AddAttribute(index + 4, "Disabled", isDisabled);
                builder.CloseComponent();
                return index + 5;
            }
        }

        internal sealed partial class NodesHolder
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            /// <summary>
            /// Writes the nodes in order, starting at index, and returns whatever index the
            /// sequence hands back.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        internal sealed class CaptionSelector : FSharpFunc<SupplierCuo, string>
        {
            internal CaptionSelector()
            {
            }

            public override string Invoke(SupplierCuo x)
            {
                // Key selector for SortedSuppliersMapper.
                return x.Caption;
            }

            internal static readonly CaptionSelector Instance = new CaptionSelector();
        }

        internal sealed class SortedSuppliersMapper : FSharpFunc<LoadingState<FSharpList<SupplierCuo>>, FSharpList<SupplierCuo>>
        {
            internal SortedSuppliersMapper()
            {
            }

            /// <summary>
            /// Loaded and Reloading both yield their list, so rows stay visible during a reload;
            /// any other state yields an empty list. The result is a new list ordered by Caption,
            /// and SortBy keeps items with equal captions in their original order.
            /// </summary>
            public override FSharpList<SupplierCuo> Invoke(LoadingState<FSharpList<SupplierCuo>> suppliers)
            {
                FSharpList<SupplierCuo> loadedSuppliers;
                switch (suppliers)
                {
                    case LoadingState<FSharpList<SupplierCuo>>.Loaded loaded:
                        loadedSuppliers = loaded.Item;
                        break;
                    case LoadingState<FSharpList<SupplierCuo>>.Reloading reloading:
                        loadedSuppliers = reloading.Item;
                        break;
                    default:
                        loadedSuppliers = FSharpList<SupplierCuo>.Empty;
                        break;
                }
                return SeqModule.ToList(SeqModule.SortBy<SupplierCuo, string>(CaptionSelector.Instance, loadedSuppliers));
            }

            internal static readonly SortedSuppliersMapper Instance = new SortedSuppliersMapper();
        }

        internal sealed class CaptionContainsFilter : OptimizedClosures.FSharpFunc<string, SupplierCuo, bool>
        {
            internal CaptionContainsFilter()
            {
            }

            /// <summary>
            /// Case-insensitive substring test on the caption: "ab" matches both "Cabin" and "ABC".
            /// An empty filter string matches every item, because Contains with an empty string is
            /// true.
            /// </summary>
            public override bool Invoke(string str, SupplierCuo item)
            {
                return item.Caption.Contains(str, StringComparison.OrdinalIgnoreCase);
            }

            internal static readonly CaptionContainsFilter Instance = new CaptionContainsFilter();
        }

        internal sealed class TextContentRenderer
        {
            public object Content;

            public TextContentRenderer(object content)
            {
                Content = content;
            }

            /// <summary>
            /// Writes one content frame; the same pattern as ContentRenderer, used here for the row
            /// caption.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class SupplierCaptionRenderer : FSharpFunc<SupplierCuo, NodeRenderFragment>
        {
            internal SupplierCaptionRenderer()
            {
            }

            /// <summary>
            /// Captures the caption when the fragment is built, so each row shows the caption its
            /// SupplierCuo held at that point.
            /// </summary>
            public override NodeRenderFragment Invoke(SupplierCuo supplier)
            {
                object caption = supplier.Caption;
                return new NodeRenderFragment(new TextContentRenderer(caption).Invoke);
            }

            internal static readonly SupplierCaptionRenderer Instance = new SupplierCaptionRenderer();
        }

        internal sealed class SelectedItemMatcher : FSharpFunc<FSharpOption<SupplierCuo>, IAdaptiveValue<bool>>
        {
            public SupplierCuo item;

            internal SelectedItemMatcher(SupplierCuo item)
            {
                this.item = item;
            }

            /// <summary>
            /// F# represents None as null, so a non-null option is Some. With Nr 7 selected, row 7
            /// gives true, row 8 gives false, and no selection gives false for every row. Matching
            /// is by Nr only, not by the whole record.
            /// </summary>
            public override IAdaptiveValue<bool> Invoke(FSharpOption<SupplierCuo> selected)
            {
                if (selected != null)
                {
                    return AValModule.constant<bool>(selected.Value.Nr == item.Nr);
                }
                return AValModule.constant<bool>(false);
            }
        }

        internal sealed class IsSelectedBinder : FSharpFunc<SupplierCuo, IAdaptiveValue<bool>>
        {
            public IComponentHook hook;

            internal IsSelectedBinder(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override IAdaptiveValue<bool> Invoke(SupplierCuo item)
            {
                // Gives each row its own adaptive flag tied to the shared selection cell, so a
                // change of selection updates every row's flag.
                return AValModule.bind<FSharpOption<SupplierCuo>, bool>(new SelectedItemMatcher(item), Hooks.SelectedSupplierState(hook));
            }
        }

        internal sealed class SelectItemHandler
        {
            public IComponentHook hook;
            public SupplierCuo item;

            public SelectItemHandler(IComponentHook hook, SupplierCuo item)
            {
                this.hook = hook;
                this.item = item;
            }

            /// <summary>
            /// Passes only the row's Nr to Hooks.ConfirmDeleteSupplier; the click arguments are
            /// ignored.
            /// </summary>
            internal void Invoke(MouseEventArgs args)
            {
                Hooks.ConfirmDeleteSupplier(hook, item.Nr);
            }
        }

        internal sealed class SupplierItemButtonRenderer
        {
            public bool isDisabled;
            public IComponentHook hook;
            public SupplierCuo item;

            public SupplierItemButtonRenderer(bool isDisabled, IComponentHook hook, SupplierCuo item)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
                this.item = item;
            }

            /// <summary>
            /// Uses six sequence numbers, one more than the header button because of the Color
            /// attribute; starting at 0, it returns 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
                builder.AddAttribute(index + 2, "Size", (object)Size.Small);
                builder.AddAttribute(index + 3, "Color", (object)Color.Inherit);
                // The handler captures this row's item, so each row's button acts on its own
                // supplier's Nr.
                builder.AddAttribute<MouseEventArgs>(index + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectItemHandler(hook, item).Invoke)));
                builder.AddAttribute(index + 5, "Disabled", isDisabled);
                builder.CloseComponent();
                return index + 6;
            }
        }

        internal static class ChevronIconRenderer
        {
            /// <summary>
            /// A static icon with no state, so a single method group is shared by all rows; it uses
            /// four sequence numbers.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIcon>(index);
                builder.AddAttribute(index + 1, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M8.59 16.59L13.17 12 8.59 7.41 10 6l6 6-6 6-1.41-1.41z\"/>");
                builder.AddAttribute(index + 2, "Size", (object)Size.Small);
                builder.AddAttribute(index + 3, "Color", (object)Color.Inherit);
                builder.CloseComponent();
                return index + 4;
            }
        }

        internal sealed partial class NodeListHolder
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeListHolder(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            /// <summary>
            /// Same sequencing as NodesHolder, here applied to one row's trailing icons.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        internal sealed partial class SupplierItemFactory : FSharpFunc<SupplierCuo, NodeRenderFragment>
        {
            public bool isDisabled;
            public IComponentHook hook;

            internal SupplierItemFactory(bool isDisabled, IComponentHook hook)
            {
                this.isDisabled = isDisabled;
                this.hook = hook;
            }

            /// <summary>Each row ends with its delete button and a chevron.</summary>
            public override NodeRenderFragment Invoke(SupplierCuo item)
            {
                // The order matters: the button is written before the chevron, and the chevron's
                // numbering starts where the button's ends.
                IEnumerable<NodeRenderFragment> nodes = new NodeRenderFragment[]
                {
                    new NodeRenderFragment(new SupplierItemButtonRenderer(isDisabled, hook, item).Invoke),
                    new NodeRenderFragment(ChevronIconRenderer.Invoke),
                };
                return new NodeRenderFragment(new NodeListHolder(nodes).Invoke);
            }
        }

        internal sealed class ValueSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<SupplierCuo>> objectArg;
            public FSharpOption<SupplierCuo> fn;

            internal ValueSetter(ChangeableValue<FSharpOption<SupplierCuo>> objectArg, FSharpOption<SupplierCuo> fn)
            {
                this.objectArg = objectArg;
                this.fn = fn;
            }

            /// <summary>
            /// Overwrites the cell with the given option and returns F# unit as null; it is always
            /// called through transact.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                objectArg.Value = fn;
                return null;
            }
        }

        internal sealed class TransactedSelectionSetter : FSharpFunc<FSharpOption<SupplierCuo>, Unit>
        {
            public ChangeableValue<FSharpOption<SupplierCuo>> objectArg;

            internal TransactedSelectionSetter(ChangeableValue<FSharpOption<SupplierCuo>> objectArg)
            {
                this.objectArg = objectArg;
            }

            /// <summary>
            /// Wraps every write in its own transaction, so the list view can call this directly
            /// without opening one itself.
            /// </summary>
            public override Unit Invoke(FSharpOption<SupplierCuo> fn)
            {
                return TransactionModule.transact<Unit>(new ValueSetter(objectArg, fn));
            }
        }

        internal sealed class SupplierOptionWrapper : FSharpFunc<SupplierCuo, Unit>
        {
            public FSharpFunc<FSharpOption<SupplierCuo>, Unit> func2;

            internal SupplierOptionWrapper(FSharpFunc<FSharpOption<SupplierCuo>, Unit> func2)
            {
                this.func2 = func2;
            }

            /// <summary>
            /// Converts a picked row into Some(row) before forwarding it, so a row pick never
            /// clears the selection.
            /// </summary>
            public override Unit Invoke(SupplierCuo x)
            {
                return func2.Invoke(FSharpOption<SupplierCuo>.Some(x));
            }
        }

        internal static class MinWidthStyle
        {
            /// <summary>
            /// Appends the text "min-width: 200px; " to the builder and returns that same builder,
            /// so further calls can be chained.
            /// </summary>
            internal static StringBuilder Invoke(StringBuilder x)
            {
                return x.Append("min-width").Append(": ").Append(200).Append("px; ");
            }
        }

        internal sealed partial class AsyncListRenderer : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured per instance and passed to each button renderer built during Invoke.
            /// </summary>
            public bool isDisabled;

            internal AsyncListRenderer(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            /// <summary>
            /// The suppliers sorted by caption with a caption filter; the header holds the add
            /// caption and the new-supplier button, the loading bar sits under the list, and a
            /// row click selects the supplier for the form.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The translator's Value is read once per call, so the header caption reflects the
                // language active when the fragment is built.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // The adaptive supplier state. Both the loading fragment and the sorted list are
                // derived from this same cell, so they always agree.
                ChangeableValue<LoadingState<FSharpList<SupplierCuo>>> suppliers = LanriNor.Client.Components.Hooks_AppBasic.SuppliersHook(hook, null);
                // Binds the loading state to its view and turns the adaptive result into one node
                // fragment.
                NodeRenderFragment loading = DslAdaptive.adapt.Run(AValModule.bind(LoadingStateToView.Instance, suppliers));
                IEnumerable<NodeRenderFragment> header = new NodeRenderFragment[]
                {
                    new NodeRenderFragment(new ContentRenderer(i18n.tran("Common.BtnAdd", Array.Empty<object>())).Invoke),
                    new NodeRenderFragment(new ClearButtonRenderer(isDisabled, hook).Invoke),
                };
                // A single setter is shared by all rows; it targets the same selection cell that
                // IsSelectedBinder reads.
                FSharpFunc<FSharpOption<SupplierCuo>, Unit> setSelected = new TransactedSelectionSetter(Hooks.SelectedSupplierState(hook));
                // WithFilter is called positionally, and each null stands for F# None in an unused
                // option slot, so the arguments must keep this order. The task is already complete
                // when returned, because no awaiting happens here.
                return Task.FromResult(LanriNor.Client.Share.ListView.WithFilter<SupplierCuo>(
                    AValModule.map(SortedSuppliersMapper.Instance, suppliers),
                    CaptionContainsFilter.Instance,
                    SupplierCaptionRenderer.Instance,
                    null,
                    FSharpOption<FSharpFunc<SupplierCuo, IAdaptiveValue<bool>>>.Some(new IsSelectedBinder(hook)),
                    FSharpOption<FSharpFunc<SupplierCuo, NodeRenderFragment>>.Some(new SupplierItemFactory(isDisabled, hook)),
                    null,
                    FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new NodesHolder(header).Invoke)),
                    FSharpOption<NodeRenderFragment>.Some(loading),
                    FSharpOption<FSharpFunc<SupplierCuo, Unit>>.Some(new SupplierOptionWrapper(setSelected)),
                    null,
                    null));
            }
        }

        internal sealed class SupplierListComponentRenderer
        {
            public bool isDisabled;

            public SupplierListComponentRenderer(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            /// <summary>
            /// Uses three sequence numbers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The fixed key lets Blazor's diff keep the same component instance across
                // re-renders, rather than rebuilding it and losing the hook state.
                builder.SetKey("SupplierList");
                // A new AsyncListRenderer is built on every render, carrying the current
                // isDisabled value.
                builder.AddAttribute(index + 1, "RenderFn", (object)new AsyncListRenderer(isDisabled));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
