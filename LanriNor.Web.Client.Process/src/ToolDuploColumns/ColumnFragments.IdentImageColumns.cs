/*
 * Builds Blazor render-tree content for data-grid columns whose rows are LocationPlaceDuplo items.
 * Each column builder opens a column component and then runs a chain of AttrRenderFragment links.
 * Each link may call the link it wraps, adds its own attribute, and returns the next free sequence
 * number. After the chain, the builder adds a CellTemplate whose per-row factory captures the
 * calling component wrapped in an F# option, then closes the component. Every builder returns the
 * sequence number after its last attribute, so builders can be called one after another on the
 * same RenderTreeBuilder.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static partial class ColumnFragments {
  internal sealed partial class CellRenderContext {
    /// <summary>
    /// Opens a dynamic column at index, applies a three-link attribute chain starting at index+1,
    /// then adds CellTemplate at the number the chain returns; the cell factory receives this
    /// context's captured target ids, callbacks, translator, rights flags and the component.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<DynamicColumn<LocationPlaceDuplo>>(index);
      int num = index + 1;
      Nullable<bool> flag = false;
      AttrRenderFragment renderFilterable =
        new AttrRenderFragment(new ActionsFilterableBinder(flag).Invoke);
      // Nullable<bool> is a value type, so each link keeps the value it was given at construction;
      // resetting flag here does not change the earlier link.
      flag = false;
      AttrRenderFragment renderSorting =
        new AttrRenderFragment(new SortableAttributeFragment(renderFilterable, flag).Invoke);
      flag = false;
      AttrRenderFragment render =
        new AttrRenderFragment(new HideableAttributeFragment(renderSorting, flag).Invoke);
      // The outermost link runs the inner links first, so the attributes are written innermost
      // first, each with the next sequence number.
      int num2 = render.Invoke(comp, builder, num);
      FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(num2, "CellTemplate",
        (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new CellRenderFactory(
          targetPlaceId, targetLocationId, onTransformed, hook, i18n,
          hasAllWriteRightsForEditDuplo, hasATransferRightsForDuplo, hasRightsForEditPlace,
          someComp).Invoke));
      int num3 = num2 + 1;
      builder.CloseComponent();
      return num3;
    }
  }

  /// <summary>
  /// Attribute link with no inner link: it writes the stored expression as the Property attribute
  /// at index and consumes one sequence number.
  /// </summary>
  internal sealed class PropertyExpressionHolder {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;
    public PropertyExpressionHolder(Expression<Func<LocationPlaceDuplo, int>> propertyExpression) {
      PropertyExpression = propertyExpression;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Property", (object)PropertyExpression);
      return index + 1;
    }
  }

  /// <summary>
  /// Runs the wrapped link first and then writes Title at the number it returned, so the title
  /// always follows the wrapped attributes.
  /// </summary>
  internal sealed class TitledRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Title;
    public TitledRender(AttrRenderFragment render, string title) {
      this.render = render;
      Title = title;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "Title", (object)Title);
      return num + 1;
    }
  }

  /// <summary>
  /// Renders one grid cell as a span holding the row's toolDuplo id; the stored comp is kept but
  /// not read here.
  /// </summary>
  internal sealed class ToolCellContent {
    public CellContext<LocationPlaceDuplo> Context;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ToolCellContent(CellContext<LocationPlaceDuplo> context, FSharpOption<IComponent> comp) {
      Context = context;
      this.comp = comp;
    }
    internal void Invoke(RenderTreeBuilder tb) {
      tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
      FSharpOption<ToolDuplo> toolDuplo = Context.Item.toolDuplo;
      // An F# option that is None is null at runtime, so a row with no toolDuplo shows an empty
      // span; id 42 renders as "42" whatever the current culture.
      string text = toolDuplo != null
        ? toolDuplo.Value.id.ToString(null, CultureInfo.InvariantCulture)
        : string.Empty;
      // Sequence numbers 0 and 1 are local to this fragment, so fixed values do not clash with the
      // column's numbering.
      tb.AddContent(1, text);
      tb.CloseElement();
    }
  }

  /// <summary>
  /// Cell template factory for the ident column; it is called once per row context and returns a
  /// fragment bound to that row.
  /// </summary>
  internal sealed class CellContentFragment {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public CellContentFragment(FSharpOption<IComponent> comp) {
      this.comp = comp;
    }
    internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> context) {
      // Unwraps the option to the component, or null when it is None, and rewraps it in Some, so
      // ToolCellContent always gets Some, possibly holding null.
      IComponent component = Operators.DefaultArg<IComponent>(comp, null);
      FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
      return new RenderFragment(new ToolCellContent(context, someComp).Invoke);
    }
  }

  internal sealed class IdentNrColumn {
    public Fun.Blazor.I18n.I18n i18n;
    public IdentNrColumn(Fun.Blazor.I18n.I18n i18n) {
      this.i18n = i18n;
    }
    /// <summary>
    /// Builds a property column. With index 5, the component opens at 5, Property is written at 6,
    /// Title at 7 and CellTemplate at 8, and the method returns 9.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, int>>(index);
      int num = index + 1;
      Expression<Func<LocationPlaceDuplo, int>> property = x => x.toolDuplo.Value.id;
      AttrRenderFragment renderProperty =
        new AttrRenderFragment(new PropertyExpressionHolder(property).Invoke);
      // The header text is the translation of a fixed key with no format arguments, looked up each
      // time the column renders.
      string headerText = i18n.tran("Domain.Duplicate.IdentNr", Array.Empty<object>());
      AttrRenderFragment render =
        new AttrRenderFragment(new TitledRender(renderProperty, headerText).Invoke);
      int num2 = render.Invoke(comp, builder, num);
      FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(num2, "CellTemplate",
        (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new CellContentFragment(someComp).Invoke));
      int num3 = num2 + 1;
      builder.CloseComponent();
      return num3;
    }
  }

  /// <summary>
  /// Innermost link for the image column: it writes a fixed Field name and then the Sortable flag
  /// and consumes two sequence numbers.
  /// </summary>
  internal sealed class ToolImageSortable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Nullable<bool> Sortable;
    public ToolImageSortable(Nullable<bool> sortable) {
      Sortable = sortable;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Field", (object)"ToolImage");
      int num = index + 1;
      builder.AddAttribute(num, "Sortable", Sortable);
      return num + 1;
    }
  }

  /// <summary>
  /// Runs the wrapped link, then writes Filterable after it and consumes one more sequence number.
  /// </summary>
  internal sealed class FilterableRender {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Nullable<bool> Filterable;
    public FilterableRender(AttrRenderFragment render, Nullable<bool> filterable) {
      this.render = render;
      Filterable = filterable;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "Filterable", Filterable);
      return num + 1;
    }
  }

  internal sealed partial class CellContextHolder {
    public CellContext<LocationPlaceDuplo> ctx;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    /// <summary>
    /// Pairs one row's cell context with the component option for the per-cell fragment built by
    /// CellContentFactory.
    /// </summary>
    public CellContextHolder(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp) {
      this.ctx = ctx;
      this.comp = comp;
    }
  }

  /// <summary>
  /// Cell template factory for the image column: per row it unwraps and rewraps the component like
  /// CellContentFragment and binds the row to a CellContextHolder.
  /// </summary>
  internal sealed class CellContentFactory {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public CellContentFactory(FSharpOption<IComponent> comp) {
      this.comp = comp;
    }
    internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx) {
      IComponent component = Operators.DefaultArg<IComponent>(comp, null);
      FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(component);
      return new RenderFragment(new CellContextHolder(ctx, someComp).Invoke);
    }
  }

  internal static class ToolImageColumn {
    /// <summary>
    /// Stateless column builder. With index 10, the component opens at 10, Field is written at 11,
    /// Sortable at 12, Filterable at 13 and CellTemplate at 14, and the method returns 15.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<DynamicColumn<LocationPlaceDuplo>>(index);
      int num = index + 1;
      Nullable<bool> flag = false;
      AttrRenderFragment renderSorting =
        new AttrRenderFragment(new ToolImageSortable(flag).Invoke);
      flag = false;
      AttrRenderFragment render =
        new AttrRenderFragment(new FilterableRender(renderSorting, flag).Invoke);
      int num2 = render.Invoke(comp, builder, num);
      FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
      builder.AddAttribute(num2, "CellTemplate",
        (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new CellContentFactory(someComp).Invoke));
      int num3 = num2 + 1;
      builder.CloseComponent();
      return num3;
    }
  }

  /// <summary>
  /// Same behaviour as PropertyExpressionHolder: it writes Property at index and returns index+1.
  /// </summary>
  internal sealed class PropertyExpressionAttribute {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;
    public PropertyExpressionAttribute(Expression<Func<LocationPlaceDuplo, int>> propertyExpression) {
      PropertyExpression = propertyExpression;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Property", (object)PropertyExpression);
      return index + 1;
    }
  }

  /// <summary>
  /// Same behaviour as TitledRender: the wrapped attributes come first, then Title, with one extra
  /// sequence number.
  /// </summary>
  internal sealed class TitledRenderNoSort {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Title;
    public TitledRenderNoSort(AttrRenderFragment render, string title) {
      this.render = render;
      Title = title;
    }
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int num = render.Invoke(comp, builder, index);
      builder.AddAttribute(num, "Title", (object)Title);
      return num + 1;
    }
  }

  /// <summary>
  /// Writes nothing and returns index unchanged, so it can sit in a chain without shifting later
  /// sequence numbers.
  /// </summary>
  internal static class PassThroughRenderer {
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      return index;
    }
  }

  internal sealed class RenderBody {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public RenderBody(NodeRenderFragment render, FSharpOption<IComponent> comp) {
      this.render = render;
      this.comp = comp;
    }
    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment: it unwraps the component option, passing
    /// null for None, starts numbering at 0 and discards the returned sequence number.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb) {
      render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
    }
  }

  /// <summary>
  /// Holds a tool component together with the calling component option for later rendering.
  /// </summary>
  internal sealed class ToolComponentHolder {
    public IToolComponent toolComp;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public ToolComponentHolder(IToolComponent toolComp, FSharpOption<IComponent> comp) {
      this.toolComp = toolComp;
      this.comp = comp;
    }
  }

  internal sealed partial class ToolComponentI18nHolder {
    public IToolComponent toolComp;
    public Fun.Blazor.I18n.I18n i18n;
    /// <summary>
    /// Holds a tool component together with the translator used to render text for it.
    /// </summary>
    public ToolComponentI18nHolder(IToolComponent toolComp, Fun.Blazor.I18n.I18n i18n) {
      this.toolComp = toolComp;
      this.i18n = i18n;
    }
  }
}
