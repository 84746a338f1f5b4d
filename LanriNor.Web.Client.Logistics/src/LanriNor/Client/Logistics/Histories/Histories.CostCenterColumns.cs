/*
 * Builds the Blazor render-tree pieces for the cost-center columns of a transaction table as small
 * closure objects. Each Invoke takes the owning component, the builder and a starting sequence
 * number, and returns the next free number. Attribute fragments chain: each wraps an earlier
 * AttrRenderFragment, runs it first, then adds its own attribute at the number it got back, so
 * Field and FieldType come first, then Title, then FilterTemplate. CostCenterColumnFragment opens
 * a DynamicColumn over TransactionItem, runs that chain and adds a CellTemplate. A parallel set of
 * classes targets the To account caption instead of the From one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics.Histories;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

/// <summary>
/// Adds a caption-style text that can wrap at any character: the style first, then Typo. It uses
/// two sequence numbers, so a call with index 4 writes 4 and 5 and returns 6.
/// </summary>
internal static class TypoStyleFragment
{
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        // The StringBuilder comes from Fun.Blazor's shared pool, and the finally block hands it
        // back even if AddAttribute throws. ToString has already copied the text out before the
        // builder is returned, so the attribute value is not affected by reuse.
        var sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
            // The value built here is "line-break: anywhere; ", including the trailing separator.
            builder.AddAttribute(index, "style", sb.Append("line-break: anywhere").Append("; ").ToString());
        }
        finally
        {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
        }
        var next = index + 1;
        builder.AddAttribute(next, "Typo", Typo.caption);
        return next + 1;
    }
}

/// <summary>
/// Emits one text node at the given sequence number and uses up exactly one number.
/// </summary>
internal sealed class ContentFragment
{
    public string text;

    public ContentFragment(string text)
    {
        this.text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddContent(index, text);
        return index + 1;
    }
}

internal sealed class ComponentNodeFragment
{
    public NodeRenderFragment content;
    public IComponent comp;

    public ComponentNodeFragment(NodeRenderFragment content, IComponent comp)
    {
        this.content = content;
        this.comp = comp;
    }

    /// <summary>
    /// Runs as a child RenderFragment, which numbers its own frames, so the sequence restarts at 0
    /// instead of continuing from the parent's count.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
        content.Invoke(comp, tb, 0);
    }
}

/// <summary>
/// Renders a MudText whose attributes come from attrs and whose child content comes from content,
/// and passes the same owning component to both.
/// </summary>
internal sealed class MudTextComponent
{
    public AttrRenderFragment attrs;
    public NodeRenderFragment content;

    public MudTextComponent(AttrRenderFragment attrs, NodeRenderFragment content)
    {
        this.attrs = attrs;
        this.content = content;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudText>(index);
        // Attribute numbers start one past the component's own number. For example, with
        // TypoStyleFragment as attrs and index 10, MudText is at 10, style at 11, Typo at 12,
        // ChildContent at 13, and the call returns 14.
        var next = attrs.Invoke(comp, builder, index + 1);
        // The content is wrapped so that it renders later as child content, still bound to the
        // same owning component.
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentNodeFragment(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
    }
}

internal sealed partial class CostCenterNodeFunc : FSharpFunc<CostCenter, NodeRenderFragment>
{
    internal CostCenterNodeFunc()
    {
    }

    /// <summary>
    /// The function holds no state, so this one shared instance is reused wherever it is needed.
    /// </summary>
    internal static readonly CostCenterNodeFunc Instance = new CostCenterNodeFunc();
}

/// <summary>
/// Runs the wrapped chain, then adds ItemTemplate at the returned number. The F# function object
/// itself is the attribute value.
/// </summary>
internal sealed class ItemTemplateAttribute
{
    public AttrRenderFragment render;
    public FSharpFunc<CostCenter, NodeRenderFragment> itemTemplate;

    public ItemTemplateAttribute(AttrRenderFragment render, FSharpFunc<CostCenter, NodeRenderFragment> itemTemplate)
    {
        this.render = render;
        this.itemTemplate = itemTemplate;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "ItemTemplate", itemTemplate);
        return next + 1;
    }
}

/// <summary>
/// Groups the sorted cost-center list, the async search function and a table column into one
/// object.
/// </summary>
internal sealed class CostCenterColumnState
{
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public Column<TransactionItem> ctx;

    public CostCenterColumnState(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, Column<TransactionItem> ctx)
    {
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.ctx = ctx;
    }
}

/// <summary>
/// Binds a column to the From account caption path with the given field type and uses two sequence
/// numbers.
/// </summary>
internal sealed class FromNavigationFieldAttribute
{
    public Type fieldType;

    public FromNavigationFieldAttribute(Type fieldType)
    {
        this.fieldType = fieldType;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Field", "AccountNrFromNavigation.Caption");
        var next = index + 1;
        builder.AddAttribute(next, "FieldType", fieldType);
        return next + 1;
    }
}

/// <summary>
/// Runs the wrapped chain first and puts Title at the number it returns, so Title always follows
/// the wrapped attributes.
/// </summary>
internal sealed class TitleAttribute
{
    public AttrRenderFragment render;
    public string title;

    public TitleAttribute(AttrRenderFragment render, string title)
    {
        this.render = render;
        this.title = title;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", title);
        return next + 1;
    }
}

/// <summary>
/// Child fragment for a filter template. DefaultArg turns a None owner into a null component, and
/// numbering restarts at 0 because this runs as its own fragment.
/// </summary>
internal sealed class OptionalComponentRender
{
    public NodeRenderFragment render;
    public FSharpOption<IComponent> comp;

    public OptionalComponentRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
    {
        this.render = render;
        this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
}

/// <summary>
/// Given the column being filtered, builds the cost-center search node from the captured list and
/// search function, and returns it as a child fragment.
/// </summary>
internal sealed class ColumnNodeFragment
{
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public FSharpOption<IComponent> comp;

    public ColumnNodeFragment(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, FSharpOption<IComponent> comp)
    {
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.comp = comp;
    }

    internal RenderFragment Invoke(Column<TransactionItem> column)
    {
        var content = Histories.RenderCostCenterSearch(sortedCostCenters, searchCostCenter, column);
        // The owner is unwrapped and then wrapped again, so a None owner reaches
        // OptionalComponentRender as Some(null), which that class unwraps back to null.
        var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
        return new RenderFragment(new OptionalComponentRender(content, owner).Invoke);
    }
}

/// <summary>
/// Adds FilterTemplate after the wrapped chain. A new template is built on each call and captures
/// the component current at that call.
/// </summary>
internal sealed class FilterTemplateAttribute
{
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public AttrRenderFragment render;

    public FilterTemplateAttribute(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, AttrRenderFragment render)
    {
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.render = render;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        var next = render.Invoke(comp, builder, index);
        var owner = FSharpOption<IComponent>.Some(comp);
        // The column is supplied by whoever invokes the template, not captured here; ColumnFilter
        // receives that column-taking fragment.
        builder.AddAttribute(next, "FilterTemplate", Histories.ColumnFilter(new RenderFragment<Column<TransactionItem>>(new ColumnNodeFragment(sortedCostCenters, searchCostCenter, owner).Invoke)));
        return next + 1;
    }
}

/// <summary>
/// Same behaviour as OptionalComponentRender: it unwraps the owner to the component or null and
/// renders from sequence 0.
/// </summary>
internal sealed class OptionalComponentRoot
{
    public NodeRenderFragment render;
    public FSharpOption<IComponent> comp;

    public OptionalComponentRoot(NodeRenderFragment render, FSharpOption<IComponent> comp)
    {
        this.render = render;
        this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
}

internal sealed partial class CellDisplayFragment
{
    /// <summary>
    /// Maps an optional int to the node rendered in a table cell. Together with comp, it makes up
    /// the CellTemplate of the From column.
    /// </summary>
    public FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter;
    public FSharpOption<IComponent> comp;

    public CellDisplayFragment(FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter, FSharpOption<IComponent> comp)
    {
        this.displayCostCenter = displayCostCenter;
        this.comp = comp;
    }
}

/// <summary>
/// Renders the whole From column. It chains field, title and filter attributes, then adds the cell
/// template, all inside one DynamicColumn component.
/// </summary>
internal sealed class CostCenterColumnFragment
{
    public Fun.Blazor.I18n.I18n i18n;
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter;

    public CostCenterColumnFragment(Fun.Blazor.I18n.I18n i18n, FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, FSharpFunc<FSharpOption<int>, NodeRenderFragment> displayCostCenter)
    {
        this.i18n = i18n;
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.displayCostCenter = displayCostCenter;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<DynamicColumn<TransactionItem>>(index);
        // The chain is built inside out: the field attributes are innermost, so they are written
        // first when the outer filter fragment runs.
        var fieldAttrs = new AttrRenderFragment(new FromNavigationFieldAttribute(typeof(string)).Invoke);
        // The title is looked up by key through i18n on every render.
        var title = i18n.tran("WT.AccountStatement.cmtFrom", Array.Empty<object>());
        var titleAttrs = new AttrRenderFragment(new TitleAttribute(fieldAttrs, title).Invoke);
        var attrs = new AttrRenderFragment(new FilterTemplateAttribute(sortedCostCenters, searchCostCenter, titleAttrs).Invoke);
        // With index 0, the column sits at 0, Field at 1, FieldType at 2, Title at 3 and
        // FilterTemplate at 4. This call returns 5, which becomes the CellTemplate number, and the
        // method returns 6.
        var next = attrs.Invoke(comp, builder, index + 1);
        var owner = FSharpOption<IComponent>.Some(comp);
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<TransactionItem>>(new CellDisplayFragment(displayCostCenter, owner).Invoke));
        builder.CloseComponent();
        return next + 1;
    }
}

/// <summary>
/// Counterpart of FromNavigationFieldAttribute that points at the To account caption path and also
/// uses two sequence numbers.
/// </summary>
internal sealed class ToNavigationFieldAttribute
{
    public Type fieldType;

    public ToNavigationFieldAttribute(Type fieldType)
    {
        this.fieldType = fieldType;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.AddAttribute(index, "Field", "AccountNrToNavigation.Caption");
        var next = index + 1;
        builder.AddAttribute(next, "FieldType", fieldType);
        return next + 1;
    }
}

/// <summary>
/// Same shape as TitleAttribute: runs the wrapped chain first, then adds Title at the returned
/// number.
/// </summary>
internal sealed class TitleAttributeChain
{
    public AttrRenderFragment render;
    public string title;

    public TitleAttributeChain(AttrRenderFragment render, string title)
    {
        this.render = render;
        this.title = title;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", title);
        return next + 1;
    }
}

/// <summary>
/// Counterpart of OptionalComponentRender used by ColumnComponentFragment. It unwraps the owner to
/// null when absent and renders from 0.
/// </summary>
internal sealed class OptionalComponentSlot
{
    public NodeRenderFragment render;
    public FSharpOption<IComponent> comp;

    public OptionalComponentSlot(NodeRenderFragment render, FSharpOption<IComponent> comp)
    {
        this.render = render;
        this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
        render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
}

/// <summary>
/// Counterpart of ColumnNodeFragment. It builds the same search node for a column but renders it
/// through OptionalComponentSlot.
/// </summary>
internal sealed class ColumnComponentFragment
{
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public FSharpOption<IComponent> comp;

    public ColumnComponentFragment(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, FSharpOption<IComponent> comp)
    {
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.comp = comp;
    }

    internal RenderFragment Invoke(Column<TransactionItem> column)
    {
        var content = Histories.RenderCostCenterSearch(sortedCostCenters, searchCostCenter, column);
        // As in ColumnNodeFragment, a None owner ends up as Some(null) here.
        var owner = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
        return new RenderFragment(new OptionalComponentSlot(content, owner).Invoke);
    }
}

internal sealed partial class FilterTemplateState
{
    /// <summary>
    /// Holds the same three values as FilterTemplateAttribute: the list and search function for the
    /// search node, and the chain that runs before the filter attribute.
    /// </summary>
    public FSharpList<CostCenter> sortedCostCenters;
    public FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter;
    public AttrRenderFragment render;

    public FilterTemplateState(FSharpList<CostCenter> sortedCostCenters, FSharpFunc<string, Task<IEnumerable<CostCenter>>> searchCostCenter, AttrRenderFragment render)
    {
        this.sortedCostCenters = sortedCostCenters;
        this.searchCostCenter = searchCostCenter;
        this.render = render;
    }
}
