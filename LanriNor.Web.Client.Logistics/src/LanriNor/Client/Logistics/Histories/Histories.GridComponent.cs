/*
 * Closure objects that build the transaction-history data grid as a chain of adaptive values and
 * render-tree steps. A refresh key enters CostCenterGridFactory, which maps the cost-center
 * loading state through CostCenterLoadingMapper and binds it into CostCenterColumnsBinder. That
 * binder narrows the list to the current site, sorts it, then maps and binds the app-user loading
 * state the same way into AppUserColumnsBinder, so a change in either list rebuilds everything
 * below it. The grid instance is shared through one ChangeableValue, gridRef, which capture,
 * assign, read and update closures all hold. Render steps take the next free sequence index and
 * return the one after their last frame, so they can be chained.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Account;
using LanriNor.Share.Logistics;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;

namespace LanriNor.Client.Logistics.Histories
{
    using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record
    public static partial class Histories
    {
        /// <summary>
        /// Chains two attribute fragments so they write into the same builder one after the other,
        /// with the second continuing from the index the first returns.
        /// </summary>
        internal sealed class ComposedRenderFragment
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ComposedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner call runs first and its result becomes the start index of render2; for
                // example, starting at 3, if render uses 3 and 4 and returns 5, render2 starts at
                // 5.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        internal sealed partial class GridItemsLoader : FSharpFunc<CancellationToken, Task<IEnumerable<TransactionItem>>>
        {
            /// <summary>
            /// Hook and grid context captured by the row-loading closure, which takes a
            /// cancellation token and produces the grid's TransactionItem rows.
            /// </summary>
            public IComponentHook hook;
            public DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid;

            internal GridItemsLoader(IComponentHook hook, DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid)
            {
                this.hook = hook;
                this.dataGrid = dataGrid;
            }
        }

        /// <summary>
        /// Reads gridRef at call time rather than at construction, so each call sees whichever grid
        /// option was stored most recently.
        /// </summary>
        internal sealed class GridRefGetter2 : FSharpFunc<Unit, FSharpOption<MudDataGrid<TransactionItem>>>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;

            internal GridRefGetter2(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override FSharpOption<MudDataGrid<TransactionItem>> Invoke(Unit unitVar)
            {
                return gridRef.Value;
            }
        }

        internal sealed partial class CostCenterLookup : OptimizedClosures.FSharpFunc<TransactionItem, string, FSharpOption<string>>
        {
            /// <summary>
            /// Holds the full cost-center list as passed in, not the site-filtered one, so lookups
            /// through this closure can match cost centers from any site.
            /// </summary>
            public FSharpList<CostCenter> costCenters;

            internal CostCenterLookup(FSharpList<CostCenter> costCenters)
            {
                this.costCenters = costCenters;
            }
        }

        /// <summary>
        /// Writes a value fixed at construction; invoking it repeatedly stores the same option each
        /// time.
        /// </summary>
        internal sealed class GridRefUpdater : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;
            public FSharpOption<MudDataGrid<TransactionItem>> newValue;

            internal GridRefUpdater(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, FSharpOption<MudDataGrid<TransactionItem>> newValue)
            {
                this.gridRef = gridRef;
                this.newValue = newValue;
            }

            public override Unit Invoke(Unit unitVar)
            {
                gridRef.Value = newValue;
                // null is how F# represents the unit value, so this is the normal return.
                return null;
            }
        }

        /// <summary>
        /// Wraps a captured grid in Some and passes it with the shared cell to SetGridRef.
        /// </summary>
        internal sealed class GridRefAssigner : FSharpFunc<MudDataGrid<TransactionItem>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;

            internal GridRefAssigner(ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef)
            {
                this.gridRef = gridRef;
            }

            public override Unit Invoke(MudDataGrid<TransactionItem> grid)
            {
                SetGridRef(gridRef, FSharpOption<MudDataGrid<TransactionItem>>.Some(grid));
                return null;
            }
        }

        /// <summary>
        /// Adapts the F# function to the Action&lt;object&gt; that Blazor's reference capture
        /// expects.
        /// </summary>
        internal sealed class GridCallbackAdapter
        {
            public FSharpFunc<MudDataGrid<TransactionItem>, Unit> fn;

            public GridCallbackAdapter(FSharpFunc<MudDataGrid<TransactionItem>, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(object component)
            {
                // The cast throws InvalidCastException if the captured component is not a
                // MudDataGrid<TransactionItem>.
                fn.Invoke((MudDataGrid<TransactionItem>)component);
            }
        }

        internal sealed class GridReferenceCapture
        {
            public FSharpFunc<MudDataGrid<TransactionItem>, Unit> fn;

            public GridReferenceCapture(FSharpFunc<MudDataGrid<TransactionItem>, Unit> fn)
            {
                this.fn = fn;
            }

            /// <summary>
            /// Blazor calls the registered action with the component instance, which then flows
            /// through the adapter into fn.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallbackAdapter(fn).Invoke));
                // A reference capture takes exactly one sequence number, so the next step
                // continues at index + 1.
                return index + 1;
            }
        }

        internal sealed class GridComponentRenderer
        {
            public AttrRenderFragment render;
            public PostRenderFragment postRender;

            public GridComponentRenderer(AttrRenderFragment render, PostRenderFragment postRender)
            {
                this.render = render;
                this.postRender = postRender;
            }

            /// <summary>
            /// Opens the MudDataGrid frame at index, writes its attributes and then the post-render
            /// frames inside it, and closes the frame before returning.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDataGrid<TransactionItem>>(index);
                // Attributes start one past the component's own sequence number, and postRender
                // continues from wherever render stopped; starting at 10, the component uses 10
                // and render starts at 11.
                int next = postRender.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
                builder.CloseComponent();
                // Returning the index after the last inner frame lets the caller keep numbering
                // after the grid without reusing sequence numbers.
                return next;
            }
        }

        internal sealed partial class AppUserColumnsBinder : FSharpFunc<Tuple<FSharpList<AppUser>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;
            public DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid;
            public NodeRenderFragment partColumns;
            /// <summary>
            /// Refresh key received by CostCenterGridFactory and passed down unchanged.
            /// </summary>
            public string gridRefreshKey;
            /// <summary>
            /// Every cost center from the loaded list, across all sites.
            /// </summary>
            public FSharpList<CostCenter> costCenters;
            /// <summary>
            /// Only the current site's cost centers, in the order produced by CaptionSelector.
            /// </summary>
            public FSharpList<CostCenter> sortedCostCenters;

            internal AppUserColumnsBinder(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid, NodeRenderFragment partColumns, string gridRefreshKey, FSharpList<CostCenter> costCenters, FSharpList<CostCenter> sortedCostCenters)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.partColumns = partColumns;
                this.gridRefreshKey = gridRefreshKey;
                this.costCenters = costCenters;
                this.sortedCostCenters = sortedCostCenters;
            }
        }

        internal sealed class AppUserLoadingMapper : FSharpFunc<LoadingState<FSharpList<AppUser>>, Tuple<FSharpList<AppUser>, bool>>
        {
            public FSharpList<AppUser> defaultValue;

            internal AppUserLoadingMapper(FSharpList<AppUser> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            /// <summary>
            /// Turns a loading state into the user list plus a flag that is true while a load is
            /// still in progress.
            /// </summary>
            public override Tuple<FSharpList<AppUser>, bool> Invoke(LoadingState<FSharpList<AppUser>> state)
            {
                if (state is LoadingState<FSharpList<AppUser>>.Loaded loaded)
                {
                    // Loaded data is final, so the flag is false.
                    return new Tuple<FSharpList<AppUser>, bool>(loaded.Item, false);
                }
                if (state is LoadingState<FSharpList<AppUser>>.Reloading reloading)
                {
                    // Reloading still carries the earlier list, so rows stay available while the
                    // flag reports the refresh.
                    return new Tuple<FSharpList<AppUser>, bool>(reloading.Item, true);
                }
                // Any other state has no list, so the supplied default (empty where this is built)
                // is paired with IsLoading; an initial load gives (empty, true).
                return new Tuple<FSharpList<AppUser>, bool>(defaultValue, state.IsLoading);
            }
        }

        internal sealed class CostCenterColumnsBinder : FSharpFunc<Tuple<FSharpList<CostCenter>, bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;
            public DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid;
            public NodeRenderFragment partColumns;
            public string gridRefreshKey;

            internal CostCenterColumnsBinder(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid, NodeRenderFragment partColumns, string gridRefreshKey)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.partColumns = partColumns;
                this.gridRefreshKey = gridRefreshKey;
            }

            /// <summary>
            /// Runs whenever the mapped cost-center tuple changes, and each run rebuilds the
            /// app-user binding from scratch.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<CostCenter>, bool> loadedCostCenters)
            {
                FSharpList<CostCenter> costCenters = loadedCostCenters.Item1;
                // The site number is read from the shared store on every run, so the filter
                // matches the site current at that moment.
                int siteNr = LanriNor.Client.Components.Stores.GetCurrentSite(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Nr;
                // Filters with SiteNrMatcher built from that number and sorts by the string key
                // CaptionSelector yields; with cost centers from sites 1 and 2 and a match on 2,
                // only those passing for 2 remain, in key order.
                FSharpList<CostCenter> sortedCostCenters = SeqModule.ToList<CostCenter>(
                    SeqModule.SortBy<CostCenter, string>(
                        CaptionSelector.Instance,
                        SeqModule.Filter<CostCenter>(new SiteNrMatcher(siteNr), costCenters)));
                AppUserColumnsBinder binder = new AppUserColumnsBinder(hook, i18n, gridRef, dataGrid, partColumns, gridRefreshKey, costCenters, sortedCostCenters);
                // The app-users hook is requested inside this run, so its binding is scoped to the
                // current cost-center list.
                ChangeableValue<LoadingState<FSharpList<AppUser>>> appUsers = Hooks_AppBasic.AppUsersHook(hook, FSharpOption<bool>.None);
                FSharpList<AppUser> defaultUsers = FSharpList<AppUser>.Empty;
                // bind re-invokes AppUserColumnsBinder each time the user tuple changes, and the
                // outer bind drops this whole inner value when cost centers change.
                return AValModule.bind<Tuple<FSharpList<AppUser>, bool>, NodeRenderFragment>(
                    binder,
                    AValModule.map<LoadingState<FSharpList<AppUser>>, Tuple<FSharpList<AppUser>, bool>>(new AppUserLoadingMapper(defaultUsers), appUsers));
            }
        }

        internal sealed class CostCenterLoadingMapper : FSharpFunc<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>
        {
            public FSharpList<CostCenter> defaultValue;

            internal CostCenterLoadingMapper(FSharpList<CostCenter> defaultValue)
            {
                this.defaultValue = defaultValue;
            }

            /// <summary>
            /// Same mapping as AppUserLoadingMapper, applied to cost centers.
            /// </summary>
            public override Tuple<FSharpList<CostCenter>, bool> Invoke(LoadingState<FSharpList<CostCenter>> state)
            {
                if (state is LoadingState<FSharpList<CostCenter>>.Loaded loaded)
                {
                    return new Tuple<FSharpList<CostCenter>, bool>(loaded.Item, false);
                }
                if (state is LoadingState<FSharpList<CostCenter>>.Reloading reloading)
                {
                    return new Tuple<FSharpList<CostCenter>, bool>(reloading.Item, true);
                }
                // Non-loaded, non-reloading states fall back to the default list, empty where this
                // mapper is created.
                return new Tuple<FSharpList<CostCenter>, bool>(defaultValue, state.IsLoading);
            }
        }

        internal sealed class CostCenterGridFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;
            public DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid;
            public NodeRenderFragment partColumns;

            internal CostCenterGridFactory(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid, NodeRenderFragment partColumns)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.partColumns = partColumns;
            }

            /// <summary>
            /// Each refresh key gets a fresh binder and a fresh binding to the cost-center hook, so
            /// a new key yields a newly built chain.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
            {
                CostCenterColumnsBinder binder = new CostCenterColumnsBinder(hook, i18n, gridRef, dataGrid, partColumns, gridRefreshKey);
                ChangeableValue<LoadingState<FSharpList<CostCenter>>> costCenters = Hooks_AppBasic.CostCentersHook(hook, FSharpOption<bool>.None);
                FSharpList<CostCenter> defaultCostCenters = FSharpList<CostCenter>.Empty;
                // The loading state is mapped to a (list, flag) tuple first, and bind then hands
                // each new tuple to CostCenterColumnsBinder.
                return AValModule.bind<Tuple<FSharpList<CostCenter>, bool>, NodeRenderFragment>(
                    binder,
                    AValModule.map<LoadingState<FSharpList<CostCenter>>, Tuple<FSharpList<CostCenter>, bool>>(new CostCenterLoadingMapper(defaultCostCenters), costCenters));
            }
        }

        /// <summary>
        /// Bundles the hook, translator, shared grid cell, grid context and the banner and column
        /// fragments so they can be passed around together.
        /// </summary>
        internal sealed class GridLayoutContext
        {
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef;
            public DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid;
            public NodeRenderFragment banner;
            public NodeRenderFragment partColumns;

            public GridLayoutContext(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, ChangeableValue<FSharpOption<MudDataGrid<TransactionItem>>> gridRef, DataGridExtensions.DataGridContext<TransactionItem, Unit> dataGrid, NodeRenderFragment banner, NodeRenderFragment partColumns)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.gridRef = gridRef;
                this.dataGrid = dataGrid;
                this.banner = banner;
                this.partColumns = partColumns;
            }
        }

        internal sealed partial class RenderTaskFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            internal RenderTaskFactory()
            {
            }

            /// <summary>
            /// The factory captures no fields, so one shared instance serves every call and
            /// receives the hook only as its argument.
            /// </summary>
            internal static readonly RenderTaskFactory Instance = new RenderTaskFactory();
        }
    }
}
