/*
 * Builds the MudDataGrid of tool allocations as adaptive Fun.Blazor render fragments. A loading
 * state is split into an allocation list and a busy flag. AllocationGridBinder binds that pair to
 * the show-affected-tools-only toggle. On each toggle value, AllocationGridView filters the list,
 * chains the grid's attribute fragments, appends a Columns attribute built from six column
 * fragments, and wraps it all in an opened MudDataGrid component. Attribute fragments take the
 * next render-tree sequence number and return the one after their last write, so the order of
 * calls fixes the numbering; a reference capture written after the attributes passes the rendered
 * grid to SetGridRef together with the gridRef cell.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using LanriNor.Client.Share;
using LanriNor.Client;
using static LanriNor.Client.Share.Table;
using Fun.Result;
using LanriNor.Client.Components;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Process;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Runtime.CompilerServices;

using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns;

internal static partial class AllocationColumns {

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FragmentSequence
    {
        /// <summary>
        /// Column fragments in the order given; AllocationGridView supplies six, from the Id column
        /// through the allocation renderer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly IEnumerable<NodeRenderFragment> fragments;

        public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker
    {
        /// <summary>
        /// The fragment to render when the Columns RenderFragment runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly NodeRenderFragment fragment;

        /// <summary>
        /// Component passed to the fragment; when it is None, Invoke passes null instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Adapts a node fragment to Blazor's RenderFragment shape. Numbering restarts at 0 inside
        /// the fragment, and the returned next index is discarded because RenderFragment returns
        /// nothing.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColumnsAttributeWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly NodeRenderFragment fragment;

        public ColumnsAttributeWriter(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Writes the grid's Columns parameter as one RenderFragment that renders the column
        /// sequence with the current component wrapped in Some. It uses exactly one sequence
        /// number, so a call with index 14 writes at 14 and returns 15.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Columns", new RenderFragment(new AllocationColumns.ComponentFragmentInvoker(fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SequencedAttrFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly AttrRenderFragment render2;

        public SequencedAttrFragment(AttrRenderFragment render, AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        /// <summary>
        /// Runs render first and starts render2 at the index render returns. For example, if render
        /// starts at 5 and adds three attributes it returns 8, so render2 starts at 8 and no two
        /// frames share a number. Swapping the calls changes the order in which the attributes are
        /// written.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    [Serializable]
    internal sealed class GridRefSetter : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Shared cell holding the current grid instance, or None.
        /// </summary>
        public readonly ChangeableValue<FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>> fn;

        [DebuggerNonUserCode]
        internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>> fn)
        {
            this.gridRef = gridRef;
            this.fn = fn;
        }

        /// <summary>
        /// Stores the captured option in the shared cell and returns unit, which is represented as
        /// null.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            gridRef.Value = fn;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridRefCapture : FSharpFunc<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// The same shared grid cell that AllocationGridView receives and passes on here.
        /// </summary>
        public readonly ChangeableValue<FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

        [DebuggerNonUserCode]
        internal GridRefCapture(ChangeableValue<FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        /// <summary>
        /// Receives the grid instance from the reference capture, wraps it in Some and hands it,
        /// with the cell, to SetGridRef.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation> x)
        {
            AllocationColumns.SetGridRef(gridRef, FSharpOption<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Some(x));
            return null;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridCallbackAdapter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpFunc<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit> fn;

        public GridCallbackAdapter(FSharpFunc<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Blazor reports the captured component as object. The cast assumes it is the
        /// MudDataGrid&lt;Allocation&gt; opened in DataGridComponentFragment, and it throws if any
        /// other type arrives.
        /// </summary>
        internal void Invoke(object x)
        {
            fn.Invoke((MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>)x);
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridReferenceCapture
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpFunc<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit> fn;

        public GridReferenceCapture(FSharpFunc<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit> fn)
        {
            this.fn = fn;
        }

        /// <summary>
        /// Adds a component reference capture at index and consumes one sequence number. Blazor
        /// calls the action with the component instance once it exists.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new AllocationColumns.GridCallbackAdapter(fn).Invoke));
            return index + 1;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DataGridComponentFragment
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly AttrRenderFragment render;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly PostRenderFragment postRender;

        public DataGridComponentFragment(AttrRenderFragment render, PostRenderFragment postRender)
        {
            this.render = render;
            this.postRender = postRender;
        }

        /// <summary>
        /// Opens the grid at index, writes the attributes from index + 1, and then adds the
        /// post-render frames, which here are the reference capture. Attributes must follow the
        /// open directly, because Blazor rejects attributes added after other frames, so render has
        /// to run before postRender. The component is closed before returning the next free index.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>(sequence: index);
            int num = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return num;
        }
    }

    [Serializable]
    internal sealed class AllocationGridView : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        public int mlocationId;

        public int jobId;

        /// <summary>
        /// Component hook passed on to both the grid builder and the allocation column renderer.
        /// </summary>
        public IComponentHook hook;

        public global::LanriNor.Client.Components.ProcessApi processApi;

        public global::MudBlazor.IDialogService dialog;

        public global::Fun.Blazor.I18n.I18n i18n;

        public bool allowEdit;

        public ChangeableValue<global::Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

        public ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;

        public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;

        /// <summary>
        /// Adaptive tool-cart id; toolCartId0 and transferTargetLoc0 carry plain option values
        /// forwarded next to the adaptive ones.
        /// </summary>
        public IAdaptiveValue<FSharpOption<int>> toolCartId;

        public ChangeableValue<FSharpOption<int>> transferTargetLoc;

        public DataGridContext<MachiningToolLean.Allocation, object> dataGrid;

        public string gridRefreshKey;

        public FSharpOption<int> toolCartId0;

        public FSharpOption<int> transferTargetLoc0;

        /// <summary>
        /// Busy flag from the loading-state pair; true while loading or reloading.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// Full allocation list from the loading-state pair, before the affected-tools filter.
        /// </summary>
        public FSharpList<MachiningToolLean.Allocation> allAllocations;

        [DebuggerNonUserCode]
        internal AllocationGridView(int mlocationId, int jobId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, ChangeableValue<global::Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption< MudDataGrid<MachiningToolLean.Allocation>>> gridRef, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, DataGridContext<MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0, bool isLoading, FSharpList<MachiningToolLean.Allocation> allAllocations)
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
        /// Runs again each time the bound showAffectedToolsOnly value changes. It builds a fresh
        /// grid fragment from the list captured at construction and returns it as a constant
        /// adaptive value.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool showAffectedToolsOnly)
        {
            FSharpList<MachiningToolLean.Allocation> fsharpList;
            // When true, the list is narrowed by AllocationFilter; otherwise it is used as is. An
            // empty list stays empty either way.
            if (showAffectedToolsOnly)
            {
                fsharpList = ListModule.Filter<MachiningToolLean.Allocation>(AllocationColumns.AllocationFilter.Instance, allAllocations);
            }
            else
            {
                fsharpList = allAllocations;
            }
            FSharpList<MachiningToolLean.Allocation> value = fsharpList;
            // Builder instance handed to BuildDataGrid.
            MudBlazor.DslCE.AllocationGridDsl<MachiningToolLean.Allocation> dataGridExtensions = new MudBlazor.DslCE.AllocationGridDsl<MachiningToolLean.Allocation>();

            // Each step below wraps the previous attribute fragment, so render13 writes the
            // attributes of all thirteen stages in a nested order, beginning with the refresh key
            // and the filtered list.
            AttrRenderFragment render1 = new AttrRenderFragment(new AllocationColumns.GridFragment(gridRefreshKey, value).Invoke);

            AttrRenderFragment render2 = new AttrRenderFragment(new AllocationColumns.FixedHeaderFragment(render1).Invoke);

            AttrRenderFragment render3 = new AttrRenderFragment(new AllocationColumns.GridHeaderFragment(render2).Invoke);

            AttrRenderFragment render4 = new AttrRenderFragment(new AllocationColumns.ElevationFragment(render3).Invoke);

            AttrRenderFragment render5 = new AttrRenderFragment(new AllocationColumns.DenseFragment(render4).Invoke);

            // The busy flag is captured here, so a new flag needs a new AllocationGridView, which
            // the binder supplies.
            AttrRenderFragment render6 = new AttrRenderFragment(new AllocationColumns.GridLoadingFragment(isLoading, render5).Invoke);

            AttrRenderFragment render7 = new AttrRenderFragment(new AllocationColumns.GridToolbarFragment(render6).Invoke);

            AttrRenderFragment render8 = new AttrRenderFragment(new AllocationColumns.BorderedFragment(render7).Invoke);

            AttrRenderFragment render9 = new AttrRenderFragment(new AllocationColumns.FixedHeaderTableFragment(render8).Invoke);

            AttrRenderFragment render10 = new AttrRenderFragment(new AllocationColumns.FilterModeFragment(render9).Invoke);

            AttrRenderFragment render11 = new AttrRenderFragment(new AllocationColumns.FilterCaseSensitivityFragment(render10).Invoke);

            AttrRenderFragment render12 = new AttrRenderFragment(new AllocationColumns.ColumnsPanelReorderingFragment(render11).Invoke);

            AttrRenderFragment render13 = new AttrRenderFragment(new AllocationColumns.ColumnResizeModeFragment(render12).Invoke);

            // The six column fragments in the order they are placed in the sequence. Every one but
            // the last takes only i18n.
            NodeRenderFragment[] fragments = new NodeRenderFragment[6];
            fragments[0] = new NodeRenderFragment(new AllocationColumns.IdColumn(i18n).Invoke);
            fragments[1] = new NodeRenderFragment(new AllocationColumns.LabelColumnFragment(i18n).Invoke);
            fragments[2] = new NodeRenderFragment(new AllocationColumns.Dim1Column(i18n).Invoke);
            fragments[3] = new NodeRenderFragment(new AllocationColumns.Dim2Column(i18n).Invoke);
            fragments[4] = new NodeRenderFragment(new AllocationColumns.ActionsColumnFragment(i18n).Invoke);
            // The last column receives the ids, services, edit flag and shared cells, so edits
            // through it can act on allocations, the job and the transfer target.
            fragments[5] = new NodeRenderFragment(new AllocationColumns.AllocationColumnRenderer(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, job, toolCartId, transferTargetLoc, toolCartId0, transferTargetLoc0).Invoke);
            IEnumerable<NodeRenderFragment> fragments1 = fragments;
            NodeRenderFragment id = new NodeRenderFragment(new AllocationColumns.FragmentSequence(fragments1).Invoke);
            // The Columns attribute that renders the whole sequence.
            AttrRenderFragment columns = new AttrRenderFragment(new AllocationColumns.ColumnsAttributeWriter(id).Invoke);

            // The column attribute is sequenced after render13, so Columns gets the next number
            // after all the grid settings.
            AttrRenderFragment render = global::LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<MachiningToolLean.Allocation, object>(dataGridExtensions, new AttrRenderFragment(new AllocationColumns.SequencedAttrFragment(render13, columns).Invoke), hook, dataGrid, null);
            // Captures the rendered grid into gridRef after the attributes are written.
            FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Microsoft.FSharp.Core.Unit> eventHandler = new AllocationColumns.GridRefCapture(gridRef);
            PostRenderFragment postfn = new PostRenderFragment(new AllocationColumns.GridReferenceCapture(eventHandler).Invoke);
            // A constant is enough because all reactivity comes from the bind in
            // AllocationGridBinder and from whatever rebuilds the binder's input pair.
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AllocationColumns.DataGridComponentFragment(render, postfn).Invoke));
        }
    }

    [Serializable]
    internal sealed class AllocationGridBinder : FSharpFunc<Tuple<FSharpList<MachiningToolLean.Allocation>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        public int mlocationId;

        public int jobId;

        public IComponentHook hook;

        public global::LanriNor.Client.Components.ProcessApi processApi;

        public global::MudBlazor.IDialogService dialog;

        public global::Fun.Blazor.I18n.I18n i18n;

        public bool allowEdit;

        public ChangeableValue<global::Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

        /// <summary>
        /// The toggle cell that the returned adaptive value is bound to.
        /// </summary>
        public ChangeableValue<bool> showAffectedToolsOnly;

        public ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;

        public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;

        public IAdaptiveValue<FSharpOption<int>> toolCartId;

        public ChangeableValue<FSharpOption<int>> transferTargetLoc;

        public DataGridContext<MachiningToolLean.Allocation, object> dataGrid;

        public string gridRefreshKey;

        /// <summary>
        /// Plain option values forwarded unchanged to each AllocationGridView.
        /// </summary>
        public FSharpOption<int> toolCartId0;

        public FSharpOption<int> transferTargetLoc0;

        [DebuggerNonUserCode]
        internal AllocationGridBinder(int mlocationId, int jobId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool allowEdit, ChangeableValue<global::Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly, ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef, ChangeableValue<FSharpOption< MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, DataGridContext<MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0)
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

        /// <summary>
        /// For one (list, busy) pair, returns an adaptive fragment that rebuilds the grid through
        /// AllocationGridView whenever showAffectedToolsOnly changes.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<MachiningToolLean.Allocation>, bool> tupledArg)
        {
            // Item2 is the busy flag and Item1 is the list. They map onto the view's isLoading and
            // allAllocations parameters, in that order.
            bool item = tupledArg.Item2;
            FSharpList<MachiningToolLean.Allocation> item2 = tupledArg.Item1;
            FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> mapping = new AllocationColumns.AllocationGridView(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey, toolCartId0, transferTargetLoc0, item, item2);
            // The list and flag stay fixed inside this bind. Only the toggle triggers a new Invoke
            // of the view.
            return AValModule.bind<bool, NodeRenderFragment>(mapping, showAffectedToolsOnly);
        }
    }

    [Serializable]
    internal sealed class LoadingStateSplitter : FSharpFunc<LoadingState<FSharpList<MachiningToolLean.Allocation>>, Tuple<FSharpList<MachiningToolLean.Allocation>, bool>>
    {
        /// <summary>
        /// List used when the state carries no data of its own.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public readonly FSharpList<MachiningToolLean.Allocation> defaultValue;

        [DebuggerNonUserCode]
        internal LoadingStateSplitter(global::Microsoft.FSharp.Collections.FSharpList<MachiningToolLean.Allocation> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Splits a loading state into the list to show and whether loading is still in progress,
        /// so the grid can keep earlier rows visible while it refreshes.
        /// </summary>
        public override Tuple<FSharpList<MachiningToolLean.Allocation>, bool> Invoke(global::Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>> x)
        {
            switch (x.Tag)
            {
                // Tag 0 carries no list, so the default list is shown and the grid is not busy.
                case 0:
                    return new Tuple<FSharpList<MachiningToolLean.Allocation>, bool>(item1: defaultValue, item2: false);
                // Tag 1 also has no data: default list, busy flag set.
                case 1:
                    return new Tuple<FSharpList<MachiningToolLean.Allocation>, bool>(item1: defaultValue, item2: true);
                // Reloading keeps its previous list on screen while the busy flag is set.
                case 3:
                    {
                        LoadingState<FSharpList<MachiningToolLean.Allocation>>.Reloading reloading = (LoadingState<FSharpList<MachiningToolLean.Allocation>>.Reloading)x;
                        return new Tuple<FSharpList<MachiningToolLean.Allocation>, bool>(item1: reloading.Item, item2: true);
                    }
                // Any other tag is treated as Loaded: its list is used and the grid is not busy.
                default:
                    {
                        LoadingState<FSharpList<MachiningToolLean.Allocation>>.Loaded loaded = (LoadingState<FSharpList<MachiningToolLean.Allocation>>.Loaded)x;
                        return new Tuple<FSharpList<MachiningToolLean.Allocation>, bool>(item1: loaded.Item, item2: false);
                    }
            }
        }
    }
}
