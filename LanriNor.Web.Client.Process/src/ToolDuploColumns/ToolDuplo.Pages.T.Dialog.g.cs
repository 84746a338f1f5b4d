using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace ToolDuploColumns
{
  internal static partial class ColumnFragments2
  {
    internal sealed class DmcCellFragmentFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DmcCellFragmentFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx)
      {
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        FSharpOption<IComponent> comp_1 = FSharpOption<IComponent>.Some(comp);
        return new RenderFragment(new DmcSpanCell(ctx, comp_1).Invoke);
      }
    }

    internal sealed class DmcColumnBuilder
    {
      public global::Fun.Blazor.I18n.I18n Localizer;

      public DmcColumnBuilder(global::Fun.Blazor.I18n.I18n localizer)
      {
        this.Localizer = localizer;
      }

      internal int Invoke(
        IComponent comp,
        global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>>(index);
        int num1 = index + 1;
        Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> propertyExpression =
          x => x.toolDuplo != null ? x.toolDuplo.Value.toolNrNavigation.Dmc : null;
        global::Fun.Blazor.AttrRenderFragment propertyFragment = new global::Fun.Blazor.AttrRenderFragment(new DmcPropertyAttribute(propertyExpression).Invoke);
        string title = this.Localizer.tran("WT.Tool.cmtDMC", Array.Empty<object>());
        global::Fun.Blazor.AttrRenderFragment titledFragment = new global::Fun.Blazor.AttrRenderFragment(new DmcTitledFragment(propertyFragment, title).Invoke);
        int num2 = titledFragment.Invoke(comp, builder, num1);
        FSharpOption<IComponent> comp_ = FSharpOption<IComponent>.Some(comp);
        builder.AddAttribute(num2, "CellTemplate", (object) new RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new DmcCellFragmentFactory(comp_).Invoke));
        int num3 = num2 + 1;
        builder.CloseComponent();
        return num3;
      }
    }

    internal sealed class DmcPropertyAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> PropertyExpression;

      public DmcPropertyAttributeWriter(Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> propertyExpression)
      {
        this.PropertyExpression = propertyExpression;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.PropertyExpression);
        return index + 1;
      }
    }

    internal sealed class CLengthCellWriter
    {
      public global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public CLengthCellWriter(global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
      {
        this.ctx = ctx;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        tb.OpenElement(0, "span");
        tb.AddContent(1, (ctx.Item.toolDuplo != null ? (ctx.Item.toolDuplo.Value.toolNrNavigation.CLength.HasValue ? ctx.Item.toolDuplo.Value.toolNrNavigation.CLength.GetValueOrDefault().ToString(CultureInfo.InvariantCulture) : "") : null) ?? "");
        tb.CloseElement();
      }
    }

    internal sealed class DmcTitleAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public DmcTitleAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index_1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index_1, "Title", (object) this.Title);
        return index_1 + 1;
      }
    }

    internal sealed class CLengthCellFragmentFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public CLengthCellFragmentFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx)
      {
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        FSharpOption<IComponent> comp_1 = FSharpOption<IComponent>.Some(comp);
        return new RenderFragment(new CLengthCellWriter(ctx, comp_1).Invoke);
      }
    }

    internal sealed class CLengthColumnBuilder
    {
      public global::Fun.Blazor.I18n.I18n Localizer;

      public CLengthColumnBuilder(global::Fun.Blazor.I18n.I18n localizer)
      {
        this.Localizer = localizer;
      }

      internal int Invoke(
        IComponent comp,
        global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>>(index);
        int num1 = index + 1;
        Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> propertyExpression =
          x => x.toolDuplo != null ? x.toolDuplo.Value.toolNrNavigation.CLength : null;
        global::Fun.Blazor.AttrRenderFragment propertyFragment = new global::Fun.Blazor.AttrRenderFragment(new DmcPropertyAttributeWriter(propertyExpression).Invoke);
        string title = this.Localizer.tran("WT.Tool.cmtCLength", Array.Empty<object>());
        global::Fun.Blazor.AttrRenderFragment titledFragment = new global::Fun.Blazor.AttrRenderFragment(new DmcTitleAttributeWriter(propertyFragment, title).Invoke);
        int num2 = titledFragment.Invoke(comp, builder, num1);
        FSharpOption<IComponent> comp_ = FSharpOption<IComponent>.Some(comp);
        builder.AddAttribute(num2, "CellTemplate", (object) new RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new CLengthCellFragmentFactory(comp_).Invoke));
        int num3 = num2 + 1;
        builder.CloseComponent();
        return num3;
      }
    }

    internal sealed class CLengthPropertyAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> PropertyExpression;

      public CLengthPropertyAttributeWriter(Expression<Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, Nullable<Single>>> propertyExpression)
      {
        this.PropertyExpression = propertyExpression;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.PropertyExpression);
        return index + 1;
      }
    }

    internal sealed class CLengthTitleAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public CLengthTitleAttributeWriter(global::Fun.Blazor.AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int index_1 = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(index_1, "Title", (object) this.Title);
        return index_1 + 1;
      }
    }

    internal sealed class RCollCellWriter
    {
      public global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public RCollCellWriter(global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
      {
        this.ctx = ctx;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        tb.OpenElement(0, "span");
        tb.AddContent(1, (ctx.Item.toolDuplo != null ? (ctx.Item.toolDuplo.Value.toolNrNavigation.RColl.HasValue ? ctx.Item.toolDuplo.Value.toolNrNavigation.RColl.GetValueOrDefault().ToString(CultureInfo.InvariantCulture) : "") : null) ?? "");
        tb.CloseElement();
      }
    }

    internal sealed class RCollCellFragmentFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public RCollCellFragmentFactory(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx)
      {
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        FSharpOption<IComponent> comp_1 = FSharpOption<IComponent>.Some(comp);
        return new RenderFragment(new RCollCellWriter(ctx, comp_1).Invoke);
      }
    }

    internal sealed partial class LocalizerHolder
    {
      public global::Fun.Blazor.I18n.I18n Localizer;

      public LocalizerHolder(global::Fun.Blazor.I18n.I18n localizer)
      {
        this.Localizer = localizer;
      }
    }
  }
}
