/*
 * Builds MudBlazor data-grid attribute fragments and the up/down move buttons for a grid of
 * ToolList.ToolLists rows, plus the handlers those buttons and row clicks call. Most renderers
 * wrap an inner AttrRenderFragment: they call it first, add one attribute at the sequence number
 * it returns, and return that number plus one, so nesting them yields a strictly increasing
 * attribute sequence. Row clicks write the clicked row's nr into a shared adaptive selection
 * value. Move buttons capture the list number, API, shared list cell, grid context and row item,
 * then forward clicks to ColumnFactories.MoveToolListItem.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

using ToolList = LanriNor.Client.Components.ToolList;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
namespace RenderFragments {
    internal static partial class ColumnFactories {
        /// <summary>
        /// Row-click closure that records which tool list is selected by writing into the adaptive
        /// value it was built with.
        /// </summary>
        [Serializable]
        internal sealed class SelectRowClickHandler {
            public ChangeableValue<FSharpOption<int>> selectedToolListsNr;

            public SelectRowClickHandler(ChangeableValue<FSharpOption<int>> selectedToolListsNr) {
                this.selectedToolListsNr = selectedToolListsNr;
            }

            internal void Invoke(DataGridRowClickEventArgs<ToolList.ToolLists> e) {
                // The clicked row's nr, e.g. 7, becomes Some 7. It goes to SelectionSetter inside
                // TransactionModule.transact, so adaptive values depending on selectedToolListsNr
                // are re-evaluated once the transaction completes.
                FSharpOption<int> selectedNr = FSharpOption<int>.Some(e.Item.nr);
                TransactionModule.transact<Unit>(new SelectionSetter(selectedToolListsNr, selectedNr));
            }
        }

        /// <summary>
        /// Adds a RowClick callback to the grid after the wrapped attributes, using the same
        /// selection cell for every click.
        /// </summary>
        [Serializable]
        internal sealed class RowClickRenderer {
            public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
            public AttrRenderFragment render;

            public RowClickRenderer(ChangeableValue<FSharpOption<int>> selectedToolListsNr, AttrRenderFragment render) {
                this.selectedToolListsNr = selectedToolListsNr;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The inner fragment runs first so its attributes keep the lower sequence numbers
                // and RowClick takes the first free one.
                int next = render.Invoke(comp, builder, index);
                // Using comp as the EventCallback receiver lets Blazor treat that component as the
                // event handler. A ComponentBase receiver re-renders after the handler returns. A
                // new SelectRowClickHandler is built on each render.
                builder.AddAttribute(next, "RowClick", EventCallback.Factory.Create<DataGridRowClickEventArgs<ToolList.ToolLists>>(comp, new Action<DataGridRowClickEventArgs<ToolList.ToolLists>>(new SelectRowClickHandler(selectedToolListsNr).Invoke)));
                // Returns the next unused sequence number, so a renderer wrapped around this one
                // continues the chain without colliding.
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the Loading attribute with the flag captured at construction. A change in loading
        /// state needs a fresh renderer on the next render to take effect.
        /// </summary>
        [Serializable]
        internal sealed class LoadingRenderer {
            public AttrRenderFragment render;
            public bool loading;

            public LoadingRenderer(AttrRenderFragment render, bool loading) {
                this.render = render;
                this.loading = loading;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Loading", loading);
                return next + 1;
            }
        }

        /// <summary>
        /// Same wrap-then-append pattern as the others, with a constant true for Striped. With an
        /// inner chain ending at 3, Striped goes at 3 and 4 is returned.
        /// </summary>
        [Serializable]
        internal sealed class StripedRenderer {
            public AttrRenderFragment render;

            public StripedRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Striped", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Bordered = true after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class BorderedRenderer {
            public AttrRenderFragment render;

            public BorderedRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Bordered", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends FixedHeader = true after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class FixedHeaderRenderer2 {
            public AttrRenderFragment render;

            public FixedHeaderRenderer2(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends a fixed FilterMode of ColumnFilterRow after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class FilterModeRenderer {
            public AttrRenderFragment render;

            public FilterModeRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                // Enum values are boxed and go through the object overload of AddAttribute. The
                // bool attributes above use the bool overload directly.
                builder.AddAttribute(next, "FilterMode", (object)DataGridFilterMode.ColumnFilterRow);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends a fixed case-insensitive FilterCaseSensitivity after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class FilterCaseSensitivityRenderer {
            public AttrRenderFragment render;

            public FilterCaseSensitivityRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FilterCaseSensitivity", (object)DataGridFilterCaseSensitivity.CaseInsensitive);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends ColumnsPanelReordering = true after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class ColumnsPanelReorderingRenderer {
            public AttrRenderFragment render;

            public ColumnsPanelReorderingRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnsPanelReordering", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends a fixed ColumnResizeMode of Container after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class ColumnResizeModeRenderer {
            public AttrRenderFragment render;

            public ColumnResizeModeRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ColumnResizeMode", (object)ResizeMode.Container);
                return next + 1;
            }
        }

        /// <summary>
        /// Starts a column attribute chain instead of wrapping one: it writes at the given index
        /// itself, and other renderers can wrap it.
        /// </summary>
        [Serializable]
        internal sealed class HideableColumnRenderer {
            public bool? hideable;

            public HideableColumnRenderer(bool? hideable) {
                this.hideable = hideable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // Field is fixed to "actions" for any column built from this renderer. Hideable
                // follows at the next number, and the method returns index + 2.
                builder.AddAttribute(index, "Field", (object)"actions");
                int next = index + 1;
                // A null hideable boxes to a null reference, so the attribute is still added with
                // no value rather than skipped.
                builder.AddAttribute(next, "Hideable", (object)hideable);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Filterable with the captured nullable flag, after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class FilterableRenderer {
            public AttrRenderFragment render;
            public bool? filterable;

            public FilterableRenderer(AttrRenderFragment render, bool? filterable) {
                this.render = render;
                this.filterable = filterable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Filterable", (object)filterable);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Sortable with the captured nullable flag, after the wrapped attributes.
        /// </summary>
        [Serializable]
        internal sealed class SortableRenderer {
            public AttrRenderFragment render;
            public bool? sortable;

            public SortableRenderer(AttrRenderFragment render, bool? sortable) {
                this.render = render;
                this.sortable = sortable;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Sortable", (object)sortable);
                return next + 1;
            }
        }

        /// <summary>
        /// F# predicate that tests whether a ToolLists value equals the one captured at
        /// construction.
        /// </summary>
        [Serializable]
        internal sealed class ToolListEqualityPredicate : FSharpFunc<ToolList.ToolLists, bool> {
            public ToolList.ToolLists item;

            internal ToolListEqualityPredicate(ToolList.ToolLists item) {
                this.item = item;
            }

            public override bool Invoke(ToolList.ToolLists other) {
                // GenericEqualityComparer gives F# structural equality, so two separately built
                // rows with the same field values match.
                return item.Equals(other, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Starts the move-up button's attribute chain: Size, Variant and Disabled at index, index
        /// + 1 and index + 2, returning index + 3.
        /// </summary>
        [Serializable]
        internal sealed class FirstItemDisabledRenderer {
            public bool disabled;

            public FirstItemDisabledRenderer(bool disabled) {
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Size", (object)Size.Small);
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", (object)Variant.Text);
                int disabledIndex = variantIndex + 1;
                builder.AddAttribute(disabledIndex, "Disabled", disabled);
                return disabledIndex + 1;
            }
        }

        /// <summary>
        /// Appends the Icon attribute after the wrapped chain. The value is a fixed SVG path markup
        /// string handed to the button as is.
        /// </summary>
        [Serializable]
        internal sealed class UpIconRenderer {
            public AttrRenderFragment render;

            public UpIconRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M4 12l1.41 1.41L11 7.83V20h2V7.83l5.58 5.59L20 12l-8-8-8 8z\"/>");
                return next + 1;
            }
        }

        /// <summary>
        /// Click closure for the move-up button. It captures the whole row but passes only its
        /// toolNr and nr on.
        /// </summary>
        [Serializable]
        internal sealed class MoveUpClickHandler {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;
            public ToolList.ToolLists item;

            public MoveUpClickHandler(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid, ToolList.ToolLists item) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
                this.item = item;
            }

            internal Task Invoke(MouseEventArgs e) {
                // Forwards to MoveToolListItem with false as the last argument; the move-down
                // handler passes true. The returned Task is what Blazor awaits for the click.
                return ColumnFactories.MoveToolListItem(toolListNr, toolApi, toolLists, dataGrid, item.toolNr, item.nr, false);
            }
        }

        /// <summary>
        /// Renders one MudIconButton for a row, disabled when the row is first, and wires its click
        /// to MoveUpClickHandler.
        /// </summary>
        [Serializable]
        internal sealed class MoveUpButtonRenderer {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;
            public ToolList.ToolLists item;
            public int rowIndex;

            public MoveUpButtonRenderer(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid, ToolList.ToolLists item, int rowIndex) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
                this.item = item;
                this.rowIndex = rowIndex;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudIconButton>(index);
                // Any rowIndex below 1 counts as first, so row 0 is disabled, and so would a
                // negative index be.
                bool isFirst = rowIndex < 1;
                // The disabled-state renderer is innermost and the icon renderer wraps it, so the
                // attributes come out as Size, Variant, Disabled, Icon, then OnClick.
                AttrRenderFragment buttonAttrs = new AttrRenderFragment(new FirstItemDisabledRenderer(isFirst).Invoke);
                AttrRenderFragment iconAttrs = new AttrRenderFragment(new UpIconRenderer(buttonAttrs).Invoke);
                // Attributes start one past the component's own sequence number. For index 10:
                // component 10, Size 11, Variant 12, Disabled 13, Icon 14, OnClick 15.
                int next = iconAttrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new MoveUpClickHandler(toolListNr, toolApi, toolLists, dataGrid, item).Invoke)));
                // The result is captured before CloseComponent. In the example above it is 16, the
                // next free number for the caller.
                int result = next + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Same attribute sequence as FirstItemDisabledRenderer, used for the move-down button.
        /// Disabled carries the last-row flag.
        /// </summary>
        [Serializable]
        internal sealed class LastItemDisabledRenderer {
            public bool disabled;

            public LastItemDisabledRenderer(bool disabled) {
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Size", (object)Size.Small);
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", (object)Variant.Text);
                int disabledIndex = variantIndex + 1;
                builder.AddAttribute(disabledIndex, "Disabled", disabled);
                return disabledIndex + 1;
            }
        }

        /// <summary>
        /// Appends the Icon attribute for the move-down button as a fixed SVG path markup string,
        /// after the wrapped chain.
        /// </summary>
        [Serializable]
        internal sealed class DownIconRenderer {
            public AttrRenderFragment render;

            public DownIconRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Icon", (object)"<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 12l-1.41-1.41L13 16.17V4h-2v12.17l-5.58-5.59L4 12l8 8 8-8z\"/>");
                return next + 1;
            }
        }

        /// <summary>
        /// Click closure for the move-down button. It is identical to MoveUpClickHandler except
        /// that it passes true as the last argument.
        /// </summary>
        [Serializable]
        internal sealed class MoveDownClickHandler {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;
            public ToolList.ToolLists item;

            public MoveDownClickHandler(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid, ToolList.ToolLists item) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
                this.item = item;
            }

            internal Task Invoke(MouseEventArgs e) {
                return ColumnFactories.MoveToolListItem(toolListNr, toolApi, toolLists, dataGrid, item.toolNr, item.nr, true);
            }
        }

        /// <summary>
        /// Renders the move-down MudIconButton for a row, disabled on the last row, with attributes
        /// in the same order as the move-up button.
        /// </summary>
        [Serializable]
        internal sealed class MoveDownButtonRenderer {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;
            /// <summary>
            /// Only used for its length, to decide whether this row is the last one.
            /// </summary>
            public FSharpList<ToolList.ToolLists> safeToolLists;
            public ToolList.ToolLists item;
            public int rowIndex;

            public MoveDownButtonRenderer(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid, FSharpList<ToolList.ToolLists> safeToolLists, ToolList.ToolLists item, int rowIndex) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
                this.safeToolLists = safeToolLists;
                this.item = item;
                this.rowIndex = rowIndex;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudIconButton>(index);
                // For a three-item list, only rowIndex 2 is disabled. F# list Length walks the
                // whole list, so each render of this button is linear in the list size. With an
                // empty list the target is -1, so no non-negative row matches.
                bool isLast = rowIndex == safeToolLists.Length - 1;
                // The last-row flag feeds the innermost renderer, and DownIconRenderer wraps it,
                // mirroring the move-up chain.
                AttrRenderFragment buttonAttrs = new AttrRenderFragment(new LastItemDisabledRenderer(isLast).Invoke);
                AttrRenderFragment iconAttrs = new AttrRenderFragment(new DownIconRenderer(buttonAttrs).Invoke);
                // Attributes again begin at index + 1 because index itself was used by
                // OpenComponent.
                int next = iconAttrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new MoveDownClickHandler(toolListNr, toolApi, toolLists, dataGrid, item).Invoke)));
                int result = next + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        internal sealed partial class ToolListAsyncAction : FSharpFunc<Unit, Task<Unit>> {
            /// <summary>
            /// State captured by this unit-to-task F# function: the tool list number, the ToolApi,
            /// the shared adaptive list of rows and the row item it acts on.
            /// </summary>
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public ToolList.ToolLists item;
        }
    }
}
