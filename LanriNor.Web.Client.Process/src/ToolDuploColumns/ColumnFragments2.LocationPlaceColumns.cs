/*
 * Builds MudBlazor data-grid columns for LocationPlaceDuplo rows, each as an Invoke method that
 * writes one PropertyColumn into a Blazor RenderTreeBuilder. The int-returning Invoke methods take
 * the next free sequence number and return the number after the last one they used, so they can be
 * chained. A column opens its component and passes the following number to a small writer that
 * adds the "Property" selector. It then adds "Title" and, for the place-number column, a
 * "CellTemplate", before closing. Titles are either fixed text or looked up through an I18n
 * translator that the column object holds.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using System;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
  static partial class ColumnFragments2
  {
    /// <summary>
    /// Writes an int-valued PropertyColumn with the fixed title "L#". Its selector is rebuilt from
    /// serialized F# quotation data on every call, turned into a LINQ expression and handed to
    /// PropertyExpressionFragment, which writes the column's attributes starting right after the
    /// component frame.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet=global::System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class LocationIdColumn
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int result;
        {
          var bldSpecialName = index;
          // The post-increment gives the component frame the number passed in and leaves the next
          // one for its attributes. For example, index 5 opens the component at 5 and attribute
          // writing starts at 6.
          builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, int>>(bldSpecialName ++);
          int result_;
          int bldSpecialName_1 = bldSpecialName;
          int result_1;
          // Deserialize40 rebuilds the quotation from the type table and the data. Cast fixes its
          // type as a function from a row to an int, and QuotationToLambdaExpression converts it
          // to an Expression<Func<LocationPlaceDuplo,int>>, the expression-tree form a MudBlazor
          // PropertyColumn takes as its Property rather than a compiled delegate.
          var bldPrintfR = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<LocationPlaceDuplo, int>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<LocationPlaceDuplo, int>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::ToolDuploColumns.ColumnFragments2), new global::System.Type[]{typeof(LocationPlaceDuplo), typeof(Location), typeof(global::System.Func<,>), typeof(int), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>)}, System.Array.Empty<global::System.Type>(), System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 10, 76, 111, 99, 97, 116, 105, 111, 110, 73, 100, 1, 8, 76, 111, 99, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 16, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 16, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 84, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0})));
          var bldSpecialName_2 = (new AttrRenderFragment(new ColumnFragments2.PropertyExpressionFragment(bldPrintfR).Invoke));
          // The fragment's return value is the next free number, and Title takes it. Using the
          // original index here would make two attributes share one sequence number.
          int bldSpecialName_4 = bldSpecialName_2.Invoke(comp, builder, bldSpecialName_1);
          builder.AddAttribute(bldSpecialName_4, "Title", ((object)"L#"));
          // One past the Title number is returned, so a caller that chains another column after
          // this one continues without reusing a number.
          result_ = bldSpecialName_4 + 1;
          // The component is closed only after all of its attributes are added, because Blazor
          // attaches attributes to the most recently opened frame.
          builder.CloseComponent();
          result_1 = result_;
          result = result_1;
        }
        return result;
      }
    }

    /// <summary>
    /// Attribute writer for a string-valued selector, passed on as the column's "Property"
    /// parameter. It uses exactly one sequence number: called with 6, it writes at 6 and returns 7.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationNameProperty
    {
      /// <summary>
      /// Set once by the constructor and read on each Invoke; hidden from the debugger's variable
      /// view.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression;
      public LocationNameProperty(global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression)
      {
        this.PropertyExpression = PropertyExpression;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var bldSpecialName = index;
        builder.AddAttribute(bldSpecialName, "Property", ((object)PropertyExpression));
        return bldSpecialName + 1;
      }
    }

    /// <summary>
    /// Writes a string-valued PropertyColumn whose title is the translation of the key
    /// Domain.Location.UpLocation. The selector comes from quotation data, as in LocationIdColumn,
    /// but is written through LocationNameProperty.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class UpLocationColumn
    {
      /// <summary>
      /// Translator given at construction and used for the column title on every render.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      public UpLocationColumn(global::Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int result;
        {
          var bldSpecialName = index;
          builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, string>>(bldSpecialName ++);
          int result_;
          int bldSpecialName_1 = bldSpecialName;
          int result_1;
          // The same quotation-to-expression conversion as in LocationIdColumn, typed this time
          // for a string result, so it matches PropertyColumn<LocationPlaceDuplo, string>.
          var bldPrintfR = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<LocationPlaceDuplo, string>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<LocationPlaceDuplo, string>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::ToolDuploColumns.ColumnFragments2), new global::System.Type[]{typeof(LocationPlaceDuplo), typeof(Location), typeof(global::System.Func<,>), typeof(string), typeof(global::System.Tuple<,>), typeof(global::System.Tuple<,,,,>), typeof(int)}, System.Array.Empty<global::System.Type>(), System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 4, 78, 97, 109, 101, 1, 8, 76, 111, 99, 97, 116, 105, 111, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 219, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 4, 2, 1, 7, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 3, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 20, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 129, 20, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0})));
          var bldSpecialName_2 = (new AttrRenderFragment(new ColumnFragments2.LocationNameProperty(bldPrintfR).Invoke));
          // The title is translated on each call rather than once in the constructor, so it takes
          // whatever the translator returns when the grid renders.
          string text = i18n.tran("Domain.Location.UpLocation", System.Array.Empty<object>());
          // Worked numbers: with index 8, the component opens at 8, LocationNameProperty writes
          // Property at 9 and returns 10, Title goes at 10, and the method returns 11.
          int bldSpecialName_3 = bldSpecialName_2.Invoke(comp, builder, bldSpecialName_1);
          builder.AddAttribute(bldSpecialName_3, "Title", ((object)(text)));
          result_ = bldSpecialName_3 + 1;
          builder.CloseComponent();
          result_1 = result_;
          result = result_1;
        }
        return result;
      }
    }

    /// <summary>
    /// Attribute writer for an int-valued selector, written as the column's "Property" parameter.
    /// It uses one sequence number and returns the next. PlaceIdColumn wraps it in
    /// PlaceTitleWrapper.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class IdProperty
    {
      /// <summary>
      /// Expression stored by the constructor and passed unchanged on every Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, int>> PropertyExpression;
      public IdProperty(global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, int>> PropertyExpression)
      {
        this.PropertyExpression = PropertyExpression;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var bldSpecialName = index;
        builder.AddAttribute(bldSpecialName, "Property", ((object)PropertyExpression));
        return bldSpecialName + 1;
      }
    }

    /// <summary>
    /// Chains another attribute writer with the fixed title "P#". It runs the wrapped writer first
    /// and places Title at the number that writer returns. Wrapping IdProperty with index 11 gives
    /// Property at 11, Title at 12, and 13 returned.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceTitleWrapper
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      public PlaceTitleWrapper(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The order matters: Title must use the number the inner writer returns, not index, or it
        // would collide with the inner writer's attribute.
        var bldSpecialName = render.Invoke(comp, builder, index);
        builder.AddAttribute(bldSpecialName, "Title", ((object)"P#"));
        return bldSpecialName + 1;
      }
    }

    /// <summary>
    /// Cell body for one row: a span holding the row's place number, or an empty span when the row
    /// has no place.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceCellContent
    {
      /// <summary>
      /// Grid-supplied context for the cell being drawn; its Item is the row.
      /// </summary>
      public global::MudBlazor.CellContext<LocationPlaceDuplo> ctx;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public PlaceCellContent(global::MudBlazor.CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
      {
        this.ctx = ctx;
        this.comp = comp;
      }
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // The sequence numbers 0 and 1 are constants inside this fragment, which writes into the
        // builder it is given rather than following the column's counter. They stay the same
        // across renders.
        tb.OpenElement(0, ((IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
        {
          // place is an F# option, and None is represented as null. So the null test is the "no
          // place" branch, and Value is read only when a place exists; otherwise the span stays
          // empty.
          var placeOption = ctx.Item.place;
          if (placeOption != null)
          {
            var place = placeOption.Value;
            // placeNumber is boxed and added as text content inside the span.
            tb.AddContent(1, ((object)place.placeNumber));
          }
        }
        tb.CloseElement();
      }
    }

    /// <summary>
    /// The grid calls this factory with a cell's CellContext, and it returns a RenderFragment bound
    /// to that row. A new PlaceCellContent is made on each call, so fragments for different rows
    /// share no state.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class CellTemplateFactory2
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public CellTemplateFactory2(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }
      internal RenderFragment Invoke(global::MudBlazor.CellContext<LocationPlaceDuplo> ctx)
      {
        // DefaultArg unwraps the option and gives null when it is None. The result is then wrapped
        // in Some again before it is stored in the cell content.
        var clo0 = global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, ((IComponent)null));
        return new RenderFragment(new ColumnFragments2.PlaceCellContent(ctx, FSharpOption<IComponent>.Some(clo0)).Invoke);
      }
    }

    /// <summary>
    /// Writes an int-valued PropertyColumn titled "P#" whose cells are drawn by a custom template
    /// instead of the default text. Unlike the other columns, it uses three attributes, so it
    /// consumes four sequence numbers in total.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class PlaceIdColumn
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int result;
        {
          var bldSpecialName = index;
          // The component frame takes the incoming number, and its three attributes follow it in
          // order.
          builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, int>>(bldSpecialName ++);
          int result_;
          int bldSpecialName_1 = bldSpecialName;
          int result_1;
          // Same quotation-to-expression conversion as the other int column, but with Place in the
          // type table, so the selector reaches into the row's place.
          var bldPrintfR = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<LocationPlaceDuplo, int>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<LocationPlaceDuplo, int>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::ToolDuploColumns.ColumnFragments2), new global::System.Type[]{typeof(LocationPlaceDuplo), typeof(Place), typeof(global::System.Func<,>), typeof(int), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>)}, System.Array.Empty<global::System.Type>(), System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 2, 73, 100, 1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 25, 2, 1, 7, 1, 2, 5, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 129, 24, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 129, 24, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 74, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0})));
          var bldSpecialName_2 = (new AttrRenderFragment(new ColumnFragments2.IdProperty(bldPrintfR).Invoke));
          // IdProperty is wrapped in PlaceTitleWrapper, so one call writes Property and then
          // Title, and returns the number after Title.
          var bldSpecialName_3 = (new AttrRenderFragment(new ColumnFragments2.PlaceTitleWrapper(bldSpecialName_2).Invoke));
          int bldSpecialName_4 = bldSpecialName_3.Invoke(comp, builder, bldSpecialName_1);
          {
            var bldSpecialName_5 = bldSpecialName_4;
            var bldSpecialName_6 = ((global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder)builder);
            var bldSpecialName_7 = "CellTemplate";
            // The component passed in is wrapped as Some so the cell template factory can carry it
            // to every cell fragment.
            FSharpOption<IComponent> clo0 = FSharpOption<IComponent>.Some(comp);
            // CellTemplate is a generic RenderFragment over the grid's cell context. The factory's
            // Invoke is its delegate, and this attribute takes the number after Title.
            bldSpecialName_6.AddAttribute(bldSpecialName_5, bldSpecialName_7, ((object)(new RenderFragment<global::MudBlazor.CellContext<LocationPlaceDuplo>>(new ColumnFragments2.CellTemplateFactory2(clo0).Invoke))));
            // Worked numbers: with index 10, the component opens at 10, Property is at 11, Title
            // at 12 and CellTemplate at 13. The method returns 14.
            result_ = bldSpecialName_4 + 1;
            builder.CloseComponent();
            result_1 = result_;
          }
          result = result_1;
        }
        return result;
      }
    }

    /// <summary>
    /// Attribute writer for a string selector, added as the "Property" parameter with a single
    /// sequence number, as in LocationNameProperty. PlaceNameColumn uses it.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceNameProperty
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression;
      public PlaceNameProperty(global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, string>> PropertyExpression)
      {
        this.PropertyExpression = PropertyExpression;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var bldSpecialName = index;
        builder.AddAttribute(bldSpecialName, "Property", ((object)PropertyExpression));
        return bldSpecialName + 1;
      }
    }

    /// <summary>
    /// Writes a string-valued PropertyColumn for a place name, titled with the translation of
    /// PCS.frmPlaces.Name.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceNameColumn
    {
      /// <summary>
      /// Translator supplied at construction and used for the title on every render.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      public PlaceNameColumn(global::Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int result;
        {
          var bldSpecialName = index;
          // The component opens at the incoming number, and the next number goes to
          // PlaceNameProperty.
          builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, string>>(bldSpecialName ++);
          int result_;
          int bldSpecialName_1 = bldSpecialName;
          int result_1;
          // The quotation names the place as Place', which the C# record has as PlaceOrDefault (as the planner's columns read it).
          var bldPrintfR = (global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, string>>)(x => x.PlaceOrDefault.Name);
          // This selector is a C# lambda compiled straight to an expression tree, so no quotation
          // conversion runs when this column renders.
          var bldSpecialName_2 = (new AttrRenderFragment(new ColumnFragments2.PlaceNameProperty(bldPrintfR).Invoke));
          // The translation is looked up before the attributes are written, but Title is still
          // added after Property, so sequence numbers keep increasing.
          string name = i18n.tran("PCS.frmPlaces.Name", System.Array.Empty<object>());
          int bldSpecialName_3 = bldSpecialName_2.Invoke(comp, builder, bldSpecialName_1);
          builder.AddAttribute(bldSpecialName_3, "Title", ((object)(name)));
          // Returns one past Title. For example, index 3 gives the component at 3, Property at 4,
          // Title at 5, and returns 6.
          result_ = bldSpecialName_3 + 1;
          builder.CloseComponent();
          result_1 = result_;
          result = result_1;
        }
        return result;
      }
    }

    /// <summary>
    /// Attribute writer for a nullable int selector, written as "Property" with one sequence
    /// number. The returned number is always index plus one.
    /// </summary>
    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class NullableIdProperty
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, int?>> PropertyExpression;
      public NullableIdProperty(global::System.Linq.Expressions.Expression<global::System.Func<LocationPlaceDuplo, int?>> PropertyExpression)
      {
        this.PropertyExpression = PropertyExpression;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var bldSpecialName = index;
        builder.AddAttribute(bldSpecialName, "Property", ((object)PropertyExpression));
        return bldSpecialName + 1;
      }
    }

    [global::System.Serializable, global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), global::System.Runtime.CompilerServices.SpecialName, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class PlaceDim1Column
    {
      /// <summary>
      /// Set by the constructor; it is of the same I18n type that UpLocationColumn and
      /// PlaceNameColumn use to translate their titles.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n Translator;
      public PlaceDim1Column(global::Fun.Blazor.I18n.I18n Translator)
      {
        this.Translator = Translator;
      }
    }
  }
}
