/*
 * Builds the attribute pieces of a MudBlazor data grid of LocationPlaceDuplo rows, and one of its
 * columns, as small classes whose Invoke methods are bound as AttrRenderFragment, RenderFragment
 * or Func delegates. Each attribute fragment takes a builder and a sequence index and returns the
 * next free index, so fragments nest: most call an inner fragment first, then add their own
 * attribute at the index it returned. Grid-level fragments set flags, the row style function and a
 * SelectedItemChanged callback that moves the loaded tool duplo to a place holding none.
 * DynamicColumnBuilder opens a column component and fills in its attributes and cell template.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;
using static LanriNor.Client.Share.Table;
using LanriNor.Share.Process;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments2
    {
        /// <summary>
        /// Adds Bordered = true after whatever its inner fragment wrote. For example, if the inner
        /// fragment is invoked at 3 and writes two attributes, it returns 5; Bordered then goes at
        /// 5 and 6 is returned.
        /// </summary>
        internal sealed class BorderedFragment
        {
            public AttrRenderFragment render;

            public BorderedFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment must run first so that its attributes keep the lower sequence
                // numbers and this one takes the first number left free.
                int next = render.Invoke(comp, builder, index);
                // The string must match a parameter name on the component being built. Blazor only
                // reports a mismatch when it sets parameters during rendering.
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Same pattern as BorderedFragment, turning on FixedHeader one index past the inner
        /// fragment's last attribute.
        /// </summary>
        internal sealed class FixedHeaderFragment
        {
            public AttrRenderFragment render;

            public FixedHeaderFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an inner fragment and passes Breakpoint.None as the Breakpoint parameter at the
        /// index the inner fragment returned.
        /// </summary>
        internal sealed class BreakpointFragment
        {
            public AttrRenderFragment render;

            public BreakpointFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Breakpoint", Breakpoint.None);
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an inner fragment and selects ColumnFilterRow as the FilterMode, again at the
        /// index the inner fragment returned.
        /// </summary>
        internal sealed class FilterModeFragment
        {
            public AttrRenderFragment render;

            public FilterModeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterMode", DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        /// <summary>
        /// A style-building step that appends one CSS declaration to a shared StringBuilder and
        /// returns that same builder, so steps can be chained.
        /// </summary>
        internal sealed class BackgroundColorStyle
        {
            public string color;

            public BackgroundColorStyle(string color)
            {
                this.color = color;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // For color "red" this appends "background-color: red; ". The trailing separator
                // lets a later declaration follow directly. The color is appended as given, so a
                // null color adds nothing after the colon.
                return sb.Append("background-color").Append(": ").Append(color).Append("; ");
            }
        }

        /// <summary>
        /// Adapts RowStyle to the (item, rowIndex) shape of the grid's row style function by
        /// capturing the tool duplo loading state when constructed.
        /// </summary>
        internal sealed class RowStyleResolver
        {
            /// <summary>
            /// Holds a plain state value, unlike the ChangeableValue cell that SelectedItemHandler
            /// carries, so a new resolver is needed to style rows against a new state.
            /// </summary>
            public LoadingState<ToolDuplo> toolDuplo;

            public RowStyleResolver(LoadingState<ToolDuplo> toolDuplo)
            {
                this.toolDuplo = toolDuplo;
            }

            internal string Invoke(LocationPlaceDuplo item, int rowIndex)
            {
                return RowStyle(toolDuplo, item, rowIndex);
            }
        }

        /// <summary>
        /// Starts a chain rather than wrapping one: it writes RowStyleFunc at the given index and
        /// returns index + 1. ChainedFragment can combine it with wrapping fragments.
        /// </summary>
        internal sealed class RowStyleFuncFragment
        {
            public Func<LocationPlaceDuplo, int, string> value;

            public RowStyleFuncFragment(Func<LocationPlaceDuplo, int, string> value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "RowStyleFunc", value);
                return index + 1;
            }
        }

        /// <summary>
        /// Runs two fragments back to back, feeding the index returned by the first into the
        /// second. For example, if the first is invoked at 0 and returns 4, the second starts at 4.
        /// </summary>
        internal sealed class ChainedFragment
        {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ChainedFragment(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render runs inside the argument list before render2 is called, which keeps the
                // two fragments' attributes in ascending sequence order.
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Handles a row selection by starting a transfer of the current tool duplo to the selected
        /// place. It carries every value TransferToPlace is given.
        /// </summary>
        internal sealed class SelectedItemHandler
        {
            public int toolDuploId;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
            public ChangeableValue<bool> isTransfering;
            public bool locationPlacePickOnly;
            public FSharpRef<FSharpOption<IComponentHook>> scopedHook;
            public FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid;
            /// <summary>
            /// The state captured when the grid was rendered, used only to decide whether a
            /// transfer can start. The toolDuplo field above is the changeable cell passed on to
            /// TransferToPlace.
            /// </summary>
            public LoadingState<ToolDuplo> toolDuplo0;

            public SelectedItemHandler(
                int toolDuploId,
                FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected,
                IComponentHook hook,
                ProcessApi processApi,
                IDialogService dialog,
                ChangeableValue<LoadingState<ToolDuplo>> toolDuplo,
                ChangeableValue<bool> isTransfering,
                bool locationPlacePickOnly,
                FSharpRef<FSharpOption<IComponentHook>> scopedHook,
                FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid,
                LoadingState<ToolDuplo> toolDuplo0)
            {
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
                this.toolDuplo0 = toolDuplo0;
            }

            internal void Invoke(LocationPlaceDuplo item)
            {
                // F# represents None as null, so the null check below means that no tool duplo was
                // found in the state.
                FSharpOption<ToolDuplo> loadedToolDuplo = null;
                if (toolDuplo0 is LoadingState<ToolDuplo>.Loaded loaded)
                {
                    loadedToolDuplo = FSharpOption<ToolDuplo>.Some(loaded.Item);
                }
                else if (toolDuplo0 is LoadingState<ToolDuplo>.Reloading reloading)
                {
                    // A Reloading state still carries the previous tool duplo, so selection keeps
                    // working while data refreshes. Any other state leaves the option empty.
                    loadedToolDuplo = FSharpOption<ToolDuplo>.Some(reloading.Item);
                }

                FSharpOption<Place> place = item.place;
                // A transfer starts only when a tool duplo is loaded, the row has a place, and
                // that row holds no tool duplo yet. Otherwise the selection is ignored and nothing
                // else happens.
                if (loadedToolDuplo != null && place != null && item.toolDuplo == null)
                {
                    // The target is identified by the place's number, not by the row object.
                    TransferToPlace(
                        toolDuploId,
                        onPlaceSelected,
                        hook,
                        processApi,
                        dialog,
                        toolDuplo,
                        isTransfering,
                        locationPlacePickOnly,
                        scopedHook,
                        reloadDataGrid,
                        loadedToolDuplo.Value,
                        ToolDuploTransferTarget.NewPlace(place.Value.placeNumber));
                }
            }
        }

        /// <summary>
        /// Wraps an inner fragment and binds SelectedItemChanged to a new SelectedItemHandler,
        /// built from the same captured values on every invocation.
        /// </summary>
        internal sealed class SelectedItemChangedFragment
        {
            public int toolDuploId;
            public FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public ChangeableValue<LoadingState<ToolDuplo>> toolDuplo;
            public ChangeableValue<bool> isTransfering;
            public bool locationPlacePickOnly;
            public FSharpRef<FSharpOption<IComponentHook>> scopedHook;
            public FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid;
            public LoadingState<ToolDuplo> toolDuplo0;
            public AttrRenderFragment render;

            public SelectedItemChangedFragment(
                int toolDuploId,
                FSharpOption<FSharpFunc<int, Unit>> onPlaceSelected,
                IComponentHook hook,
                ProcessApi processApi,
                IDialogService dialog,
                ChangeableValue<LoadingState<ToolDuplo>> toolDuplo,
                ChangeableValue<bool> isTransfering,
                bool locationPlacePickOnly,
                FSharpRef<FSharpOption<IComponentHook>> scopedHook,
                FSharpRef<FSharpFunc<Unit, Task>> reloadDataGrid,
                LoadingState<ToolDuplo> toolDuplo0,
                AttrRenderFragment render)
            {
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
                this.toolDuplo0 = toolDuplo0;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                var handler = new SelectedItemHandler(
                    toolDuploId,
                    onPlaceSelected,
                    hook,
                    processApi,
                    dialog,
                    toolDuplo,
                    isTransfering,
                    locationPlacePickOnly,
                    scopedHook,
                    reloadDataGrid,
                    toolDuplo0);
                // comp is the receiver of the callback, so Blazor dispatches the selection event
                // through that component rather than through the grid.
                builder.AddAttribute<LocationPlaceDuplo>(
                    next,
                    "SelectedItemChanged",
                    EventCallback.Factory.Create<LocationPlaceDuplo>(comp, new Action<LocationPlaceDuplo>(handler.Invoke)));
                // The callback attribute takes a single sequence number, like the flag fragments.
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an inner fragment and enables ColumnsPanelReordering at the index the inner
        /// fragment returned.
        /// </summary>
        internal sealed class ColumnsPanelReorderingFragment
        {
            public AttrRenderFragment render;

            public ColumnsPanelReorderingFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an inner fragment and sets ColumnResizeMode to ResizeMode.Container at the index
        /// the inner fragment returned.
        /// </summary>
        internal sealed class ColumnResizeModeFragment
        {
            public AttrRenderFragment render;

            public ColumnResizeModeFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnResizeMode", ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// The first link of the column attribute chain. It writes Field and Sortable at index and
        /// index + 1 without calling an inner fragment, and returns index + 2.
        /// </summary>
        internal sealed class ToolImageColumnFragment
        {
            public bool? Sortable;

            public ToolImageColumnFragment(bool? sortable)
            {
                this.Sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Field", "ToolImage");
                int next = index + 1;
                // A null Sortable is passed through as a null value rather than being left out.
                builder.AddAttribute(next, "Sortable", Sortable);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the nullable Filterable flag after its inner fragment. DynamicColumnBuilder stacks
        /// it on top of ToolImageColumnFragment.
        /// </summary>
        internal sealed class FilterableFragment
        {
            public AttrRenderFragment render;
            public bool? Filterable;

            public FilterableFragment(AttrRenderFragment render, bool? filterable)
            {
                this.render = render;
                this.Filterable = filterable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Filterable", Filterable);
                return next + 1;
            }
        }

        internal sealed partial class CellTemplateState
        {
            /// <summary>
            /// The cell context the grid supplies for the one cell being rendered.
            /// </summary>
            public CellContext<LocationPlaceDuplo> ctx;
            public FSharpOption<IComponent> comp;

            public CellTemplateState(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
            {
                this.ctx = ctx;
                this.comp = comp;
            }
        }

        /// <summary>
        /// Produces the column's CellTemplate. For each cell context it returns a RenderFragment
        /// bound to a new CellTemplateState holding that context and the component.
        /// </summary>
        internal sealed class CellTemplateFactory
        {
            public FSharpOption<IComponent> comp;

            public CellTemplateFactory(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                // Unwraps the optional component, falling back to null when it is None, then wraps
                // the result back into Some for the state object.
                IComponent resolvedComp = Operators.DefaultArg<IComponent>(comp, null);
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(resolvedComp);
                return new RenderFragment(new CellTemplateState(ctx, someComp).Invoke);
            }
        }

        internal static class DynamicColumnBuilder
        {
            /// <summary>
            /// Sequence numbers for index 0: the DynamicColumn component at 0, Field at 1, Sortable
            /// at 2, Filterable at 3, CellTemplate at 4. It returns 5 for the caller's next frame.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Blazor requires attributes to be added between OpenComponent and CloseComponent,
                // before any child content, so the whole chain runs here before closing.
                builder.OpenComponent<DynamicColumn<LocationPlaceDuplo>>(index);
                var fieldAndSortable = new AttrRenderFragment(new ToolImageColumnFragment(false).Invoke);
                var filterable = new AttrRenderFragment(new FilterableFragment(fieldAndSortable, false).Invoke);
                // The chain starts at index + 1 because index is taken by the component frame
                // itself.
                int next = filterable.Invoke(comp, builder, index + 1);

                // comp is wrapped in Some here, so the factory receives the current component to
                // hand to each cell.
                var cellTemplate = new CellTemplateFactory(FSharpOption<IComponent>.Some(comp));
                builder.AddAttribute(
                    next,
                    "CellTemplate",
                    new RenderFragment<CellContext<LocationPlaceDuplo>>(cellTemplate.Invoke));
                builder.CloseComponent();
                // next is the CellTemplate's sequence number, so next + 1 is the first number
                // after this column.
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a Property attribute holding an expression that selects an int from a row. The
        /// expression object is passed as it is, wraps no inner fragment and returns index + 1, so
        /// it can start a chain.
        /// </summary>
        internal sealed class PropertyExpressionFragment
        {
            public System.Linq.Expressions.Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

            public PropertyExpressionFragment(System.Linq.Expressions.Expression<Func<LocationPlaceDuplo, int>> propertyExpression)
            {
                this.PropertyExpression = propertyExpression;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", PropertyExpression);
                return index + 1;
            }
        }
    }
}
