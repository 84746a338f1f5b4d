/*
 * Builds pieces of a Fun.Blazor render fragment for a tool duplo column and wires their state to
 * FSharp.Data.Adaptive values. Each NodeRenderFragment here takes the next free RenderTreeBuilder
 * sequence number and returns the one after its own frames, so fragments chain by passing that
 * number along. Adaptive chains go from the tool duplo loading state through a bind on the shared
 * ToolDuploFilter cell to a render fragment that is rebuilt when either changes. A location picker
 * handler writes the filter cell inside a transaction and then starts a grid reload. A filled
 * MudButton starts a transfer to a new location through TransferToPlace. The toolDuplo,
 * isTransfering and toolDuploFilter cells and the scopedHook and reloadDataGrid refs are shared by
 * reference among these closures.
 */
namespace ToolDuploColumns {
  internal static partial class ColumnFragments2 {
    /// <summary>
    /// Runs two render fragments one after the other on the same builder, handing the first one's
    /// returned sequence number to the second.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RenderPairSequence {
      /// <summary>
      /// Runs first, at the sequence number the caller passes in.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render1;
      /// <summary>
      /// Runs second, at whatever sequence number render1 returns.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render2;
      public RenderPairSequence(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2) {
        this.render1 = render1;
        this.render2 = render2;
      }
      /// <summary>
      /// Example: if index is 5 and render1 writes three frames and returns 8, render2 starts at 8
      /// and its return value, say 10, becomes this method's result. The order matters, because
      /// swapping the calls would reuse the same sequence numbers.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
      }
    }
    /// <summary>
    /// Takes its arguments one at a time, F# style: it holds the first fragment and, when given a
    /// second, returns a fragment that renders the first and then the second.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ComposeRenderFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment> {
      /// <summary>
      /// Prefix fragment, fixed when the function object is created.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment render1;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ComposeRenderFunc(global::Fun.Blazor.NodeRenderFragment render1) {
        this.render1 = render1;
      }
      /// <summary>
      /// Each call allocates a new RenderPairSequence, so every render2 gets its own composed
      /// fragment that shares the same render1.
      /// </summary>
      public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2) {
        return new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.ColumnFragments2.RenderPairSequence(this.render1, render2).Invoke);
      }
    }
    /// <summary>
    /// Maps an adaptive fragment so that a fixed fragment always renders in front of its current
    /// value.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class BindRenderMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// Adaptive fragment that supplies the trailing part; when it changes, the mapped result is
      /// recomputed.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> InnerValue;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindRenderMapper(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> innerValue) {
        this.InnerValue = innerValue;
      }
      /// <summary>
      /// AValModule.map reapplies ComposeRenderFunc(render1) to InnerValue's current fragment each
      /// time InnerValue changes, so the output is render1 followed by that fragment and render1
      /// does not change between updates.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1) {
        return global::FSharp.Data.Adaptive.AValModule.map<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>(new global::ToolDuploColumns.ColumnFragments2.ComposeRenderFunc(render1), this.InnerValue);
      }
    }
    [global::System.Serializable()]
    internal sealed partial class LoadingStateToValue : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// Holds no state, so one shared instance is enough.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal LoadingStateToValue() {}
      /// <summary>
      /// Shared single instance; the class has no fields, so callers can reuse it.
      /// </summary>
      internal static readonly global::ToolDuploColumns.ColumnFragments2.LoadingStateToValue Instance = new global::ToolDuploColumns.ColumnFragments2.LoadingStateToValue();
    }
    /// <summary>
    /// Reads the optional location id out of a filter value, for use where a selector function is
    /// expected.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class DuploFilterLocationSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter, global::Microsoft.FSharp.Core.FSharpOption<int>> {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal DuploFilterLocationSelector() {}
      /// <summary>
      /// Returns the option unchanged; it is None when no location is set on the filter.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter x) {
        return x.locationIdValue;
      }
      /// <summary>
      /// Shared single instance; the selector has no state.
      /// </summary>
      internal static readonly global::ToolDuploColumns.ColumnFragments2.DuploFilterLocationSelector Instance = new global::ToolDuploColumns.ColumnFragments2.DuploFilterLocationSelector();
    }
    /// <summary>
    /// Action passed to transact that replaces the filter in the shared cell with one that has new
    /// location fields.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ApplyLocationFilterAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// Shared filter cell; writing its Value notifies every adaptive value built on it, such as
      /// the bind in ToolDuploRenderFactory.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// New location id, or None to clear that part of the filter.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> locationId;
      /// <summary>
      /// New location type id, or None to clear it.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> locationTypeId;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ApplyLocationFilterAction(global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter, global::Microsoft.FSharp.Core.FSharpOption<int> locationId, global::Microsoft.FSharp.Core.FSharpOption<int> locationTypeId) {
        this.toolDuploFilter = toolDuploFilter;
        this.locationId = locationId;
        this.locationTypeId = locationTypeId;
      }
      /// <summary>
      /// Builds a whole new ToolDuploFilter instead of changing the current one: jobSteps is copied
      /// from the current value and both location fields are replaced, so setting one location
      /// clears nothing else and clearing the location keeps the job steps.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitValue) {
        global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> filterCell = this.toolDuploFilter;
        global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter current = this.toolDuploFilter.Value;
        filterCell.Value = new global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter(current.jobSteps, this.locationId, this.locationTypeId);
        // Returns null, which is how F# represents the unit value here.
        return null;
      }
    }
    /// <summary>
    /// Handles a selection from a location picker: it stores the chosen location's ids in the
    /// filter cell and then asks the data grid to reload.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class LocationSelectHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Share.Process.MlocationDetail>, global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// Same filter cell that ApplyLocationFilterAction writes.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// Mutable ref to the reload function; it is read at call time, so a function assigned to the
      /// ref after this handler was built is still the one that runs.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal LocationSelectHandler(global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid) {
        this.toolDuploFilter = toolDuploFilter;
        this.reloadDataGrid = reloadDataGrid;
      }
      /// <summary>
      /// A null option means the selection was cleared; both ids then stay None and the location
      /// part of the filter is removed.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Share.Process.MlocationDetail> x) {
        global::Microsoft.FSharp.Core.FSharpOption<int> locationId = (global::Microsoft.FSharp.Core.FSharpOption<int>)null;
        if ((object)x != null) {
          global::LanriNor.Share.Process.MlocationDetail detail = x.Value;
          // Example: a detail with LocationId 12 and LocationTypeId 3 gives Some 12 here and Some
          // 3 below.
          locationId = global::Microsoft.FSharp.Core.FSharpOption<int>.Some(detail.LocationId);
        }
        // Built from the same option as locationId, so both ids are either set or None together.
        global::Microsoft.FSharp.Core.FSharpOption<int> locationTypeId = (global::Microsoft.FSharp.Core.FSharpOption<int>)null;
        if ((object)x != null) {
          global::LanriNor.Share.Process.MlocationDetail detail = x.Value;
          locationTypeId = global::Microsoft.FSharp.Core.FSharpOption<int>.Some(detail.LocationTypeId);
        }
        // The filter is written inside transact so that adaptive values depending on the cell see
        // the new filter once the transaction ends. That happens before the reload below starts.
        global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new global::ToolDuploColumns.ColumnFragments2.ApplyLocationFilterAction(this.toolDuploFilter, locationId, locationTypeId));
        // Runs the function currently stored in the ref. The returned task is kept in a local and
        // not awaited here, so this handler returns while the reload may still be running.
        global::System.Threading.Tasks.Task reloadTask = this.reloadDataGrid.contents.Invoke((global::Microsoft.FSharp.Core.Unit)null);
        // Returns null for unit.
        return null;
      }
    }
    /// <summary>
    /// Click handler for the new-location button; it captures everything TransferToPlace needs and
    /// starts the transfer when clicked.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class PlaceNewLocationClickHandler {
      /// <summary>
      /// Id of the tool duplo being moved.
      /// </summary>
      public int toolDuploId;
      /// <summary>
      /// Optional callback that takes an int; it is only passed through to TransferToPlace.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      /// <summary>
      /// Shared loading-state cell for the tool duplo, passed through by reference.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      /// <summary>
      /// Shared busy flag cell, passed through by reference.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      /// <summary>
      /// Passed through unchanged to TransferToPlace.
      /// </summary>
      public bool locationPlacePickOnly;
      /// <summary>
      /// Ref cell that holds an optional component hook; passed as the ref itself, so
      /// TransferToPlace sees later assignments.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Ref to the grid reload function, passed as the ref itself.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      /// <summary>
      /// Target location id; it is not passed on as a separate argument but wrapped in the transfer
      /// target.
      /// </summary>
      public int locationId;
      /// <summary>
      /// Tool duplo value captured when the button was rendered.
      /// </summary>
      public global::LanriNor.Client.Process.ToolDuplo.ToolDuplo duplo;
      public PlaceNewLocationClickHandler(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid, int locationId, global::LanriNor.Client.Process.ToolDuplo.ToolDuplo duplo) {
        this.toolDuploId = toolDuploId;
        this.onPlaceSelected = onPlaceSelected;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.toolDuplo = toolDuplo;
        this.isTransfering = isTransfering;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.scopedHook = scopedHook;
        this.reloadDataGrid = reloadDataGrid;
        this.locationId = locationId;
        this.duplo = duplo;
      }
      /// <summary>
      /// The mouse event arguments are ignored. The only thing that varies per button is the
      /// NewLocation target built from locationId; every other argument is the captured state
      /// passed along unchanged.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Web.MouseEventArgs args) {
        global::ToolDuploColumns.ColumnFragments2.TransferToPlace(this.toolDuploId, this.onPlaceSelected, this.hook, this.processApi, this.dialog, this.toolDuplo, this.isTransfering, this.locationPlacePickOnly, this.scopedHook, this.reloadDataGrid, this.duplo, global::LanriNor.Share.Process.ToolDuploTransferTarget.NewLocation(this.locationId));
      }
    }
    /// <summary>
    /// Writes the attributes of the new-location MudButton: start icon, primary colour, filled
    /// variant and a click callback that starts a transfer.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LocationButtonRenderer {
      /// <summary>
      /// Same captured state as PlaceNewLocationClickHandler; it is copied into a new handler on
      /// every render.
      /// </summary>
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      public bool locationPlacePickOnly;
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      /// <summary>
      /// Location that this button's click will target.
      /// </summary>
      public int locationId;
      public global::LanriNor.Client.Process.ToolDuplo.ToolDuplo duplo;
      public LocationButtonRenderer(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid, int locationId, global::LanriNor.Client.Process.ToolDuplo.ToolDuplo duplo) {
        this.toolDuploId = toolDuploId;
        this.onPlaceSelected = onPlaceSelected;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.toolDuplo = toolDuplo;
        this.isTransfering = isTransfering;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.scopedHook = scopedHook;
        this.reloadDataGrid = reloadDataGrid;
        this.locationId = locationId;
        this.duplo = duplo;
      }
      /// <summary>
      /// Writes four attributes at consecutive sequence numbers. Example: index 10 puts StartIcon
      /// at 10, Color at 11, Variant at 12, OnClick at 13, and returns 14 for the next fragment.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        // The icon is passed as an SVG markup string, not as an icon constant.
        builder.AddAttribute(index, "StartIcon", (object)"<g><rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M17,15l1.55,1.55c-0.96,1.69-3.33,3.04-5.55,3.37V11h3V9h-3V7.82C14.16,7.4,15,6.3,15,5c0-1.65-1.35-3-3-3S9,3.35,9,5 c0,1.3,0.84,2.4,2,2.82V9H8v2h3v8.92c-2.22-0.33-4.59-1.68-5.55-3.37L7,15l-4-3v3c0,3.88,4.92,7,9,7s9-3.12,9-7v-3L17,15z M12,4 c0.55,0,1,0.45,1,1s-0.45,1-1,1s-1-0.45-1-1S11.45,4,12,4z\"/></g>");
        int colorIndex = index + 1;
        builder.AddAttribute(colorIndex, "Color", (object)global::MudBlazor.Color.Primary);
        int variantIndex = colorIndex + 1;
        builder.AddAttribute(variantIndex, "Variant", (object)global::MudBlazor.Variant.Filled);
        int clickIndex = variantIndex + 1;
        // Each render creates a new handler object. comp is passed as the callback receiver, so
        // Blazor hands the event to that component when the button is clicked.
        builder.AddAttribute<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(clickIndex, "OnClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)comp, new global::System.Action<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new global::ToolDuploColumns.ColumnFragments2.PlaceNewLocationClickHandler(this.toolDuploId, this.onPlaceSelected, this.hook, this.processApi, this.dialog, this.toolDuplo, this.isTransfering, this.locationPlacePickOnly, this.scopedHook, this.reloadDataGrid, this.locationId, this.duplo).Invoke)));
        // One past the last attribute written, matching the sequence-number contract of the other
        // fragments.
        return clickIndex + 1;
      }
    }
    /// <summary>
    /// Writes a single text frame.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TextContentRenderer {
      /// <summary>
      /// Text to render; it goes to AddContent as it is.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string x;
      public TextContentRenderer(string x) {
        this.x = x;
      }
      /// <summary>
      /// Uses exactly one sequence number, so the result is index plus one.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }
    /// <summary>
    /// Adapts a NodeRenderFragment to a plain Blazor RenderFragment so it can be used as
    /// ChildContent.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ComponentContentRenderer {
      /// <summary>
      /// Fragment that renders the child content.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;
      /// <summary>
      /// Component passed on to the inner fragment as its owner, for callbacks created inside it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.AspNetCore.Components.IComponent comp;
      public ComponentContentRenderer(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp) {
        this.content = content;
        this.comp = comp;
      }
      /// <summary>
      /// Starts at sequence 0 because Blazor gives child content its own builder and sequence
      /// range. The returned next index is discarded because nothing follows inside that range.
      /// </summary>
      internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
        int _ = this.content.Invoke(this.comp, tb, 0);
      }
    }
    /// <summary>
    /// Opens a MudButton component, applies the given attribute fragment, attaches the given
    /// content as ChildContent and closes the component.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class MudButtonRenderer {
      /// <summary>
      /// Attribute fragment; it must write only attributes, because it runs between OpenComponent
      /// and the ChildContent attribute.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.AttrRenderFragment attrs;
      /// <summary>
      /// Content for inside the button; it renders later, when Blazor runs ChildContent, and not
      /// during this call.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Fun.Blazor.NodeRenderFragment content;
      public MudButtonRenderer(global::Fun.Blazor.AttrRenderFragment attrs, global::Fun.Blazor.NodeRenderFragment content) {
        this.attrs = attrs;
        this.content = content;
      }
      /// <summary>
      /// Example: index 0 opens the component at 0; LocationButtonRenderer as attrs writes 1 to 4
      /// and returns 5; ChildContent takes 5; the method returns 6. The component frame uses index
      /// and the attributes follow it, so the order of these calls has to stay as it is.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        int nextIndex = this.attrs.Invoke(comp, builder, index + 1);
        // The content is wrapped, not rendered here, so the button renders it into its own child
        // builder.
        builder.AddAttribute(nextIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new global::ToolDuploColumns.ColumnFragments2.ComponentContentRenderer(this.content, comp).Invoke));
        builder.CloseComponent();
        // The frame after the ChildContent attribute; CloseComponent does not use a sequence
        // number.
        return nextIndex + 1;
      }
    }
    /// <summary>
    /// Fragment that writes nothing, for places where a fragment is required but nothing should
    /// render.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class EmptyRenderer {
      /// <summary>
      /// Returns i unchanged, so putting it into a RenderPairSequence leaves the other fragment's
      /// sequence numbers as they were.
      /// </summary>
      internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i) {
        return i;
      }
    }
    [global::System.Serializable()]
    internal sealed partial class FilterRenderFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// Created for each loading-state value and used as the binder over the filter cell; it
      /// carries the shared state plus that loading-state value.
      /// </summary>
      public int toolDuploId;
      /// <summary>
      /// Optional callback that takes an int, carried along with the rest of the captured state.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      /// <summary>
      /// Localisation service carried along with the captured state.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Here toolDuplo is the shared loading-state cell, the opposite of how the names are used in
      /// ToolDuploRenderFactory.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      public bool locationPlacePickOnly;
      /// <summary>
      /// Ref to an optional hook, shared by reference with the other closures.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Ref to the grid reload function, shared by reference.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      /// <summary>
      /// Loading-state value taken from the cell when ToolDuploRenderFactory ran; it stays fixed
      /// for the life of this instance.
      /// </summary>
      public global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuplo0;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal FilterRenderFactory(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid, global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuplo0) {
        this.toolDuploId = toolDuploId;
        this.onPlaceSelected = onPlaceSelected;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.toolDuplo = toolDuplo;
        this.isTransfering = isTransfering;
        this.locationPlacePickOnly = locationPlacePickOnly;
        this.scopedHook = scopedHook;
        this.reloadDataGrid = reloadDataGrid;
        this.toolDuplo0 = toolDuplo0;
      }
    }
    /// <summary>
    /// Binder over the loading-state cell: for each loading state it returns an adaptive fragment
    /// that also follows the filter cell.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class ToolDuploRenderFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
      /// <summary>
      /// Id of the tool duplo the column works with.
      /// </summary>
      public int toolDuploId;
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Shared loading-state cell; it is passed to FilterRenderFactory as its toolDuplo field.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo0;
      /// <summary>
      /// Shared busy flag cell.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      /// <summary>
      /// Passed through unchanged.
      /// </summary>
      public bool locationPlacePickOnly;
      /// <summary>
      /// Filter cell that the result is bound on; writes from LocationSelectHandler reach the
      /// output through it.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// Ref to an optional hook, passed on as the ref itself.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Ref to the grid reload function, passed on as the ref itself.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ToolDuploRenderFactory(int toolDuploId, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo0, global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid) {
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
      }
      /// <summary>
      /// The argument is the current loading-state value. It is captured into a new
      /// FilterRenderFactory as toolDuplo0, and the cell from this object's toolDuplo0 field
      /// becomes that factory's toolDuplo field. AValModule.bind then reruns the factory whenever
      /// the filter changes. When the loading state changes, the outer bind calls this again and a
      /// new factory is built with the new value.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo> toolDuplo) {
        return global::FSharp.Data.Adaptive.AValModule.bind<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter, global::Fun.Blazor.NodeRenderFragment>(new global::ToolDuploColumns.ColumnFragments2.FilterRenderFactory(this.toolDuploId, this.onPlaceSelected, this.hook, this.processApi, this.dialog, this.i18n, this.toolDuplo0, this.isTransfering, this.locationPlacePickOnly, this.scopedHook, this.reloadDataGrid, toolDuplo), this.toolDuploFilter);
      }
    }
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName()]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class DuploRenderFragment {
      /// <summary>
      /// Id of the tool duplo the column works with; this class holds the full set of shared state
      /// that the other closures in this file receive.
      /// </summary>
      public int toolDuploId;
      /// <summary>
      /// Optional callback that takes an int, carried with the rest of the state.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> onPlaceSelected;
      public global::Fun.Blazor.IComponentHook hook;
      public global::LanriNor.Client.Components.ProcessApi processApi;
      public global::MudBlazor.IDialogService dialog;
      /// <summary>
      /// Localisation service carried with the rest of the state.
      /// </summary>
      public global::Fun.Blazor.I18n.I18n i18n;
      /// <summary>
      /// Shared loading-state cell for the tool duplo.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::LanriNor.Client.Process.ToolDuplo.ToolDuplo>> toolDuplo;
      /// <summary>
      /// Shared busy flag cell.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> isTransfering;
      /// <summary>
      /// Carried unchanged into the transfer-related closures.
      /// </summary>
      public bool locationPlacePickOnly;
      /// <summary>
      /// Shared filter cell; it is written by location selection and read by the filter bind.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.ToolDuplo.ToolDuploFilter> toolDuploFilter;
      /// <summary>
      /// Ref to an optional hook, shared by reference.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Fun.Blazor.IComponentHook>> scopedHook;
      /// <summary>
      /// Ref to the grid reload function; read when it is called, so later assignments take effect.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>> reloadDataGrid;
    }
  }
}
