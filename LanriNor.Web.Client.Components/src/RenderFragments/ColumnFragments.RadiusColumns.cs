/*
 * Builds two MudBlazor PropertyColumn<ToolParts, double?> columns for a data grid, one showing
 * partBrief.Length and one showing partBrief.Cradius. Each column builder opens the component and
 * passes a running sequence index through small fragment objects: a property binding adds
 * "Property", a titled fragment adds the localized "Title" after it, and the builder then adds a
 * "CellTemplate". The cell template formats the nullable value with the invariant culture and
 * renders it through a content fragment wrapped in a node renderer. Each fragment returns the next
 * free sequence number, so the attributes of one column get consecutive sequence numbers.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;
using LanriNor.Client.Components.Tool;
using LanriNor.Share.Tool;
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable ConvertToLambdaExpression

namespace RenderFragments
{
  internal static partial class ColumnFragments
  {

    /// <summary>
    /// Holds the LINQ selector for the Length column and writes it as the column's "Property"
    /// attribute.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthPropertyBinding
    {
      public LengthPropertyBinding(Expression<Func<ToolParts, double?>> selector)
      {
        this.Selector = selector;
      }

      /// <summary>
      /// Uses exactly one sequence number: writes at index and returns index + 1, so the next
      /// fragment continues from there.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", this.Selector);
        return index + 1;
      }

      /// <summary>
      /// Built from the quotation that LengthColumnBuilder rebuilds; PropertyColumn reads this
      /// expression to get each row's value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<ToolParts, double?>> Selector;
    }

    /// <summary>
    /// Wraps another attribute fragment so that its attributes are written first and "Title"
    /// follows at the next free sequence number.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthTitledFragment
    {
      public LengthTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The inner fragment runs first and returns the index after its own attributes, for
        // example 1 in, 2 out for a property binding.
        int num = this.render.Invoke(comp, builder, index);
        // Title goes at the index the inner fragment returned, so the two attributes never share a
        // sequence number.
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;
    }

    /// <summary>
    /// Renders one value as text content; the Length cell template passes in the already formatted
    /// string.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthContentFragment2
    {
      public LengthContentFragment2(object value)
      {
        this.Value = value;
      }

      /// <summary>
      /// The component argument is not read; only the builder and the sequence index are used.
      /// </summary>
      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Value);
        return index + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Value;
    }

    /// <summary>
    /// Turns an attribute-style fragment into a plain Blazor RenderFragment that takes only a
    /// RenderTreeBuilder.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthNodeRenderer
    {
      public LengthNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Sequence numbering restarts at 0 because the cell content is a separate fragment with
        // its own numbering; the returned next index is discarded since nothing else is added.
        int num = this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
    }

    /// <summary>
    /// Produces the content of each Length cell from the row held in the cell context.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthCellTemplate2
    {
      public LengthCellTemplate2(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<ToolParts> ctx)
      {
        // A null Length renders as an empty string; 2.5 renders as "2.5" under any UI culture,
        // because the invariant culture always uses a dot as the decimal separator.
        NodeRenderFragment nodeRenderFragment =
          new NodeRenderFragment(new LengthContentFragment2((ctx.Item.partBrief.Length != null)
            ? ctx.Item.partBrief.Length.Value.ToString(CultureInfo.InvariantCulture)
            : "").Invoke);
        // Unwraps the stored component option, with null as the fallback, and wraps it again for
        // the node renderer.
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        return new RenderFragment(new LengthNodeRenderer(nodeRenderFragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
    }

    /// <summary>
    /// Writes the whole Length column into the render tree: open component, Property, Title,
    /// CellTemplate, close.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthColumnBuilder
    {
      public LengthColumnBuilder(I18n localizer)
      {
        this.Localizer = localizer;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Traced with index 0: the component opens at 0, Property goes at 1, Title at 2,
        // CellTemplate at 3, and 4 is returned.
        builder.OpenComponent<PropertyColumn<ToolParts, double?>>(index);
        int num = index + 1;
        // Rebuilds a stored F# quotation from the type table and byte payload, casts it to a typed
        // quotation and converts it into the LINQ expression used as the column's Property. This
        // runs again on every call of Invoke.
        AttrRenderFragment render = new AttrRenderFragment(new LengthPropertyBinding(
          LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolParts, double?>>(
            FSharpExpr.Cast<Func<ToolParts, double?>>(FSharpExpr.Deserialize40(typeof(ColumnFragments),
              new Type[]
              {
                typeof(ToolParts), typeof(PartBrief), typeof(Func<,>), typeof(Nullable<>), typeof(double),
                typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>),
                typeof(int)
              }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(),
              new byte[]
              {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 6, 76, 101, 110, 103, 116, 104,
                1, 4, 80, 97, 114, 116, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82, 97,
                110, 103, 101, 1, 92, 67, 58, 92, 85, 115, 101, 114, 115, 92, 117, 115, 114, 92, 68, 111, 99, 117, 109,
                101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112,
                92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111, 109,
                112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 80, 97, 114, 116, 115,
                76, 105, 115, 116, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1,
                2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1,
                8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1,
                0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0, 1, 0, 12, 13,
                1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12,
                1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20,
                128, 243, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 48, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 128, 243, 1, 1, 2,
                12, 1, 0, 0, 0, 1, 0, 20, 72, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
              })))).Invoke);
        // The column header is whatever Localizer.tran returns for this key, with no format
        // arguments.
        string n = this.Localizer.tran("WT.PartSearchClass.cmtLength", Array.Empty<object>());
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new LengthTitledFragment(render, n).Invoke);
        // Runs the property binding and then the title, so num2 is num + 2.
        int num2 = attrRenderFragment.Invoke(comp, builder, num);
        // The template is a new object per column build, and it holds the same component that is
        // passed to this builder.
        builder.AddAttribute(num2, "CellTemplate",
          new RenderFragment<CellContext<ToolParts>>(
            new LengthCellTemplate2(FSharpOption<IComponent>.Some(comp)).Invoke));
        // The result is computed before CloseComponent, and the caller continues its own sequence
        // numbering from it.
        int result = num2 + 1;
        builder.CloseComponent();
        return result;
      }

      /// <summary>
      /// Supplies the header text; it must be set before Invoke runs.
      /// </summary>
      public I18n Localizer;
    }

    /// <summary>
    /// Same as LengthPropertyBinding, but holds the selector for the Cradius column.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusPropertyBinding
    {
      public RadiusPropertyBinding(Expression<Func<ToolParts, double?>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", this.Selector);
        return index + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<ToolParts, double?>> Selector;
    }

    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusTitledFragment
    {
      public RadiusTitledFragment(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      /// <summary>
      /// Writes the inner fragment's attributes first, then Title at the index it returned, and
      /// returns the index after Title.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;
    }

    /// <summary>
    /// Writes the Cradius value, already formatted as a string, as the text of a cell.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusContentFragment
    {
      public RadiusContentFragment(object value)
      {
        this.Value = value;
      }

      /// <summary>
      /// Ignores the component argument and uses one sequence number.
      /// </summary>
      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Value);
        return index + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Value;
    }

    /// <summary>
    /// Adapts the Cradius content fragment into a RenderFragment.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusNodeRenderer
    {
      public RadiusNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Starts at sequence 0 inside the cell fragment and throws away the returned index.
        int num = this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
    }

    /// <summary>
    /// Builds each Cradius cell; the text is empty when Cradius is null.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusCellTemplate
    {
      public RadiusCellTemplate(FSharpOption<IComponent> comp)
      {
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<ToolParts> ctx)
      {
        // For example, a Cradius of 0.75 shows as "0.75" and a null Cradius shows as an empty
        // cell.
        NodeRenderFragment nodeRenderFragment =
          new NodeRenderFragment(new RadiusContentFragment((ctx.Item.partBrief.Cradius != null)
            ? ctx.Item.partBrief.Cradius.Value.ToString(CultureInfo.InvariantCulture)
            : "").Invoke);
        IComponent comp = Operators.DefaultArg<IComponent>(this.comp, null);
        return new RenderFragment(new RadiusNodeRenderer(nodeRenderFragment, FSharpOption<IComponent>.Some(comp)).Invoke);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
    }

    /// <summary>
    /// Writes the Cradius column with the same sequence layout as the Length column: open,
    /// Property, Title, CellTemplate, close.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusColumnBuilder
    {
      public RadiusColumnBuilder(I18n localizer)
      {
        this.Localizer = localizer;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // With index n, the component opens at n, and the builder returns n + 4 after closing it.
        builder.OpenComponent<PropertyColumn<ToolParts, double?>>(index);
        int num = index + 1;
        // Rebuilds the selector quotation from its own byte payload with the same type table as
        // the Length column, then converts it to a LINQ expression for the "Property" attribute.
        AttrRenderFragment render = new AttrRenderFragment(new RadiusPropertyBinding(
          LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolParts, double?>>(
            FSharpExpr.Cast<Func<ToolParts, double?>>(FSharpExpr.Deserialize40(typeof(ColumnFragments),
              new Type[]
              {
                typeof(ToolParts), typeof(PartBrief), typeof(Func<,>), typeof(Nullable<>), typeof(double),
                typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>),
                typeof(int)
              }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(),
              new byte[]
              {
                1, 1, 50, 1, 0, 1, 1, 48, 1, 1, 51, 1, 1, 52, 1, 1, 120, 1, 1, 49, 1, 7, 67, 114, 97, 100, 105, 117,
                115, 1, 4, 80, 97, 114, 116, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 10, 68, 101, 98, 117, 103, 82,
                97, 110, 103, 101, 1, 92, 67, 58, 92, 85, 115, 101, 114, 115, 92, 117, 115, 114, 92, 68, 111, 99, 117,
                109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114,
                112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 111,
                109, 112, 111, 110, 101, 110, 116, 115, 92, 84, 111, 111, 108, 92, 84, 111, 111, 108, 80, 97, 114, 116,
                115, 76, 105, 115, 116, 46, 102, 115, 0, 128, 225, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1,
                2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 2, 1,
                8, 0, 1, 1, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1,
                0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 0, 1, 0, 12, 13,
                1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 10, 1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12,
                1, 0, 1, 1, 2, 12, 1, 0, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 12, 14, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20,
                128, 248, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 48, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 128, 248, 1, 1, 2,
                12, 1, 0, 0, 0, 1, 0, 20, 73, 1, 1, 2, 12, 1, 0, 0, 0, 0, 0, 0
              })))).Invoke);
        // Header text comes from a different localization key than the Length column's header.
        string n = this.Localizer.tran("WT.DXSearch.Part.CRadius", Array.Empty<object>());
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new RadiusTitledFragment(render, n).Invoke);
        // The title fragment runs the property binding first, so Property takes num and Title
        // takes num + 1.
        int num2 = attrRenderFragment.Invoke(comp, builder, num);
        builder.AddAttribute(num2, "CellTemplate",
          new RenderFragment<CellContext<ToolParts>>(
            new RadiusCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
        int result = num2 + 1;
        // The component is closed only after CellTemplate is added, because attributes must be
        // written while the component is still open.
        builder.CloseComponent();
        return result;
      }

      public I18n Localizer;
    }

    /// <summary>
    /// Has the same shape as RadiusPropertyBinding: writes a selector as "Property" and uses one
    /// sequence number.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusPropertyBindingAlt
    {
      public RadiusPropertyBindingAlt(Expression<Func<ToolParts, double?>> selector)
      {
        this.Selector = selector;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Property", this.Selector);
        return index + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<ToolParts, double?>> Selector;
    }

    /// <summary>
    /// Has the same shape as RadiusTitledFragment: inner attributes first, then Title at the
    /// returned index.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusTitledFragmentAlt
    {
      public RadiusTitledFragmentAlt(AttrRenderFragment render, string title)
      {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "Title", this.Title);
        return num + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;
    }

    /// <summary>
    /// Writes an object as text content at the given index; the component argument is not read.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusContentFragmentAlt
    {
      public RadiusContentFragmentAlt(object value)
      {
        this.Value = value;
      }

      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Value);
        return index + 1;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Value;
    }

    /// <summary>
    /// Has the same shape as RadiusNodeRenderer: exposes a fragment as a RenderFragment whose
    /// numbering starts at 0.
    /// </summary>
    [Serializable]
    [CompilerGenerated]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RadiusNodeRendererAlt
    {
      public RadiusNodeRendererAlt(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // The component falls back to null when the option holds none, and the returned sequence
        // index is not used.
        int num = this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
    }
  }
}
