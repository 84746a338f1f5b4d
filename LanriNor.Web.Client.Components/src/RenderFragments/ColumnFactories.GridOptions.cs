/*
 * Holds the closures and attribute builders behind a tool-list data grid: small FSharpFunc
 * subclasses capture the tool-list number, API, adaptive list state and grid context as public
 * fields and forward each call to the class's shared RefreshToolListAsync, LoadToolListAsync and
 * GetSelectedCssClass helpers. The render classes each take a RenderTreeBuilder and a starting
 * sequence number, write one or more component attributes, and return the next free number. Most
 * of them wrap an earlier AttrRenderFragment, so a grid's parameters are built as a chain in which
 * each step starts at the number the previous one returned. SelectionSetter writes the chosen row
 * number back into a ChangeableValue so that adaptive views depending on it are updated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;

using ToolList = LanriNor.Client.Components.ToolList;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
namespace RenderFragments {
    internal static partial class ColumnFactories {
        /// <summary>
        /// Captures everything RefreshToolListAsync needs, including the specific toolNr, so the
        /// refresh can run later as a unit-taking F# function.
        /// </summary>
        internal sealed class ToolListRefreshClosure : FSharpFunc<Unit, Task<Unit>> {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;
            public int toolNr;

            internal ToolListRefreshClosure(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid, int toolNr) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
                this.toolNr = toolNr;
            }

            /// <summary>
            /// Passes the unit argument through unchanged; the task result comes straight from
            /// RefreshToolListAsync.
            /// </summary>
            public override Task<Unit> Invoke(Unit unitVar0) {
                return RefreshToolListAsync(toolListNr, toolApi, toolLists, dataGrid, toolNr, unitVar0);
            }
        }

        /// <summary>
        /// Row filter that is true only when the row's toolNr equals the captured number, for
        /// example 7 == 7.
        /// </summary>
        internal sealed class ToolNrMatchPredicate : FSharpFunc<ToolList.ToolLists, bool> {
            public int toolNr;

            internal ToolNrMatchPredicate(int toolNr) {
                this.toolNr = toolNr;
            }

            public override bool Invoke(ToolList.ToolLists tool) {
                return tool.toolNr == toolNr;
            }
        }

        /// <summary>
        /// Loader with no tool number: it reloads the whole list for toolListNr through
        /// LoadToolListAsync and returns that task for the caller to await.
        /// </summary>
        internal sealed class AfterRenderLoader : FSharpFunc<Unit, Task> {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;

            internal AfterRenderLoader(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
            }

            public override Task Invoke(Unit unitVar0) {
                return LoadToolListAsync(toolListNr, toolApi, toolLists, dataGrid, null);
            }
        }

        /// <summary>
        /// Event handler form of the loader: the returned unit value is needed immediately, so the
        /// load task is started and discarded rather than awaited.
        /// </summary>
        internal sealed class GridRefreshHandler2 : FSharpFunc<string, Unit> {
            public int toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
            public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;

            internal GridRefreshHandler2(int toolListNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.toolLists = toolLists;
                this.dataGrid = dataGrid;
            }

            public override Unit Invoke(string key) {
                // Discarding the task means any exception from the load is not seen here; callers
                // get no signal when loading finishes.
                _ = LoadToolListAsync(toolListNr, toolApi, toolLists, dataGrid, null);
                // F# represents unit as null, so returning null is the normal unit result.
                return null;
            }
        }

        /// <summary>
        /// Stateless projection of a row to its pos value; the single shared Instance avoids
        /// allocating one per render.
        /// </summary>
        internal sealed class ToolIdSelector : FSharpFunc<ToolList.ToolLists, int> {
            internal ToolIdSelector() {
            }

            public override int Invoke(ToolList.ToolLists tool) {
                return tool.pos;
            }

            internal static readonly ToolIdSelector Instance = new ToolIdSelector();
        }

        /// <summary>
        /// Writes the grid's outer style and Items attributes and sets the render key, so a new
        /// gridRefreshKey makes Blazor treat the grid as a new component and rebuild it.
        /// </summary>
        internal sealed class GridRefreshRenderer {
            public string gridRefreshKey;
            public IEnumerable<ToolList.ToolLists> Items;

            public GridRefreshRenderer(string gridRefreshKey, IEnumerable<ToolList.ToolLists> items) {
                this.gridRefreshKey = gridRefreshKey;
                this.Items = items;
            }

            /// <summary>
            /// Takes two sequence numbers: style at index and Items at index + 1. Starting at 10,
            /// it returns 12.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int index2 = index + 1;
                // The pooled builder is returned in finally even if AddAttribute throws. ToString
                // is called before it is returned, so reuse of the builder cannot change the style
                // string.
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    builder.AddAttribute(index, "style", sb.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%")
                        .Append("; ")
                        .Append("width")
                        .Append(": ")
                        .Append("100%")
                        .Append("; ")
                        .Append("position")
                        .Append(": ")
                        .Append("relative")
                        .Append("; ")
                        .Append("overflow-x")
                        .Append(": ")
                        .Append("hidden")
                        .Append("; ")
                        .Append("overflow-y")
                        .Append(": ")
                        .Append("auto")
                        .Append("; ")
                        .Append("overflow-x")
                        .Append(": ")
                        .Append("auto")
                        .Append("; ")
                        .Append("overflow-y")
                        .Append(": ")
                        .Append("auto")
                        .Append("; ").ToString());
                } finally { Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb); }
                // Keys on gridRefreshKey. Equal keys between renders keep the existing grid
                // instance.
                builder.SetKey(gridRefreshKey);
                int index3 = index2;
                // Items is passed as a plain object. The sequence is not enumerated here, so the
                // receiving component sees whatever it yields at that time.
                builder.AddAttribute(index3, "Items", (object)Items);
                return index3 + 1;
            }
        }

        /// <summary>
        /// Runs the wrapped fragment first, then adds FixedHeader at the number it returned. If the
        /// inner fragment ends at 5, FixedHeader uses 5 and 6 is returned.
        /// </summary>
        internal sealed class FixedHeaderRenderer {
            public AttrRenderFragment render;

            public FixedHeaderRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Same chaining pattern as FixedHeaderRenderer, adding Hover = true after the wrapped
        /// fragment's attributes.
        /// </summary>
        internal sealed class HoverRenderer {
            public AttrRenderFragment render;

            public HoverRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Elevation as a boxed int 0 after the wrapped fragment.
        /// </summary>
        internal sealed class ElevationRenderer {
            public AttrRenderFragment render;

            public ElevationRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Dense = true after the wrapped fragment's attributes.
        /// </summary>
        internal sealed class DenseRenderer {
            public AttrRenderFragment render;

            public DenseRenderer(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// selectedNr is fixed when the selector is built, so rows only reflect a later selection
        /// once a new selector is created on re-render.
        /// </summary>
        internal sealed class RowClassSelector {
            public FSharpOption<int> selectedNr;

            public RowClassSelector(FSharpOption<int> selectedNr) {
                this.selectedNr = selectedNr;
            }

            /// <summary>
            /// Delegates to GetSelectedCssClass with the captured selection, the row and its index.
            /// </summary>
            internal string Invoke(ToolList.ToolLists tool, int rowIndex) {
                return GetSelectedCssClass(selectedNr, tool, rowIndex);
            }
        }

        /// <summary>
        /// Starts a chain rather than wrapping one: it writes RowClassFunc at the given index and
        /// returns index + 1.
        /// </summary>
        internal sealed class RowClassFuncRenderer {
            public Func<ToolList.ToolLists, int, string> value;

            public RowClassFuncRenderer(Func<ToolList.ToolLists, int, string> value) {
                this.value = value;
            }

            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "RowClassFunc", (object)value);
                return index + 1;
            }
        }

        /// <summary>
        /// Composes two fragments: render runs first, and render2 continues from the number render
        /// returned, so their sequence numbers never overlap.
        /// </summary>
        internal sealed class ChainedRenderer {
            public AttrRenderFragment render;
            public AttrRenderFragment render2;

            public ChainedRenderer(AttrRenderFragment render, AttrRenderFragment render2) {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Setting Value on the ChangeableValue marks dependent adaptive values out of date.
        /// Assigning None clears the selection.
        /// </summary>
        internal sealed class SelectionSetter : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
            public FSharpOption<int> SelectedNr;

            internal SelectionSetter(ChangeableValue<FSharpOption<int>> selectedToolListsNr, FSharpOption<int> selectedNr) {
                this.selectedToolListsNr = selectedToolListsNr;
                this.SelectedNr = selectedNr;
            }

            public override Unit Invoke(Unit unitVar0) {
                selectedToolListsNr.Value = SelectedNr;
                return null;
            }
        }
    }
}
