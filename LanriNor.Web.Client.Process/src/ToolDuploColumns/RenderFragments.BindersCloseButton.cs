/*
 * Builds a chain of adaptive bindings that ends in an allocations table, plus small render-tree
 * helpers that include a close button. GridRefreshBinder receives a refresh key and binds
 * toolCartId. ToolCartBinder then binds the transfer-target cell. TransferTargetBinder maps the
 * allocation loading state to a (list, loading) pair and binds that. AllocationsRenderer finally
 * binds showAffectedToolsOnly and hands everything to AllocationTableBuilder. Each stage carries
 * the same services and changeable cells forward, and a change in an outer value re-runs every
 * inner stage. The remaining classes write Blazor render-tree frames, taking a start sequence
 * number and returning the next free one.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace ToolDuploColumns
{
    internal static partial class RenderFragments
    {
        /// <summary>
        /// Last stage of the binding chain. It holds the values fixed by the outer stages, the
        /// refresh key and the current transfer-target option, together with the shared cells. For
        /// each (list, loading) pair it receives, it builds a table binder and binds it to the
        /// show-affected-tools-only cell.
        /// </summary>
        internal sealed class AllocationsRenderer : FSharpFunc<Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// mlocationId and jobId are plain ints that every stage forwards unchanged.
            /// </summary>
            public int mlocationId;

            public int jobId;

            /// <summary>
            /// The hook, API, dialog and i18n services are only forwarded by this stage, not used
            /// here.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool allowEdit;

            /// <summary>
            /// Shared cell holding the allocation loading state. TransferTargetBinder maps this
            /// same cell, so any write to it produces a new (list, loading) pair and a fresh Invoke
            /// here.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            /// <summary>
            /// This is only an IAdaptiveValue, not a changeable cell, so this class cannot set it;
            /// GridRefreshBinder binds it as the outermost dependency.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            /// <summary>
            /// Changeable transfer-target cell; its value at the moment this instance was built is
            /// kept separately in transferTargetLoc0.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc;

            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

            /// <summary>
            /// The string GridRefreshBinder.Invoke received, frozen for the lifetime of this
            /// instance.
            /// </summary>
            public string gridRefreshKey;

            /// <summary>
            /// Snapshot of the transfer-target cell taken by TransferTargetBinder.Invoke. It is a
            /// plain option and does not follow later changes to the cell.
            /// </summary>
            public FSharpOption<int> transferTargetLoc0;

            /// <summary>
            /// Arguments are stored as given; each outer stage passes the same cell references, so
            /// every stage in one chain shares one set of cells.
            /// </summary>
            internal AllocationsRenderer(int mlocationId, int jobId, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc, LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, FSharpOption<int> transferTargetLoc0)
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
                this.transferTargetLoc0 = transferTargetLoc0;
            }

            /// <summary>
            /// AVal.bind calls this whenever the mapped (list, loading) pair changes. The adaptive
            /// fragment it returns is itself rebuilt whenever showAffectedToolsOnly changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool> state)
            {
                // Item2 is the loading flag from LoadingStateToAllocations. It is true for tag 1
                // and for Reloading, so the table can show progress while still showing a reloaded
                // list.
                bool isLoading = state.Item2;

                FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> allocationList = state.Item1;

                // Binding showAffectedToolsOnly as the innermost step means that toggling the
                // filter rebuilds only the table builder, not the loading-state map or the outer
                // bindings.
                return FSharp.Data.Adaptive.AValModule.bind<bool, Fun.Blazor.NodeRenderFragment>((FSharpFunc<bool, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>)new RenderFragments.AllocationTableBuilder(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey, transferTargetLoc0, isLoading, allocationList), (IAdaptiveValue<bool>)showAffectedToolsOnly);
            }
        }

        /// <summary>
        /// Flattens a LoadingState into the pair the renderer needs: the list to show and whether a
        /// load is in progress. States without data fall back to defaultValue, which
        /// TransferTargetBinder sets to the empty list.
        /// </summary>
        internal sealed class LoadingStateToAllocations : FSharpFunc<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>>
        {
            public FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> defaultValue;

            internal LoadingStateToAllocations(FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            public override Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool> Invoke(Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> x)
            {
                Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> loadingState = x;

                // Dispatches on the union tag. Tag 0 gives (empty, false) and tag 1 gives (empty,
                // true). Tag 3, Reloading with the previous list, gives (that list, true). A
                // Loaded state with three allocations gives (those three, false).
                switch (loadingState.Tag)
                {
                    case 0:
                        {
                            return Tuple.Create<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(defaultValue, false);
                        }
                    // Tag 3 leaves the switch so that the code after it can cast to Reloading; the
                    // break keeps that cast out of the default branch.
                    case 3:
                        break;
                    case 1:
                        {
                            return Tuple.Create<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(defaultValue, true);
                        }
                    // Every tag other than 0, 1 and 3 is handled as Loaded, returning its list
                    // with the loading flag off.
                    default:
                        Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded loaded = (Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Loaded)(object)loadingState;

                        return Tuple.Create<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(loaded.Item, false);
                }
                // Reloading keeps the earlier list, so the grid still has rows instead of the
                // empty default while the flag says fresh data is pending.
                Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading reloading = (Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Reloading)(object)loadingState;

                return Tuple.Create<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>(reloading.Item, true);
            }
        }

        /// <summary>
        /// Third stage: it receives the current transfer-target option and builds the allocation
        /// pipeline from it.
        /// </summary>
        internal sealed class TransferTargetBinder : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int mlocationId;

            public int jobId;

            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool allowEdit;

            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            /// <summary>
            /// This field is the transfer-target cell itself, while the Invoke parameter carries
            /// its current value. That is the reverse of the naming in AllocationsRenderer.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc0;

            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

            public string gridRefreshKey;

            internal TransferTargetBinder(int mlocationId, int jobId, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc0, LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey)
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
            }

            /// <summary>
            /// transferTargetLoc is the value the cell held when ToolCartBinder's bind fired. It is
            /// frozen into AllocationsRenderer as that class's transferTargetLoc0.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> transferTargetLoc)
            {
                // The names swap here: the cell field transferTargetLoc0 fills the renderer's cell
                // slot transferTargetLoc, and the option value fills its transferTargetLoc0 slot.
                // Keep this mapping when adding parameters.
                RenderFragments.AllocationsRenderer allocationsRenderer = new RenderFragments.AllocationsRenderer(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc0, dataGrid, gridRefreshKey, transferTargetLoc);

                // Default list for loading states that carry no data, so the table receives an
                // empty list rather than null.
                FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> emptyAllocations = FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>.Empty;

                // Map then bind: the map turns the loading-state cell into a (list, loading) pair,
                // and the bind rebuilds the renderer whenever that pair changes. A fresh map is
                // created on each Invoke, so a new transfer-target value also restarts this
                // pipeline.
                return FSharp.Data.Adaptive.AValModule.bind<Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>, Fun.Blazor.NodeRenderFragment>((FSharpFunc<Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>)allocationsRenderer, FSharp.Data.Adaptive.AValModule.map<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>>((FSharpFunc<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, Tuple<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, bool>>)new RenderFragments.LoadingStateToAllocations(emptyAllocations), (IAdaptiveValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>>)allocations));
            }
        }

        /// <summary>
        /// Second stage: AVal.bind re-runs it whenever toolCartId changes, and it hands off to a
        /// binding on the transfer-target cell.
        /// </summary>
        internal sealed class ToolCartBinder : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int mlocationId;

            public int jobId;

            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool allowEdit;

            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc;

            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

            public string gridRefreshKey;

            internal ToolCartBinder(int mlocationId, int jobId, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc, LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey)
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
            }

            /// <summary>
            /// Each call builds a new TransferTargetBinder, so a tool cart change discards the
            /// inner bindings and rebuilds them from the current transfer-target value.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> cartId)
            {
                // Casting the ChangeableValue to IAdaptiveValue lets AVal.bind observe the cell,
                // so any change of transferTargetLoc re-invokes TransferTargetBinder.
                return FSharp.Data.Adaptive.AValModule.bind<FSharpOption<int>, Fun.Blazor.NodeRenderFragment>((FSharpFunc<FSharpOption<int>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>)new RenderFragments.TransferTargetBinder(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey), (IAdaptiveValue<FSharpOption<int>>)transferTargetLoc);
            }
        }

        /// <summary>
        /// Outermost stage of the chain: it takes the grid refresh key and starts the binding on
        /// toolCartId. All other state arrives through the constructor and is passed on unchanged.
        /// </summary>
        internal sealed class GridRefreshBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public int mlocationId;

            public int jobId;

            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool allowEdit;

            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc;

            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

            internal GridRefreshBinder(int mlocationId, int jobId, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc, LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid)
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
            }

            /// <summary>
            /// The key is not observed adaptively here. It is captured as a plain string and passed
            /// down to AllocationsRenderer and the table builder.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
            {
                // Binding toolCartId here makes it the outermost adaptive dependency. A tool cart
                // change therefore rebuilds every inner stage, including the transfer-target and
                // allocation bindings.
                return FSharp.Data.Adaptive.AValModule.bind<FSharpOption<int>, Fun.Blazor.NodeRenderFragment>((FSharpFunc<FSharpOption<int>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>)new RenderFragments.ToolCartBinder(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey), (IAdaptiveValue<FSharpOption<int>>)toolCartId);
            }
        }

        /// <summary>
        /// Adapts an F# unit-to-unit callback to the Action&lt;MouseEventArgs&gt; shape that
        /// EventCallback.Factory.Create expects.
        /// </summary>
        internal sealed class CloseClickHandler2
        {
            public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose;

            public CloseClickHandler2(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose)
            {

                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // The mouse event arguments are dropped. Compiled F# represents unit as null, so
                // null is the unit value passed to onClose.
                onClose.Invoke((Microsoft.FSharp.Core.Unit)null);
            }
        }

        /// <summary>
        /// Renders a MudIconButton pinned to the top-right corner of its positioned container, and
        /// calls onClose when it is clicked.
        /// </summary>
        internal sealed class CloseButtonRenderer
        {
            public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose;

            public CloseButtonRenderer(FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onClose)
            {

                this.onClose = onClose;
            }

            /// <summary>
            /// Writes frames starting at index and returns the next free sequence number, using
            /// four numbers in all. For index 10, the component opens at 10, style goes at 11, Icon
            /// at 12 and OnClick at 13, and 14 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);

                int nextIndex;

                int styleIndex = index + 1;

                int onClickIndex;

                int iconIndex;

                // The StringBuilder is borrowed from a shared pool and must be returned in the
                // finally block, even if AddAttribute throws.
                System.Text.StringBuilder pooledBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

                try
                {
                    // Builds a CSS declaration list of name: value; pairs for position, top, right
                    // and background-color. The appended integer 0 becomes the text 0, giving 0px
                    // for top and right.
                    System.Text.StringBuilder stringBuilder = pooledBuilder.Append("position").Append(": ").Append("absolute").Append("; ");

                    System.Text.StringBuilder withTop = stringBuilder.Append("top").Append(": ").Append(0).Append("px; ");

                    System.Text.StringBuilder fullStyle = withTop.Append("right").Append(": ").Append(0).Append("px; ").Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");

                    // ToString must run before the builder goes back to the pool, because a pooled
                    // builder can be handed to another caller after Return; the attribute keeps
                    // its own string.
                    builder.AddAttribute(styleIndex, (string)"style", ((object)fullStyle).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(pooledBuilder);
                }

                iconIndex = styleIndex + 1;

                // Icon takes SVG markup as a string, which is passed to MudIconButton as is.
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");

                onClickIndex = iconIndex + 1;

                // Creating the callback with comp as receiver routes the click through that
                // component's event handling, which for ComponentBase-derived components triggers
                // a re-render. A new handler wrapping onClose is created on every render.
                builder.AddAttribute<MouseEventArgs>(onClickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, (Action<MouseEventArgs>)(new RenderFragments.CloseClickHandler2(onClose)).Invoke));

                nextIndex = onClickIndex + 1;

                // Closes the MudIconButton frame; all three attribute frames above must be added
                // before this call.
                builder.CloseComponent();

                return nextIndex;
            }
        }

        /// <summary>
        /// Turns a NodeRenderFragment into a plain Blazor RenderFragment by supplying the component
        /// and a start index.
        /// </summary>
        internal sealed class ComponentFragmentInvoker
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public FSharpOption<IComponent> comp;

            public ComponentFragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component becomes null, so the wrapped fragment can receive a null
                // component.
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null);
                // A RenderFragment has its own frame sequence, so numbering starts at 0. The
                // returned next index has no further use and is discarded.
                int nextIndex = fragment.Invoke(component, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a node fragment so it can be passed as the TitleContent parameter of the enclosing
        /// component.
        /// </summary>
        internal sealed class NodeFragmentWrapper
        {
            public Fun.Blazor.NodeRenderFragment fragment;

            public NodeFragmentWrapper(Fun.Blazor.NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Writes a single attribute frame, so it consumes exactly one sequence number: index 5
            /// in gives 6 out.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;

                int attributeIndex = index;

                string attributeName = "TitleContent";

                // The enclosing component is captured so that the title fragment renders with it
                // as context, for example as the receiver CloseButtonRenderer passes to
                // EventCallback.Factory.Create.
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);

                // Rendering is deferred: nothing in the fragment runs now. Blazor calls the
                // RenderFragment when the child component renders its TitleContent.
                target.AddAttribute(attributeIndex, attributeName, (object)(new Microsoft.AspNetCore.Components.RenderFragment((new RenderFragments.ComponentFragmentInvoker(fragment, someComp)).Invoke)));

                return index + 1;
            }
        }

        /// <summary>
        /// Thin adapter that exposes an AttrRenderFragment through the same (component, builder,
        /// index) signature as the node renderers here.
        /// </summary>
        internal sealed class AttrFragmentRenderer
        {
            public Fun.Blazor.AttrRenderFragment render2;

            public AttrFragmentRenderer(Fun.Blazor.AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Delegates unchanged, so the returned index is whatever the wrapped fragment
                // reports.
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Renders an arbitrary stored value as text content.
        /// </summary>
        internal sealed class ContentRenderer
        {
            public object x;

            public ContentRenderer(object x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // AddContent with an object writes its string form as one text frame.
                builder.AddContent(index, this.x);

                // One frame consumes one sequence number, so the caller continues at index + 1.
                return index + 1;
            }
        }
    }
}
