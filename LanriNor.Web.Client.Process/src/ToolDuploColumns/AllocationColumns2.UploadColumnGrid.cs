/*
 * Builds the allocation data grid from small render-tree writers. Each writer takes a component, a
 * builder and a sequence index, and returns the next free index, so writers can be nested and run
 * in a chain. AffectedToolsFragmentFactory takes the show-affected-tools-only flag and may filter
 * the allocations. It then stacks the grid settings and supplies eight column fragments through a
 * Columns attribute. It wraps everything in a MudDataGrid whose instance is captured into a shared
 * changeable grid reference. AllocationColumnBuilder renders the last column, whose cells are
 * drawn by a renderer that gets the shared allocation, job and cart state.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.Table;
using static Microsoft.FSharp.Core.Operators;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Process.MachiningToolLean;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace ToolDuploColumns
{
    internal static partial class AllocationColumns2
    {
        /// <summary>
        /// Renders the upload-suggestions column as a DynamicColumn of allocations and returns the
        /// next free sequence index.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AllocationColumnBuilder
        {
            /// <summary>
            /// Invoke hands every field unchanged to the cell renderer; i18n is also used to
            /// translate the column title.
            /// </summary>
            public ProcessApi processApi;
            public IDialogService dialog;
            public I18n i18n;
            public bool useRealDuplo;
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            public ChangeableValue<FSharpOption<Job>> job;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            /// <summary>
            /// Curried: it takes two allocations one after the other and returns unit.
            /// </summary>
            public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation;
            /// <summary>
            /// In the factory this is the full allocation list, not the filtered one, so cell
            /// renderers can see every allocation even when the grid shows only a subset.
            /// </summary>
            public FSharpList<Allocation> allAllocations;
            public AllocationColumnBuilder(ProcessApi processApi, IDialogService dialog, I18n i18n, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation, FSharpList<Allocation> allAllocations)
            {
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.useRealDuplo = useRealDuplo;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.swapAllocation = swapAllocation;
                this.allAllocations = allAllocations;
            }

            /// <summary>
            /// Writes the attributes first and then the cell template, all inside the
            /// DynamicColumn, so they attach to that column.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DynamicColumn<Allocation>>(index);

                // The translated title is looked up once per render of the column, not once per
                // cell.
                string title = i18n.tran("Domain.MachiningLean.UploadSuggestions");
                // Each writer below wraps the previous one, so invoking the outermost writer
                // writes the title and all three flags in one call.
                AttrRenderFragment titleAttr = new AttrRenderFragment(new UploadSuggestionsAttrWriter(title).Invoke);
                // Filtering, sorting and hiding are all switched off for this column by passing
                // false.
                AttrRenderFragment filterableAttr = new AttrRenderFragment(new FilterableAttrWriter(titleAttr, new bool?(false)).Invoke);
                AttrRenderFragment sortableAttr = new AttrRenderFragment(new SortableFlagWriter(filterableAttr, new bool?(false)).Invoke);
                AttrRenderFragment hideableAttr = new AttrRenderFragment(new HideableFlagWriter(sortableAttr, new bool?(false)).Invoke);

                // Attributes start at index + 1 because the component opened at index uses that
                // number. The writer chain returns the first number it left unused.
                int nextIndex = hideableAttr.Invoke(comp, builder, index + 1);

                // The CellTemplate takes the index the chain returned. For example, if the chain
                // returns 5, the template uses 5 and the method returns 6.
                builder.AddAttribute(
                    nextIndex
                    , "CellTemplate"
                    , new RenderFragment<CellContext<Allocation>>(
                        new AllocationCellRenderer(
                            processApi, dialog, i18n, useRealDuplo, allocations, job, toolCartId,
                            swapAllocation, allAllocations,
                            FSharpOption<IComponent>.Some(comp)).Invoke)
                );

                // The column must be closed here, or later writers would add their frames inside
                // this column.
                builder.CloseComponent();
                return nextIndex + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentList
        {
            /// <summary>
            /// Holds the sequence of column fragments that is later rendered as the grid's Columns
            /// content.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;
            public FragmentList(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Adapts a node fragment to the single-argument RenderFragment form, carrying along the
        /// component it should render against.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FragmentInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Numbering starts at 0 because the delegate writes its own content region. The index
            /// the fragment returns is not needed, so it is dropped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg gives the component when the option is Some, and null when it is
                // None.
                fragment.Invoke(
                    DefaultArg(
                        comp
                        , (IComponent)null)
                    , tb
                    , 0);
            }
        }

        /// <summary>
        /// Writes the Columns attribute, whose value is a RenderFragment that renders the stored
        /// column fragment against the current component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttributeWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            public ColumnsAttributeWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(
                    index
                    , "Columns"
                    , new RenderFragment(new FragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke)
                );

                // Only one attribute is written, so exactly one sequence number is used.
                return index + 1;
            }
        }

        /// <summary>
        /// Runs two attribute writers back to back, passing the index returned by the first into
        /// the second.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequencedFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            public SequencedFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // For example, if index is 3 and render writes three attributes, it returns 6.
                // Then render2 writes the Columns attribute at 6 and returns 7.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Stores the held grid option into the changeable reference when called with unit.
        /// </summary>
        [Serializable]
        internal sealed class GridRefSetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<MudDataGrid<Allocation>> grid;

            [DebuggerNonUserCode]
            internal GridRefSetter(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef, FSharpOption<MudDataGrid<Allocation>> grid)
            {
                this.gridRef = gridRef;
                this.grid = grid;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                gridRef.Value = grid;
                // Unit is represented as null, so this is the normal return, not a missing result.
                return null;
            }
        }

        /// <summary>
        /// Called with the live MudDataGrid instance; it wraps that instance in Some and stores it
        /// through SetGridReference.
        /// </summary>
        [Serializable]
        internal sealed class GridCaptureHandler : FSharpFunc<MudDataGrid<Allocation>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;

            [DebuggerNonUserCode]
            internal GridCaptureHandler(ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef)
            {
                this.gridRef = gridRef;
            }
            public override Unit Invoke(MudDataGrid<Allocation> x)
            {
                SetGridReference(gridRef, FSharpOption<MudDataGrid<Allocation>>.Some(x));
                return null;
            }
        }

        /// <summary>
        /// Bridges the untyped Action&lt;object&gt; needed by reference capture to the typed grid
        /// callback.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridCaptureAction
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<Allocation>, Unit> onGridReady;
            public GridCaptureAction(FSharpFunc<MudDataGrid<Allocation>, Unit> onGridReady)
            {
                this.onGridReady = onGridReady;
            }

            internal void Invoke(object x)
            {
                // The cast holds because the capture is attached inside a MudDataGrid<Allocation>
                // component. Any other instance would throw InvalidCastException.
                onGridReady.Invoke((MudDataGrid<Allocation>)x);
            }
        }

        /// <summary>
        /// Adds a component reference capture at the given index, so the grid callback gets the
        /// rendered grid instance.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridReferenceCapture
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<Allocation>, Unit> onGridReady;
            public GridReferenceCapture(FSharpFunc<MudDataGrid<Allocation>, Unit> onGridReady)
            {
                this.onGridReady = onGridReady;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridCaptureAction(onGridReady).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Opens the MudDataGrid, writes all attributes, then the reference capture, then closes
        /// it. Attributes must come before the capture frame within an open component, so this
        /// order cannot be swapped.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PostRenderSequence
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PostRenderFragment postRender;
            public PostRenderSequence(AttrRenderFragment render, PostRenderFragment postRender)
            {
                this.render = render;
                this.postRender = postRender;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDataGrid<Allocation>>(index);
                // For example, the component opens at 10 and attributes start at 11. If they
                // return 20, the capture takes 20 and the result is 21.
                int result = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Given the show-affected-tools-only flag, builds the complete grid fragment over either
        /// all allocations or the filtered ones.
        /// </summary>
        [Serializable]
        internal sealed class AffectedToolsFragmentFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public I18n i18n;
            public bool useRealDuplo;
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;
            public ChangeableValue<FSharpOption<Job>> job;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public DataGridContext<Allocation, object> dataGrid;
            public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation;
            /// <summary>
            /// Passed with the shown items, so the grid refresh can be keyed to it.
            /// </summary>
            public string gridRefreshKey;
            /// <summary>
            /// Fixed when the factory is created; a change in loading state needs a new factory
            /// instance to be seen.
            /// </summary>
            public bool isLoading;
            public FSharpList<Allocation> allAllocations;

            [DebuggerNonUserCode]
            internal AffectedToolsFragmentFactory(IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, DataGridContext<Allocation, object> dataGrid, FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation, string gridRefreshKey, bool isLoading, FSharpList<Allocation> allAllocations)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.useRealDuplo = useRealDuplo;
                this.allocations = allocations;
                this.gridRef = gridRef;
                this.job = job;
                this.toolCartId = toolCartId;
                this.dataGrid = dataGrid;
                this.swapAllocation = swapAllocation;
                this.gridRefreshKey = gridRefreshKey;
                this.isLoading = isLoading;
                this.allAllocations = allAllocations;
            }
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool showAffectedToolsOnly)
            {
                // When the flag is false the list is used as is. When it is true, only allocations
                // that pass AllocationPredicate are shown, which may leave the grid empty.
                FSharpList<Allocation> shownAllocations =
                    showAffectedToolsOnly
                        ? ListModule.Filter<Allocation>(AllocationPredicate.Instance, allAllocations)
                        : allAllocations;

                var gridDsl = new AllocationGridDsl<Allocation>();

                // Items and refresh key form the innermost writer. Each later line wraps the one
                // before, so invoking columnResizeMode writes every grid setting.
                AttrRenderFragment items = new AttrRenderFragment(new ItemsGridFragment(gridRefreshKey, shownAllocations).Invoke);
                AttrRenderFragment fixedHeader = new AttrRenderFragment(new FixedHeaderFragment(items).Invoke);
                AttrRenderFragment hover = new AttrRenderFragment(new HoverFragment(fixedHeader).Invoke);
                AttrRenderFragment elevation = new AttrRenderFragment(new ElevationFragment(hover).Invoke);
                AttrRenderFragment dense = new AttrRenderFragment(new DenseFragment(elevation).Invoke);
                // The loading indicator reflects the isLoading captured at construction.
                AttrRenderFragment loading = new AttrRenderFragment(new LoadingFragment(isLoading, dense).Invoke);
                AttrRenderFragment striped = new AttrRenderFragment(new StripedFragment(loading).Invoke);
                AttrRenderFragment bordered = new AttrRenderFragment(new BorderedFragment(striped).Invoke);
                AttrRenderFragment fixedHeaderToggle = new AttrRenderFragment(new FixedHeaderToggleFragment(bordered).Invoke);
                AttrRenderFragment filterMode = new AttrRenderFragment(new FilterModeFragment(fixedHeaderToggle).Invoke);
                AttrRenderFragment filterCaseSensitivity = new AttrRenderFragment(new FilterCaseSensitivityFragment(filterMode).Invoke);
                AttrRenderFragment columnsPanelReordering = new AttrRenderFragment(new ColumnsPanelReorderingFragment(filterCaseSensitivity).Invoke);
                AttrRenderFragment columnResizeMode = new AttrRenderFragment(new ColumnResizeModeFragment(columnsPanelReordering).Invoke);

                // The array position sets the column order; the allocation column is last.
                NodeRenderFragment[] columns = new NodeRenderFragment[8];
                columns[0] = new NodeRenderFragment(new CellTemplateIntColumn(i18n).Invoke);
                columns[1] = new NodeRenderFragment(new PlaceNameColumn(i18n).Invoke);
                columns[2] = new NodeRenderFragment(new FirstDimensionColumn(i18n).Invoke);
                columns[3] = new NodeRenderFragment(new SecondDimensionColumn(i18n).Invoke);
                columns[4] = new NodeRenderFragment(new ThirdDimensionColumn(i18n).Invoke);
                columns[5] = new NodeRenderFragment(new ToolColumnBuilder(i18n, useRealDuplo, allocations, toolCartId).Invoke);
                columns[6] = new NodeRenderFragment(new OffloadColumnBuilder(i18n, useRealDuplo, allocations).Invoke);
                // This column gets allAllocations rather than shownAllocations.
                columns[7] = new NodeRenderFragment(new AllocationColumnBuilder(processApi, dialog, i18n, useRealDuplo, allocations, job, toolCartId, swapAllocation, allAllocations).Invoke);

                NodeRenderFragment columnsFragment = new NodeRenderFragment(new FragmentList(columns).Invoke);
                AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsAttributeWriter(columnsFragment).Invoke);

                // The setting chain runs first and the Columns attribute after it. No extra
                // fragment sequence is passed for the last argument.
                AttrRenderFragment grid = BuildDataGrid<Allocation, object>(
                    gridDsl,
                    new AttrRenderFragment(new SequencedFragment(columnResizeMode, columnsAttr).Invoke),
                    hook,
                    dataGrid,
                    FSharpOption<IEnumerable<NodeRenderFragment>>.None);

                // When the grid renders, its instance is stored in gridRef, so other code holding
                // gridRef can reach the grid.
                FSharpFunc<MudDataGrid<Allocation>, Unit> onGridReady = new GridCaptureHandler(gridRef);
                PostRenderFragment captureReference = new PostRenderFragment(new GridReferenceCapture(onGridReady).Invoke);

                // The result is constant; a different grid fragment appears only when Invoke runs
                // again with a new flag.
                return AValModule.constant<NodeRenderFragment>(
                    new NodeRenderFragment(new PostRenderSequence(grid, captureReference).Invoke));
            }
        }

        [Serializable]
        internal sealed partial class AllocationGridBinder : FSharpFunc<Tuple<FSharpList<Allocation>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public I18n i18n;
            public bool useRealDuplo;
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            /// <summary>
            /// Adaptive counterpart of the flag that the factory takes as a plain bool.
            /// </summary>
            public ChangeableValue<bool> showAffectedToolsOnly;
            public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;
            public ChangeableValue<FSharpOption<Job>> job;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public DataGridContext<Allocation, object> dataGrid;
            public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation;
            /// <summary>
            /// Same refresh key that the factory hands to the items writer.
            /// </summary>
            public string gridRefreshKey;
        }
    }
}
