/*
 * Builds the data-grid columns for a table of site part minimum-stock rows, each as a render step
 * that writes component attributes into a Blazor render tree. Every step takes a sequence index,
 * writes its attributes starting there, and returns the next free index. Wrapper steps call the
 * fragment they wrap first and append their own attribute at the index it returns, so nesting
 * decides attribute order. Column steps open a grid column component at the given index, run their
 * chain from index + 1, and close the component. The order-suggestion column also supplies a cell
 * template that works out a quantity to order.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Analysis;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Table;

namespace App.Ordering;

internal static partial class ColumnFactory
{
  internal sealed partial class I18nHolder
  {
    /// <summary>
    /// Builds the column for the under-minimum value, which is nullable, with a translated title
    /// and filtering turned off; from index 0 the property and title fill the slots that follow and
    /// Filterable takes the slot the title chain returns.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, int?>>(index);
      Expression<Func<SitePartMinStockBrief, int?>> expression = x => x.StocUnderMin;
      var property = new AttrRenderFragment(new ExpressionFragment(expression).Invoke);
      string title = i18n.tran("Domain.Purchase.UnderMin", Array.Empty<object>());
      var titled = new AttrRenderFragment(new TitleFragment(property, title).Invoke);
      bool? filterable = false;
      int next = titled.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "Filterable", (object)filterable);
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class SuggestionTitleColumn
  {
    public string Title;

    public SuggestionTitleColumn(string title)
    {
      Title = title;
    }

    /// <summary>
    /// A leaf step that binds the column to the field "Suggestion" and sets its title, using two
    /// slots: index 5 writes slots 5 and 6 and returns 7.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Field", (object)"Suggestion");
      int next = index + 1;
      builder.AddAttribute(next, "Title", (object)Title);
      return next + 1;
    }
  }

  internal sealed class FilterableWrapper
  {
    public AttrRenderFragment render;
    public bool? Filterable;

    public FilterableWrapper(AttrRenderFragment render, bool? filterable)
    {
      this.render = render;
      Filterable = filterable;
    }

    /// <summary>
    /// Runs the wrapped step first so that Filterable lands after all of its attributes.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Filterable", (object)Filterable);
      return next + 1;
    }
  }

  internal sealed class SortableWrapper
  {
    public AttrRenderFragment render;
    public bool? Sortable;

    public SortableWrapper(AttrRenderFragment render, bool? sortable)
    {
      this.render = render;
      Sortable = sortable;
    }

    /// <summary>
    /// Same pattern as the filter wrapper, appending Sortable after the wrapped attributes.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Sortable", (object)Sortable);
      return next + 1;
    }
  }

  internal sealed class OrderQuantityCell
  {
    public CellContext<SitePartMinStockBrief> Cell;
    public FSharpOption<IComponent> comp;

    public OrderQuantityCell(CellContext<SitePartMinStockBrief> cell, FSharpOption<IComponent> comp)
    {
      Cell = cell;
      this.comp = comp;
    }

    /// <summary>
    /// Uses fixed sequence numbers 0 and 1 because the cell fragment renders into its own builder
    /// context, apart from the column chain.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      tb.OpenElement(0, "span");
      int quantity;
      // With no positive lot size the quantity is just the shortfall: min 10, stock 4 gives 6;
      // stock above the minimum gives a negative number, which is shown as it is.
      if (Cell.Item.orderQuant <= 0)
      {
        quantity = Cell.Item.orderMin - Cell.Item.stockCount;
      }
      else if (Cell.Item.orderQuant < Cell.Item.orderMin)
      {
        // Rounds the shortfall up to whole lots, so an exact multiple gains no extra lot: min 10,
        // stock 3, lot 4 gives (7+3)/4*4 = 8; min 10, stock 2, lot 4 gives (8+3)/4*4 = 8.
        quantity = ((Cell.Item.orderMin - Cell.Item.stockCount + Cell.Item.orderQuant - 1) / Cell.Item.orderQuant) * Cell.Item.orderQuant;
      }
      else
      {
        // A lot at least as large as the minimum is ordered whole and unchanged: lot 12, min 10
        // shows 12 whatever the stock.
        quantity = Cell.Item.orderQuant;
      }
      tb.AddContent(1, (object)quantity);
      tb.CloseElement();
    }
  }

  internal sealed class CellTemplateFactory
  {
    public FSharpOption<IComponent> comp;

    public CellTemplateFactory(FSharpOption<IComponent> comp)
    {
      this.comp = comp;
    }

    /// <summary>
    /// Unwraps the stored option to a component or null and wraps it again as Some, so the cell
    /// always receives an option, which may hold null.
    /// </summary>
    internal RenderFragment Invoke(CellContext<SitePartMinStockBrief> x)
    {
      IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
      var option = FSharpOption<IComponent>.Some(component);
      return new RenderFragment(new OrderQuantityCell(x, option).Invoke);
    }
  }

  internal sealed class OrderSuggestionColumn
  {
    public Fun.Blazor.I18n.I18n i18n;

    public OrderSuggestionColumn(Fun.Blazor.I18n.I18n i18n)
    {
      this.i18n = i18n;
    }

    /// <summary>
    /// Nests title, filter and sort steps so that, from index 0, the column opens at 0, Field and
    /// Title take 1 and 2, Filterable 3, Sortable 4, CellTemplate 5, and 6 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<DynamicColumn<SitePartMinStockBrief>>(index);
      string title = i18n.tran("Domain.Purchase.OrderSuggestion", Array.Empty<object>());
      var titled = new AttrRenderFragment(new SuggestionTitleColumn(title).Invoke);
      var filterable = new AttrRenderFragment(new FilterableWrapper(titled, false).Invoke);
      var sortable = new AttrRenderFragment(new SortableWrapper(filterable, false).Invoke);
      int next = sortable.Invoke(comp, builder, index + 1);
      var option = FSharpOption<IComponent>.Some(comp);
      // The cell template is built from this column's component, so each rendered cell computes
      // its order quantity from its own row.
      builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<SitePartMinStockBrief>>(new CellTemplateFactory(option).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class PropertyAttribute
  {
    public Expression<Func<SitePartMinStockBrief, int>> Expression;

    public PropertyAttribute(Expression<Func<SitePartMinStockBrief, int>> expression)
    {
      Expression = expression;
    }

    /// <summary>
    /// A leaf step for non-nullable int properties; it writes Property at the given index and takes
    /// one slot.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Property", (object)Expression);
      return index + 1;
    }
  }

  internal sealed class TitledWrapper
  {
    public AttrRenderFragment render;
    public string Title;

    public TitledWrapper(AttrRenderFragment render, string title)
    {
      this.render = render;
      Title = title;
    }

    /// <summary>
    /// Appends Title after the wrapped step's attributes, keeping the indices in order.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int next = render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Title", (object)Title);
      return next + 1;
    }
  }

  internal sealed class MinStockColumn
  {
    public Fun.Blazor.I18n.I18n i18n;

    public MinStockColumn(Fun.Blazor.I18n.I18n i18n)
    {
      this.i18n = i18n;
    }

    /// <summary>
    /// From index 0 the column opens at 0, Property takes 1, Title 2 and Hideable 3, and 4 is
    /// returned; Hideable is false so users cannot hide the minimum column.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, int>>(index);
      Expression<Func<SitePartMinStockBrief, int>> expression = x => x.OrderMin;
      var property = new AttrRenderFragment(new PropertyAttribute(expression).Invoke);
      string title = i18n.tran("Widgets.Toolpart.MinStock", Array.Empty<object>());
      var titled = new AttrRenderFragment(new TitledWrapper(property, title).Invoke);
      bool? hideable = false;
      int next = titled.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "Hideable", (object)hideable);
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class NullablePropertyAttribute
  {
    public Expression<Func<SitePartMinStockBrief, int?>> Expression;

    public NullablePropertyAttribute(Expression<Func<SitePartMinStockBrief, int?>> expression)
    {
      Expression = expression;
    }

    /// <summary>
    /// The same one-slot Property step as the int version, but it takes a nullable expression, as
    /// PropertyColumn with an int? value type needs.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Property", (object)Expression);
      return index + 1;
    }
  }

  internal sealed class MaxStockColumn
  {
    public Fun.Blazor.I18n.I18n i18n;

    public MaxStockColumn(Fun.Blazor.I18n.I18n i18n)
    {
      this.i18n = i18n;
    }

    /// <summary>
    /// Adds Title directly instead of through a wrapper and sets no filter, sort or hide flags, so
    /// the grid's defaults apply: index 0 gives Property 1, Title 2 and returns 3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<PropertyColumn<SitePartMinStockBrief, int?>>(index);
      Expression<Func<SitePartMinStockBrief, int?>> expression = x => x.OrderMax;
      var property = new AttrRenderFragment(new NullablePropertyAttribute(expression).Invoke);
      string title = i18n.tran("Widgets.Toolpart.MaxStock", Array.Empty<object>());
      int next = property.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "Title", (object)title);
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class IntPropertyFragment2
  {
    public Expression<Func<SitePartMinStockBrief, int>> Expression;

    public IntPropertyFragment2(Expression<Func<SitePartMinStockBrief, int>> expression)
    {
      Expression = expression;
    }

    /// <summary>
    /// Writes Property for an int expression at the given index and returns the next slot, exactly
    /// like the non-nullable property step.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Property", (object)Expression);
      return index + 1;
    }
  }

  internal sealed partial class I18nHolder2
  {
    /// <summary>
    /// Holds the translator for the partial class's other parts; it is set once in the constructor.
    /// </summary>
    public Fun.Blazor.I18n.I18n i18n;

    public I18nHolder2(Fun.Blazor.I18n.I18n i18n)
    {
      this.i18n = i18n;
    }
  }
}
