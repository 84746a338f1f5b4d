/*
 * Builds the place-picking UI: a data grid of LocationPlaceDuplo rows filtered by a
 * ToolDuploFilter, and a location list/tree layout followed by a transfer indicator.
 * DuploDialogFragment opens a DIComponent keyed "duplo-transfer-places" whose RenderFn is a
 * PlacesGridFunc. On each run, PlacesGridFunc creates the grid context, puts a reload function
 * into the shared reloadDataGrid ref and renders adaptively on the context's gridRefreshKey. Most
 * small renderer classes run an inner fragment, add one attribute at the sequence index it returns
 * and hand back the next free index, so they can be chained. FilterBindingFunc, RenderMapper and
 * RenderAppender join the layout fragment and the transfer indicator into one adaptive fragment.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Client.Share;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static partial class ColumnFragments2
{
    internal sealed partial class PlacesGridFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        /// <summary>
        /// Only stores its arguments for Invoke. scopedHook and reloadDataGrid are mutable refs
        /// shared with whoever built this object, so anything Invoke writes into them is visible to
        /// that caller.
        /// </summary>
        internal PlacesGridFunc(int toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, IComponentHook hook0, ProcessApi processApi, IDialogService dialog, I18n i18n,
            ChangeableValue<LoadingState<ToolDuplo>> toolDuplo, ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, ToolDuploFilter defaultToolDuploFilter, ChangeableValue<ToolDuploFilter> toolDuploFilter,
            FSharpRef<FSharpOption<IComponentHook>> scopedHook, FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid)
        {
            this.toolDuploId = toolDuploId;
            this.onPlaceSelected = onPlaceSelected;
            this.hook0 = hook0;
            this.processApi = processApi;
            this.dialog = dialog;
            this.i18n = i18n;
            this.toolDuplo = toolDuplo;
            this.isTransfering = isTransfering;
            this.locationPlacePickOnly = locationPlacePickOnly;
            this.defaultToolDuploFilter = defaultToolDuploFilter;
            this.toolDuploFilter = toolDuploFilter;
            this.scopedHook = scopedHook;
            this.reloadDataGrid = reloadDataGrid;
        }

        /// <summary>
        /// Runs with the hook of the DIComponent opened by DuploDialogFragment. hook0 is kept
        /// separately for the binder. All work is synchronous, so the result is wrapped in an
        /// already completed Task.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            // Starts as null, which is F#'s None. The grid context reads it through GridRefGetter,
            // and ClearGridRefTransaction resets it.
            var gridRef = new ChangeableValue<FSharpOption<MudDataGrid<LocationPlaceDuplo>>>(null);
            FSharpList<string> hiddenFields = LocationPlaceDuplo.HiddenFields;
            // The three dimension field names, Dim1 to Dim3, used only to filter the hidden-field
            // list below.
            FSharpList<string> dimFields = FSharpList<string>.Cons("Dim1", FSharpList<string>.Cons("Dim2", FSharpList<string>.Cons("Dim3", FSharpList<string>.Empty)));

            // ListModule.Except(dimFields, hiddenFields) drops the Dim fields from hiddenFields,
            // not the other way round. For example, HiddenFields ["Id"; "Dim1"] gives ["Id"]. The
            // key "duplo-transfer-places" is the same string DuploDialogFragment uses with SetKey.
            // Resetting goes back to defaultToolDuploFilter, and FilterStateMapper ties the grid
            // state to the shared toolDuploFilter.
            global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LocationPlaceDuplo, ToolDuploFilter> gridContext =
                global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<LocationPlaceDuplo, ToolDuploFilter>(
                    hook,
                    "duplo-transfer-places",
                    new GridRefGetter(gridRef),
                    null,
                    FSharpOption<ChangeableValue<ToolDuploFilter>>.Some(toolDuploFilter),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ResetFilterFunc(defaultToolDuploFilter, toolDuploFilter)),
                    FSharpOption<IEnumerable<string>>.Some(ListModule.Except<string>(dimFields, hiddenFields)),
                    FSharpOption<int>.Some(50),
                    null,
                    null,
                    null,
                    FSharpOption<bool>.Some(false),
                    FSharpOption<bool>.Some(false),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ClearGridRefTransaction(gridRef)),
                    FSharpOption<FSharpFunc<DataGridState<ToolDuploFilter>, DataGridState<ToolDuploFilter>>>.Some(new FilterStateMapper(toolDuploFilter)),
                    null);

            // Replaces the shared reload function on every Invoke, so outside code always reloads
            // the grid context created most recently.
            reloadDataGrid.contents = new GridReloader(gridContext);

            // Receives both hooks and the new grid and context objects, so the rebuilt content can
            // reach the same shared state.
            var binder = new GridRefreshBinder(toolDuploId, onPlaceSelected, hook0, processApi, dialog, i18n, toolDuplo, isTransfering, locationPlacePickOnly, toolDuploFilter, scopedHook, reloadDataGrid, hook, gridRef, gridContext);
            // The binder runs again each time gridRefreshKey changes, and adapt turns the
            // resulting adaptive value into a fragment that rerenders itself.
            return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(AValModule.bind<string, NodeRenderFragment>(binder, gridContext.gridRefreshKey)));
        }
    }

    /// <summary>
    /// Holds the same inputs as PlacesGridFunc, so the grid component can be rebuilt from them each
    /// time this fragment renders.
    /// </summary>
    internal sealed class DuploDialogFragment
    {
        public int toolDuploId;
        public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
        public IComponentHook hook;
        public ProcessApi processApi;
        public IDialogService dialog;
        public I18n i18n;
        public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
        public ChangeableValue<bool> isTransfering;
        public bool locationPlacePickOnly;
        public ToolDuploFilter defaultToolDuploFilter;
        public ChangeableValue<ToolDuploFilter> toolDuploFilter;
        public FSharpRef<FSharpOption<IComponentHook>> scopedHook;
        public FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid;

        public DuploDialogFragment(int toolDuploId, FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected, IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n,
            ChangeableValue<LoadingState<ToolDuplo>> toolDuplo, ChangeableValue<bool> isTransfering, bool locationPlacePickOnly, ToolDuploFilter defaultToolDuploFilter, ChangeableValue<ToolDuploFilter> toolDuploFilter,
            FSharpRef<FSharpOption<IComponentHook>> scopedHook, FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid)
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
            this.defaultToolDuploFilter = defaultToolDuploFilter;
            this.toolDuploFilter = toolDuploFilter;
            this.scopedHook = scopedHook;
            this.reloadDataGrid = reloadDataGrid;
        }

        /// <summary>
        /// Uses three sequence numbers, index to index+2, and returns index+3 so the next fragment
        /// in a chain starts after them.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // The constant key lets Blazor match the same DIComponent instance across renders
            // instead of treating it as a new component.
            builder.SetKey("duplo-transfer-places");
            // A new PlacesGridFunc is created on every render of this fragment, with the inputs
            // captured at construction.
            var renderFn = new PlacesGridFunc(toolDuploId, onPlaceSelected, hook, processApi, dialog, i18n, toolDuplo, isTransfering, locationPlacePickOnly, defaultToolDuploFilter, toolDuploFilter, scopedHook, reloadDataGrid);
            builder.AddAttribute(index + 1, "RenderFn", (object)renderFn);
            builder.AddAttribute(index + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            return index + 3;
        }
    }

    /// <summary>
    /// Only adds attributes and never opens a component, so it must run while the target component
    /// is open.
    /// </summary>
    internal sealed class LocationListRenderer
    {
        public FSharpOption<int> selectedLocationId;

        public LocationListRenderer(FSharpOption<int> selectedLocationId)
        {
            this.selectedLocationId = selectedLocationId;
        }

        /// <summary>
        /// Uses two sequence numbers and returns index+2.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "SelectedItem", (object)selectedLocationId);
            builder.AddAttribute(index + 1, "IsListOnLeft", (object)true);
            return index + 2;
        }
    }

    /// <summary>
    /// Forwards every call unchanged to Inner. Inner is a public field, so the target can be
    /// swapped after construction.
    /// </summary>
    internal sealed class ForwardingIntToString : FSharpFunc<int, string>
    {
        public FSharpFunc<int, string> Inner;

        internal ForwardingIntToString(FSharpFunc<int, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(int value)
        {
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Clears two of the filter's three parts and keeps jobSteps.
    /// </summary>
    internal sealed class ClearFilterAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<ToolDuploFilter> toolDuploFilter;

        internal ClearFilterAction(ChangeableValue<ToolDuploFilter> toolDuploFilter)
        {
            this.toolDuploFilter = toolDuploFilter;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Reads the current value first so that jobSteps survives into the new filter. The two
            // other constructor arguments become null, which is None.
            ToolDuploFilter current = toolDuploFilter.Value;
            toolDuploFilter.Value = new ToolDuploFilter(current.jobSteps, null, null);
            return null;
        }
    }

    /// <summary>
    /// Runs ClearFilterAction inside an adaptive transaction, so dependents of toolDuploFilter are
    /// marked out of date when it ends.
    /// </summary>
    internal sealed class ClearFilterTransaction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<ToolDuploFilter> toolDuploFilter;

        internal ClearFilterTransaction(ChangeableValue<ToolDuploFilter> toolDuploFilter)
        {
            this.toolDuploFilter = toolDuploFilter;
        }

        public override Unit Invoke(Unit unitVar)
        {
            return TransactionModule.transact<Unit>(new ClearFilterAction(toolDuploFilter));
        }
    }

    /// <summary>
    /// Adds the UnSelect handler to whatever component the inner render leaves open.
    /// </summary>
    internal sealed class UnSelectRenderer
    {
        public AttrRenderFragment render;
        public FSharpFunc<Unit, Unit> UnSelectHandler;

        public UnSelectRenderer(AttrRenderFragment render, FSharpFunc<Unit, Unit> unSelectHandler)
        {
            this.render = render;
            UnSelectHandler = unSelectHandler;
        }

        /// <summary>
        /// The inner render goes first. The attribute then takes the index it returned, and one
        /// more than that is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "UnSelect", (object)UnSelectHandler);
            return next + 1;
        }
    }

    /// <summary>
    /// Attaches the location tree fragment as the open component's List attribute, after the inner
    /// attributes.
    /// </summary>
    internal sealed class LocationTreeRenderer
    {
        public NodeRenderFragment locationTree;
        public AttrRenderFragment render;

        public LocationTreeRenderer(NodeRenderFragment locationTree, AttrRenderFragment render)
        {
            this.locationTree = locationTree;
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "List", (object)locationTree);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends "border-width: 1px; border-style: solid; border-color: var(--mud-palette-surface); "
    /// and returns the same builder, so further calls can be chained.
    /// </summary>
    internal static class BorderStyleCss
    {
        internal static StringBuilder Invoke(StringBuilder x)
        {
            return x.Append("border-width").Append(": ").Append(1).Append("px; ")
                .Append("border-style").Append(": ").Append("solid").Append("; ")
                .Append("border-color").Append(": ").Append("var(--mud-palette-surface)").Append("; ");
        }
    }

    /// <summary>
    /// Attaches a combined CSS value as the ListStyle attribute, after the inner attributes.
    /// </summary>
    internal sealed class ListStyleRenderer
    {
        public AttrRenderFragment render;
        public Fun.Css.Internal.CombineKeyValue ListStyleValue;

        public ListStyleRenderer(AttrRenderFragment render, Fun.Css.Internal.CombineKeyValue listStyleValue)
        {
            this.render = render;
            ListStyleValue = listStyleValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ListStyle", (object)ListStyleValue);
            return next + 1;
        }
    }

    /// <summary>
    /// Returns the same placesTable for any location id. With ids 3 and 7 the fragment is
    /// identical, so the table itself does not vary with the selected location.
    /// </summary>
    internal sealed class ConstantTableFunc : FSharpFunc<int, NodeRenderFragment>
    {
        public NodeRenderFragment placesTable;

        internal ConstantTableFunc(NodeRenderFragment placesTable)
        {
            this.placesTable = placesTable;
        }

        public override NodeRenderFragment Invoke(int locationId)
        {
            return placesTable;
        }
    }

    internal sealed partial class LocationPlacesState
    {
        /// <summary>
        /// Captured state for rendering one selected location: the shared filter, the tree and
        /// table fragments, and the selection, which the constructor stores in fat.
        /// </summary>
        public ChangeableValue<ToolDuploFilter> toolDuploFilter;
        public NodeRenderFragment locationTree;
        public NodeRenderFragment placesTable;
        public FSharpOption<int> selectedLocationId;

        /// <summary>
        /// A new instance is built for each selected location id by FilterBindingFunc.
        /// </summary>
        public LocationPlacesState(ChangeableValue<ToolDuploFilter> toolDuploFilter, NodeRenderFragment locationTree, NodeRenderFragment placesTable, FSharpOption<int> selectedLocationId, LanriNor.Client.Share.ListDetailBuilder<int> selection)
        {
            this.toolDuploFilter = toolDuploFilter;
            this.locationTree = locationTree;
            this.placesTable = placesTable;
            this.selectedLocationId = selectedLocationId;
            fat = selection;
        }
    }

    /// <summary>
    /// Emits nothing and returns index unchanged, for use where a fragment is required but no
    /// output is wanted.
    /// </summary>
    internal static class PassThroughRender
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return index;
        }
    }

    internal sealed partial class BoolAdaptiveBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
        internal BoolAdaptiveBinder()
        {
        }

        /// <summary>
        /// A single shared instance. The constructor takes no arguments, so every use gets the same
        /// object.
        /// </summary>
        internal static readonly BoolAdaptiveBinder Instance = new BoolAdaptiveBinder();
    }

    /// <summary>
    /// Chains two fragments. For example, if render1 starts at 5 and uses 5 and 6, it returns 7 and
    /// render2 starts at 7.
    /// </summary>
    internal sealed class SequentialRenderFragment
    {
        public NodeRenderFragment render1;
        public NodeRenderFragment render2;

        public SequentialRenderFragment(NodeRenderFragment render1, NodeRenderFragment render2)
        {
            this.render1 = render1;
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // render1 has to run first because its return value is the starting index for render2.
            return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// Fixes render1 as the leading fragment and places the argument after it.
    /// </summary>
    internal sealed class RenderAppender : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
        public NodeRenderFragment render1;

        internal RenderAppender(NodeRenderFragment render1)
        {
            this.render1 = render1;
        }

        public override NodeRenderFragment Invoke(NodeRenderFragment render2)
        {
            return new NodeRenderFragment(new SequentialRenderFragment(render1, render2).Invoke);
        }
    }

    /// <summary>
    /// Maps ContentValue so that render1 always precedes its current fragment.
    /// </summary>
    internal sealed class RenderMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
        public IAdaptiveValue<NodeRenderFragment> ContentValue;

        internal RenderMapper(IAdaptiveValue<NodeRenderFragment> contentValue)
        {
            ContentValue = contentValue;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
        {
            // When ContentValue changes, the map reruns RenderAppender and keeps the same render1
            // in front.
            return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderAppender(render1), ContentValue);
        }
    }

    /// <summary>
    /// Builds the layout for one selected location id, followed by the transfer indicator.
    /// </summary>
    internal sealed class FilterBindingFunc : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
        public ChangeableValue<bool> isTransfering;
        public ChangeableValue<ToolDuploFilter> toolDuploFilter;
        public NodeRenderFragment locationTree;
        public NodeRenderFragment placesTable;

        internal FilterBindingFunc(ChangeableValue<bool> isTransfering, ChangeableValue<ToolDuploFilter> toolDuploFilter, NodeRenderFragment locationTree, NodeRenderFragment placesTable)
        {
            this.isTransfering = isTransfering;
            this.toolDuploFilter = toolDuploFilter;
            this.locationTree = locationTree;
            this.placesTable = placesTable;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedLocationId)
        {
            // Each call gets a new ListDetailBuilder, so a changed selection does not carry the
            // previous builder over.
            var selection = new LanriNor.Client.Share.ListDetailBuilder<int>();
            // The layout is a constant adaptive value. Any change inside it comes from the
            // fragments and values it captures, not from this cell.
            IAdaptiveValue<NodeRenderFragment> layout = AValModule.constant<NodeRenderFragment>(
                new NodeRenderFragment(new LocationPlacesState(toolDuploFilter, locationTree, placesTable, selectedLocationId, selection).Invoke));
            // The outer value is constant. The fragment it wraps is adaptive and rerenders itself
            // each time isTransfering changes.
            IAdaptiveValue<NodeRenderFragment> transferIndicator = AValModule.constant<NodeRenderFragment>(
                DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(BoolAdaptiveBinder.Instance, isTransfering)));
            // Both inputs are constants, so this bind yields one combined fragment: the layout
            // first, then the transfer indicator.
            return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new RenderMapper(transferIndicator), layout);
        }
    }
}
