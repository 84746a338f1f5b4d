/*
 * Builds the cell and attribute render fragments for an editable MudBlazor table of location
 * places, written against Fun.Blazor's render-fragment types. Column factories take a row (or an
 * int value), read one field, and pair it with a setter closure that copies the captured row with
 * one field replaced. When a MudInput changes, ValueChangedHandler applies that setter and passes
 * the new row to SavePlace. RefreshAction passes the shared places cell to LoadPlaces, and
 * DeleteAction passes it to DeletePlace. Every attribute or cell renderer takes a starting
 * sequence number and returns the next free one, so callers must pass the returned value on to the
 * next renderer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using MudBlazor;
using LanriNor.Client.Components;

namespace ToolDuploColumns {
internal static partial class LocationDetailComponents {
  internal sealed partial class IndexedFragmentHolder {
    /// <summary>
    /// Adds the "Value" attribute after the attributes of the wrapped renderer. The inner renderer
    /// gets the starting sequence number and returns the next free one, Value takes that number,
    /// and one past it is returned. For example, in EditCellFragment the chain starts at 1; if the
    /// read-only renderer writes at 1 and returns 2, Value goes at 2 and 3 is returned for
    /// ValueChanged.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      // The inner attributes are written first, so their sequence numbers come before Value's.
      // Value must use the returned index, not the original one, or two attributes would share a
      // sequence number.
      int next = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Value", Value);
      return next + 1;
    }
  }

  /// <summary>
  /// Closure behind a MudInput's ValueChanged callback. It holds everything needed to turn an
  /// entered number into a saved row.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ValueChangedHandler : object {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int locationId;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::LanriNor.Client.Components.ProcessApi processApi;
    /// <summary>
    /// Shared reactive cell that holds the places list together with its loading state. This same
    /// instance is handed on to SavePlace.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    /// <summary>
    /// Turns the new input value into a full row. The Dim setters below build it from the row
    /// captured when the cell was rendered, so every other field comes from that snapshot.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter;
    public ValueChangedHandler(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.places = places;
      this.setter = setter;
    }
    /// <summary>
    /// Runs on every change of the input. The setter builds the updated row from x, and SavePlace
    /// receives it along with the location id, the API client and the places cell. The returned
    /// Task is what the EventCallback awaits.
    /// </summary>
    internal global::System.Threading.Tasks.Task Invoke(int x) {
      return LocationDetailComponents.SavePlace(this.locationId, this.processApi, this.places, this.setter.Invoke(x));
    }
  }

  /// <summary>
  /// Child content of a single integer cell: a MudInput&lt;int&gt; that shows CellValue and routes
  /// edits through ValueChangedHandler.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class EditCellFragment : object {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int locationId;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::LanriNor.Client.Components.ProcessApi processApi;
    /// <summary>
    /// When false, the input is rendered read-only; ValueChanged is attached either way.
    /// </summary>
    public bool canEdit;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter;
    /// <summary>
    /// The value shown in the input, taken from the row at render time. The handler never writes it
    /// back, so the cell shows a new number only when it is rendered again with that value.
    /// </summary>
    public int CellValue;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.AspNetCore.Components.IComponent comp;
    public EditCellFragment(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter, int cellValue, global::Microsoft.AspNetCore.Components.IComponent comp) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
      this.setter = setter;
      this.CellValue = cellValue;
      this.comp = comp;
    }
    /// <summary>
    /// The MudInput takes sequence 0 in this child builder, and its attributes start at 1. Each
    /// attribute renderer returns the next free number, which the following attribute then uses.
    /// </summary>
    internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      tb.OpenComponent<global::MudBlazor.MudInput<int>>(0);
      bool readOnly;
      readOnly = !this.canEdit;
      global::Fun.Blazor.AttrRenderFragment valueAttrs, readOnlyAttrs;
      // The chain is built inside out: readOnlyAttrs is wrapped by the Value holder, so when
      // valueAttrs runs, the read-only attributes are written first and Value follows.
      readOnlyAttrs = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.ReadOnlyFlagRenderer(readOnly).Invoke);
      valueAttrs = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.IndexedFragmentHolder(CellValue, readOnlyAttrs).Invoke);
      // Starts at 1 because OpenComponent already used 0. next is the first number after the last
      // attribute the chain wrote.
      int next = valueAttrs.Invoke(comp, tb, 1);
      // A new handler is created on every render and captures the current location id, API client,
      // places cell and setter. With comp as receiver, Blazor treats comp as the component that
      // handled the event.
      tb.AddAttribute<int>(next, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(comp, new global::System.Func<int, global::System.Threading.Tasks.Task>(new global::ToolDuploColumns.LocationDetailComponents.ValueChangedHandler(locationId, processApi, places, setter).Invoke)));
      tb.CloseComponent();
    }
  }

  /// <summary>
  /// Wraps the edit fragment in a MudTd table cell for one integer value.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class CellFragment : object {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int locationId;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter;
    public int CellValue;
    public CellFragment(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter, int cellValue) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
      this.setter = setter;
      this.CellValue = cellValue;
    }
    /// <summary>
    /// Uses two sequence numbers, index for the MudTd and index+1 for its ChildContent, and returns
    /// index+2 for the caller's next item. EditCellFragment renders into its own child builder, so
    /// its numbering restarts at 0 without clashing with these.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      builder.OpenComponent<global::MudBlazor.MudTd>(index);
      builder.AddAttribute(index + 1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::ToolDuploColumns.LocationDetailComponents.EditCellFragment(locationId, processApi, canEdit, places, setter, CellValue, comp).Invoke));
      builder.CloseComponent();
      return index + 2;
    }
  }

  /// <summary>
  /// F# function from a cell value to a node fragment. Each call captures the shared location
  /// context and that value in a new CellFragment. Nothing is rendered until the returned fragment
  /// is run against a builder.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CellFragmentFactory2 : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Fun.Blazor.NodeRenderFragment> {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int locationId;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CellFragmentFactory2(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> setter) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
      this.setter = setter;
    }
    public override global::Fun.Blazor.NodeRenderFragment Invoke(int v) {
      return new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.CellFragment(locationId, processApi, canEdit, places, setter, v).Invoke);
    }
  }

  /// <summary>
  /// Unit-to-unit callback that reloads the places for locationId into the shared places cell
  /// through LoadPlaces.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RefreshAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
    public int locationId;
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RefreshAction(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.places = places;
    }
    /// <summary>
    /// Compiled F# represents unit as null, so null serves as both the ignored argument and the
    /// return value. Any value LoadPlaces returns is discarded here.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
      LocationDetailComponents.LoadPlaces(this.locationId, this.processApi, this.places, null);
      return null;
    }
  }

  /// <summary>
  /// Attribute renderer for the table: it turns on striping and binds the row sequence as Items.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class StripedTableAttributes : object {
    /// <summary>
    /// Passed to the table as the same IEnumerable reference; no copy or materialisation happens
    /// here.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.LocationPlaceCuo> Rows;
    public StripedTableAttributes(global::System.Collections.Generic.IEnumerable<global::LanriNor.Share.Process.LocationPlaceCuo> rows) {
      this.Rows = rows;
    }
    /// <summary>
    /// Writes two attributes, at index and index+1, and returns index+2. Unlike LoadingAttributes,
    /// it has no inner renderer to call first.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      builder.AddAttribute(index, "Striped", true);
      int next = index + 1;
      builder.AddAttribute(next, "Items", this.Rows);
      return next + 1;
    }
  }

  /// <summary>
  /// Adds the "Loading" flag after the attributes of a wrapped renderer.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class LoadingAttributes : object {
    public bool isLoading;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment render;
    public LoadingAttributes(bool isLoading, global::Fun.Blazor.AttrRenderFragment render) {
      this.isLoading = isLoading;
      this.render = render;
    }
    /// <summary>
    /// If the wrapped renderer is a StripedTableAttributes started at 5, it writes Striped at 5 and
    /// Items at 6 and returns 7. Loading is then written at 7, and 8 is returned.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      int next = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(next, "Loading", this.isLoading);
      return next + 1;
    }
  }

  /// <summary>
  /// Renders an empty MudTh header cell. It captures nothing, so it is a static class rather than a
  /// closure object.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class HeaderCellRenderer2 {
    /// <summary>
    /// Uses one sequence number for the component and adds no attributes, so it returns index+1.
    /// </summary>
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      builder.OpenComponent<global::MudBlazor.MudTh>(index);
      builder.CloseComponent();
      return index + 1;
    }
  }

  /// <summary>
  /// Async unit callback handed to DeleteBtn. It deletes the captured row through DeletePlace,
  /// using the shared places cell.
  /// </summary>
  [global::System.Serializable]
  internal sealed class DeleteAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> {
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DeleteAction(global::LanriNor.Client.Components.ProcessApi processApi, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.processApi = processApi;
      this.places = places;
      this.row = row;
    }
    /// <summary>
    /// Only the row's Id reaches DeletePlace. Because the row is captured at render time, this is
    /// the Id of the row as it was rendered.
    /// </summary>
    public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
      return LocationDetailComponents.DeletePlace(this.processApi, this.places, this.row.Id);
    }
  }

  /// <summary>
  /// Child content of the delete column for one row.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DeleteButtonFragment : object {
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.AspNetCore.Components.IComponent comp;
    public DeleteButtonFragment(global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::LanriNor.Share.Process.LocationPlaceCuo row, global::Microsoft.AspNetCore.Components.IComponent comp) {
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
      this.row = row;
      this.comp = comp;
    }
    internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
      // Rows with Id 0, and views where canEdit is false, get no button. The fragment then writes
      // nothing and the cell stays empty.
      if (this.row.Id != 0 && this.canEdit) {
        // DeleteBtn.Create receives the delete action and null for each of its other ten
        // arguments. The returned node is rendered at sequence 0 of this child builder, with comp
        // as its owner.
        global::LanriNor.Client.Components.DeleteBtn.Create(new global::ToolDuploColumns.LocationDetailComponents.DeleteAction(this.processApi, this.places, this.row), null, null, null, null, null, null, null, null, null, null).Invoke(this.comp, tb, 0);
      }
    }
  }

  /// <summary>
  /// MudTd cell hosting DeleteButtonFragment for one row. It uses the same two-number layout as
  /// CellFragment.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class RowCellFragment : object {
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    public RowCellFragment(global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places, global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
      this.row = row;
    }
    /// <summary>
    /// Uses index for the MudTd and index+1 for its ChildContent, then returns index+2.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
      builder.OpenComponent<global::MudBlazor.MudTd>(index);
      builder.AddAttribute(index + 1, "ChildContent", new global::Microsoft.AspNetCore.Components.RenderFragment(new global::ToolDuploColumns.LocationDetailComponents.DeleteButtonFragment(processApi, canEdit, places, row, comp).Invoke));
      builder.CloseComponent();
      return index + 2;
    }
  }

  /// <summary>
  /// Column factory that maps a row to its delete cell. Capturing the whole row lets the delete
  /// action read its Id later.
  /// </summary>
  [global::System.Serializable]
  internal sealed class RowCellFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, global::Fun.Blazor.NodeRenderFragment> {
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RowCellFactory(global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
    }
    public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      return new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.LocationDetailComponents.RowCellFragment(processApi, canEdit, places, row).Invoke);
    }
  }

  /// <summary>
  /// Setter for the name column: it returns a copy of the captured row with Name replaced.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NameSetter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::LanriNor.Share.Process.LocationPlaceCuo> {
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NameSetter(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.row = row;
    }
    /// <summary>
    /// All other fields are copied from the captured row. x is always wrapped in Some, so clearing
    /// the input stores Some("") rather than no name. For example, a row whose Name is None that is
    /// saved with "" ends up with Some("").
    /// </summary>
    public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(string x) {
      return new global::LanriNor.Share.Process.LocationPlaceCuo(this.row.Id, this.row.LocationId, this.row.Dim1, this.row.Dim2, this.row.Dim3, FSharpOption<string>.Some(x), this.row.DefTool, this.row.DefDuploNr);
    }
  }

  /// <summary>
  /// Name column factory. It turns a row into its editable name cell.
  /// </summary>
  [global::System.Serializable]
  internal sealed class NameCellFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, global::Fun.Blazor.NodeRenderFragment> {
    public int locationId;
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal NameCellFactory(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
    }
    public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      // At runtime an F# option's None is null, which the next line checks for.
      FSharpOption<string> name = row.Name;
      // A missing name is shown as the empty string. Together with NameSetter, saving such a cell
      // stores Some("") instead of keeping None.
      string text = name != null ? name.Value : "";
      // CreatePlaceNameFragment takes the shared context and a NameSetter for this row and returns
      // a function from the display text to a node. Applying it to text produces the cell.
      return LocationDetailComponents.CreatePlaceNameFragment(this.locationId, this.processApi, this.canEdit, this.places, new global::ToolDuploColumns.LocationDetailComponents.NameSetter(row)).Invoke(text);
    }
  }

  /// <summary>
  /// Setter used by the Dim1 column: it returns a copy of the captured row with Dim1 replaced by x.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim1Setter : global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> {
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim1Setter(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.row = row;
    }
    /// <summary>
    /// Constructor order is Id, LocationId, Dim1, Dim2, Dim3, Name, DefTool, DefDuploNr. For
    /// example, a row (7, 3, 1, 2, 4, …) with x = 9 becomes (7, 3, 9, 2, 4, …), with the last three
    /// fields unchanged.
    /// </summary>
    public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(int x) {
      return new global::LanriNor.Share.Process.LocationPlaceCuo(this.row.Id, this.row.LocationId, x, this.row.Dim2, this.row.Dim3, this.row.Name, this.row.DefTool, this.row.DefDuploNr);
    }
  }

  /// <summary>
  /// Dim1 column factory. It reads Dim1 and builds an integer cell through CreatePlaceIdFragment,
  /// paired with a Dim1Setter so an edit changes only Dim1.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim1CellFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, global::Fun.Blazor.NodeRenderFragment> {
    public int locationId;
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim1CellFactory(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
    }
    /// <summary>
    /// A new Dim1Setter is made for each row, so an edit in this cell is written back onto this
    /// row's own field values.
    /// </summary>
    public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      int dim = row.Dim1;
      return LocationDetailComponents.CreatePlaceIdFragment(this.locationId, this.processApi, this.canEdit, this.places, new global::ToolDuploColumns.LocationDetailComponents.Dim1Setter(row)).Invoke(dim);
    }
  }

  /// <summary>
  /// Setter used by the Dim2 column: it returns a copy of the captured row with Dim2 replaced by x.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim2Setter : global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> {
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim2Setter(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.row = row;
    }
    /// <summary>
    /// Same constructor order as Dim1Setter; x goes in the fourth position, and every other field
    /// comes from the captured row.
    /// </summary>
    public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(int x) {
      return new global::LanriNor.Share.Process.LocationPlaceCuo(this.row.Id, this.row.LocationId, this.row.Dim1, x, this.row.Dim3, this.row.Name, this.row.DefTool, this.row.DefDuploNr);
    }
  }

  /// <summary>
  /// Dim2 column factory. It is built like Dim1CellFactory but reads Dim2 and pairs the cell with
  /// Dim2Setter.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim2CellFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, global::Fun.Blazor.NodeRenderFragment> {
    public int locationId;
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim2CellFactory(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
    }
    /// <summary>
    /// The cell shows Dim2 as it was when rendered; an edit goes through Dim2Setter to SavePlace.
    /// </summary>
    public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      int dim = row.Dim2;
      return LocationDetailComponents.CreatePlaceIdFragment(this.locationId, this.processApi, this.canEdit, this.places, new global::ToolDuploColumns.LocationDetailComponents.Dim2Setter(row)).Invoke(dim);
    }
  }

  /// <summary>
  /// Setter used by the Dim3 column: it returns a copy of the captured row with Dim3 replaced by x.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim3Setter : global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> {
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim3Setter(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.row = row;
    }
    /// <summary>
    /// x goes in the fifth position, and Id, LocationId, Dim1, Dim2, Name, DefTool and DefDuploNr
    /// are copied unchanged.
    /// </summary>
    public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(int x) {
      return new global::LanriNor.Share.Process.LocationPlaceCuo(this.row.Id, this.row.LocationId, this.row.Dim1, this.row.Dim2, x, this.row.Name, this.row.DefTool, this.row.DefDuploNr);
    }
  }

  /// <summary>
  /// Dim3 column factory. It is built like the Dim1 and Dim2 factories but reads Dim3 and pairs the
  /// cell with Dim3Setter.
  /// </summary>
  [global::System.Serializable]
  internal sealed class Dim3CellFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.LocationPlaceCuo, global::Fun.Blazor.NodeRenderFragment> {
    public int locationId;
    public global::LanriNor.Client.Components.ProcessApi processApi;
    public bool canEdit;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal Dim3CellFactory(int locationId, global::LanriNor.Client.Components.ProcessApi processApi, bool canEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Process.LocationPlaceCuo>>> places) {
      this.locationId = locationId;
      this.processApi = processApi;
      this.canEdit = canEdit;
      this.places = places;
    }
    /// <summary>
    /// The same shared context is handed through unchanged; only the field read and the setter
    /// differ between the three dimension columns.
    /// </summary>
    public override global::Fun.Blazor.NodeRenderFragment Invoke(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      int dim = row.Dim3;
      return LocationDetailComponents.CreatePlaceIdFragment(this.locationId, this.processApi, this.canEdit, this.places, new global::ToolDuploColumns.LocationDetailComponents.Dim3Setter(row)).Invoke(dim);
    }
  }

  /// <summary>
  /// Int-to-row closure over one captured row, with the same shape as the Dim setters. Each call
  /// builds a new LocationPlaceCuo from that row's fields and x, and the captured row itself is
  /// never changed.
  /// </summary>
  [global::System.Serializable]
  internal sealed class DefDuploNrSetter : global::Microsoft.FSharp.Core.FSharpFunc<int, global::LanriNor.Share.Process.LocationPlaceCuo> {
    public global::LanriNor.Share.Process.LocationPlaceCuo row;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DefDuploNrSetter(global::LanriNor.Share.Process.LocationPlaceCuo row) {
      this.row = row;
    }
    public override global::LanriNor.Share.Process.LocationPlaceCuo Invoke(int x) {
      return new global::LanriNor.Share.Process.LocationPlaceCuo(this.row.Id, this.row.LocationId, this.row.Dim1, this.row.Dim2, this.row.Dim3, this.row.Name, x, this.row.DefDuploNr);
    }
  }
}
}
