/*
 * Builds columns for a MudBlazor data grid of tool-list entries out of small Fun.Blazor
 * render-fragment objects, each of which keeps its inputs in fields. Each fragment takes the
 * owning component, the RenderTreeBuilder and a starting sequence number, writes its frames or
 * attributes, and returns the next free number, which the enclosing fragment passes to the next
 * one in call order. DynamicColumnRenderer opens a column whose cell template is a CellRenderer.
 * For each row, CellRenderer finds the item's position in the list, and ToolRowState renders a
 * "#pos" label followed, when editing is allowed, by up, down and delete controls. Those controls
 * share the tool API, the changeable tool-list state and the grid context; other renderers add a
 * translated column bound to toolNr, titles and plain content.
 */
namespace RenderFragments;

using System;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolList;
using static LanriNor.Client.Share.Table;

using ToolListsState = FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Components.ToolList.ToolLists>>>;
using ToolListsGrid = LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Components.ToolList.ToolLists, object>;

internal static partial class ColumnFactories
{
    internal sealed partial class ToolListAsyncAction : FSharpFunc<Unit, Task<Unit>>
    {
        /// <summary>
        /// An F# unit-to-task function value that applies a tool change for one captured entry;
        /// ToolRowState hands an instance to DeleteBtn.Create as that button's action.
        /// </summary>
        internal ToolListAsyncAction(int toolListNr, ToolApi toolApi, ToolListsState toolLists, ToolLists item)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.toolLists = toolLists;
            this.item = item;
        }

        public override Task<Unit> Invoke(Unit _)
        {
            // toolNr and nr are read from the captured item when the action runs, and the task is
            // returned so the caller can await it.
            return ApplyToolChangeAsync(toolListNr, toolApi, toolLists, item.toolNr, item.nr);
        }
    }

    /// <summary>
    /// A unit-to-unit F# function that starts RefreshToolListAsync with the captured list number,
    /// API, state and grid context.
    /// </summary>
    internal sealed class ToolListGridUpdater : FSharpFunc<Unit, Unit>
    {
        public int toolListNr;
        public ToolApi toolApi;
        public ToolListsState toolLists;
        public ToolListsGrid dataGrid;

        internal ToolListGridUpdater(int toolListNr, ToolApi toolApi, ToolListsState toolLists, ToolListsGrid dataGrid)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
        }

        public override Unit Invoke(Unit x)
        {
            // The returned task is discarded rather than awaited, so Invoke returns as soon as the
            // refresh has been started.
            _ = RefreshToolListAsync(toolListNr, toolApi, toolLists, dataGrid, x);
            // F# represents the unit value as null, which is what the FSharpFunc<Unit, Unit>
            // signature expects back.
            return null;
        }
    }

    internal static class InlineStyleRenderer
    {
        /// <summary>
        /// Writes one style attribute, "width: 40px; opacity: 0.75; ", at the given sequence number
        /// and returns that number plus one.
        /// </summary>
        internal static int Invoke(IComponent _, RenderTreeBuilder builder, int index)
        {
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                style.Append("width").Append(": ").Append(40).Append("px; ");
                // ToString has to run before the finally block gives the builder back to the
                // shared pool, because a returned builder can be handed to another caller.
                builder.AddAttribute(index, "style", style.Append("opacity").Append(": ").Append(0.75).Append("; ").ToString());
            }
            finally
            {
                // Returning the builder in finally puts it back in the pool even when AddAttribute
                // throws.
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            return index + 1;
        }
    }

    internal sealed class ItemLabelRenderer
    {
        public ToolLists item;

        public ItemLabelRenderer(ToolLists item)
        {
            this.item = item;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // For example, pos 3 gives the label "#3".
            string label = $"#{item.pos}";
            builder.AddContent(index, label);
            return index + 1;
        }
    }

    internal sealed class TypographyAttributeRenderer
    {
        public AttrRenderFragment InnerFragment;

        public TypographyAttributeRenderer(AttrRenderFragment innerFragment)
        {
            InnerFragment = innerFragment;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner attributes are written first and Typo takes the number they return, so an
            // inner fragment that starts at 3 and returns 4 puts Typo at 4, and this method
            // returns 5.
            int next = InnerFragment.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Typo", Typo.h6);
            return next + 1;
        }
    }

    internal sealed class ComponentBodyRenderer
    {
        public NodeRenderFragment BodyFragment;
        public IComponent comp;

        public ComponentBodyRenderer(NodeRenderFragment bodyFragment, IComponent comp)
        {
            BodyFragment = bodyFragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Adapts the node fragment to Blazor's RenderFragment delegate, passing the captured
            // owner component, with numbering starting at 0 inside the child content.
            BodyFragment.Invoke(comp, tb, 0);
        }
    }

    internal sealed class MudTextRenderer
    {
        public NodeRenderFragment ChildFragment;
        public AttrRenderFragment Attributes;

        public MudTextRenderer(NodeRenderFragment childFragment, AttrRenderFragment attributes)
        {
            ChildFragment = childFragment;
            Attributes = attributes;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // MudText takes index, its attributes start at index+1, and ChildContent takes the
            // number they return. Called from ToolRowState with index 2, the label style goes at
            // 3, Typo at 4 and ChildContent at 5, and 6 is returned.
            builder.OpenComponent<MudText>(index);
            int next = Attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyRenderer(ChildFragment, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Has the same fields and body as ToolListGridUpdater: it starts RefreshToolListAsync without
    /// awaiting it and returns unit.
    /// </summary>
    internal sealed class GridRefreshHandler : FSharpFunc<Unit, Unit>
    {
        public int toolListNr;
        public ToolApi toolApi;
        public ToolListsState toolLists;
        public ToolListsGrid dataGrid;

        internal GridRefreshHandler(int toolListNr, ToolApi toolApi, ToolListsState toolLists, ToolListsGrid dataGrid)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
        }

        public override Unit Invoke(Unit x)
        {
            _ = RefreshToolListAsync(toolListNr, toolApi, toolLists, dataGrid, x);
            return null;
        }
    }

    internal sealed partial class ToolRowState
    {
        public int toolListNr;
        public ToolApi toolApi;
        public ISystemComponent sysComp;
        public bool canEdit;
        public ToolListsState toolLists;
        public ToolListsGrid dataGrid;
        /// <summary>
        /// The whole list the row's item was looked up in; of the row's controls, only the down
        /// control receives it.
        /// </summary>
        public FSharpList<ToolLists> safeToolLists;
        public ToolLists item;
        /// <summary>
        /// The zero-based position of item in safeToolLists as found by CellRenderer, or 0 when the
        /// item was not found.
        /// </summary>
        public int i;

        public ToolRowState(int toolListNr, ToolApi toolApi, ISystemComponent sysComp, bool canEdit, ToolListsState toolLists, ToolListsGrid dataGrid, FSharpList<ToolLists> safeToolLists, ToolLists item, int i)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.sysComp = sysComp;
            this.canEdit = canEdit;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
            this.safeToolLists = safeToolLists;
            this.item = item;
            this.i = i;
        }

        /// <summary>
        /// The row's position label and, for a user who may edit, moving the tool up or down in
        /// the list and removing it (after a confirmation).
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; ");
            // The style fragment is wrapped by the Typo fragment, so in the label's attribute list
            // the style comes before Typo.
            AttrRenderFragment labelAttrs = new AttrRenderFragment(new TypographyAttributeRenderer(new AttrRenderFragment(InlineStyleRenderer.Invoke)).Invoke);
            // With index 0 the frames are the div at 0, its style at 1, MudText at 2, the label
            // style at 3, Typo at 4 and ChildContent at 5, so next is 6 and the controls start
            // there.
            int next = new MudTextRenderer(new NodeRenderFragment(new ItemLabelRenderer(item).Invoke), labelAttrs).Invoke(comp, builder, index + 2);
            if (canEdit)
            {
                // Each control starts at the number the previous one returned, which keeps
                // sequence numbers increasing in render order.
                next = new MoveUpButtonRenderer(toolListNr, toolApi, toolLists, dataGrid, item, i).Invoke(comp, builder, next);
                next = new MoveDownButtonRenderer(toolListNr, toolApi, toolLists, dataGrid, safeToolLists, item, i).Invoke(comp, builder, next);
                // Only two options are given as Some (Size.Small and true); the nulls are F#'s
                // None for the others.
                next = DeleteBtn.Create(new ToolListAsyncAction(toolListNr, toolApi, toolLists, item), null, FSharpOption<Size>.Some(Size.Small), null, FSharpOption<bool>.Some(true), null, null, null, null, null, null).Invoke(comp, builder, next);
            }
            builder.CloseElement();
            // CloseElement takes no sequence number, so next is returned as it is; when canEdit is
            // false this is the number after the label.
            return next;
        }
    }

    internal sealed class RenderWithComponent
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public RenderWithComponent(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg gives the wrapped component, or null when comp is None, and numbering
            // inside the fragment starts at 0.
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
        }
    }

    internal sealed class CellRenderer
    {
        public int toolListNr;
        public ToolApi toolApi;
        public ISystemComponent sysComp;
        public bool canEdit;
        public ToolListsState toolLists;
        public ToolListsGrid dataGrid;
        public FSharpList<ToolLists> safeToolLists;
        public FSharpOption<IComponent> comp;

        public CellRenderer(int toolListNr, ToolApi toolApi, ISystemComponent sysComp, bool canEdit, ToolListsState toolLists, ToolListsGrid dataGrid, FSharpList<ToolLists> safeToolLists, FSharpOption<IComponent> comp)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.sysComp = sysComp;
            this.canEdit = canEdit;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
            this.safeToolLists = safeToolLists;
            this.comp = comp;
        }

        internal RenderFragment Invoke(CellContext<ToolLists> ctx)
        {
            ToolLists item = ctx.Item;
            // TryFindIndex returns the zero-based index of the first entry the predicate matches,
            // or None when no entry matches.
            FSharpOption<int> found = SeqModule.TryFindIndex<ToolLists>(new ToolListEqualityPredicate(item), safeToolLists);
            // An item missing from safeToolLists falls back to 0, the same position as the first
            // entry.
            int i = found != null ? found.Value : 0;
            NodeRenderFragment row = new NodeRenderFragment(new ToolRowState(toolListNr, toolApi, sysComp, canEdit, toolLists, dataGrid, safeToolLists, item, i).Invoke);
            // The owner is unwrapped and wrapped again, so a None comp reaches RenderWithComponent
            // as Some(null), which that class unwraps back to null.
            IComponent owner = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
            return new RenderFragment(new RenderWithComponent(row, FSharpOption<IComponent>.Some(owner)).Invoke);
        }
    }

    internal sealed class DynamicColumnRenderer
    {
        public int toolListNr;
        public ToolApi toolApi;
        public ISystemComponent sysComp;
        public bool canEdit;
        public ToolListsState toolLists;
        public ToolListsGrid dataGrid;
        public FSharpList<ToolLists> safeToolLists;

        public DynamicColumnRenderer(int toolListNr, ToolApi toolApi, ISystemComponent sysComp, bool canEdit, ToolListsState toolLists, ToolListsGrid dataGrid, FSharpList<ToolLists> safeToolLists)
        {
            this.toolListNr = toolListNr;
            this.toolApi = toolApi;
            this.sysComp = sysComp;
            this.canEdit = canEdit;
            this.toolLists = toolLists;
            this.dataGrid = dataGrid;
            this.safeToolLists = safeToolLists;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<ToolLists>>(index);
            // The three attribute fragments are nested innermost first, each built from the
            // previous one and false. Only the outermost one is invoked, starting at index+1.
            AttrRenderFragment hideable = new AttrRenderFragment(new HideableColumnRenderer(false).Invoke);
            AttrRenderFragment filterable = new AttrRenderFragment(new FilterableRenderer(hideable, false).Invoke);
            AttrRenderFragment sortable = new AttrRenderFragment(new SortableRenderer(filterable, false).Invoke);
            int next = sortable.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // CellTemplate takes the number returned by the chain, and the current component is
            // captured as owner so that every cell fragment renders with it.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<ToolLists>>(new CellRenderer(toolListNr, toolApi, sysComp, canEdit, toolLists, dataGrid, safeToolLists, owner).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class PropertyExpressionRenderer
    {
        public Expression<Func<ToolLists, int>> Selector;

        public PropertyExpressionRenderer(Expression<Func<ToolLists, int>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The column's Property parameter receives the selector expression itself, not a
            // compiled delegate.
            builder.AddAttribute(index, "Property", Selector);
            return index + 1;
        }
    }

    internal sealed class TitledColumnRenderer
    {
        public Fun.Blazor.I18n.I18n Translator;

        public TitledColumnRenderer(Fun.Blazor.I18n.I18n translator)
        {
            Translator = translator;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<ToolLists, int>>(index);
            AttrRenderFragment property = new AttrRenderFragment(new PropertyExpressionRenderer(tool => tool.toolNr).Invoke);
            // The header text is looked up on every render, with no format arguments.
            string title = Translator.tran("WT.Tool.cmtTNr", Array.Empty<object>());
            // For index 0, the PropertyColumn is at 0, Property at 1 and Title at 2, and 3 is
            // returned.
            int next = property.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DoubleExpressionRenderer
    {
        public Expression<Func<ToolLists, double>> Selector;

        public DoubleExpressionRenderer(Expression<Func<ToolLists, double>> selector)
        {
            Selector = selector;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Works like PropertyExpressionRenderer but for double-valued selectors.
            builder.AddAttribute(index, "Property", Selector);
            return index + 1;
        }
    }

    internal sealed class TitleAttributeRenderer
    {
        public AttrRenderFragment render;
        public string TitleText;

        public TitleAttributeRenderer(AttrRenderFragment render, string titleText)
        {
            this.render = render;
            TitleText = titleText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The inner attributes are written first, and Title takes the number they return.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", TitleText);
            return next + 1;
        }
    }

    internal sealed class ContentRenderer
    {
        public object Content;

        public ContentRenderer(object content)
        {
            Content = content;
        }

        internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
        {
            // Blazor renders an object passed to AddContent as its string form, so any value type
            // can be shown as text.
            builder.AddContent(index, Content);
            return index + 1;
        }
    }
}
