/*
 * Builds MudBlazor data-grid column fragments for LocationPlaceDuplo rows in Fun.Blazor render
 * style. Each attribute fragment takes the component, the builder and a sequence number, writes
 * its part, and returns the next free number, so fragments chain by passing each result into the
 * next. The two column builders open a PropertyColumn over a nullable float, turn a serialized F#
 * quotation into a lambda expression for an attribute fragment, add a localized title and a
 * CellTemplate; for the length column the template writes the tool's Length as invariant-culture
 * text inside a span. Other closures wrap a fragment as the grid's Columns content, chain two
 * attribute fragments in order, and capture the grid instance into a ChangeableValue through a
 * component reference capture.
 */
namespace ToolDuploColumns
{
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Linq;
  using Microsoft.FSharp.Quotations;
  using MudBlazor;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;
  using System.Linq.Expressions;
  using LanriNor.Client.Process.ToolDuplo;
  using W = LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo;
  internal static partial class ColumnFragments
  {
    internal sealed partial class LocalizerHolder2
    {
      /// <summary>
      /// Emits one complete PropertyColumn and returns the next free sequence number. The component
      /// takes index, the chained attribute fragments start at index + 1, and CellTemplate takes
      /// whatever number the chain returns. Callers must keep using the returned value so that
      /// sequence numbers keep rising within the parent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, global::System.Nullable<float>>>(index);
        int a;
        int b_1 = index + 1;
        global::Fun.Blazor.AttrRenderFragment c, d;
        // The quotation is rebuilt from the type table and byte payload, cast to a typed
        // Func<LocationPlaceDuplo, float?> quotation, and then converted into a LINQ lambda
        // expression. The expression, not a compiled delegate, is what the column fragment
        // receives.
        d = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.CArcExpression(global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LocationPlaceDuplo, global::System.Nullable<float>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LocationPlaceDuplo, global::System.Nullable<float>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::ToolDuploColumns.ColumnFragments), new global::System.Type[] { typeof(W), typeof(LanriNor.Client.Process.ToolDuplo.ToolDuplo), typeof(LanriNor.Share.Tool.ToolBrief), typeof(Func<,>), typeof(global::System.Nullable<>), typeof(float), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, new global::System.Type[0], new FSharpExpr[0], new byte[] { 1, 1, 51, 1, 0, 1, 1, 48, 1, 1, 52, 1, 1, 53, 1, 1, 120, 1, 1, 50, 1, 1, 80, 1, 1, 49, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111, 39, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 1, 57, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 95, 67, 58, 92, 85, 115, 101, 114, 115, 92, 117, 115, 114, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 97, 98, 108, 101, 46, 102, 115, 0, 128, 239, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 8, 1, 9, 0, 1, 0, 25, 2, 1, 10, 1, 2, 8, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 0, 1, 0, 12, 15, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 12, 16, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 130, 69, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 130, 69, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 86, 1, 1, 2, 14, 1, 0, 0, 0, 0, 0, 0 })))).Invoke);
        // The Localizer field translates the key with no format arguments. The title is fetched
        // again on every render, so it follows the current translation.
        string f = this.Localizer.tran("WT.Tool.cmtP", new object[] { });
        // Wraps the expression fragment d together with the title into a single attribute
        // fragment, so one call writes both.
        c = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.CArcTitledFragment(d, f).Invoke);
        // i is the first sequence number not used by the chained attributes, and CellTemplate is
        // placed at it.
        int i = c.Invoke(comp, builder, b_1);
        RenderTreeBuilder k = builder;
        int n = i;
        string q = "CellTemplate";
        // The hosting component is stored as Some so the cell template can pass it on to the
        // content it creates for each cell.
        FSharpOption<IComponent> j = FSharpOption<IComponent>.Some(comp);
        k.AddAttribute(n, q, new RenderFragment<CellContext<LocationPlaceDuplo>>(new global::ToolDuploColumns.ColumnFragments.PCellTemplate(j).Invoke));
        a = i + 1;
        // The column is closed only after every attribute has been added, because Blazor requires
        // a component's attributes to come directly after its OpenComponent frame.
        builder.CloseComponent();
        return a;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PropertyExpressionAttribute2
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Linq.Expressions.Expression<Func<W, global::System.Nullable<float>>> PropertyExpression;
      public PropertyExpressionAttribute2(global::System.Linq.Expressions.Expression<Func<W, global::System.Nullable<float>>> x) { this.PropertyExpression = x; }
      /// <summary>
      /// Uses exactly one sequence number: index 4 writes Property at 4 and returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) { builder.AddAttribute(index, "Property", this.PropertyExpression); return index + 1; }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleAttribute
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Title;
      public TitleAttribute(global::Fun.Blazor.AttrRenderFragment render, string x) { this.render = render; this.Title = x; }
      /// <summary>
      /// The title goes at whatever number the inner fragment returns. Example: for index 5, if
      /// render writes at 5 and returns 6, Title is written at 6 and 7 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) { int a = this.render.Invoke(comp, builder, index); builder.AddAttribute(a, "Title", this.Title); return a + 1; }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CellContentRenderer
    {
      public global::MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public CellContentRenderer(global::MudBlazor.CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp) { this.ctx = ctx; this.comp = comp; }
      /// <summary>
      /// Sequence numbers restart at 0 because this delegate produces its own render fragment
      /// scope, separate from the column's numbering.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int a;
        IComponent b_1 = global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
        tb.OpenElement(0, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.span).Name);
        int c_1;
        FSharpOption<LanriNor.Client.Process.ToolDuplo.ToolDuplo> duplo = this.ctx.Item.toolDuplo;
        FSharpOption<string> text = null;
        // If the row has no toolDuplo (None is null here), text stays None and the span ends up
        // empty.
        if (duplo != null)
        {
          float? length = duplo.Value.toolNrNavigation.Length;
          // A null Length also gives an empty string. A set value is formatted with the invariant
          // culture, so 12.5 is shown as "12.5" even under cultures that use a decimal comma.
          text = FSharpOption<string>.Some(length.HasValue ? length.Value.ToString((string)null, global::System.Globalization.CultureInfo.InvariantCulture) : string.Empty);
        }
        // DefaultArg turns the None case into an empty string, so AddContent never receives a
        // missing value.
        string d_1 = global::Microsoft.FSharp.Core.Operators.DefaultArg<string>(text, string.Empty);
        tb.AddContent(1, d_1);
        c_1 = 2;
        tb.CloseElement();
        a = c_1;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CellTemplateFactory
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public CellTemplateFactory(FSharpOption<IComponent> comp) { this.comp = comp; }
      /// <summary>
      /// The option is unwrapped to a plain reference (null when None) and wrapped in Some again
      /// before it is handed to the cell renderer.
      /// </summary>
      internal RenderFragment Invoke(CellContext<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> ctx) { IComponent a_1 = global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null); return new RenderFragment(new global::ToolDuploColumns.ColumnFragments.CellContentRenderer(ctx, FSharpOption<IComponent>.Some(a_1)).Invoke); }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class LengthColumnBuilder
    {
      public global::Fun.Blazor.I18n.I18n Translator;
      public LengthColumnBuilder(global::Fun.Blazor.I18n.I18n i18n) { this.Translator = i18n; }
      /// <summary>
      /// Traced numbering: for index 10 the component is at 10, Property at 11, Title at 12 and
      /// CellTemplate at 13, and the method returns 14.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.PropertyColumn<LocationPlaceDuplo, global::System.Nullable<float>>>(index);
        int a;
        int b_1 = index + 1;
        global::Fun.Blazor.AttrRenderFragment c, d;
        d = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.PropertyExpressionAttribute2(global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LocationPlaceDuplo, global::System.Nullable<float>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<LocationPlaceDuplo, global::System.Nullable<float>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::ToolDuploColumns.ColumnFragments), new global::System.Type[] { typeof(W), typeof(LanriNor.Client.Process.ToolDuplo.ToolDuplo), typeof(LanriNor.Share.Tool.ToolBrief), typeof(Func<,>), typeof(global::System.Nullable<>), typeof(float), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, new global::System.Type[0], new FSharpExpr[0], new byte[] { 1, 1, 51, 1, 0, 1, 1, 48, 1, 1, 52, 1, 1, 53, 1, 1, 120, 1, 1, 50, 1, 6, 76, 101, 110, 103, 116, 104, 1, 1, 49, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111, 39, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 1, 57, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 95, 67, 58, 92, 85, 115, 101, 114, 115, 92, 117, 115, 114, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 97, 98, 108, 101, 46, 102, 115, 0, 128, 239, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 8, 1, 9, 0, 1, 0, 25, 2, 1, 10, 1, 2, 8, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 0, 1, 0, 12, 15, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 12, 16, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 130, 74, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 130, 74, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 91, 1, 1, 2, 14, 1, 0, 0, 0, 0, 0, 0 })))).Invoke);
        // The translator held in the field is queried on each render, with no format arguments.
        string f = this.Translator.tran("WT.Tool.cmtLength", new object[] { });
        // TitleAttribute runs d (the Property attribute) before it writes the title, so Property
        // always comes first.
        c = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.ColumnFragments.TitleAttribute(d, f).Invoke);
        int i = c.Invoke(comp, builder, b_1);
        RenderTreeBuilder k = builder;
        int n = i;
        string q = "CellTemplate";
        FSharpOption<IComponent> j = FSharpOption<IComponent>.Some(comp);
        // MudBlazor calls this factory once for each cell, passing that row's CellContext.
        k.AddAttribute(n, q, new RenderFragment<CellContext<LocationPlaceDuplo>>(new global::ToolDuploColumns.ColumnFragments.CellTemplateFactory(j).Invoke));
        a = i + 1;
        builder.CloseComponent();
        return a;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentList
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;
      public FragmentList(IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments) { this.fragments = fragments; }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentRenderer
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;
      public FragmentRenderer(global::Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp) { this.fragment = fragment; this.comp = comp; }
      /// <summary>
      /// Starts at sequence 0 because the delegate opens a fresh builder scope. The returned next
      /// index is discarded, since nothing follows it in that scope.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) { int a_1 = this.fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null), tb, 0); }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColumnsAttribute
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;
      public ColumnsAttribute(global::Fun.Blazor.NodeRenderFragment fragment) { this.fragment = fragment; }
      /// <summary>
      /// The fragment is deferred inside a RenderFragment, so its column components are built when
      /// the grid renders Columns, not at this point. It uses one sequence number and returns index
      /// + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) { RenderTreeBuilder b_1 = builder; int c_1 = index; string d_1 = "Columns"; FSharpOption<IComponent> a_1 = FSharpOption<IComponent>.Some(comp); b_1.AddAttribute(c_1, d_1, new RenderFragment(new global::ToolDuploColumns.ColumnFragments.FragmentRenderer(this.fragment, a_1).Invoke)); return index + 1; }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RenderSequence
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;
      public RenderSequence(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2) { this.render = render; this.render2 = render2; }
      /// <summary>
      /// render2 starts at the number render returns, so the order is fixed. Example: for index 3,
      /// if render uses 3 and 4 and returns 5, render2 starts at 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) { return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index)); }
    }
    [global::System.Serializable]
    internal sealed class GridRefSetter2 : FSharpFunc<Unit, Unit>
    {
      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>> Grid;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal GridRefSetter2(FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef, FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>> fn) { this.gridRef = gridRef; this.Grid = fn; }
      /// <summary>
      /// Overwrites the current value with Grid, which may be None, and returns unit as null.
      /// </summary>
      public override Unit Invoke(Unit unitVar0) { this.gridRef.Value = this.Grid; return null; }
    }
    [global::System.Serializable]
    internal sealed class GridRefCapture : FSharpFunc<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal GridRefCapture(FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef) { this.gridRef = gridRef; }
      public override Unit Invoke(MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x) { global::ToolDuploColumns.ColumnFragments.SetGridRef(this.gridRef, FSharpOption<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>.Some(x)); return null; }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridActionInvoker
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, Unit> Handler;
      public GridActionInvoker(FSharpFunc<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, Unit> fn) { this.Handler = fn; }
      /// <summary>
      /// The cast throws InvalidCastException if the captured component is not a MudDataGrid of
      /// LocationPlaceDuplo; a null reference passes through unchanged.
      /// </summary>
      internal void Invoke(object x) { this.Handler.Invoke((MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>)x); }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridReferenceCapture
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, Unit> Handler;
      public GridReferenceCapture(FSharpFunc<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, Unit> fn) { this.Handler = fn; }
      /// <summary>
      /// The reference capture uses exactly one sequence number; Blazor calls the action with the
      /// live instance after it builds the component, not while this method runs.
      /// </summary>
      internal int Invoke(IComponent _arg15, RenderTreeBuilder builder, int index) { builder.AddComponentReferenceCapture(index, new Action<object>(new global::ToolDuploColumns.ColumnFragments.GridActionInvoker(this.Handler).Invoke)); return index + 1; }
    }
  }
}
