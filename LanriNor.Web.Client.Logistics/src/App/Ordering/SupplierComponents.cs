/*
 * Renders the supplier manager as a keyed dependency-injected component. Its render function lays
 * out a full-height flex column div, reads the cascaded dashboard context and shows a list/detail
 * view of suppliers. Editability comes from that context plus the share store's update permission
 * on the dashboard. The list/detail fragment is rebuilt through an adaptive bind whenever the
 * hook's selected-supplier state changes, and unselecting writes None back to that same state. The
 * attribute writers each add one attribute and return the next free sequence number; all but
 * UnSelectAttributeWriter first call the writer they wrap, so together they form a chain.
 */
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Logistics;
using LanriNor.Share.Permission;
using LanriNor.Client.Share;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Supplier;

namespace App.Ordering
{
    internal static partial class SupplierComponents
    {
        internal sealed partial class SelectionSetter : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The selection state to overwrite; it is the same state every SelectedSupplierState
            /// reader on this hook observes.
            /// </summary>
            public ChangeableValue<FSharpOption<SupplierCuo>> Target;
            public FSharpOption<SupplierCuo> NewSelection;

            internal SelectionSetter(ChangeableValue<FSharpOption<SupplierCuo>> TargetArg, FSharpOption<SupplierCuo> NewSelectionArg)
            {
                this.Target = TargetArg;
                this.NewSelection = NewSelectionArg;
            }

            /// <summary>
            /// Must run inside transact, since FSharp.Data.Adaptive rejects writes to a changeable
            /// value outside a transaction. Returns null because F# represents unit as null.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                Target.Value = NewSelection;
                return null;
            }
        }

        // Clears the selected supplier inside an adaptive transaction.
        internal sealed class SupplierSelectionTransaction : FSharpFunc<Unit, Unit>
        {
            public IComponentHook hook;

            internal SupplierSelectionTransaction(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Unit Invoke(Unit _arg1)
            {
                // The state is looked up on each invocation rather than captured at construction.
                ChangeableValue<FSharpOption<SupplierCuo>> selection = LanriNor.Client.Logistics.Supplier.Hooks.SelectedSupplierState(hook);
                // The null passed as the new selection is F#'s None, meaning nothing is selected.
                return TransactionModule.transact<Unit>(new SelectionSetter(selection, null));
            }
        }

        internal sealed class UnSelectAttributeWriter
        {
            public FSharpFunc<Unit, Unit> UnSelectFunc;

            public UnSelectAttributeWriter(FSharpFunc<Unit, Unit> unSelectFunc)
            {
                UnSelectFunc = unSelectFunc;
            }

            /// <summary>
            /// Starts the chain, so it wraps no other writer: it writes UnSelect at the given
            /// number and returns the next one.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "UnSelect", (object)UnSelectFunc);
                return index + 1;
            }
        }

        internal sealed class SelectedItemAttributes
        {
            public FSharpOption<SupplierCuo> selectedSupplier;
            public AttrRenderFragment render;

            public SelectedItemAttributes(FSharpOption<SupplierCuo> selectedSupplier, AttrRenderFragment render)
            {
                this.selectedSupplier = selectedSupplier;
                this.render = render;
            }

            /// <summary>
            /// The wrapped writer emits its attributes first, and SelectedItem takes the number it
            /// returns, so sequence numbers stay ascending. A None selection (null) is passed
            /// through unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "SelectedItem", (object)selectedSupplier);
                return next + 1;
            }
        }

        internal sealed class CaptionSelector : FSharpFunc<SupplierCuo, string>
        {
            /// <summary>
            /// Stateless, so one shared instance serves every render; TitleStr uses it to take each
            /// supplier's Caption as its title text.
            /// </summary>
            internal static readonly CaptionSelector Instance = new CaptionSelector();

            internal CaptionSelector()
            {
            }

            public override string Invoke(SupplierCuo x)
            {
                return x.Caption;
            }
        }

        internal sealed class ListAttributes
        {
            public AttrRenderFragment render;
            public NodeRenderFragment ListFragment;

            public ListAttributes(AttrRenderFragment render, NodeRenderFragment listFragment)
            {
                this.render = render;
                ListFragment = listFragment;
            }

            /// <summary>
            /// Same pattern: the wrapped writers go first, then List takes the returned number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "List", (object)ListFragment);
                return next + 1;
            }
        }

        internal sealed class ListWidthAttributes
        {
            public AttrRenderFragment render;
            /// <summary>
            /// Optional width; SupplierListDetail always passes Some 250.
            /// </summary>
            public FSharpOption<int> ListWidth;

            public ListWidthAttributes(AttrRenderFragment render, FSharpOption<int> listWidth)
            {
                this.render = render;
                ListWidth = listWidth;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ListWidth", (object)ListWidth);
                return next + 1;
            }
        }

        internal sealed class DetailRenderer : FSharpFunc<SupplierCuo, NodeRenderFragment>
        {
            public bool isDisabled;

            internal DetailRenderer(bool isDisabled)
            {
                this.isDisabled = isDisabled;
            }

            /// <summary>
            /// Builds the detail pane for the supplier ListDetail hands it, read-only when
            /// isDisabled is true.
            /// </summary>
            public override NodeRenderFragment Invoke(SupplierCuo supplier)
            {
                return SupplierForm.supplierForm(isDisabled, supplier);
            }
        }

        internal sealed class SupplierListDetail
        {
            public IComponentHook hook;
            public bool isDisabled;
            public FSharpOption<SupplierCuo> selectedSupplier;
            private readonly ListDetailBuilder<SupplierCuo> listDetailBuilder;

            public SupplierListDetail(IComponentHook hook, bool isDisabled, FSharpOption<SupplierCuo> selectedSupplier, ListDetailBuilder<SupplierCuo> listDetailBuilder)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
                this.selectedSupplier = selectedSupplier;
                this.listDetailBuilder = listDetailBuilder;
            }

            /// <summary>
            /// The component takes index and its attributes start at index + 1, innermost writer
            /// first. With index 10: component 10, UnSelect 11, SelectedItem 12, then whatever
            /// TitleStr's writer adds, then List, ListWidth, and Detail at the number the chain
            /// returns. The result is one past Detail.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<ListDetail<SupplierCuo>>(index);

                // Unselecting clears the shared selection, and the bind in
                // DashboardSupplierRenderer then rebuilds this view with None.
                FSharpFunc<Unit, Unit> unSelect = new SupplierSelectionTransaction(hook);
                var unSelectAttrs = new AttrRenderFragment(new UnSelectAttributeWriter(unSelect).Invoke);
                var titleAttrs = listDetailBuilder.TitleStr(
                    new AttrRenderFragment(new SelectedItemAttributes(selectedSupplier, unSelectAttrs).Invoke),
                    CaptionSelector.Instance);
                NodeRenderFragment supplierList = SupplierList.supplierList(isDisabled);
                var listAttrs = new AttrRenderFragment(new ListAttributes(titleAttrs, supplierList).Invoke);
                var widthAttrs = new AttrRenderFragment(new ListWidthAttributes(listAttrs, FSharpOption<int>.Some(250)).Invoke);
                FSharpFunc<SupplierCuo, NodeRenderFragment> detail = new DetailRenderer(isDisabled);

                int next = widthAttrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Detail", (object)detail);
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class SelectedSupplierBinder : FSharpFunc<FSharpOption<SupplierCuo>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public bool isDisabled;

            internal SelectedSupplierBinder(IComponentHook hook, bool isDisabled)
            {
                this.hook = hook;
                this.isDisabled = isDisabled;
            }

            /// <summary>
            /// Called by the bind each time the selection changes, with a fresh ListDetailBuilder
            /// per call. The result can be constant because its only dependency, the selection, is
            /// already tracked by the bind.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<SupplierCuo> selectedSupplier)
            {
                var listDetailBuilder = new ListDetailBuilder<SupplierCuo>();
                return AValModule.constant<NodeRenderFragment>(
                    new NodeRenderFragment(new SupplierListDetail(hook, isDisabled, selectedSupplier, listDetailBuilder).Invoke));
            }
        }

        // Without a dashboard context, or without update rights on it, the supplier views are read-only.
        internal sealed class DashboardSupplierRenderer : FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment>
        {
            public IComponentHook hook;

            internal DashboardSupplierRenderer(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override NodeRenderFragment Invoke(FSharpOption<DashboardContext> ctx)
            {
                bool isDisabled;
                // A None context arrives as null.
                if ((object)ctx == null)
                {
                    isDisabled = true;
                }
                else
                {
                    // GetValue with AdaptiveToken.Top reads the permission's current value without
                    // registering this renderer as a dependent, so isDisabled stays fixed for this
                    // invocation.
                    isDisabled = !Stores.HasPermission(LanriNor.Client.Share.Hooks.GetShareStore(hook), LanriNor.Share.Permission.PermissionTarget.NewDashboard(ctx.Value.DashboardId), Right.Update).GetValue(AdaptiveToken.Top);
                }

                // adapt turns the adaptive fragment into a node that re-renders when
                // SelectedSupplierState changes; each rebuilt fragment captures the isDisabled
                // computed above.
                return DslAdaptive.adapt.Run(
                    AValModule.bind<FSharpOption<SupplierCuo>, NodeRenderFragment>(
                        new SelectedSupplierBinder(hook, isDisabled),
                        LanriNor.Client.Logistics.Supplier.Hooks.SelectedSupplierState(hook)));
            }
        }

        internal sealed class SupplierDivLayout
        {
            public IComponentHook hook;

            public SupplierDivLayout(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// The div takes index, its style index + 1, and the cascade content starts at index +
            /// 2. The method returns the cascade's next number, since CloseElement uses none.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                int styleIndex = index + 1;

                // The pooled StringBuilder is returned in finally so it goes back to the pool even
                // if AddAttribute throws; ToString copies the text out before that.
                StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    style.Append("height").Append(": ").Append("100%").Append("; ")
                         .Append("display").Append(": ").Append("flex").Append("; ")
                         .Append("flex-direction").Append(": ").Append("column").Append("; ")
                         .Append("align-items").Append(": ").Append("stretch").Append("; ")
                         .Append("overflow").Append(": ").Append("hidden").Append("; ");
                    builder.AddAttribute(styleIndex, "style", style.ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                // The cascade calls DashboardSupplierRenderer with the nearest DashboardContext,
                // or None when no ancestor supplies one.
                int next = DashboardContextCascade.consume(new DashboardSupplierRenderer(hook)).Invoke(comp, builder, styleIndex + 1);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed class RenderFnProvider : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal static readonly RenderFnProvider Instance = new RenderFnProvider();

            internal RenderFnProvider()
            {
            }

            /// <summary>
            /// The fragment is built synchronously and wrapped in an already-completed task.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                return Task.FromResult(new NodeRenderFragment(new SupplierDivLayout(hook).Invoke));
            }
        }

        internal static class SupplierManagerView
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The fixed key keeps Blazor treating this as the same component instance across
                // re-renders. Sequence numbers are index, index + 1 and index + 2, and index + 3
                // is returned for the caller's next frame.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                builder.SetKey("SupplierManager");
                builder.AddAttribute(index + 1, "RenderFn", (object)RenderFnProvider.Instance);
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                return index + 3;
            }
        }
    }
}
