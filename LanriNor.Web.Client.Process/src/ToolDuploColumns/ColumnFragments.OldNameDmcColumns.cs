/*
 * Builds MudBlazor grid columns for LocationPlaceDuplo rows, one per tool attribute: old name, DMC
 * and C length. A column class opens a PropertyColumn and chains small fragment objects. Each
 * fragment adds one attribute and returns the next sequence number. The column then adds a
 * CellTemplate whose factory builds a fresh cell fragment for each row context. The DMC and
 * C-length cells render a span, formatting the float in invariant culture and leaving it empty
 * when the row has no tool duplo. The optional parent component travels as an F# option from
 * column to template to cell content.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using Fun.Blazor.I18n;

using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns;

internal static partial class ColumnFragments {
  internal sealed partial class ComponentHolder {
    /// <summary>
    /// Reads OldName through ToolDuploOrDefault, so unlike the DMC and C-length cells it makes no
    /// explicit empty check. The value goes to ContentAttr as an object, and the renderer gets the
    /// comp option unwrapped to null on None and rewrapped as Some.
    /// </summary>
    internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx) {
      object oldName = ctx.Item.ToolDuploOrDefault.toolNrNavigation.OldName;
      var content = new NodeRenderFragment(new ContentAttr(oldName).Invoke);
      IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
      return new RenderFragment(new ComponentRenderer2(content, FSharpOption<IComponent>.Some(component)).Invoke);
    }
  }

  internal sealed class OldNameColumn {
    public I18n Localizer;

    public OldNameColumn(I18n i18n) {
      this.Localizer = i18n;
    }

    /// <summary>
    /// The component takes index and its attributes start at index + 1. The value returned is one
    /// past the CellTemplate attribute, so callers can chain further columns.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, string>>(index);
      Expression<Func<LocationPlaceDuplo, string>> property = x => x.ToolDuploOrDefault.toolNrNavigation.OldName;
      var propertyAttr = new AttrRenderFragment(new ExprPropertyAttr(property).Invoke);
      string title = Localizer.tran("WT.Tool.cmtOldName", Array.Empty<object>());
      var titleAttr = new AttrRenderFragment(new TitledAttr2(propertyAttr, title).Invoke);
      int next = titleAttr.Invoke(comp, builder, index + 1);
      // The template factory is invoked once per row, each time with that row's cell context.
      builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ComponentHolder(FSharpOption<IComponent>.Some(comp)).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class DmcPropertyFragment {
    public Expression<Func<LocationPlaceDuplo, float?>> PropertyExpression;

    public DmcPropertyFragment(Expression<Func<LocationPlaceDuplo, float?>> x) {
      this.PropertyExpression = x;
    }

    /// <summary>
    /// Writes a single attribute and returns index + 1, the contract the chained fragments here
    /// rely on to keep sequence numbers increasing.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Property", (object)PropertyExpression);
      return index + 1;
    }
  }

  internal sealed class DmcTitleFragment {
    public AttrRenderFragment render;
    public string Title;

    public DmcTitleFragment(AttrRenderFragment render, string x) {
      this.render = render;
      this.Title = x;
    }

    /// <summary>
    /// Runs the wrapped fragment first, so Title lands on the sequence number right after whatever
    /// the wrapped fragment used.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int seqNum = render.Invoke(comp, builder, index);
      builder.AddAttribute(seqNum, "Title", (object)Title);
      return seqNum + 1;
    }
  }

  internal sealed class DmcCellContent {
    public CellContext<LocationPlaceDuplo> ctx;
    public FSharpOption<IComponent> comp;

    public DmcCellContent(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp) {
      this.ctx = ctx;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      // Sequence numbers restart at 0 because each cell is its own fragment with its own sequence
      // space.
      tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
      FSharpOption<ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
      string text = string.Empty;
      // An F# None option is null at runtime, so a row without a tool duplo renders an empty span.
      if (toolDuplo != null) {
        float? dmc = toolDuplo.Value.toolNrNavigation.Dmc;
        // Invariant culture keeps the output independent of the user's locale: 2.5 prints as "2.5"
        // even under a comma-decimal culture, and a null Dmc gives "".
        text = dmc.HasValue ? dmc.Value.ToString(null, CultureInfo.InvariantCulture) : "";
      }
      tb.AddContent(1, text);
      tb.CloseElement();
    }
  }

  internal sealed class DmcCellTemplate {
    public FSharpOption<IComponent> comp;

    public DmcCellTemplate(FSharpOption<IComponent> comp) {
      this.comp = comp;
    }

    internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx) {
      // DefaultArg yields null for None, and the result is rewrapped in Some. The cell content
      // therefore always receives Some, possibly of null.
      IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
      return new RenderFragment(new DmcCellContent(ctx, FSharpOption<IComponent>.Some(component)).Invoke);
    }
  }

  internal sealed class DmcColumn {
    public I18n Localizer;

    public DmcColumn(I18n i18n) {
      this.Localizer = i18n;
    }

    /// <summary>
    /// With index 10, the PropertyColumn opens at 10, Property goes to 11, Title to 12 and
    /// CellTemplate to 13, and 14 is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.OpenComponent<PropertyColumn<LocationPlaceDuplo, float?>>(index);
      // The column's Property reads through ToolDuploOrDefault, while the cell template reads the
      // toolDuplo option directly and checks it for None.
      Expression<Func<LocationPlaceDuplo, float?>> property = x => x.ToolDuploOrDefault.toolNrNavigation.Dmc;
      var propertyAttr = new AttrRenderFragment(new DmcPropertyFragment(property).Invoke);
      string title = Localizer.tran("WT.Tool.cmtDMC", Array.Empty<object>());
      var titleAttr = new AttrRenderFragment(new DmcTitleFragment(propertyAttr, title).Invoke);
      int next = titleAttr.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new DmcCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  internal sealed class CLengthPropertyFragment {
    public Expression<Func<LocationPlaceDuplo, float?>> PropertyExpression;

    public CLengthPropertyFragment(Expression<Func<LocationPlaceDuplo, float?>> x) {
      this.PropertyExpression = x;
    }

    /// <summary>
    /// Follows the same single-attribute contract as the DMC property fragment, here carrying the
    /// C-length expression.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Property", (object)PropertyExpression);
      return index + 1;
    }
  }

  internal sealed class CLengthTitleFragment {
    public AttrRenderFragment render;
    public string Title;

    public CLengthTitleFragment(AttrRenderFragment render, string x) {
      this.render = render;
      this.Title = x;
    }

    /// <summary>
    /// Runs the wrapped property fragment before adding Title, mirroring the DMC title fragment.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
      int seqNum = render.Invoke(comp, builder, index);
      builder.AddAttribute(seqNum, "Title", (object)Title);
      return seqNum + 1;
    }
  }

  internal sealed class CLengthCellContent {
    public CellContext<LocationPlaceDuplo> ctx;
    public FSharpOption<IComponent> comp;

    public CLengthCellContent(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp) {
      this.ctx = ctx;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb) {
      tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
      FSharpOption<ToolDuplo> toolDuplo = ctx.Item.toolDuplo;
      string text = string.Empty;
      // A row without a tool duplo shows an empty span, and a null CLength also prints "".
      if (toolDuplo != null) {
        float? cLength = toolDuplo.Value.toolNrNavigation.CLength;
        text = cLength.HasValue ? cLength.Value.ToString(null, CultureInfo.InvariantCulture) : "";
      }
      tb.AddContent(1, text);
      tb.CloseElement();
    }
  }

  internal sealed class CLengthCellTemplate {
    public FSharpOption<IComponent> comp;

    public CLengthCellTemplate(FSharpOption<IComponent> comp) {
      this.comp = comp;
    }

    internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx) {
      // Unwraps the option to null on None and rewraps it in Some, as the DMC template does.
      IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, (IComponent)null);
      return new RenderFragment(new CLengthCellContent(ctx, FSharpOption<IComponent>.Some(component)).Invoke);
    }
  }

  internal sealed partial class CLengthColumn {
    /// <summary>
    /// Holds the I18n passed to the constructor; this class names it Translator, while the other
    /// column classes use Localizer.
    /// </summary>
    public I18n Translator;

    public CLengthColumn(I18n i18n) {
      this.Translator = i18n;
    }
  }
}
