/*
 * Builds the current-tool column of an allocations grid from small render-fragment objects. Each
 * object writes attributes or elements into a Blazor RenderTreeBuilder and returns the next free
 * sequence number. ToolColumnBuilder opens a DynamicColumn, runs the header, filterable, sortable
 * and hideable attribute fragments through one sequence counter, and installs a cell template.
 * Each cell lays out a flex div and hands the row's current tool duplo to RenderToolCard. The
 * assign button's click rewrites the shared allocations ChangeableValue inside an adaptive
 * transaction, and the allocations cell and tool cart id are shared by reference across every
 * fragment created for the column.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static partial class AllocationColumns2
{
    /// <summary>
    /// Innermost link of the column attribute chain: it writes Field and Title at two consecutive
    /// sequence numbers and returns index + 2, so index 1 writes at 1 and 2 and returns 3.
    /// </summary>
    internal sealed class CurrentToolHeaderFragment
    {
        public string Title;

        public CurrentToolHeaderFragment(string title)
        {
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"CurrentTool");
            int next = index + 1;
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Decorator that first runs the wrapped fragment, then appends Filterable at the sequence
    /// number that fragment returned; a null Filterable boxes to null and is still written.
    /// </summary>
    internal sealed class FilterableAttrFragment
    {
        public AttrRenderFragment render;
        public bool? Filterable;

        public FilterableAttrFragment(AttrRenderFragment render, bool? filterable)
        {
            this.render = render;
            Filterable = filterable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Filterable", (object)Filterable);
            return next + 1;
        }
    }

    /// <summary>
    /// Same decorator pattern as the filterable one, appending Sortable after the wrapped
    /// fragment's output and consuming one sequence number.
    /// </summary>
    internal sealed class SortableAttrFragment
    {
        public AttrRenderFragment render;
        public bool? Sortable;

        public SortableAttrFragment(AttrRenderFragment render, bool? sortable)
        {
            this.render = render;
            Sortable = sortable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Sortable", (object)Sortable);
            return next + 1;
        }
    }

    /// <summary>
    /// Same decorator pattern again for Hideable; it is the outermost wrapper ToolColumnBuilder
    /// invokes, so its return value is the next free sequence.
    /// </summary>
    internal sealed class HideableAttrFragment
    {
        public AttrRenderFragment render;
        public bool? Hideable;

        public HideableAttrFragment(AttrRenderFragment render, bool? hideable)
        {
            this.render = render;
            Hideable = hideable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Hideable", (object)Hideable);
            return next + 1;
        }
    }

    /// <summary>
    /// Per-row mapping used on click. Every allocation equal to the clicked row's item under F#
    /// generic (structural) equality is rebuilt with true as the first constructor argument and the
    /// current tool cart id as the fourth. Other rows pass through unchanged, so several equal rows
    /// would all be rewritten.
    /// </summary>
    internal sealed class ToolCartAssigner : FSharpFunc<Allocation, Allocation>
    {
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public CellContext<Allocation> ctx;

        [DebuggerNonUserCode()]
        internal ToolCartAssigner(IAdaptiveValue<FSharpOption<int>> toolCartId, CellContext<Allocation> ctx) : base()
        {
            this.toolCartId = toolCartId;
            this.ctx = ctx;
        }

        /// <summary>
        /// GetValue(AdaptiveToken.Top) reads the current option without registering a dependency,
        /// so later cart id changes do not re-run this mapping.
        /// </summary>
        public override Allocation Invoke(Allocation alloc) =>
            alloc.Equals(ctx.Item, LanguagePrimitives.GenericEqualityComparer) ? new Allocation(true, alloc.place, alloc.currentToolDuplo, toolCartId.GetValue(AdaptiveToken.Top), alloc.neededTool, alloc.neededToolDuplo) : alloc;
    }

    /// <summary>
    /// Lifts the per-row mapping to the whole F# list via List.map, keeping order and length.
    /// </summary>
    internal sealed class AllocationListMapper3 : FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>>
    {
        public FSharpFunc<Allocation, Allocation> mapping;

        [DebuggerNonUserCode()]
        internal AllocationListMapper3(FSharpFunc<Allocation, Allocation> mapping) : base()
        {
            this.mapping = mapping;
        }

        public override FSharpList<Allocation> Invoke(FSharpList<Allocation> list) =>
            ListModule.Map(mapping, list);
    }

    /// <summary>
    /// Applies the list mapping only to states that carry data. NotStartYet and Loading come back
    /// as their singleton cases, while Loaded and Reloading are rebuilt around the mapped list and
    /// keep their case. Any tag other than 0, 1 or 2 falls into the Reloading branch.
    /// </summary>
    internal sealed class LoadingStateMapper2 : FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>>
    {
        public FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> ItemMapper;

        [DebuggerNonUserCode()]
        internal LoadingStateMapper2(FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> itemMapper) : base()
        {
            this.ItemMapper = itemMapper;
        }

        public override LoadingState<FSharpList<Allocation>> Invoke(LoadingState<FSharpList<Allocation>> state)
        {
            int tag = state.Tag;
            if (tag == 0) // LoadingState.NotStartYet
            {
                return LoadingState<FSharpList<Allocation>>.NotStartYet;
            }
            else if (tag == 1) // LoadingState.Loading
            {
                return LoadingState<FSharpList<Allocation>>.Loading;
            }
            else if (tag == 2) // LoadingState.Loaded
            {
                var p = (LoadingState<FSharpList<Allocation>>.Loaded)state;
                FSharpList<Allocation> x = p.Item;
                return LoadingState<FSharpList<Allocation>>.NewLoaded(this.ItemMapper.Invoke(x));
            }
            else // LoadingState.Reloading
            {
                var p = (LoadingState<FSharpList<Allocation>>.Reloading)state;
                FSharpList<Allocation> x = p.Item;
                return LoadingState<FSharpList<Allocation>>.NewReloading(this.ItemMapper.Invoke(x));
            }
        }
    }

    /// <summary>
    /// Body of the adaptive transaction: it reads the current allocations state, maps it and writes
    /// it back in a single assignment.
    /// </summary>
    internal sealed class AllocationsUpdater : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

        public FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> ItemMapper;

        [DebuggerNonUserCode()]
        internal AllocationsUpdater(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> itemMapper) : base()
        {
            this.allocations = allocations;
            this.ItemMapper = itemMapper;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // FSharp.Data.Adaptive requires changes to a ChangeableValue to happen inside
            // transact, which is how AssignToolClickHandler runs this; dependents are marked out
            // of date when the transaction ends.
            allocations.Value = ItemMapper.Invoke(allocations.Value);
            // F# unit is represented as null, so returning null satisfies FSharpFunc<Unit, Unit>.
            return null!;
        }
    }

    internal sealed class AssignToolClickHandler
    {
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

        public IAdaptiveValue<FSharpOption<int>> toolCartId;

        public CellContext<Allocation> ctx;

        public AssignToolClickHandler(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, CellContext<Allocation> ctx)
        {
            this.allocations = allocations;
            this.toolCartId = toolCartId;
            this.ctx = ctx;
        }

        /// <summary>
        /// Composes assigner, list mapper and state mapper afresh on each click, so the cart id is
        /// read at click time: a cart id of Some 5 when clicked is what the matching rows receive.
        /// </summary>
        internal void Invoke(MouseEventArgs delegateArg0)
        {
            FSharpFunc<Allocation, Allocation> assign = new ToolCartAssigner(toolCartId, ctx);
            FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> listMapper = new AllocationListMapper3(assign);
            FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> stateMapper = new LoadingStateMapper2(listMapper);
            TransactionModule.transact<Unit>(new AllocationsUpdater(allocations, stateMapper));
        }
    }

    /// <summary>
    /// Appends an optional assign button after another node fragment, threading the sequence
    /// counter through both.
    /// </summary>
    internal sealed class AssignToolButtonFragment
    {
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public CellContext<Allocation> ctx;
        public NodeRenderFragment render1;

        public AssignToolButtonFragment(bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, CellContext<Allocation> ctx, NodeRenderFragment render1)
        {
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.toolCartId = toolCartId;
            this.ctx = ctx;
            this.render1 = render1;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render1.Invoke(comp, builder, index);
            // The button is rendered only when the row has no offload location and useRealDuplo is
            // true; otherwise render1's returned sequence number passes through untouched.
            if (ctx.Item.offloadLocationId == null && useRealDuplo)
            {
                // next through next + 4 cover the component and its four attributes, hence the
                // return of next + 5.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "Variant", (object)Variant.Outlined);
                builder.AddAttribute(next + 2, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>");
                builder.AddAttribute(next + 3, "Size", (object)Size.Large);
                // comp is passed as the callback receiver, so Blazor treats that component as the
                // one handling the click.
                builder.AddAttribute<MouseEventArgs>(next + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new AssignToolClickHandler(allocations, toolCartId, ctx).Invoke)));
                builder.CloseComponent();
                return next + 5;
            }
            return next;
        }
    }

    /// <summary>
    /// Render delegate for one grid cell; it always emits the outer div and adds the tool card only
    /// when a current tool duplo is present.
    /// </summary>
    internal sealed class ToolDuploCellLayout
    {
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public CellContext<Allocation> ctx;
        public FSharpOption<IComponent> comp;

        public ToolDuploCellLayout(bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, CellContext<Allocation> ctx, FSharpOption<IComponent> comp)
        {
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.toolCartId = toolCartId;
            this.ctx = ctx;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Unwraps the optional component; None becomes null, and that null is what
            // RenderToolCard receives.
            IComponent comp = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null!);
            // Div attribute: style = display: flex; align-items: center; gap: 8px
            IElementBuilder div = Fun.Blazor.DslElements_generated.div;
            tb.OpenElement(0, div.Name);
            // The StringBuilder is borrowed from Fun.Blazor's pool and returned in finally, so the
            // pool gets it back even if AddAttribute throws.
            var styleAttr = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // InvariantCulture keeps the pixel value's formatting independent of the user's
                // culture.
                string gap = 8.ToString(CultureInfo.InvariantCulture) + "px";
                tb.AddAttribute(1, "style", styleAttr.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("gap").Append(": ").Append(gap).Append("; ").ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleAttr);
            }
            var currentToolDuplo = ctx.Item.currentToolDuplo;
            // Rows without a current tool duplo render an empty flex div.
            if (currentToolDuplo != null)
            {
                // The card starts at sequence 2, after the div at 0 and its style at 1.
                RenderToolCard(useRealDuplo, allocations, toolCartId, ctx, currentToolDuplo, null!).Invoke(comp, tb, 2);
            }
            tb.CloseElement();
        }
    }

    /// <summary>
    /// Produces one RenderFragment per grid cell; each call captures that row's CellContext
    /// together with the column-wide shared values.
    /// </summary>
    internal sealed class CellTemplateFactory
    {
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public FSharpOption<IComponent> comp;

        public CellTemplateFactory(bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharpOption<IComponent> comp)
        {
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.toolCartId = toolCartId;
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<Allocation> ctx)
        {
            // Unwrapped and re-wrapped in Some, so ToolDuploCellLayout unwraps it again before
            // use.
            IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null!);
            return new RenderFragment(new ToolDuploCellLayout(useRealDuplo, allocations, toolCartId, ctx, FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    /// <summary>
    /// Emits the complete current-tool DynamicColumn: header attributes, disabled filtering,
    /// sorting and hiding, and the per-row cell template.
    /// </summary>
    internal sealed class ToolColumnBuilder
    {
        public Fun.Blazor.I18n.I18n i18n;
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;

        public ToolColumnBuilder(Fun.Blazor.I18n.I18n i18n, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId)
        {
            this.i18n = i18n;
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.toolCartId = toolCartId;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<Allocation>>(index);
            // The title is looked up through i18n on every render, so it follows the active
            // language.
            string title = i18n.tran("Domain.MachiningLean.CurrentTool", Array.Empty<object>());
            var header = new AttrRenderFragment(new CurrentToolHeaderFragment(title).Invoke);
            var filterable = new AttrRenderFragment(new FilterableAttrFragment(header, false).Invoke);
            var sortable = new AttrRenderFragment(new SortableAttrFragment(filterable, false).Invoke);
            // Because each fragment wraps the previous one, execution runs innermost first: Field
            // and Title, then Filterable, Sortable and Hideable, the last three each set to false.
            var hideable = new AttrRenderFragment(new HideableAttrFragment(sortable, false).Invoke);
            // For index 0 the sequence runs DynamicColumn 0, Field 1, Title 2, Filterable 3,
            // Sortable 4, Hideable 5; the chain returns 6, CellTemplate takes 6 and the method
            // returns 7.
            int next = hideable.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<Allocation>>(new CellTemplateFactory(useRealDuplo, allocations, toolCartId, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Header link for the offload suggestions column, writing Field and Title at index and index +
    /// 1 and returning index + 2.
    /// </summary>
    internal sealed class OffloadSuggestionsHeaderFragment
    {
        public string Title;

        public OffloadSuggestionsHeaderFragment(string title)
        {
            Title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"OffloadSuggestions");
            int next = index + 1;
            builder.AddAttribute(next, "Title", (object)Title);
            return next + 1;
        }
    }

    /// <summary>
    /// Filterable decorator for the offload suggestions chain, appending after the wrapped fragment
    /// and consuming one sequence number.
    /// </summary>
    internal sealed class OffloadFilterableFragment
    {
        public AttrRenderFragment render;
        public bool? Filterable;

        public OffloadFilterableFragment(AttrRenderFragment render, bool? filterable)
        {
            this.render = render;
            Filterable = filterable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Filterable", (object)Filterable);
            return next + 1;
        }
    }
}
