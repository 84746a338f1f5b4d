/*
 * Builds the Blazor render fragments for a MudBlazor data grid of LocationPlaceDuplo rows, using
 * Fun.Blazor fragment delegates. Most small classes capture a few values and expose an
 * Invoke(component, builder, index) that writes frames starting at the given sequence number and
 * returns the next free one, so callers chain them. The grid's component instance flows from
 * AddComponentReferenceCapture through GridCallback and GridRefSetter into SetGridRef, which
 * stores it in a shared ChangeableValue. GridRefreshBinder binds the tool duplo's loading state to
 * a ToolDuploBinder built for the current refresh key, so the grid fragment is rebuilt whenever
 * either changes.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using FSharp.Data.Adaptive;
using Fun.Result;
using Fun.Blazor;

namespace ToolDuploColumns
{
  internal static partial class ColumnFragments2
  {
    internal sealed partial class LengthColumnRenderer
    {
      /// <summary>
      /// Writes one MudBlazor PropertyColumn for the length value and returns the next free
      /// sequence number. The column component takes `index`, its attributes start at `index + 1`,
      /// and CellTemplate takes whatever number the title and property writers hand back. For
      /// example, with index 5, if those writers used 6 and 7 and returned 8, CellTemplate is
      /// written at 8 and the method returns 9.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The column is typed to read a nullable float from each row, so a row may have no length
        // and the column still renders.
        builder.OpenComponent<global::MudBlazor.PropertyColumn<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>>(index);
        // Deserializes a stored F# quotation and converts it to a LINQ expression tree of type
        // Func<LocationPlaceDuplo, float?>. Its result is passed to PropertyAttributeWriter as the
        // column's property selector. The type array and byte payload must stay in step with each
        // other; editing either one alone breaks deserialization at render time.
        global::System.Linq.Expressions.Expression<global::System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>> lengthProperty = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, float?>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(ColumnFragments2), new global::System.Type[]{typeof(global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo), typeof(global::LanriNor.Client.Process.ToolDuplo.ToolDuplo), typeof(global::LanriNor.Share.Tool.ToolBrief), typeof(global::System.Func<,>), typeof(global::System.Nullable<>), typeof(float), typeof(global::System.Tuple<,>), typeof(string), typeof(global::System.Tuple<,,,,>), typeof(int)}, global::System.Array.Empty<global::System.Type>(), global::System.Array.Empty<global::Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[]{1, 1, 51, 1, 0, 1, 1, 48, 1, 1, 52, 1, 1, 53, 1, 1, 120, 1, 1, 50, 1, 6, 76, 101, 110, 103, 116, 104, 1, 1, 49, 1, 16, 84, 111, 111, 108, 78, 114, 78, 97, 118, 105, 103, 97, 116, 105, 111, 110, 1, 10, 84, 111, 111, 108, 68, 117, 112, 108, 111, 39, 1, 1, 54, 1, 1, 55, 1, 1, 56, 1, 1, 57, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 104, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 84, 114, 97, 110, 115, 102, 101, 114, 68, 105, 97, 108, 111, 103, 46, 102, 115, 0, 128, 239, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 6, 1, 7, 0, 1, 0, 4, 8, 1, 9, 0, 1, 0, 25, 2, 1, 10, 1, 2, 8, 1, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, 0, 8, 1, 1, 2, 11, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 0, 1, 0, 12, 15, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 13, 1, 1, 1, 2, 12, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 12, 16, 1, 1, 2, 12, 1, 0, 0, 0, 1, 0, 20, 129, 199, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 129, 199, 1, 1, 2, 14, 1, 0, 0, 0, 1, 0, 20, 99, 1, 1, 2, 14, 1, 0, 0, 0, 0, 0, 0})));
        // Wraps the property expression as an attribute fragment so it can be chained with the
        // title attribute below.
        global::Fun.Blazor.AttrRenderFragment propertyAttr = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments2.PropertyAttributeWriter(lengthProperty).Invoke);
        // Looks up the column header text through the translator by key, with no format arguments.
        string title = this.Translator.tran("WT.Tool.cmtLength", global::System.Array.Empty<object>());
        // Combines the property attribute fragment and the translated title into one attribute
        // writer, so a single call emits both in order.
        global::Fun.Blazor.AttrRenderFragment titledAttr = new global::Fun.Blazor.AttrRenderFragment(new ColumnFragments2.TitledArcFragmentRenderer(propertyAttr, title).Invoke);
        // Attributes start one past the component frame, and the returned number is the first one
        // still free.
        int next = titledAttr.Invoke(comp, builder, index + 1);
        // Keeps the rendering component as an option so the cell template can pass it on to the
        // fragments it renders.
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // Registers the cell template at the next free number. It must come after the other
        // attributes and before CloseComponent, because attributes are only valid directly inside
        // an open component.
        builder.AddAttribute(next, "CellTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(new ColumnFragments2.ToolLengthCellTemplateFactory(owner).Invoke));
        builder.CloseComponent();
        // One extra number is consumed because CellTemplate took `next`.
        return next + 1;
      }
    }

    /// <summary>
    /// Holds a sequence of node fragments captured for later rendering. It has only the field and
    /// constructor, so whoever reads `fragments` decides how and when they are enumerated.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class FragmentList
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

      /// <summary>
      /// Stores the sequence by reference and does not enumerate it here, so a lazy sequence is
      /// only evaluated when it is read.
      /// </summary>
      public FragmentList(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment, which needs a component, builder and start index, into a
    /// plain Blazor RenderFragment that receives only the builder.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentWrapper
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;

      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

      /// <summary>
      /// `comp` is an option: None means the fragment is rendered with no owning component.
      /// </summary>
      public ComponentFragmentWrapper(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Matches the RenderFragment delegate signature so it can be passed as a Blazor child
      /// content parameter.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // DefaultArg turns None into a null component. Numbering starts at 0 because the fragment
        // writes the content of its own RenderFragment, and the returned next index is discarded
        // because nothing follows it in that content.
        fragment(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, default(global::Microsoft.AspNetCore.Components.IComponent)), tb, 0);
      }
    }

    /// <summary>
    /// Emits the grid's "Columns" parameter as a RenderFragment that renders the captured column
    /// fragment with the current component as owner.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ColumnsRenderer
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment fragment;

      public ColumnsRenderer(global::Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Uses exactly one sequence number, for the Columns attribute. The column fragment's own
      /// frames are numbered separately, from 0, when Blazor invokes that RenderFragment.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        // The component is wrapped as Some, so the wrapper never substitutes null here.
        builder.AddAttribute(index, "Columns", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new ColumnFragments2.ComponentFragmentWrapper(this.fragment, owner).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Chains two attribute writers so they behave as one, feeding the first writer's returned
    /// index into the second.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SequencedFragment
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;

      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render2;

      public SequencedFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }

      /// <summary>
      /// Returns whatever the second writer returns, so the combined count of numbers used is the
      /// sum of both. For example, with index 3, if `render` uses 3 and returns 4, and `render2`
      /// uses 4 and 5, the result is 6.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // `render` must run first because `render2` starts at the index it hands back. Swapping
        // them would reuse sequence numbers or change attribute order.
        return this.render2(comp, builder, this.render(comp, builder, index));
      }
    }

    /// <summary>
    /// A unit-to-unit function that, when invoked, writes a fixed grid option into the shared grid
    /// reference cell.
    /// </summary>
    [System.Serializable]
    internal sealed class ResetGridRef : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Shared adaptive cell holding the current grid instance, or None. Every reader bound to it
      /// sees each new value written here.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;

      /// <summary>
      /// The value to store on Invoke; it may be None, which clears the reference.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>> fn;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ResetGridRef(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>> fn)
      {
        this.gridRef = gridRef;
        this.fn = fn;
      }

      /// <summary>
      /// Setting Value on a ChangeableValue marks its dependents out of date so they recompute with
      /// the new grid.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        this.gridRef.Value = this.fn;
        // Null is how F# unit is represented, so this returns unit.
        return null;
      }
    }

    /// <summary>
    /// Receives a grid instance and records it as Some in the shared grid reference through
    /// SetGridRef.
    /// </summary>
    [System.Serializable]
    internal sealed class GridRefSetter : global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, global::Microsoft.FSharp.Core.Unit>
    {
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;

      [System.Diagnostics.DebuggerNonUserCode]
      internal GridRefSetter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef)
      {
        this.gridRef = gridRef;
      }

      /// <summary>
      /// A null grid is still wrapped as Some, so readers matching on Some can receive a null
      /// instance.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo> x)
      {
        ColumnFragments2.SetGridRef(this.gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>.Some(x));
        return null;
      }
    }

    /// <summary>
    /// Adapts the F# grid callback to the Action&lt;object&gt; that Blazor's component reference
    /// capture requires.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GridCallback
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, global::Microsoft.FSharp.Core.Unit> fn;

      public GridCallback(global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.fn = fn;
      }

      /// <summary>
      /// Blazor passes the captured component as object, so it is cast back to the grid type.
      /// </summary>
      internal void Invoke(object x)
      {
        // The cast throws InvalidCastException if the captured component is not a MudDataGrid of
        // LocationPlaceDuplo. A null reference passes through unchanged.
        this.fn.Invoke((global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>)x);
      }
    }

    /// <summary>
    /// Writes a component reference capture frame that reports the grid instance to the captured
    /// callback.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GridReferenceCapture
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, global::Microsoft.FSharp.Core.Unit> fn;

      public GridReferenceCapture(global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>, global::Microsoft.FSharp.Core.Unit> fn)
      {
        this.fn = fn;
      }

      /// <summary>
      /// Uses one sequence number. It must run after the component's attributes, because Blazor
      /// rejects attribute frames added after a reference capture.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Blazor invokes the action with the component instance once the component has been
        // created for this frame.
        builder.AddComponentReferenceCapture(index, new global::System.Action<object>(new ColumnFragments2.GridCallback(this.fn).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Opens a MudDataGrid, writes its attributes, then runs a post-render writer, such as a
    /// reference capture, before closing it.
    /// </summary>
    [System.Serializable][global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class DataGridWithPostRender
    {
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment render;
      [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.PostRenderFragment postRender;

      public DataGridWithPostRender(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.PostRenderFragment postRender)
      {
        this.render = render;
        this.postRender = postRender;
      }

      /// <summary>
      /// Returns the first free number after both writers. CloseComponent does not consume a
      /// sequence number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // The grid frame takes `index`, so its attributes begin at `index + 1`.
        builder.OpenComponent<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(index);
        // The order is required: attributes must directly follow the open component, and
        // post-render frames such as reference captures come after them. For example, with index
        // 10, if attributes use 11 and 12 and postRender uses 13, the method returns 14.
        int next = this.postRender(comp, builder, this.render(comp, builder, index + 1));
        builder.CloseComponent();
        // Unlike the length column, no extra number is added because nothing is written after
        // postRender.
        return next;
      }
    }

    [System.Serializable]
    internal sealed partial class ToolDuploBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Function applied to each loading state of the tool duplo through AVal.bind. It holds every
      /// value GridRefreshBinder captured plus the refresh key, and returns the adaptive node
      /// fragment for that state.
      /// </summary>
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// The same adaptive loading-state cell that GridRefreshBinder binds over, handed in under
      /// this name.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo0;
      /// <summary>
      /// Shared adaptive flag; writers and readers of this cell all see the same value.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      public bool locationPlacePickOnly;
      /// <summary>
      /// Adaptive filter cell. Changing it updates every adaptive value that depends on it.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// A mutable reference cell, so an assignment made through one holder is seen by every other
      /// holder of the same cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Reference cell holding the function that reloads the grid. The function it holds can be
      /// replaced while this object keeps the same cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      public global::Fun.Blazor.IComponentHook hook0;
      /// <summary>
      /// Same shared grid reference cell that GridRefSetter and ResetGridRef write.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> dataGrid;
      /// <summary>
      /// The key this binder was built for. GridRefreshBinder creates a fresh binder for each key
      /// it is invoked with.
      /// </summary>
      public string gridRefreshKey;

      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolDuploBinder(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo0, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid, global::Fun.Blazor.IComponentHook hook0, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> dataGrid, string gridRefreshKey)
      {
        this.toolDuploId = toolDuploId;
        this.onPlaceSelected = onPlaceSelected;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.toolDuplo0 = toolDuplo0;
        this.isTransfering = isTransfering;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.toolDuploFilter = toolDuploFilter;
        this.scopedHook = scopedHook;
        this.reloadDataGrid = reloadDataGrid;
        this.hook0 = hook0;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
      }
    }

    /// <summary>
    /// Maps a refresh key string to the adaptive node fragment of the grid. Each key produces a new
    /// binding over the tool duplo's loading state.
    /// </summary>
    [System.Serializable]
    internal sealed class GridRefreshBinder : global::Microsoft.FSharp.Core.FSharpFunc<string, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      public bool locationPlacePickOnly;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      public global::Fun.Blazor.IComponentHook hook0;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef;
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> dataGrid;

      [System.Diagnostics.DebuggerNonUserCode]
      internal GridRefreshBinder(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid, global::Fun.Blazor.IComponentHook hook0, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>> gridRef, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> dataGrid)
      {
        this.toolDuploId = toolDuploId;
        this.onPlaceSelected = onPlaceSelected;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.toolDuplo = toolDuplo;
        this.isTransfering = isTransfering;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.toolDuploFilter = toolDuploFilter;
        this.scopedHook = scopedHook;
        this.reloadDataGrid = reloadDataGrid;
        this.hook0 = hook0;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
      }

      /// <summary>
      /// Builds one ToolDuploBinder that carries all the captured values plus this key, then binds
      /// it over `toolDuplo`. The binder therefore runs again each time the loading state changes.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(string gridRefreshKey)
      {
        // AVal.bind recomputes the inner adaptive fragment whenever `toolDuplo` changes, and drops
        // the previous inner value. The explicit casts only adjust the static types: the binder is
        // used as an F# function and the ChangeableValue as a read-only adaptive value.
        return global::FSharp.Data.Adaptive.AValModule.bind<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>, global::Fun.Blazor.NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>)new ColumnFragments2.ToolDuploBinder(this.toolDuploId, this.onPlaceSelected, this.hook, this.processApi, this.dialog, this.i18n, this.toolDuplo, this.isTransfering, this.locationPlacePickOnly, this.toolDuploFilter, this.scopedHook, this.reloadDataGrid, this.hook0, this.gridRef, this.dataGrid, gridRefreshKey), (global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>>)this.toolDuplo);
      }
    }

    [System.Serializable]
    internal sealed partial class PlacesGridFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.IComponentHook, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Task-returning function of a component hook that yields the places grid fragment. These
      /// fields are the values it needs to build the refresh and tool duplo binders.
      /// </summary>
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook0;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      public bool locationPlacePickOnly;
      /// <summary>
      /// A plain filter value, separate from the adaptive `toolDuploFilter` cell below. It does not
      /// notify dependents when read.
      /// </summary>
      public global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter defaultToolDuploFilter;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// Shared reference cell for a hook option. It may hold None until a hook is stored in it.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Shared reference cell for the grid reload function, passed unchanged into the binders so
      /// they all use the same cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
    }
  }
}
