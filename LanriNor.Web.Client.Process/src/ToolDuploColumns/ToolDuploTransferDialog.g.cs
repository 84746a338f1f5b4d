#pragma warning disable 1591
#pragma warning disable 1998
namespace ToolDuploColumns
{
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using MudBlazor;
  using Fun.Blazor;
  using LanriNor.Client.Process.ToolDuplo;
  using System;
  using System.Globalization;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Quotations;
  using Microsoft.FSharp.Linq.RuntimeHelpers;
  
  internal static partial class ColumnFragments2
    {
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class PlaceToolNrCellFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public PlaceToolNrCellFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x)
      {
        Microsoft.AspNetCore.Components.IComponent comp1 = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
        FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp1);
        return new RenderFragment(new ColumnFragments2.PlaceToolNrCellWriter(x, comp).Invoke);
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class PlaceToolNrColumnBuilder
    {
      public Fun.Blazor.I18n.I18n Translator;

      public PlaceToolNrColumnBuilder(Fun.Blazor.I18n.I18n i18n)
      {
        this.Translator = i18n;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(index);
        int num1 = index + 1;
        System.Linq.Expressions.Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(FSharpExpr.Cast<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(FSharpExpr.Deserialize40(typeof (ColumnFragments2), new Type[8]
        {
          typeof (LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo),
          typeof (LanriNor.Client.Process.ToolDuplo.Place),
          typeof (Func<,>),
          typeof (Nullable<>),
          typeof (int),
          typeof (Tuple<,>),
          typeof (string),
          typeof (Tuple<,,,,>)
        }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
        {
          (byte) 1,
          (byte) 1,
          (byte) 50,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 48,
          (byte) 1,
          (byte) 1,
          (byte) 51,
          (byte) 1,
          (byte) 1,
          (byte) 52,
          (byte) 1,
          (byte) 1,
          (byte) 120,
          (byte) 1,
          (byte) 1,
          (byte) 49,
          (byte) 1,
          (byte) 7,
          (byte) 68,
          (byte) 101,
          (byte) 102,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 1,
          (byte) 6,
          (byte) 80,
          (byte) 108,
          (byte) 97,
          (byte) 99,
          (byte) 101,
          (byte) 39,
          (byte) 1,
          (byte) 1,
          (byte) 53,
          (byte) 1,
          (byte) 1,
          (byte) 54,
          (byte) 1,
          (byte) 1,
          (byte) 55,
          (byte) 1,
          (byte) 10,
          (byte) 68,
          (byte) 101,
          (byte) 98,
          (byte) 117,
          (byte) 103,
          (byte) 82,
          (byte) 97,
          (byte) 110,
          (byte) 103,
          (byte) 101,
          (byte) 1,
          (byte) 104,
          (byte) 67,
          (byte) 58,
          (byte) 92,
          (byte) 85,
          (byte) 115,
          (byte) 101,
          (byte) 114,
          (byte) 115,
          (byte) 92,
          (byte) 100,
          (byte) 101,
          (byte) 118,
          (byte) 92,
          (byte) 68,
          (byte) 111,
          (byte) 99,
          (byte) 117,
          (byte) 109,
          (byte) 101,
          (byte) 110,
          (byte) 116,
          (byte) 115,
          (byte) 92,
          (byte) 67,
          (byte) 111,
          (byte) 100,
          (byte) 101,
          (byte) 92,
          (byte) 83,
          (byte) 119,
          (byte) 105,
          (byte) 115,
          (byte) 115,
          (byte) 92,
          (byte) 102,
          (byte) 115,
          (byte) 104,
          (byte) 97,
          (byte) 114,
          (byte) 112,
          (byte) 92,
          (byte) 83,
          (byte) 114,
          (byte) 99,
          (byte) 92,
          (byte) 87,
          (byte) 105,
          (byte) 110,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 46,
          (byte) 67,
          (byte) 108,
          (byte) 105,
          (byte) 101,
          (byte) 110,
          (byte) 116,
          (byte) 46,
          (byte) 80,
          (byte) 114,
          (byte) 111,
          (byte) 99,
          (byte) 101,
          (byte) 115,
          (byte) 115,
          (byte) 92,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 68,
          (byte) 117,
          (byte) 112,
          (byte) 108,
          (byte) 111,
          (byte) 92,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 68,
          (byte) 117,
          (byte) 112,
          (byte) 108,
          (byte) 111,
          (byte) 84,
          (byte) 114,
          (byte) 97,
          (byte) 110,
          (byte) 115,
          (byte) 102,
          (byte) 101,
          (byte) 114,
          (byte) 68,
          (byte) 105,
          (byte) 97,
          (byte) 108,
          (byte) 111,
          (byte) 103,
          (byte) 46,
          (byte) 102,
          (byte) 115,
          (byte) 0,
          (byte) 128,
          (byte) 231,
          (byte) 5,
          (byte) 0,
          (byte) 33,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 2,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 3,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 2,
          (byte) 5,
          (byte) 1,
          (byte) 2,
          (byte) 2,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 4,
          (byte) 6,
          (byte) 1,
          (byte) 7,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 25,
          (byte) 2,
          (byte) 1,
          (byte) 8,
          (byte) 1,
          (byte) 2,
          (byte) 6,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 8,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 9,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 11,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 12,
          (byte) 12,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 8,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 11,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 12,
          (byte) 13,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 129,
          (byte) 75,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 52,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 129,
          (byte) 75,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 79,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0
        })));
        Fun.Blazor.AttrRenderFragment attrRenderFragment1 = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.PlaceToolNrPropertyWriter(expression).Invoke);
        string title = this.Translator.tran("Domain.Location.Place.DefToolNr", Array.Empty<object>());
        Fun.Blazor.AttrRenderFragment attrRenderFragment3 = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.PlaceToolNrTitleWriter(attrRenderFragment1, title).Invoke);
        int num3 = attrRenderFragment3.Invoke(comp, builder, num1);
        builder.AddAttribute(num3, "CellTemplate", (object) new RenderFragment<MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new ColumnFragments2.PlaceToolNrCellFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        int num4 = num3 + 1;
        builder.CloseComponent();
        return num4;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NullableIntPropertyWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> Expression;

      public NullableIntPropertyWriter(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> x)
      {
        this.Expression = x;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.Expression);
        return index + 1;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class TitleAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public TitleAttributeWriter(Fun.Blazor.AttrRenderFragment render, string x)
      {
        this.render = render;
        this.Title = x;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", (object) this.Title);
        return num + 1;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class PlaceNumberCellWriter
    {
      public MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> Cell;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public PlaceNumberCellWriter(MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.Cell = x;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        tb.OpenElement(0, ((IElementBuilder) DslElements_generated.span).Name);
        FSharpOption<LanriNor.Client.Process.ToolDuplo.Place> place = this.Cell.Item.place;
        FSharpOption<string> some;
        if (place != null)
        {
          LanriNor.Client.Process.ToolDuplo.Place placeValue = place.Value;
          int? defDuploNr = placeValue.defDuploNrValue;
          some = FSharpOption<string>.Some(defDuploNr.HasValue && defDuploNr.Value > 0 ? defDuploNr.Value.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture) : string.Empty);
        }
        else
          some = (FSharpOption<string>) null;
        string str = some != null ? some.Value : string.Empty;
        tb.AddContent(1, str);
        tb.CloseElement();
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class PlaceNumberCellFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public PlaceNumberCellFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x)
      {
        Microsoft.AspNetCore.Components.IComponent comp1 = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
        FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp1);
        return new RenderFragment(new ColumnFragments2.PlaceNumberCellWriter(x, comp).Invoke);
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class PlaceDuploColumnBuilder
    {
      public Fun.Blazor.I18n.I18n Translator;

      public PlaceDuploColumnBuilder(Fun.Blazor.I18n.I18n i18n)
      {
        this.Translator = i18n;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(index);
        int num1 = index + 1;
        System.Linq.Expressions.Expression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> expression = LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(FSharpExpr.Cast<Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>(FSharpExpr.Deserialize40(typeof (ColumnFragments2), new Type[8]
        {
          typeof (LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo),
          typeof (LanriNor.Client.Process.ToolDuplo.Place),
          typeof (Func<,>),
          typeof (Nullable<>),
          typeof (int),
          typeof (Tuple<,>),
          typeof (string),
          typeof (Tuple<,,,,>)
        }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
        {
          (byte) 1,
          (byte) 1,
          (byte) 50,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 48,
          (byte) 1,
          (byte) 1,
          (byte) 51,
          (byte) 1,
          (byte) 1,
          (byte) 52,
          (byte) 1,
          (byte) 1,
          (byte) 120,
          (byte) 1,
          (byte) 1,
          (byte) 49,
          (byte) 1,
          (byte) 10,
          (byte) 68,
          (byte) 101,
          (byte) 102,
          (byte) 68,
          (byte) 117,
          (byte) 112,
          (byte) 108,
          (byte) 111,
          (byte) 78,
          (byte) 114,
          (byte) 1,
          (byte) 6,
          (byte) 80,
          (byte) 108,
          (byte) 97,
          (byte) 99,
          (byte) 101,
          (byte) 39,
          (byte) 1,
          (byte) 1,
          (byte) 53,
          (byte) 1,
          (byte) 1,
          (byte) 54,
          (byte) 1,
          (byte) 1,
          (byte) 55,
          (byte) 1,
          (byte) 10,
          (byte) 68,
          (byte) 101,
          (byte) 98,
          (byte) 117,
          (byte) 103,
          (byte) 82,
          (byte) 97,
          (byte) 110,
          (byte) 103,
          (byte) 101,
          (byte) 1,
          (byte) 104,
          (byte) 67,
          (byte) 58,
          (byte) 92,
          (byte) 85,
          (byte) 115,
          (byte) 101,
          (byte) 114,
          (byte) 115,
          (byte) 92,
          (byte) 100,
          (byte) 101,
          (byte) 118,
          (byte) 92,
          (byte) 68,
          (byte) 111,
          (byte) 99,
          (byte) 117,
          (byte) 109,
          (byte) 101,
          (byte) 110,
          (byte) 116,
          (byte) 115,
          (byte) 92,
          (byte) 67,
          (byte) 111,
          (byte) 100,
          (byte) 101,
          (byte) 92,
          (byte) 83,
          (byte) 119,
          (byte) 105,
          (byte) 115,
          (byte) 115,
          (byte) 92,
          (byte) 102,
          (byte) 115,
          (byte) 104,
          (byte) 97,
          (byte) 114,
          (byte) 112,
          (byte) 92,
          (byte) 83,
          (byte) 114,
          (byte) 99,
          (byte) 92,
          (byte) 87,
          (byte) 105,
          (byte) 110,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 46,
          (byte) 67,
          (byte) 108,
          (byte) 105,
          (byte) 101,
          (byte) 110,
          (byte) 116,
          (byte) 46,
          (byte) 80,
          (byte) 114,
          (byte) 111,
          (byte) 99,
          (byte) 101,
          (byte) 115,
          (byte) 115,
          (byte) 92,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 68,
          (byte) 117,
          (byte) 112,
          (byte) 108,
          (byte) 111,
          (byte) 92,
          (byte) 84,
          (byte) 111,
          (byte) 111,
          (byte) 108,
          (byte) 68,
          (byte) 117,
          (byte) 112,
          (byte) 108,
          (byte) 111,
          (byte) 84,
          (byte) 114,
          (byte) 97,
          (byte) 110,
          (byte) 115,
          (byte) 102,
          (byte) 101,
          (byte) 114,
          (byte) 68,
          (byte) 105,
          (byte) 97,
          (byte) 108,
          (byte) 111,
          (byte) 103,
          (byte) 46,
          (byte) 102,
          (byte) 115,
          (byte) 0,
          (byte) 128,
          (byte) 231,
          (byte) 5,
          (byte) 0,
          (byte) 33,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 2,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 3,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 2,
          (byte) 5,
          (byte) 1,
          (byte) 2,
          (byte) 2,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 4,
          (byte) 6,
          (byte) 1,
          (byte) 7,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 25,
          (byte) 2,
          (byte) 1,
          (byte) 8,
          (byte) 1,
          (byte) 2,
          (byte) 6,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 8,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 9,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 11,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 12,
          (byte) 12,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 8,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 11,
          (byte) 1,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 12,
          (byte) 13,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 10,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 129,
          (byte) 89,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 52,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 129,
          (byte) 89,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 1,
          (byte) 0,
          (byte) 20,
          (byte) 82,
          (byte) 1,
          (byte) 1,
          (byte) 2,
          (byte) 4,
          (byte) 1,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0,
          (byte) 0
        })));
        Fun.Blazor.AttrRenderFragment attrRenderFragment1 = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.NullableIntPropertyWriter(expression).Invoke);
        string title = this.Translator.tran("Domain.Location.Place.DefDuploNr", Array.Empty<object>());
        Fun.Blazor.AttrRenderFragment attrRenderFragment3 = new Fun.Blazor.AttrRenderFragment(new ColumnFragments2.TitleAttributeWriter(attrRenderFragment1, title).Invoke);
        int num3 = attrRenderFragment3.Invoke(comp, builder, num1);
        builder.AddAttribute(num3, "CellTemplate", (object) new RenderFragment<MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new ColumnFragments2.PlaceNumberCellFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
        int num4 = num3 + 1;
        builder.CloseComponent();
        return num4;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DuploNullableIntPropertyWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> Expression;

      public DuploNullableIntPropertyWriter(System.Linq.Expressions.Expression<System.Func<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>> x)
      {
        this.Expression = x;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", (object) this.Expression);
        return index + 1;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DuploTitleAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;

      public DuploTitleAttributeWriter(Fun.Blazor.AttrRenderFragment render, string x)
      {
        this.render = render;
        this.Title = x;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", (object) this.Title);
        return num + 1;
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DuploNumberCellWriter
    {
      public MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> Cell;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public DuploNumberCellWriter(MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.Cell = x;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        tb.OpenElement(0, ((IElementBuilder) DslElements_generated.span).Name);
        FSharpOption<LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuploOption = this.Cell.Item.toolDuplo;
        FSharpOption<string> some;
        if (toolDuploOption != null)
        {
          LanriNor.Client.Process.ToolDuplo.ToolDuplo toolDuplo = toolDuploOption.Value;
          int? toolNr = toolDuplo.toolNr;
          object obj = (object) toolNr;
          string str1;
          if (obj is IFormattable formattable)
          {
            string toolDupDef = formattable.ToString((string) null, (IFormatProvider) CultureInfo.InvariantCulture);
            str1 = toolDupDef ?? "";
          }
          else
          {
            int? nullable = toolNr;
            string toolDupDef = nullable.ToString();
            str1 = toolDupDef ?? "";
          }
          some = FSharpOption<string>.Some(str1);
        }
        else
          some = (FSharpOption<string>) null;
        string str = some != null ? some.Value : string.Empty;
        tb.AddContent(1, str);
        tb.CloseElement();
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class DuploNumberCellFactory
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public DuploNumberCellFactory(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x)
      {
        Microsoft.AspNetCore.Components.IComponent comp1 = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null);
        FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp1);
        return new RenderFragment(new ColumnFragments2.DuploNumberCellWriter(x, comp).Invoke);
      }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed partial class NullableIntColumn
    {
      public Fun.Blazor.I18n.I18n Translator;

      public NullableIntColumn(Fun.Blazor.I18n.I18n i18n)
      {
        this.Translator = i18n;
      }
    }
  }
}
