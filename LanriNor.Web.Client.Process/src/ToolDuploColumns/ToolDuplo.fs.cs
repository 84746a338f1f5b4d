/*
 * Builds MudBlazor PropertyColumn components for a data grid of LocationPlaceDuplo rows, writing
 * directly into a Blazor RenderTreeBuilder. Each column class's Invoke opens a PropertyColumn at
 * the sequence number it is given and rebuilds the column's Property lambda from a serialized F#
 * quotation. It then adds that Property and a translated Title through small attribute helpers,
 * closes the component and returns the next free sequence number so the caller can keep chaining
 * output. Each helper class captures one value (an expression, a title or an optional component)
 * and exposes an Invoke that fits a render delegate. The identifier column also sets a
 * CellTemplate that renders each row through CellTemplateFactory3 and DzoSpanCell.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;
using I18n = Fun.Blazor.I18n.I18n;
using Operators = Microsoft.FSharp.Core.Operators;

namespace ToolDuploColumns
{
  internal static partial class ColumnFragments2
  {
    internal sealed partial class PlaceDim1Column
    {
      /// <summary>
      /// Returns the first sequence number after this column's output. For index 10, the component
      /// opens at 10, Property goes at 11 and Title at 12, so the method returns 13.
      /// </summary>
      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        // The component is opened before any attribute is added because Blazor attaches attributes
        // to the most recently opened frame; the grid's type arguments fix the row type and a
        // nullable int value.
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, Nullable<int>>>(index);
        var num = index + 1;
        // Saved as the starting sequence for the attribute helpers, since num is reassigned below
        // with the value the Property helper returns.
        var firstIndex = num;
        // Rebuilds the column's selector by deserializing an F# quotation with the listed types,
        // casting it to a typed quotation and converting it to a LINQ lambda. The cast to
        // Expression<Func<...>> fails at runtime if the quotation's shape does not match that
        // delegate type.
        var property = (Expression<Func<LocationPlaceDuplo, Nullable<int>>>)LeafExpressionConverter.QuotationToLambdaExpression<
          Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Deserialize40(
            typeof(ColumnFragments2),
            new Type[]
            {
              typeof(LocationPlaceDuplo),
              typeof(Place),
              typeof(Func<,>),
              typeof(Nullable<>),
              typeof(int),
              typeof(Tuple<,>),
              typeof(string),
              typeof(Tuple<,,,,>)
            },
            Array.Empty<Type>(),
            Array.Empty<FSharpExpr>(),
            new byte[]
            {
              1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 4, 68, 105, 109, 49,
              1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
              1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
              67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
              87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
              84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115,
              102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0,
              128, 231, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 25, 2, 1, 8, 1, 2, 6, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 0, 12, 12, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 20, 129, 37, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 20, 129, 37, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 76, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0
            })));
        // Wraps the expression in an attribute fragment so the Property attribute is written
        // through the same (component, builder, index) -> next index convention used by the other
        // helpers.
        var propertyRender = new AttrRenderFragment(new NullableIdProperty(property).Invoke);
        // Looks up the header text for the resource key with no format arguments; this happens
        // again on every render rather than being cached.
        var title = Translator.tran("PCS.frmPlaces.Dim1", new object[] { });
        // The helper writes Property at firstIndex and returns the next number, which the Title
        // attribute then uses, so the attributes keep strictly increasing sequence numbers.
        num = propertyRender.Invoke(comp, builder, firstIndex);
        builder.AddAttribute(num, "Title", (object)title);
        var next = num + 1;
        var result = next;
        // Closing after all attributes ends the component frame; any attribute added after this
        // point would belong to the parent instead.
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Attribute helper that writes a captured nullable-int selector as the component's Property
    /// parameter, used by PlaceDim2Column.
    /// </summary>
    internal sealed class PlaceDim2Property
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LocationPlaceDuplo, Nullable<int>>> PropertyExpression;

      public PlaceDim2Property(Expression<Func<LocationPlaceDuplo, Nullable<int>>> x) => this.PropertyExpression = x;

      /// <summary>
      /// Writes exactly one attribute at index and returns index + 1, so it always uses a single
      /// sequence number.
      /// </summary>
      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.AddAttribute(index, "Property", (object)PropertyExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Builds a single grid column whose header comes from the Dim2 resource key; it follows the
    /// same order of steps as PlaceDim1Column.
    /// </summary>
    internal sealed class PlaceDim2Column
    {
      public I18n Translator;

      /// <summary>
      /// The I18n instance is kept for the lifetime of the column object and queried each time
      /// Invoke runs.
      /// </summary>
      public PlaceDim2Column(I18n i18n) => this.Translator = i18n;

      /// <summary>
      /// For an incoming index n, the component sits at n, Property at n+1 and Title at n+2, and
      /// the method returns n+3.
      /// </summary>
      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, Nullable<int>>>(index);
        var num = index + 1;
        var firstIndex = num;
        // Same deserialize, cast and convert path as the first column; only the serialized payload
        // differs, and that payload determines which member the column reads.
        var property = (Expression<Func<LocationPlaceDuplo, Nullable<int>>>)LeafExpressionConverter.QuotationToLambdaExpression<
          Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Deserialize40(
            typeof(ColumnFragments2),
            new Type[]
            {
              typeof(LocationPlaceDuplo),
              typeof(Place),
              typeof(Func<,>),
              typeof(Nullable<>),
              typeof(int),
              typeof(Tuple<,>),
              typeof(string),
              typeof(Tuple<,,,,>)
            },
            Array.Empty<Type>(),
            Array.Empty<FSharpExpr>(),
            new byte[]
            {
              1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 4, 68, 105, 109, 50,
              1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
              1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
              67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
              87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
              84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115,
              102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0,
              128, 231, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 25, 2, 1, 8, 1, 2, 6, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 0, 12, 12, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 20, 129, 41, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 20, 129, 41, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 76, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0
            })));
        var propertyRender = new AttrRenderFragment(new PlaceDim2Property(property).Invoke);
        var title = Translator.tran("PCS.frmPlaces.Dim2", new object[] { });
        // Property is written at firstIndex, and the returned number is reused for Title so no two
        // attributes share a sequence number.
        num = propertyRender.Invoke(comp, builder, firstIndex);
        builder.AddAttribute(num, "Title", (object)title);
        var next = num + 1;
        var result = next;
        // The component must be closed before returning so the caller's next frame is a sibling
        // and not a child.
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Attribute helper identical in behaviour to PlaceDim2Property, kept separate for
    /// PlaceDim3Column.
    /// </summary>
    internal sealed class PlaceDim3Property
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LocationPlaceDuplo, Nullable<int>>> PropertyExpression;

      public PlaceDim3Property(Expression<Func<LocationPlaceDuplo, Nullable<int>>> x) => this.PropertyExpression = x;

      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.AddAttribute(index, "Property", (object)PropertyExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Builds a third nullable-int column titled from the Dim3 resource key, using the same open,
    /// attribute, attribute, close sequence.
    /// </summary>
    internal sealed class PlaceDim3Column
    {
      public I18n Translator;

      public PlaceDim3Column(I18n i18n) => this.Translator = i18n;

      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, Nullable<int>>>(index);
        var num = index + 1;
        var firstIndex = num;
        // The deserialized quotation must describe a function from LocationPlaceDuplo to a
        // nullable int, or the cast to the LINQ expression type throws.
        var property = (Expression<Func<LocationPlaceDuplo, Nullable<int>>>)LeafExpressionConverter.QuotationToLambdaExpression<
          Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, Nullable<int>>>(FSharpExpr.Deserialize40(
            typeof(ColumnFragments2),
            new Type[]
            {
              typeof(LocationPlaceDuplo),
              typeof(Place),
              typeof(Func<,>),
              typeof(Nullable<>),
              typeof(int),
              typeof(Tuple<,>),
              typeof(string),
              typeof(Tuple<,,,,>)
            },
            Array.Empty<Type>(),
            Array.Empty<FSharpExpr>(),
            new byte[]
            {
              1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 4, 68, 105, 109, 51,
              1, 6, 80, 108, 97, 99, 101, 39, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
              1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
              67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
              87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
              84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115,
              102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0,
              128, 231, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 25, 2, 1, 8, 1, 2, 6, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0, 0,
              1, 0, 12, 12, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0,
              1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 12, 13, 1, 1, 2, 10, 1, 0, 0, 0,
              1, 0, 20, 129, 45, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 4, 1, 0, 0, 0,
              1, 0, 20, 129, 45, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 76, 1, 1, 2, 4, 1, 0, 0, 0, 0, 0, 0
            })));
        var propertyRender = new AttrRenderFragment(new PlaceDim3Property(property).Invoke);
        var title = Translator.tran("PCS.frmPlaces.Dim3", new object[] { });
        // The Property helper consumes one sequence number and Title takes the one after it.
        num = propertyRender.Invoke(comp, builder, firstIndex);
        builder.AddAttribute(num, "Title", (object)title);
        var next = num + 1;
        var result = next;
        builder.CloseComponent();
        return result;
      }
    }

    /// <summary>
    /// Attribute helper for a selector that returns a non-nullable int, matching the
    /// PropertyColumn&lt;LocationPlaceDuplo, int&gt; opened by IdentNrColumn.
    /// </summary>
    internal sealed class IdentNrProperty
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

      public IdentNrProperty(Expression<Func<LocationPlaceDuplo, int>> x) => this.PropertyExpression = x;

      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.AddAttribute(index, "Property", (object)PropertyExpression);
        return index + 1;
      }
    }

    /// <summary>
    /// Decorator that runs an inner attribute fragment and then appends a Title attribute, so a
    /// column can be given a header without changing the inner helper.
    /// </summary>
    internal sealed class TitledRenderFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public TitledRenderFragment(AttrRenderFragment render, string x)
      {
        this.render = render;
        this.Title = x;
      }

      /// <summary>
      /// Returns the number after Title. If the inner fragment uses one number starting at 11,
      /// Title goes at 12 and the method returns 13.
      /// </summary>
      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        // The inner fragment must run first because Title's sequence number is whatever the inner
        // fragment returns.
        var num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", (object)Title);
        return num + 1;
      }
    }

    /// <summary>
    /// Renders one grid cell as a span holding the row tool's id formatted as text, or an empty
    /// span when the row has no tool.
    /// </summary>
    internal sealed class DzoSpanCell
    {
      /// <summary>
      /// Holds the grid's per-cell context; only its Item, the row value, is read.
      /// </summary>
      public CellContext<LocationPlaceDuplo> Context;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public DzoSpanCell(CellContext<LocationPlaceDuplo> x, FSharpOption<IComponent> comp)
      {
        this.Context = x;
        this.comp = comp;
      }

      /// <summary>
      /// Uses fixed sequence numbers 0 and 1. That is valid because each RenderFragment delegate
      /// gets its own sequence space, and fixed numbers keep diffs stable between renders.
      /// </summary>
      internal void Invoke(
        RenderTreeBuilder tb)
      {
        string text;
        var comp = Operators.DefaultArg<IComponent>(this.comp, (IComponent)null);
        tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
        // toolDuplo is an F# option, whose None is represented as null, so this check separates a
        // missing tool from a present one before Value is read.
        if (Context.Item.toolDuplo != null)
        {
          var toolOption = Context.Item.toolDuplo;
          var tool = toolOption.Value;
          var id = tool.id;

          // Invariant culture keeps the id's digits and sign independent of the user's locale; for
          // example, an id of 1234 always shows as "1234".
          text = id.ToString((string)null, CultureInfo.InvariantCulture);
        }
        else
          text = null;

        // When there is no tool, text stays null and is replaced by an empty string, so the span
        // is still emitted and the column layout stays consistent.
        var value = text ?? string.Empty;
        tb.AddContent(1, value);
        tb.CloseElement();
      }
    }

    /// <summary>
    /// Produces a CellTemplate delegate: for each cell context the grid passes in, it returns a
    /// fresh RenderFragment bound to that row.
    /// </summary>
    internal sealed class CellTemplateFactory3
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public CellTemplateFactory3(FSharpOption<IComponent> comp) => this.comp = comp;

      /// <summary>
      /// A new DzoSpanCell is created on every call, so each cell captures its own row context and
      /// no cell shares state with another.
      /// </summary>
      internal RenderFragment Invoke(
        CellContext<LocationPlaceDuplo> x)
      {
        var component = Operators.DefaultArg<IComponent>(this.comp, (IComponent)null);
        // The component is wrapped in Some again even when the default null was used, so
        // DzoSpanCell always receives an option in the Some case.
        var comp = FSharpOption<IComponent>.Some(component);
        return new RenderFragment(new DzoSpanCell(x, comp).Invoke);
      }
    }

    /// <summary>
    /// Builds the identifier column: a PropertyColumn over an int selector that also supplies a
    /// custom cell template instead of the default display.
    /// </summary>
    internal sealed class IdentNrColumn
    {
      public I18n Translator;

      public IdentNrColumn(I18n i18n) => this.Translator = i18n;

      /// <summary>
      /// For index 10 the component opens at 10, Property goes at 11, Title at 12 and CellTemplate
      /// at 13, and the method returns 14.
      /// </summary>
      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, int>>(index);
        var num = index + 1;
        var firstIndex = num;
        // The quotation is converted to a selector returning a plain int; its type list differs
        // from the dimension columns, so the payload is not interchangeable with theirs.
        var property = (Expression<Func<LocationPlaceDuplo, int>>)LeafExpressionConverter.QuotationToLambdaExpression<
          Func<LocationPlaceDuplo, int>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, int>>(FSharpExpr.Deserialize40(
            typeof(ColumnFragments2),
            new Type[]
            {
              typeof(LocationPlaceDuplo),
              typeof(ToolDuplo),
              typeof(Func<,>),
              typeof(int),
              typeof(Tuple<,>),
              typeof(string),
              typeof(Tuple<,,,,>)
            },
            Array.Empty<Type>(),
            Array.Empty<FSharpExpr>(),
            new byte[]
            {
              1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 120, 1, 1, 49, 1, 2, 73, 100,
              1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111, 39, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
              1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92,
              67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92,
              87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
              84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115,
              102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0,
              128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0,
              1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 5, 1, 6, 0, 1, 0, 25, 2, 1, 7, 1, 2, 5, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 9, 1, 0, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0,
              1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0,
              1, 0, 12, 11, 1, 1, 2, 9, 1, 0, 0, 0,
              1, 0, 8, 1, 1, 2, 10, 1, 1, 1, 2, 9, 1, 0,
              1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0,
              1, 0, 12, 12, 1, 1, 2, 9, 1, 0, 0, 0,
              1, 0, 20, 129, 50, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 3, 1, 0, 0, 0,
              1, 0, 20, 129, 50, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 78, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0
            })));
        var render = new AttrRenderFragment(new IdentNrProperty(property).Invoke);
        var title = Translator.tran("PCS.frmJobs.IdentNr", new object[] { });
        // Title is added through the TitledRenderFragment decorator here, unlike the dimension
        // columns, which add it inline; the resulting sequence numbers are the same.
        var titledRender = new AttrRenderFragment(
          new TitledRenderFragment(render, title).Invoke);
        // The returned number is the first one after Title, and CellTemplate must use it to avoid
        // clashing with the previous attribute.
        num = titledRender.Invoke(comp, builder, firstIndex);
        // The template replaces what the grid would show through the Property selector alone. The
        // current component is passed along wrapped in Some so each cell renderer can receive it.
        builder.AddAttribute(
          num,
          "CellTemplate",
          (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(
            new CellTemplateFactory3(FSharpOption<IComponent>.Some(comp)).Invoke));
        var next = num + 1;
        var result = next;
        // Closing ends the column component; the returned number lets the caller open its next
        // sibling column without reusing sequence numbers.
        builder.CloseComponent();
        return result;
      }
    }
  }
}
