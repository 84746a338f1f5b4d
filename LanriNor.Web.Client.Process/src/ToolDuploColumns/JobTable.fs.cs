/*
 * Builds the column definitions for a MudBlazor data grid of JobBrief rows as Fun.Blazor attribute
 * and node render fragments. Each attribute fragment takes a builder and a sequence index, may run
 * an inner fragment first, adds its own attributes from the index it gets back, and returns the
 * next free index, so nested wrappers stack attributes on one open component. The column builders
 * open a PropertyColumn, run such a chain and close it. The order-number column also supplies a
 * cell template that shows a JobDetailDialog button beside the order number. A separate path
 * writes a list of ints into a JobFilter held in a shared store, inside an adaptive transaction.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Fun.Blazor;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.Job;
using Operators = Microsoft.FSharp.Core.Operators;

namespace ToolDuploColumns;

internal static partial class JobColumns
{
    internal sealed partial class ColumnsPanelReorderingWrapper
    {
        /// <summary>
        /// Runs the wrapped fragment first so its attributes take the lower sequence numbers. It
        /// then sets ColumnsPanelReordering to true at the index that fragment returned. If the
        /// inner fragment writes one attribute starting at 4, the flag lands on 5 and 6 is
        /// returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num;
            int num2 = render(comp, builder, index);
            builder.AddAttribute(num2, "ColumnsPanelReordering", true);
            num = (num2 + 1);
            return num;
        }
    }

    /// <summary>
    /// Decorator that appends ColumnResizeMode = ResizeMode.Container after whatever its inner
    /// fragment writes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ResizeModeWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public ResizeModeWrapper(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num;
            int num2 = render(comp, builder, index);
            builder.AddAttribute(num2, "ColumnResizeMode",
                (object)ResizeMode.Container);
            num = num2 + 1;
            return num;
        }
    }

    /// <summary>
    /// Innermost fragment of the id column chain: it calls no other fragment and writes the int
    /// selector expression as the Property attribute.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class PropertyExpressionWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Expression<Func<JobBrief, int>> Selector;

        public PropertyExpressionWrapper(Expression<Func<JobBrief, int>> Selector)
        {
            this.Selector = Selector;
        }

        /// <summary>
        /// Writes exactly one attribute, so the caller's next free sequence is index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)this.Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Emits the whole id column as one PropertyColumn&lt;JobBrief, int&gt; whose cells read
    /// brief.id and whose header is the fixed text "#ID".
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class IdColumnBuilder
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<JobBrief, int>>(index);
            int num;
            // The component itself takes index, so its attributes start one later. For index 0 the
            // column opens at 0, Property goes to 1, Title to 2, and 3 is returned.
            int num2 = index + 1;
            // Kept as an expression tree rather than a compiled delegate, because PropertyColumn
            // takes its Property parameter as an Expression<Func<...>>.
            Expression<Func<JobBrief, int>> x = brief => brief.id;
            AttrRenderFragment renderFragment =
                new AttrRenderFragment(new PropertyExpressionWrapper(x).Invoke);
            int index2 = renderFragment(comp, builder, num2);
            builder.AddAttribute(index2, "Title", (object)"#ID");
            num = (index2 + 1);
            // Closing comes after the last attribute, since attributes added after CloseComponent
            // would no longer belong to this column.
            builder.CloseComponent();
            return num;
        }
    }

    /// <summary>
    /// String counterpart of PropertyExpressionWrapper, used by the order-number column.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class StringPropertyExpressionWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Expression<Func<JobBrief, string>> Selector;

        public StringPropertyExpressionWrapper(Expression<Func<JobBrief, string>> Selector)
        {
            this.Selector = Selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)this.Selector);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorator that adds a Title attribute after its inner fragment; wrapping the property
    /// fragment this way puts Property before Title.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TitleWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Title;

        public TitleWrapper(AttrRenderFragment render, string Title)
        {
            this.render = render;
            this.Title = Title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num;
            int num2 = render(comp, builder, index);
            builder.AddAttribute(num2, "Title", (object)this.Title);
            num = (num2 + 1);
            return num;
        }
    }

    /// <summary>
    /// Unit-to-unit F# function that calls Hooks.elp on the captured hook with both optional
    /// arguments empty; the order-number cell passes it to the dialog button as a callback.
    /// </summary>
    [Serializable]
    internal sealed class RefreshHookFunc : FSharpFunc<Unit, Unit>
    {
        public IComponentHook hook;

        [DebuggerNonUserCode]
        internal RefreshHookFunc(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            Hooks.elp(hook, null, null);
            // F# represents unit as null at runtime, so null is the unit result here.
            return null;
        }
    }

    /// <summary>
    /// Child content for the cell's MudText: writes the row's orderNo as plain text.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CellTextRenderer
    {
        public CellContext<JobBrief> ctx;

        public CellTextRenderer(CellContext<JobBrief> ctx)
        {
            this.ctx = ctx;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            string value = ctx.Item.orderNo;
            // Sequence 0 is valid here because each RenderFragment gets its own sequence range
            // inside the component that renders it.
            tb.AddContent(0, value);
        }
    }

    /// <summary>
    /// Renders one order-number cell: a flex div holding the JobDetailDialog button for the row id,
    /// followed by a MudText with the order number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CellDialogRenderer
    {
        public IComponentHook hook;

        public CellContext<JobBrief> ctx;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public CellDialogRenderer(IComponentHook hook, CellContext<JobBrief> ctx,
            FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.ctx = ctx;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Unwraps the optional component, falling back to null when none was captured.
            IComponent comp = Operators.DefaultArg(this.comp, (IComponent)null!);
            tb.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
            int num3;
            // The builder comes from Fun.Blazor's pool, so the finally block must return it even
            // if building the style throws. The string is taken with ToString before the builder
            // goes back to the pool.
            StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // Produces "display: flex; align-items: center; gap: 8px; ". The 8 is formatted
                // with the invariant culture so the CSS number never takes a culture-specific
                // form.
                tb.AddAttribute(1, "style", ((object)stringBuilder
                        .Append("display").Append(": ").Append("flex")
                        .Append("; ")
                        .Append("align-items").Append(": ").Append("center")
                        .Append("; ")
                        .Append("gap").Append(": ").Append(String.Concat(8.ToString((string)null,
                            CultureInfo.InvariantCulture), "px")).Append("; "))
                    .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
            }

            // The div and its style use sequences 0 and 1, so the button fragment starts at 2.
            num3 = 2;
            // Gets the button for this row's id with Size.Medium and RefreshHookFunc as a
            // callback; every other option is left as None.
            NodeRenderFragment nodeRenderFragment =
                JobDetailDialog.DialogBtn(FSharpOption<int>.Some(ctx.Item.id),
                    null, null, null, null, null, FSharpOption<Size>.Some(Size.Medium),
                    null, null, FSharpOption<FSharpFunc<Unit, Unit>>.Some(
                        new RefreshHookFunc(hook)), null);
            // The button fragment returns its next free sequence. The MudText takes that index,
            // and its ChildContent takes the one after.
            int index = nodeRenderFragment(comp, tb, num3);
            tb.OpenComponent<MudText>(index);
            tb.AddAttribute(index + 1, "ChildContent",
                new RenderFragment(new CellTextRenderer(ctx).Invoke));
            tb.CloseComponent();
            tb.CloseElement();
        }
    }

    /// <summary>
    /// Produces the CellTemplate: for each cell context it returns a fragment from
    /// CellDialogRenderer bound to that row, the hook and the component.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CellRenderFragmentFactory
    {
        public IComponentHook hook;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public CellRenderFragmentFactory(IComponentHook hook, FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<JobBrief> ctx)
        {
            IComponent comp = Operators.DefaultArg(this.comp, (IComponent)null!);
            // Re-wraps the unwrapped component in Some, so a missing component arrives as
            // Some(null). The renderer unwraps it to null either way.
            FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
            return new RenderFragment(new CellDialogRenderer(hook, ctx, comp2).Invoke);
        }
    }

    /// <summary>
    /// Emits the order-number column: a PropertyColumn&lt;JobBrief, string&gt; with the orderNo
    /// selector, a title from i18n, and the dialog cell template.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class OrderNoColumnBuilder
    {
        public IComponentHook hook;

        public I18n i18n;

        public OrderNoColumnBuilder(IComponentHook hook, I18n i18n)
        {
            this.hook = hook;
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<JobBrief, string>>(index);
            int num;
            int num2 = index + 1;
            Expression<Func<JobBrief, string>> x = brief => brief.orderNo;
            AttrRenderFragment propertyFragment =
                new AttrRenderFragment(new StringPropertyExpressionWrapper(x).Invoke);
            // The title is whatever i18n.tran returns for the key "PCS.frmJobs.frmJobs", called
            // with no format arguments.
            string title = i18n.tran("PCS.frmJobs.frmJobs", Array.Empty<object>());
            AttrRenderFragment renderFragment =
                new AttrRenderFragment(new TitleWrapper(propertyFragment, title).Invoke);
            // TitleWrapper runs the property fragment first, so Property takes index + 1 and Title
            // takes index + 2, and the returned index carries CellTemplate. For index 0 the column
            // opens at 0, CellTemplate lands on 3, and 4 is returned.
            int index2 = renderFragment(comp, builder, num2);
            RenderTreeBuilder builder2 = builder;
            int sequence = index2;
            string attributeName = "CellTemplate";
            FSharpOption<IComponent> comp3 = FSharpOption<IComponent>.Some(comp);
            // Being a generic RenderFragment over CellContext<JobBrief>, the template lets the
            // grid call the factory with each cell's context.
            builder2.AddAttribute(sequence, attributeName,
                (object)new RenderFragment<CellContext<JobBrief>>(
                    new CellRenderFragmentFactory(hook, comp3).Invoke));
            num = (index2 + 1);
            builder.CloseComponent();
            return num;
        }
    }

    /// <summary>
    /// Attribute fragment with no inner fragment that binds the column to the "Status" field and
    /// sets its title.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class StatusFieldTitleWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Title;

        public StatusFieldTitleWrapper(string Title)
        {
            this.Title = Title;
        }

        /// <summary>
        /// Uses two sequences: from index 5 it writes Field at 5 and Title at 6, then returns 7.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"Status");
            int num = index + 1;
            builder.AddAttribute(num, "Title", (object)this.Title);
            return num + 1;
        }
    }

    /// <summary>
    /// Decorator that appends Sortable after its inner fragment. Because Sortable is a nullable
    /// bool, an empty value is boxed to null and sent as a null attribute.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SortableWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? Sortable;

        public SortableWrapper(AttrRenderFragment render, bool? Sortable)
        {
            this.render = render;
            this.Sortable = Sortable;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num;
            int num2 = render(comp, builder, index);
            builder.AddAttribute(num2, "Sortable", (object)this.Sortable);
            num = (num2 + 1);
            return num;
        }
    }

    /// <summary>
    /// Stateless function that reads the jobStep list out of a JobFilter; the static constructor
    /// creates the single shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class EciSelector : FSharpFunc<JobFilter, FSharpList<int>>
    {
        internal static readonly EciSelector Instance;

        static EciSelector()
        {
            Instance = new EciSelector();
        }

        [DebuggerNonUserCode]
        internal EciSelector()
        {
        }

        public override FSharpList<int> Invoke(JobFilter x)
        {
            return x.jobStep;
        }
    }

    [Serializable]
    internal sealed partial class FilterUpdater : FSharpFunc<Unit, Unit>
    {
            /// <summary>
            /// Captures the list to store and the changeable filter value it writes to.
            /// </summary>
            internal FilterUpdater(FSharpList<int> selectedIds, ChangeableValue<JobFilter> @this) { this.SelectedIds = selectedIds; this.@this = @this; }

        public FSharpList<int> SelectedIds;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<JobFilter> @this;

        /// <summary>
        /// Builds a new JobFilter from the current one, keeping rcState, locationId, generalSearch
        /// and nCFolderNrs and putting SelectedIds in the second constructor slot, then assigns the
        /// whole value. FSharp.Data.Adaptive only allows setting a ChangeableValue inside a
        /// transaction, which is why FilterInitializer2 runs this through transact.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            var @this = this.@this;
            JobFilter jobFilter = this.@this.Value;
            @this.Value = new JobFilter(jobFilter.rcState, SelectedIds, jobFilter.locationId,
                jobFilter.generalSearch, jobFilter.nCFolderNrs);
            return null;
        }
    }

    /// <summary>
    /// Applies a new list of ints to the shared job filter, then calls Hooks.elp on the hook with
    /// Some(true) as the third argument.
    /// </summary>
    [Serializable]
    internal sealed class FilterInitializer2 : FSharpFunc<FSharpList<int>, Unit>
    {
        public IComponentHook hook;

        [DebuggerNonUserCode]
        internal FilterInitializer2(IComponentHook hook)
        {
            this.hook = hook;
        }

        public override Unit Invoke(FSharpList<int> x)
        {
            // Gets the JobFilter changeable value under the key "process-job-JobFilter" from the
            // hook's shared store, with JobFilter.DefaultValue as its initial value.
            ChangeableValue<JobFilter> changeableValue =
                ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook))
                    .CreateCVal<JobFilter>("process-job-" + nameof(JobFilter),
                        JobFilter.DefaultValue);
            // The update runs in one adaptive transaction, which completes before the Hooks.elp
            // call that follows.
            TransactionModule.transact<Unit>(new FilterUpdater(x, changeableValue));
            Hooks.elp(hook, null, FSharpOption<bool>.Some(true));
            return null;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a plain Blazor RenderFragment, rendering it from sequence 0
    /// with the unwrapped component, or null if there is none.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class NodeRenderer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public NodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render(Operators.DefaultArg<IComponent>(this.comp!, null), tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed partial class HookComponentHolder
    {
        public IComponentHook hook;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        /// <summary>
        /// The constructor only stores the hook and the optional component; no other logic runs
        /// here.
        /// </summary>
        public HookComponentHolder(IComponentHook hook, FSharpOption<IComponent> comp)
        {
            this.hook = hook;
            this.comp = comp;
        }
    }
}
