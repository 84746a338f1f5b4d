/*
 * Builds an allocation data grid as a chain of adaptive closures that rebuild the grid whenever
 * the inputs it reads change. TransferTargetBinder takes the current transfer-target option, maps
 * the allocations loading state through LoadingStateSplitter into an (items, isLoading) pair, and
 * binds that pair to AffectedToolsBinder. AffectedToolsBinder in turn binds showAffectedToolsOnly
 * to AffectedToolsGridFunc. AffectedToolsGridFunc filters the rows, nests the grid attribute
 * fragments, adds the column fragments, and wraps everything in a GridComponentFragment that opens
 * the MudDataGrid component. Every closure carries the same page inputs forward as public fields,
 * plus the values already resolved by the binds above it.
 */
namespace ToolDuploColumns {
  internal static partial class AllocationFragments {
    /// <summary>
    /// Renders one MudDataGrid of allocations as a component frame: `render` writes its attributes
    /// and columns, and `postRender` then runs inside the same open frame.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GridComponentFragment
    {
      /// <summary>
      /// Attribute fragment from DataGridExtensions.BuildDataGrid. It receives the next free
      /// sequence number and returns the number after the last one it used.
      /// </summary>
      public global::Fun.Blazor.AttrRenderFragment render;
      
      /// <summary>
      /// Runs after `render` and threads the sequence number the same way. AffectedToolsGridFunc
      /// builds it from GridPostRenderAction so the grid instance can reach `gridRef`.
      /// </summary>
      public global::Fun.Blazor.PostRenderFragment postRender;
      
      public GridComponentFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.PostRenderFragment postRender)
      {
        this.render = render;
        this.postRender = postRender;
      }
      
      /// <summary>
      /// Returns the next free sequence number, so the caller can keep numbering its own frames
      /// after this component without reusing a number.
      /// </summary>
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>(index);
        int result;
        // The OpenComponent frame already occupies `index`, so the nested fragments must start one
        // number higher.
        int next = index + 1;
        // The sequence number runs through both fragments in order. For example, with index 5,
        // `render` starts at 6; if it uses 6 to 8 and returns 9, `postRender` starts at 9 and its
        // return value becomes the result.
        result = postRender.Invoke(comp, builder, render.Invoke(comp, builder, next));
        // Closing only after both fragments have run keeps everything they emit inside this grid's
        // frame. Closing earlier would attach their output to the parent element instead.
        builder.CloseComponent();
        return result;
      }
    }
    
    /// <summary>
    /// Bind target for showAffectedToolsOnly. Each time the flag changes, this closure runs again
    /// and produces a freshly built grid fragment from the list and loading flag captured at
    /// construction.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AffectedToolsGridFunc : global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Mixes two kinds of input. The ChangeableValue and IAdaptiveValue cells are passed on
      /// untouched to the row renderer. The plain values (`isLoading`, `allAllocations`,
      /// `toolCartId0`, `transferTargetLoc0`) are snapshots that the outer binds have already
      /// resolved.
      /// </summary>
      internal AffectedToolsGridFunc(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0, global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0, bool isLoading, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allAllocations)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.gridRef = gridRef;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
        this.toolCartId0 = toolCartId0;
        this.transferTargetLoc0 = transferTargetLoc0;
        this.isLoading = isLoading;
        this.allAllocations = allAllocations;
      }
      
      /// <summary>
      /// Each call builds a complete grid description. Nothing is reused between calls except the
      /// captured services and cells.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(bool showAffectedToolsOnly)
      {
        global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> visibleAllocations;
        // When the flag is set, only the allocations accepted by AllocationLocationFilter for
        // `mlocationId` are kept. An empty `allAllocations` gives an empty grid in both branches.
        if (showAffectedToolsOnly)
        {
          visibleAllocations = global::Microsoft.FSharp.Collections.ListModule.Filter<global::LanriNor.Client.Process.MachiningToolLean.Allocation>(new global::ToolDuploColumns.AllocationFragments.AllocationLocationFilter(mlocationId), allAllocations);
        }
        else
        {
          visibleAllocations = allAllocations;
        }
        // A new DSL builder is created on every call, so no grid configuration is carried over
        // from the previous flag value.
        global::MudBlazor.DslCE.AllocationGridDsl<global::LanriNor.Client.Process.MachiningToolLean.Allocation> gridDsl = new global::MudBlazor.DslCE.AllocationGridDsl<global::LanriNor.Client.Process.MachiningToolLean.Allocation>();
        // Only the filtered list reaches the grid content. The unfiltered `allAllocations` is not
        // passed to the grid.
        global::System.Collections.Generic.IEnumerable<global::LanriNor.Client.Process.MachiningToolLean.Allocation> items = visibleAllocations;

        // Innermost attribute fragment. It combines the rows with `gridRefreshKey`, which travels
        // with the item set.
        global::Fun.Blazor.AttrRenderFragment content = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.AllocationGridContent(gridRefreshKey, items).Invoke);
        // Each following line wraps the fragment built on the line before it, so this whole block
        // forms one nested attribute fragment. Moving a line changes how deeply that setting is
        // nested.
        global::Fun.Blazor.AttrRenderFragment fixedHeader = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.FixedHeaderWrapper(content).Invoke);
        global::Fun.Blazor.AttrRenderFragment columns = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.GridColumnsFragment(fixedHeader).Invoke);
        global::Fun.Blazor.AttrRenderFragment elevation = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.ElevationWrapper(columns).Invoke);
        global::Fun.Blazor.AttrRenderFragment dense = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.DenseWrapper(elevation).Invoke);
        // The loading flag from LoadingStateSplitter enters the grid at this point. It is true
        // while the data is Reloading, so the previously loaded rows stay visible alongside the
        // indicator.
        global::Fun.Blazor.AttrRenderFragment loading = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.GridLoadingFragment(isLoading, dense).Invoke);
        global::Fun.Blazor.AttrRenderFragment pager = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.GridPagerFragment(loading).Invoke);
        global::Fun.Blazor.AttrRenderFragment bordered = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.BorderedWrapper(pager).Invoke);
        global::Fun.Blazor.AttrRenderFragment fixedHeaderTable = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.FixedHeaderTableWrapper(bordered).Invoke);
        global::Fun.Blazor.AttrRenderFragment filterMode = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.FilterModeWrapper(fixedHeaderTable).Invoke);
        global::Fun.Blazor.AttrRenderFragment filterCase = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.FilterCaseSensitivityWrapper(filterMode).Invoke);
        global::Fun.Blazor.AttrRenderFragment reordering = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.ColumnsPanelReorderingWrapper(filterCase).Invoke);
        // `gridAttributes` is the outermost wrapper and stands for the whole chain from the column
        // resize mode down to the row content.
        global::Fun.Blazor.AttrRenderFragment gridAttributes = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.ColumnResizeModeWrapper(reordering).Invoke);

        // Six column fragments in display order. Only the last one receives the editing inputs
        // (API, dialog service, allowEdit, job, tool cart and transfer target cells), so the other
        // five depend on i18n alone.
        global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> columnNodes = new global::Fun.Blazor.NodeRenderFragment[]
        {
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.IndexColumnRenderer(i18n).Invoke),
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.DescriptionColumnRenderer(i18n).Invoke),
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.Dim1ColumnBuilder(i18n).Invoke),
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.Dim2ColumnBuilder(i18n).Invoke),
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.Dim3ColumnBuilder(i18n).Invoke),
          new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.AllocationRowsRenderer(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, job, toolCartId, transferTargetLoc, toolCartId0, transferTargetLoc0).Invoke)
        };
        // Joins the six column fragments into one node in array order.
        global::Fun.Blazor.NodeRenderFragment columnsNode = new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.FragmentSequence(columnNodes).Invoke);
        // Turns the column node into an attribute fragment so it can be composed with the grid
        // attributes.
        global::Fun.Blazor.AttrRenderFragment columnsAttribute = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.ColumnsAttributeWriter(columnsNode).Invoke);

        // Settings and columns are composed into one fragment before BuildDataGrid applies the
        // shared `dataGrid` context and the component hook. The last argument is passed as null.
        global::Fun.Blazor.AttrRenderFragment grid = global::LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object>(gridDsl, new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.AllocationFragments.ComposedFragment2(gridAttributes, columnsAttribute).Invoke), hook, dataGrid, null);
        // Callback from a rendered MudDataGrid instance into the `gridRef` cell. The result type
        // is the unit type, so it is used only for its effect.
        global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> bindGridRef = new global::ToolDuploColumns.AllocationFragments.GridRefBinder(gridRef);
        // The callback is wrapped as a post-render step so that it runs after the grid attributes
        // have been emitted.
        global::Fun.Blazor.PostRenderFragment postRender = new global::Fun.Blazor.PostRenderFragment(new global::ToolDuploColumns.AllocationFragments.GridPostRenderAction(bindGridRef).Invoke);
        // The value is wrapped as a constant because changes arrive through the enclosing binds: a
        // new flag, allocation state or transfer target reruns this method instead of updating
        // this value.
        return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.AllocationFragments.GridComponentFragment(grid, postRender).Invoke));
      }
      
      public int mlocationId;
      
      public int jobId;
      
      public global::Fun.Blazor.IComponentHook hook;
      
      public global::LanriNor.Client.Components.ProcessApi processApi;
      
      public global::MudBlazor.IDialogService dialog;
      
      public global::Fun.Blazor.I18n.I18n i18n;
      
      public bool allowEdit;
      
      /// <summary>
      /// Shared allocations cell. This closure does not read it; it is handed to the row renderer.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;
      
      /// <summary>
      /// Live tool cart cell, passed to the row renderer next to its current snapshot
      /// `toolCartId0`.
      /// </summary>
      public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
      
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;
      
      /// <summary>
      /// Passed with the visible items into AllocationGridContent.
      /// </summary>
      public string gridRefreshKey;
      
      /// <summary>
      /// Tool cart option captured when the closure chain was built. It is a snapshot, not a cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0;
      
      /// <summary>
      /// Transfer target value that TransferTargetBinder received for this rebuild, stored under
      /// the swapped name it was given there.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0;
      
      /// <summary>
      /// Second element of the LoadingStateSplitter tuple. It is true for Reloading and otherwise
      /// follows the state's own IsLoading.
      /// </summary>
      public bool isLoading;
      
      /// <summary>
      /// Complete allocation list before the affected-tools filter is applied. It is the empty list
      /// when the state carries no data.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allAllocations;
    }
    
    /// <summary>
    /// Bind target for the (items, isLoading) pair. It nests a second bind on
    /// showAffectedToolsOnly, so a change to either the pair or the flag produces a new grid.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AffectedToolsBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      internal AffectedToolsBinder(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0, global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.gridRef = gridRef;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
        this.toolCartId0 = toolCartId0;
        this.transferTargetLoc0 = transferTargetLoc0;
      }
      
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool> state)
      {
        // Item2 is the loading flag and Item1 the list, in the order LoadingStateSplitter builds
        // the tuple.
        bool isLoading = state.Item2;
        global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allAllocations = state.Item1;
        // A new AffectedToolsGridFunc captures this pair. The bind on the flag cell then reruns
        // only that closure when the user toggles the filter, without remapping the allocations
        // state.
        return global::FSharp.Data.Adaptive.AValModule.bind<bool, global::Fun.Blazor.NodeRenderFragment>(new global::ToolDuploColumns.AllocationFragments.AffectedToolsGridFunc(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey, toolCartId0, transferTargetLoc0, isLoading, allAllocations), showAffectedToolsOnly);
      }
      
      public int mlocationId;
      
      public int jobId;
      
      public global::Fun.Blazor.IComponentHook hook;
      
      public global::LanriNor.Client.Components.ProcessApi processApi;
      
      public global::MudBlazor.IDialogService dialog;
      
      public global::Fun.Blazor.I18n.I18n i18n;
      
      public bool allowEdit;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      
      /// <summary>
      /// Filter toggle cell. It is read only through the bind in Invoke and forwarded unchanged.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;
      
      /// <summary>
      /// Live tool cart cell, forwarded together with its snapshot in `toolCartId0`.
      /// </summary>
      public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
      
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;
      
      public string gridRefreshKey;
      
      /// <summary>
      /// Snapshot option of the tool cart, forwarded as is.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0;
      
      /// <summary>
      /// Holds the plain transfer-target value that TransferTargetBinder passes in under this name.
      /// The field `transferTargetLoc` holds the cell.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0;
    }
    
    /// <summary>
    /// Reduces a LoadingState of the allocation list to an (items, isLoading) pair, so the grid can
    /// show existing rows while a reload is still running.
    /// </summary>
    [global::System.Serializable]
    internal sealed class LoadingStateSplitter : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>>
    {
      internal LoadingStateSplitter(global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> defaultValue)
      {
        this.defaultValue = defaultValue;
      }
      
      public override global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool> Invoke(global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> x)
      {
        // Loaded carries the data and is finished, so the pair is (items, false).
        if (x is global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded loaded)
        {
          return new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(loaded.Item, false);
        }
        // Reloading still carries the previous data, so those rows are kept and the flag is true.
        // For example, a reload over three rows yields (those three rows, true).
        if (x is global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading reloading)
        {
          return new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(reloading.Item, true);
        }
        // Any other state carries no list here. It falls back to the supplied default, which is
        // the empty list from TransferTargetBinder, and takes the flag from the state's IsLoading.
        return new global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(defaultValue, x.IsLoading);
      }
      
      /// <summary>
      /// List used whenever the state is neither Loaded nor Reloading.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> defaultValue;
    }
    
    /// <summary>
    /// Bind target for the transfer-target option and the entry point of the chain in this file.
    /// Each new target value rebuilds the mapping of the allocations state and everything beneath
    /// it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TransferTargetBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      internal TransferTargetBinder(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc0, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.gridRef = gridRef;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc0 = transferTargetLoc0;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
        this.toolCartId0 = toolCartId0;
      }
      
      /// <summary>
      /// `transferTargetLoc` is the current option value delivered by the bind, while the field
      /// `transferTargetLoc0` is the cell it came from.
      /// </summary>
      public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc)
      {
        // The names swap in this call. The cell `transferTargetLoc0` fills AffectedToolsBinder's
        // `transferTargetLoc` slot, and the current option fills its `transferTargetLoc0` slot.
        // Keep this order when adding parameters.
        global::ToolDuploColumns.AllocationFragments.AffectedToolsBinder binder = new global::ToolDuploColumns.AllocationFragments.AffectedToolsBinder(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc0, dataGrid, gridRefreshKey, toolCartId0, transferTargetLoc);
        // Default for allocation states that carry no list, so the grid receives an empty sequence
        // instead of null.
        global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> emptyAllocations = global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>.Empty;
        // The loading state is mapped to a pair before the bind, so AffectedToolsBinder always
        // receives a plain list and flag. Any change to `allocations` reruns the map and then the
        // binder.
        return global::FSharp.Data.Adaptive.AValModule.bind<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>, global::Fun.Blazor.NodeRenderFragment>(binder, global::FSharp.Data.Adaptive.AValModule.map<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>>(new global::ToolDuploColumns.AllocationFragments.LoadingStateSplitter(emptyAllocations), allocations));
      }
      
      public int mlocationId;
      
      public int jobId;
      
      public global::Fun.Blazor.IComponentHook hook;
      
      public global::LanriNor.Client.Components.ProcessApi processApi;
      
      public global::MudBlazor.IDialogService dialog;
      
      public global::Fun.Blazor.I18n.I18n i18n;
      
      public bool allowEdit;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;
      
      public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
      
      /// <summary>
      /// Transfer-target cell. Its name carries the 0 here even though it is the cell, the reverse
      /// of the naming in AffectedToolsBinder.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc0;
      
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;
      
      public string gridRefreshKey;
      
      /// <summary>
      /// Tool cart option captured as a plain value at construction and forwarded unchanged down
      /// the chain.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId0;
    }
    
    [global::System.Serializable]
    internal sealed partial class AllocationRowsBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
      /// <summary>
      /// Captures the page inputs for the row-level bind. Here `toolCartId0` is the adaptive tool
      /// cart cell and `transferTargetLoc` the transfer-target cell, the reverse of the `0` naming
      /// used by TransferTargetBinder.
      /// </summary>
      internal AllocationRowsBinder(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId0, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.gridRef = gridRef;
        this.job = job;
        this.toolCartId0 = toolCartId0;
        this.transferTargetLoc = transferTargetLoc;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
      }
      
      public int mlocationId;
      
      public int jobId;
      
      public global::Fun.Blazor.IComponentHook hook;
      
      public global::LanriNor.Client.Components.ProcessApi processApi;
      
      public global::MudBlazor.IDialogService dialog;
      
      public global::Fun.Blazor.I18n.I18n i18n;
      
      public bool allowEdit;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;
      
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;
      
      /// <summary>
      /// Adaptive tool cart cell, typed as IAdaptiveValue rather than ChangeableValue, so this
      /// closure can read it but not set it.
      /// </summary>
      public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId0;
      
      /// <summary>
      /// Transfer-target cell of the same type that TransferTargetBinder stores as
      /// `transferTargetLoc0`.
      /// </summary>
      public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
      
      public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;
      
      public string gridRefreshKey;
    }
  }
}
