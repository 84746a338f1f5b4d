/*
 * Builds MudBlazor data-grid columns for PartBrief rows: a price column whose cells come from a
 * supplied site-part cell function, plus date columns for the modified and inserted timestamps.
 * Each column builder opens a PropertyColumn and runs a chain of attribute writers, each of which
 * adds one attribute and returns the next sequence number. It then attaches a CellTemplate and
 * closes the component. Cell templates are small holder objects whose Invoke turns a row's
 * CellContext into a RenderFragment by wrapping a NodeRenderFragment with the stored component.
 * The integer passed through every Invoke is the render tree sequence number, so each step must
 * use the value returned by the step before it.
 */
using System;
using System.Linq.Expressions;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using MudBlazor;
using Fun.Blazor.I18n;
using LanriNor.Share.SitePart;
using LanriNor.Share.Tool;

namespace LanriNor.Client.Components.Part
{
  public static partial class PartsTable
  {
    internal sealed partial class FragmentRenderer
    {
      internal void Invoke(RenderTreeBuilder tb)
      {
        // Unwraps the component option, passing null when it is None, and renders the node
        // fragment from sequence 0, since sequence numbers start again inside each RenderFragment.
        render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Turns a per-row cell function into the delegate MudBlazor takes as CellTemplate, keeping the
    /// component so each produced fragment renders with it.
    /// </summary>
    internal sealed class CellTemplateBinder
    {
      public FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> CellFunction;
      public FSharpOption<IComponent> comp;

      public CellTemplateBinder(FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cellFunction, FSharpOption<IComponent> comp)
      {
        CellFunction = cellFunction;
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<PartBrief> x)
      {
        // The cell function runs once for every row the grid asks to render, so each row gets its
        // own node fragment.
        NodeRenderFragment cell = CellFunction.Invoke(x);
        IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
        // FragmentRenderer always receives a Some, holding either the stored component or null.
        var renderer = new FragmentRenderer(cell, FSharpOption<IComponent>.Some(component));
        return new RenderFragment(renderer.Invoke);
      }
    }

    /// <summary>
    /// Adds the price column: a PropertyColumn over the nullable double from JPrice, titled by
    /// translation, with sorting and filtering both set to false and cells drawn by sitePartCell.
    /// </summary>
    internal sealed class PriceColumnBuilder
    {
      public I18n i18n;
      /// <summary>
      /// Curried function: given a formatter that maps a part and a site part to text, it returns
      /// the cell function that maps a row context to a node fragment.
      /// </summary>
      public FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell;

      public PriceColumnBuilder(I18n i18n, FSharpFunc<FSharpFunc<PartBrief, FSharpFunc<SitePartBrief, string>>, FSharpFunc<CellContext<PartBrief>, NodeRenderFragment>> sitePartCell)
      {
        this.i18n = i18n;
        this.sitePartCell = sitePartCell;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The component frame takes index itself, so the attribute chain starts at index + 1.
        builder.OpenComponent<PropertyColumn<PartBrief, double?>>(index);
        Expression<Func<PartBrief, double?>> property = x => x.JPrice();
        var withProperty = new AttrRenderFragment(new PropertyExpressionWrapper(property).Invoke);
        var withTitle = new AttrRenderFragment(new TitleWrapper(withProperty, i18n.tran("WT.Part.lblPrice")).Invoke);
        var withSortable = new AttrRenderFragment(new SortableWrapper(withTitle, false).Invoke);
        var withFilterable = new AttrRenderFragment(new FilterableWrapper(withSortable, false).Invoke);
        // The cell function is built once per column render and shared by every row's template
        // call.
        FSharpFunc<CellContext<PartBrief>, NodeRenderFragment> cellFunction = sitePartCell.Invoke(PriceFormatter.Instance);
        // Invoking the outermost wrapper writes all four attributes; its result is the first free
        // sequence number, which CellTemplate then takes.
        int next = withFilterable.Invoke(comp, builder, index + 1);
        var binder = new CellTemplateBinder(cellFunction, FSharpOption<IComponent>.Some(comp));
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(binder.Invoke));
        builder.CloseComponent();
        // Returns the number after CellTemplate so the caller can add more frames without reusing
        // a sequence number.
        return next + 1;
      }
    }

    internal sealed class PropertyExpressionWriter
    {
      public Expression<Func<PartBrief, DateTime?>> PropertyExpr;

      public PropertyExpressionWriter(Expression<Func<PartBrief, DateTime?>> propertyExpr)
      {
        PropertyExpr = propertyExpr;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Hands the grid the expression itself rather than a value, so the column can read
        // Modified from each row.
        builder.AddAttribute(index, "Property", PropertyExpr);
        return index + 1;
      }
    }

    internal sealed class TitledRenderer
    {
      public AttrRenderFragment render;
      public string TitleText;

      public TitledRenderer(AttrRenderFragment render, string titleText)
      {
        this.render = render;
        TitleText = titleText;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Attributes from the inner fragment are written first, and Title takes the sequence
        // number they return.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", TitleText);
        return next + 1;
      }
    }

    internal sealed class ContentWriter
    {
      public object Content;

      public ContentWriter(object content)
      {
        Content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Writes the object as a content frame at index and uses up exactly one sequence number.
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    internal sealed class NodeRenderer2
    {
      public NodeRenderFragment render;
      public FSharpOption<IComponent> comp;

      public NodeRenderer2(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      /// <summary>
      /// Renders from sequence 0 inside its own fragment, passing the component or null.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
      }
    }

    internal sealed class CellTemplateHolder
    {
      public FSharpOption<IComponent> comp;

      public CellTemplateHolder(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      /// <summary>The row's last change as date and time, empty when it has none.</summary>
      internal RenderFragment Invoke(CellContext<PartBrief> ctx)
      {
        // A row with no Modified value shows an empty cell. Otherwise the value is written as
        // year-month-day followed by 24-hour hour:minute.
        var content = new NodeRenderFragment(new ContentWriter(ctx.Item.Modified.HasValue ? ctx.Item.Modified.Value.ToString("yyyy-MM-dd HH:mm") : "").Invoke);
        return new RenderFragment(new NodeRenderer2(content, FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null))).Invoke);
      }
    }

    /// <summary>
    /// Worked example with index 10: the column opens at 10, Property goes to 11, Title to 12 and
    /// CellTemplate to 13, and the method returns 14. Unlike the price column, it sets no Sortable
    /// or Filterable attribute.
    /// </summary>
    internal sealed class ModifiedColumnBuilder
    {
      public I18n i18n;

      public ModifiedColumnBuilder(I18n i18n)
      {
        this.i18n = i18n;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<PropertyColumn<PartBrief, DateTime?>>(index);
        // Modified is a nullable DateTime, matching the column's DateTime? type argument.
        Expression<Func<PartBrief, DateTime?>> property = x => x.Modified;
        var withProperty = new AttrRenderFragment(new PropertyExpressionWriter(property).Invoke);
        var withTitle = new AttrRenderFragment(new TitledRenderer(withProperty, i18n.tran("WT.Part.cmtModified")).Invoke);
        int next = withTitle.Invoke(comp, builder, index + 1);
        var holder = new CellTemplateHolder(FSharpOption<IComponent>.Some(comp));
        builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<PartBrief>>(holder.Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed class DatePropertyWriter
    {
      public Expression<Func<PartBrief, DateTime?>> PropertyExpr;

      public DatePropertyWriter(Expression<Func<PartBrief, DateTime?>> propertyExpr)
      {
        PropertyExpr = propertyExpr;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Like PropertyExpressionWriter, it writes Property at index and advances by one.
        builder.AddAttribute(index, "Property", PropertyExpr);
        return index + 1;
      }
    }

    internal sealed class TitledWriter
    {
      public AttrRenderFragment render;
      public string TitleText;

      public TitledWriter(AttrRenderFragment render, string titleText)
      {
        this.render = render;
        TitleText = titleText;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The wrapped attributes come first, so Title always follows them in sequence order.
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", TitleText);
        return next + 1;
      }
    }

    internal sealed class ObjectContentWriter
    {
      public object Content;

      public ObjectContentWriter(object content)
      {
        Content = content;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Adds the object as content at index, and the next free number is index + 1.
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    internal sealed class ComponentNodeRenderer
    {
      public NodeRenderFragment render;
      public FSharpOption<IComponent> comp;

      public ComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // A null component is passed when the option is None, and the fragment starts at sequence
        // 0.
        render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
      }
    }

    internal sealed class ComponentHolder
    {
      public FSharpOption<IComponent> comp;

      public ComponentHolder(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      /// <summary>The row's inserted date and time, empty when it has none.</summary>
      internal RenderFragment Invoke(CellContext<PartBrief> ctx)
      {
        // Uses Gdate in place of Modified but the same format; a missing Gdate leaves the cell
        // empty.
        var content = new NodeRenderFragment(new ObjectContentWriter(ctx.Item.Gdate.HasValue ? ctx.Item.Gdate.Value.ToString("yyyy-MM-dd HH:mm") : "").Invoke);
        return new RenderFragment(new ComponentNodeRenderer(content, FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null))).Invoke);
      }
    }

    internal sealed partial class InsertedDateColumn
    {
      /// <summary>
      /// Holds the translation source used to look up this column's title text.
      /// </summary>
      public I18n i18n;

      public InsertedDateColumn(I18n i18n)
      {
        this.i18n = i18n;
      }
    }
  }
}
