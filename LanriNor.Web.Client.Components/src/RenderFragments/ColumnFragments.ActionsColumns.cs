/*
 * Builds MudBlazor data-grid columns for ToolParts rows, and the cell contents those columns
 * render, out of small render-function objects. Each of these takes a component, a
 * RenderTreeBuilder and a starting sequence number, and returns the next free number. A column
 * builder opens the column component and runs a chain of attribute writers. Each writer calls the
 * writer it wraps, then adds one attribute at the number that call returned, and the builder
 * closes the component at the end. A column's CellTemplate is an object whose Invoke turns a row's
 * cell context into a RenderFragment; that fragment runs a per-row render function starting at
 * sequence 0. The release-state cell reads the head of a part's history and lays out a state
 * identifier and the revision side by side, rendering nothing when the history is missing or
 * empty.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using static Microsoft.FSharp.Core.Operators;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using static LanriNor.Client.Share.Table;
using LanriNor.Share;
using LanriNor.Share.Tool;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
namespace RenderFragments;

internal static partial class ColumnFragments
{
    internal sealed partial class ActionsCellClosure
    {
        /// <summary>
        /// For each row, builds that row's render function from ToolPartsState, passing the
        /// captured tool state plus the row's item. It then wraps that function in a RenderFragment
        /// through ComponentRenderFragment, together with the held component.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolParts> ctx)
        {
            ToolParts item = ctx.Item;
            NodeRenderFragment nodeRenderFragment = new ToolPartsState(toolNr, toolApi, basicComp, canEdit, toolParts, dataGrid, toolParts0, item).Invoke;
            // DefaultArg yields the held component, or null when the option is None. Rewrapping it
            // in Some means a missing component travels on as Some(null) rather than None.
            IComponent component = DefaultArg(comp, (IComponent)null);
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
            return new RenderFragment(new ComponentRenderFragment(nodeRenderFragment, someComp).Invoke);
        }
    }

    /// <summary>
    /// Holds the state the actions column needs and passes all of it, unchanged, to a new
    /// ActionsCellClosure on every render; Invoke reads none of these fields for anything else.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ActionsColumn
    {
        public int toolNr;

        public ToolApi toolApi;

        public ISystemComponent basicComp;

        public bool canEdit;

        /// <summary>
        /// Loading-state-wrapped changeable list, forwarded to per-row rendering alongside the
        /// plain list toolParts0.
        /// </summary>
        public ChangeableValue<LoadingState<FSharpList<ToolParts>>> toolParts;

        public DataGridExtensions.DataGridContext<ToolParts, object> dataGrid;

        public FSharpList<ToolParts> toolParts0;

        /// <summary>
        /// Only stores its arguments; nothing is validated or copied beyond the references
        /// themselves.
        /// </summary>
        public ActionsColumn(int toolNr, ToolApi toolApi, ISystemComponent basicComp, bool canEdit, ChangeableValue<LoadingState<FSharpList<ToolParts>>> toolParts, DataGridExtensions.DataGridContext<ToolParts, object> dataGrid, FSharpList<ToolParts> toolParts0)
        {
            this.toolNr = toolNr;
            this.toolApi = toolApi;
            this.basicComp = basicComp;
            this.canEdit = canEdit;
            this.toolParts = toolParts;
            this.dataGrid = dataGrid;
            this.toolParts0 = toolParts0;
        }

        /// <summary>
        /// Emits a DynamicColumn&lt;ToolParts&gt; whose Field is "Actions" and whose CellTemplate
        /// builds each row's contents. The component uses index, Field uses index+1, CellTemplate
        /// uses index+2, and index+3 is returned; for example, index 10 uses 10, 11 and 12 and
        /// returns 13. CloseComponent takes no sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<ToolParts>>(index);
            int num;
            int num2 = index + 1;
            builder.AddAttribute(num2, "Field", (object)"Actions");
            int num3 = num2 + 1;
            RenderTreeBuilder renderTreeBuilder = builder;
            int index2 = num3;
            // The comp passed to this render is captured here, and every row's cell fragment will
            // render with it.
            FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
            RenderFragment<CellContext<ToolParts>> value = new ActionsCellClosure(toolNr, toolApi, basicComp, canEdit, toolParts, dataGrid, toolParts0, someComp).Invoke;
            renderTreeBuilder.AddAttribute(index2, "CellTemplate", (object)value);
            num = num3 + 1;
            // Both attributes must be added while the component frame is still open, since
            // attributes attach to the frame opened last.
            builder.CloseComponent();
            return num;
        }
    }

    /// <summary>
    /// Innermost attribute writer of the property-column chain. It writes the LINQ expression as
    /// the column's "Property" parameter, which the grid uses to read a value from each row.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ExpressionProperty
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Expression<Func<ToolParts, FSharpOption<FSharpList<RCHistory>>>> Expression;

        public ExpressionProperty(Expression<Func<ToolParts, FSharpOption<FSharpList<RCHistory>>>> expression)
        {
            this.Expression = expression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Uses exactly one sequence number and hands index+1 to whatever writer wraps this
            // one.
            builder.AddAttribute(index, "Property", (object)Expression);
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps another attribute writer: runs it first, then adds "Filterable", so attributes are
    /// emitted in the order the chain nests them. The nullable flag is boxed as it stands.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FilterableColumn
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool? FilterEnabled;

        public FilterableColumn(AttrRenderFragment render, bool? filterEnabled)
        {
            this.render = render;
            this.FilterEnabled = filterEnabled;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            // Writing at the number the wrapped writer returned, rather than at index, keeps
            // numbers unique however many attributes that writer emitted.
            builder.AddAttribute(num, "Filterable", (object)FilterEnabled);
            return num + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SortableColumn
    {
        /// <summary>
        /// Writer run before "Sortable" is added; it may itself be a chain of several writers.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public bool? SortEnabled;

        public SortableColumn(AttrRenderFragment render, bool? sortEnabled)
        {
            this.render = render;
            this.SortEnabled = sortEnabled;
        }

        /// <summary>
        /// Same pattern as FilterableColumn: the inner attributes come first, then "Sortable" at
        /// the returned number, and one more number is consumed.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Sortable", (object)SortEnabled);
            return num + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TitleColumn
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        /// <summary>
        /// Wraps another attribute writer and appends a fixed "Title" attribute after it.
        /// </summary>
        public TitleColumn(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner writers run first, so the title is the last attribute this chain writes,
            // and it uses the number they returned.
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Title", (object)"V");
            return num + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class NoOpRender
    {
        /// <summary>
        /// Emits nothing and returns the index unchanged, so whatever renders next reuses that
        /// sequence number. It serves as the cell content for parts without release history.
        /// </summary>
        internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
        {
            return i;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RevisionSpan
    {
        /// <summary>
        /// Shared ref whose contents are read only when Invoke runs, not when the object is built.
        /// </summary>
        public FSharpRef<int> revision;

        public RevisionSpan(FSharpRef<int> revision)
        {
            this.revision = revision;
        }

        /// <summary>
        /// Emits a span holding the revision number as its content. The span uses index and the
        /// text uses index+1, and index+2 is returned; for example, index 4 uses 4 and 5 and
        /// returns 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
            int num;
            int num2 = index + 1;
            // Reading contents here means any change made to the ref before this render is the
            // value shown.
            int value = revision.contents;
            builder.AddContent(num2, (object)value);
            num = num2 + 1;
            builder.CloseElement();
            return num;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class FlexStyle
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public string value;

        public FlexStyle(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Appends inline CSS to the supplied builder and returns that same builder, so a caller
        /// can call ToString on the result. With value "4px" the text is "display: flex;
        /// align-items: center; gap: 4px; ", trailing space included.
        /// </summary>
        internal StringBuilder Invoke(StringBuilder sb)
        {
            return sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items")
                .Append(": ")
                .Append("center")
                .Append("; ")
                .Append("gap")
                .Append(": ")
                .Append(value)
                .Append("; ");
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ComponentState
    {
        /// <summary>
        /// Supplies RCStateIdentifier, which turns a state value into a render function for that
        /// state.
        /// </summary>
        public ISystemComponent sysComp;

        public FSharpRef<int> revision;

        /// <summary>
        /// Release-state value, read at render time and given to RCStateIdentifier.
        /// </summary>
        public FSharpRef<short> state;

        public ComponentState(ISystemComponent sysComp, FSharpRef<int> revision, FSharpRef<short> state)
        {
            this.sysComp = sysComp;
            this.revision = revision;
            this.state = state;
        }

        /// <summary>
        /// A row of the release state's identifier and the revision number, 4px apart.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Sequence layout: the div takes index and the style takes index+1. The identifier's
            // render function starts at index+2 and returns its next number, the revision span
            // continues from there, and the span's result is returned. For example, with index 0
            // and an identifier using two numbers: div 0, style 1, identifier 2–3, span 4, text 5,
            // returning 6.
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            // Formatting 4 with the invariant culture gives "4", so the gap becomes "4px" whatever
            // the user's locale.
            string gap = 4.ToString((string)null, CultureInfo.InvariantCulture) + "px";
            // The style attribute has to come before any child element or text, because
            // RenderTreeBuilder rejects attributes added after child content.
            builder.AddAttribute(index + 1, "style", new FlexStyle(gap).Invoke(new StringBuilder()).ToString());
            // RCStateIdentifier returns a render function, which is invoked at once with this
            // component and builder. Its returned number is where the revision span begins, so no
            // numbers overlap.
            int next = sysComp.RCStateIdentifier(state.contents).Invoke(comp, builder, index + 2);
            next = new RevisionSpan(revision).Invoke(comp, builder, next);
            builder.CloseElement();
            return next;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RenderWithComponent
    {
        /// <summary>
        /// Per-row render function; the RenderFragment built from this object always starts it at
        /// sequence 0.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public RenderWithComponent(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Adapts a render function to Blazor's RenderFragment shape. It unwraps the component
        /// (null when None), starts at sequence 0, and discards the returned count because nothing
        /// else is written into this fragment.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            int num = render.Invoke(DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SystemCellTemplate
    {
        /// <summary>
        /// Source of the state identifier rendering, passed on to ComponentState for each row with
        /// history.
        /// </summary>
        public ISystemComponent sysComp;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public SystemCellTemplate(ISystemComponent sysComp, FSharpOption<IComponent> comp)
        {
            this.sysComp = sysComp;
            this.comp = comp;
        }

        /// <summary>
        /// The part's newest release entry (the head of its history): revision and state; a part
        /// with no history shows nothing.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolParts> ctx)
        {
            // Rcparts is an F# option, and None is represented as null, so the null test is how a
            // part without history is detected.
            FSharpOption<FSharpList<RCHistory>> history = ctx.Item.partBrief.Rcparts;
            // TryHead returns None for an empty list, so a missing history and an empty one both
            // leave newest null. For example, Some of an empty list gives None, and the cell uses
            // NoOpRender.
            FSharpOption<RCHistory> newest = history == null ? null : SeqModule.TryHead<RCHistory>(history.Value);
            NodeRenderFragment render;
            // Only the head entry is shown. Its Revision and ChangeToState are copied into fresh
            // refs here, so ComponentState renders the values read at this point.
            if (newest == null)
                render = NoOpRender.Invoke;
            else
                render = new ComponentState(sysComp, new FSharpRef<int>(newest.Value.Revision), new FSharpRef<short>(newest.Value.ChangeToState)).Invoke;
            // As in the actions cell, a missing component is forwarded as Some(null) and unwrapped
            // back to null when the fragment runs.
            IComponent component = DefaultArg(comp, (IComponent)null);
            return new RenderFragment(new RenderWithComponent(render, FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class PropertyColumnBuilder
    {
        public ISystemComponent sysComp;

        public PropertyColumnBuilder(ISystemComponent sysComp)
        {
            this.sysComp = sysComp;
        }

        /// <summary>
        /// Emits a PropertyColumn over ToolParts whose value type is an optional list of RCHistory,
        /// with filtering and sorting off and cells drawn by SystemCellTemplate. From index 0 the
        /// numbers are: component 0, Property 1, Filterable 2, Sortable 3, Title 4, CellTemplate 5,
        /// and 6 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolParts, FSharpOption<FSharpList<RCHistory>>>>(index);
            int num;
            int num2 = index + 1;
            // Rebuilds an F# quotation from its serialized bytes against the listed types. It then
            // casts it to a typed quotation of a function from ToolParts to an optional RCHistory
            // list and converts that into a LINQ expression tree. The whole conversion is repeated
            // every time Invoke runs.
            Expression<Func<ToolParts, FSharpOption<FSharpList<RCHistory>>>> expression = LeafExpressionConverter.QuotationToLambdaExpression(FSharpExpr.Cast<Func<ToolParts, FSharpOption<FSharpList<RCHistory>>>>(FSharpExpr.Deserialize40(typeof(ColumnFragments), new Type[10]
            {
                typeof(ToolParts),
                typeof(PartBrief),
                typeof(Func<, >),
                typeof(FSharpOption<>),
                typeof(FSharpList<>),
                typeof(RCHistory),
                typeof(Tuple<, >),
                typeof(string),
                typeof(Tuple<, , , , >),
                typeof(int)
            }, new Type[0], new FSharpExpr[0], new byte[]
            {
                1,
                1,
                50,
                1,
                0,
                1,
                1,
                48,
                1,
                1,
                51,
                1,
                1,
                52,
                1,
                1,
                53,
                1,
                1,
                120,
                1,
                1,
                49,
                1,
                7,
                82,
                99,
                112,
                97,
                114,
                116,
                115,
                1,
                4,
                80,
                97,
                114,
                116,
                1,
                1,
                54,
                1,
                1,
                55,
                1,
                1,
                56,
                1,
                1,
                57,
                1,
                10,
                68,
                101,
                98,
                117,
                103,
                82,
                97,
                110,
                103,
                101,
                1,
                92,
                67,
                58,
                92,
                85,
                115,
                101,
                114,
                115,
                92,
                100,
                101,
                118,
                92,
                68,
                111,
                99,
                117,
                109,
                101,
                110,
                116,
                115,
                92,
                67,
                111,
                100,
                101,
                92,
                83,
                119,
                105,
                115,
                115,
                92,
                102,
                115,
                104,
                97,
                114,
                112,
                92,
                83,
                114,
                99,
                92,
                87,
                105,
                110,
                84,
                111,
                111,
                108,
                46,
                67,
                108,
                105,
                101,
                110,
                116,
                46,
                67,
                111,
                109,
                112,
                111,
                110,
                101,
                110,
                116,
                115,
                92,
                84,
                111,
                111,
                108,
                92,
                84,
                111,
                111,
                108,
                80,
                97,
                114,
                116,
                115,
                76,
                105,
                115,
                116,
                46,
                102,
                115,
                0,
                128,
                231,
                5,
                0,
                33,
                1,
                1,
                2,
                0,
                1,
                1,
                1,
                2,
                2,
                1,
                0,
                1,
                1,
                2,
                3,
                1,
                1,
                1,
                2,
                4,
                1,
                1,
                1,
                2,
                5,
                1,
                0,
                0,
                0,
                0,
                0,
                1,
                2,
                6,
                1,
                2,
                2,
                1,
                0,
                0,
                0,
                4,
                7,
                1,
                8,
                0,
                1,
                0,
                4,
                2,
                1,
                9,
                0,
                1,
                1,
                0,
                0,
                0,
                0,
                1,
                0,
                8,
                1,
                1,
                2,
                10,
                1,
                1,
                1,
                2,
                11,
                1,
                0,
                1,
                1,
                2,
                12,
                1,
                1,
                1,
                2,
                11,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                0,
                1,
                0,
                12,
                14,
                1,
                1,
                2,
                11,
                1,
                0,
                0,
                0,
                1,
                0,
                8,
                1,
                1,
                2,
                12,
                1,
                1,
                1,
                2,
                11,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                1,
                0,
                12,
                15,
                1,
                1,
                2,
                11,
                1,
                0,
                0,
                0,
                1,
                0,
                20,
                128,
                177,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                1,
                0,
                20,
                48,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                1,
                0,
                20,
                128,
                177,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                1,
                0,
                20,
                73,
                1,
                1,
                2,
                13,
                1,
                0,
                0,
                0,
                0,
                0,
                0
            })));
            // The writers are built innermost first: Filterable wraps Property, Sortable wraps
            // Filterable, and Title wraps Sortable. Calling the outermost one therefore writes
            // Property, Filterable, Sortable and Title in that order.
            AttrRenderFragment render = new ExpressionProperty(expression).Invoke;
            // Filterable gets an explicit false rather than null; the same variable is set to
            // false again before being passed to Sortable.
            bool? x = false;
            AttrRenderFragment render2 = new FilterableColumn(render, x).Invoke;
            x = false;
            AttrRenderFragment render3 = new SortableColumn(render2, x).Invoke;
            AttrRenderFragment render4 = new TitleColumn(render3).Invoke;
            // The chain starts right after the component's own number and returns the number after
            // its four attributes; for example, num2 of 1 gives num3 of 5.
            int num3 = render4(comp, builder, num2);
            RenderTreeBuilder renderTreeBuilder = builder;
            int index2 = num3;
            IComponent comp2 = comp;
            // The template captures the comp of this render; each row's fragment later renders
            // with that component, unwrapped from Some.
            RenderFragment<CellContext<ToolParts>> value = new SystemCellTemplate(sysComp, FSharpOption<IComponent>.Some(comp2)).Invoke;
            renderTreeBuilder.AddAttribute(index2, "CellTemplate", (object)value);
            num = num3 + 1;
            // CellTemplate must be added before closing, for the same reason as the other
            // attributes: it belongs to the open column frame.
            builder.CloseComponent();
            return num;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class IntPropertyExpression
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public Expression<Func<ToolParts, int>> Expression;

        public IntPropertyExpression(Expression<Func<ToolParts, int>> expression)
        {
            this.Expression = expression;
        }

        /// <summary>
        /// Works like ExpressionProperty but for an int-valued row expression: it writes it as
        /// "Property" and uses one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)Expression);
            return index + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class IndexColumn
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;

        public IndexColumn(AttrRenderFragment render)
        {
            this.render = render;
        }

        /// <summary>
        /// Runs the wrapped writer, then adds a "Title" of "#" at the number it returned and
        /// reserves one more.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int num = render.Invoke(comp, builder, index);
            builder.AddAttribute(num, "Title", (object)"#");
            return num + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ContentValue
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public object Content;

        public ContentValue(object content)
        {
            this.Content = content;
        }

        /// <summary>
        /// Emits the held object as content at index and returns index+1; the component argument
        /// plays no part.
        /// </summary>
        internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class RenderWithOptionalComponent
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render;

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public RenderWithOptionalComponent(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Same adaptation as RenderWithComponent: the component is unwrapped to a value or
            // null, rendering starts at 0, and the returned count is not used.
            int num = render.Invoke(DefaultArg(comp, (IComponent)null), tb, 0);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class IdCellTemplate
    {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public IdCellTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// Shows the row part's numeric id as text, rendered through ContentValue inside a
        /// RenderFragment.
        /// </summary>
        internal RenderFragment Invoke(CellContext<ToolParts> ctx)
        {
            int id = ctx.Item.partBrief.Id;
            // With a null format and the invariant culture the id is written as plain digits, with
            // a leading minus for negatives. For example, 1234 gives "1234" and -5 gives "-5",
            // regardless of the user's locale.
            string text = id.ToString((string)null, CultureInfo.InvariantCulture);
            object content = text;
            NodeRenderFragment nodeRenderFragment = new ContentValue(content).Invoke;
            IComponent component = DefaultArg(comp, (IComponent)null);
            // A missing component again becomes Some(null) here, and RenderWithOptionalComponent
            // turns it back into null.
            FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(component);
            return new RenderFragment(new RenderWithOptionalComponent(nodeRenderFragment, comp2).Invoke);
        }
    }
}
