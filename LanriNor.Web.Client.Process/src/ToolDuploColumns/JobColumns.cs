/*
 * Builds the parts of a MudBlazor data grid of job briefs and ties them to shared adaptive state.
 * Each small function object holds a hook or a ChangeableValue. When called, it either writes a
 * value inside an FSharp.Data.Adaptive transaction or adds attributes to a RenderTreeBuilder. The
 * attribute renderers chain: each runs the fragment it wraps, puts its own attribute at the
 * sequence number that fragment returns, and returns one past it. Grid data flows through
 * GridDataLoadHandler, LoadGridData and the context's loadData into a GridDataLoader, which calls
 * Hooks.elo, while row clicks store the clicked job id as the selected job.
 */
namespace ToolDuploColumns
{
    using System;
    using Microsoft.FSharp.Core;
    using Fun.Blazor;
    using LanriNor.Client.Process.Job;


    internal static partial class JobColumns
    {
        /// <summary>
        /// Builds a GridDataLoader bound to the hook and hands it to the context's loadData
        /// function, returning whatever task that function produces. The actual fetch only happens
        /// when loadData calls the loader back with a context, which then goes to Hooks.elo.
        /// </summary>
        internal static global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>> LoadGridData(Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter> dataGrid, global::MudBlazor.GridState<LanriNor.Client.Process.Job.JobBrief> state)
        {
            return dataGrid.loadData.Invoke(new GridDataLoader(hook));
        }

        /// <summary>
        /// Runs a SetGridRefAction built from gridRef and fn inside transact. transact runs the
        /// action and, when it returns, pushes any ChangeableValue changes made during it to the
        /// adaptive values that depend on them.
        /// </summary>
        internal static void SetGridRef(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>> fn)
        {
            global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new SetGridRefAction(gridRef, fn));
        }

        /// <summary>
        /// Unit-to-option function that reads gridRef at each call, not when it is built, so
        /// callers always get the current grid. It returns null while the option is None, because
        /// F# represents None as null.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridRefReader : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>>
        {
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridRefReader(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef) {
                this.gridRef = gridRef;
            }

            public override global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.gridRef.Value;
            }
        }

        /// <summary>
        /// Unit function meant to run inside transact: it stores the captured filter into the
        /// captured ChangeableValue. It returns null because that is how F# represents the unit
        /// result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FilterWriter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            internal FilterWriter(global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.Job.JobFilter> @this, global::LanriNor.Client.Process.Job.JobFilter filter) { this.@this = @this; this.filter = filter; }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.Job.JobFilter> @this;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::LanriNor.Client.Process.Job.JobFilter filter;

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = this.filter;
                return null;
            }
        }

        /// <summary>
        /// Unit function that resets the job filter kept in the hook's shared store.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FilterInitializer : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::Fun.Blazor.IComponentHook hook;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FilterInitializer(global::Fun.Blazor.IComponentHook hook) {
                this.hook = hook;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The key is built by concatenation as process-job-JobFilter, and
                // JobFilter.DefaultValue is the initial value handed to CreateCVal. Another store
                // lookup only reaches this value if it uses exactly the same key text.
                global::FSharp.Data.Adaptive.ChangeableValue<global::LanriNor.Client.Process.Job.JobFilter> curFilter = global::LanriNor.Client.Share.Hooks.GetShareStore(this.hook).CreateCVal<global::LanriNor.Client.Process.Job.JobFilter>(string.Concat("process-job-", "JobFilter"), global::LanriNor.Client.Process.Job.JobFilter.DefaultValue);

                global::LanriNor.Client.Process.Job.JobFilter x = global::LanriNor.Client.Process.Job.JobFilter.DefaultValue;

                // Whatever filter the store handed back, this transaction overwrites it with
                // DefaultValue. So a filter held under the same key before Invoke is gone
                // afterwards.
                return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new FilterWriter(curFilter, x));
            }
        }

        /// <summary>
        /// Unit function that sets the captured grid reference to the captured option when run
        /// inside transact. A null grid stores None, which clears the reference.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridRefWriter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>> grid;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridRefWriter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>> grid) {
                this.gridRef = gridRef;
                this.grid = grid;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.gridRef.Value = this.grid;
                return null;
            }
        }

        /// <summary>
        /// Unit function that stores an optional data grid context into its ChangeableValue.
        /// GridRefInitializer uses it to clear the shared context.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridContextWriter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            internal GridContextWriter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> @this, global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>> context) { this.@this = @this; this.context = context; }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> @this;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>> context;

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = this.context;
                return null;
            }
        }

        /// <summary>
        /// Unit function that clears both the grid reference and the shared grid context, each in
        /// its own transaction, in that order.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridRefInitializer : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridRefInitializer(global::Fun.Blazor.IComponentHook hook, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<LanriNor.Client.Process.Job.JobBrief>>> gridRef) {
                this.hook = hook;
                this.gridRef = gridRef;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Passing null stores None, so GridRefReader and any other reader of gridRef get
                // null until a grid is set again.
                global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new GridRefWriter(this.gridRef, null));

                // Gets the shared value stored under process-job-GridRef, with None as the
                // CreateCVal initial value. Despite the key text, this value holds an optional
                // DataGridContext, not a MudDataGrid.
                global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> dataCtxRef = global::LanriNor.Client.Share.Hooks.GetShareStore(this.hook).CreateCVal<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>>(string.Concat("process-job-", "GridRef"), null);

                // Clears the shared context to None. The unit result of this second transact
                // becomes the result of Invoke.
                return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new GridContextWriter(dataCtxRef, null));
            }
        }

        /// <summary>
        /// Same shape as GridContextWriter: when run inside transact, it assigns the captured
        /// optional context to the captured ChangeableValue.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridContextAssigner : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            internal GridContextAssigner(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> @this, global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>> context) { this.@this = @this; this.context = context; }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>>> @this;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>> context;

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = this.context;
                return null;
            }
        }

        /// <summary>
        /// Function from a data grid context to a grid-data task. It captures the hook so
        /// LoadGridData can pass it to loadData as a plain F# function, and each call delegates to
        /// Hooks.elo with that hook and the context it receives.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridDataLoader : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter>, global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>>>
        {
            public global::Fun.Blazor.IComponentHook hook;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridDataLoader(global::Fun.Blazor.IComponentHook hook) {
                this.hook = hook;
            }

            public override global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>> Invoke(global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter> context)
            {
                return global::LanriNor.Client.Process.Job.Hooks.elo(this.hook, context);
            }
        }

        /// <summary>
        /// Binds a hook and a data grid context so that Invoke needs only a MudBlazor GridState and
        /// returns a grid-data task. That is the same delegate shape ServerDataRenderer holds.
        /// Invoke forwards everything to LoadGridData.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GridDataLoadHandler
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter> dataGrid;

            public GridDataLoadHandler(global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.Job.JobBrief, LanriNor.Client.Process.Job.JobFilter> dataGrid) {
                this.hook = hook;
                this.dataGrid = dataGrid;
            }

            internal global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>> Invoke(global::MudBlazor.GridState<LanriNor.Client.Process.Job.JobBrief> state)
            {
                return JobColumns.LoadGridData(this.hook, this.dataGrid, state);
            }
        }

        /// <summary>
        /// Adds the captured delegate as the grid's ServerData attribute. It wraps no inner
        /// fragment, so it uses index itself and returns index + 1 for what follows: for index 5
        /// the attribute sits at 5 and 6 is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ServerDataRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Func<global::MudBlazor.GridState<LanriNor.Client.Process.Job.JobBrief>, global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>>> value;

            public ServerDataRenderer(global::System.Func<global::MudBlazor.GridState<LanriNor.Client.Process.Job.JobBrief>, global::System.Threading.Tasks.Task<global::MudBlazor.GridData<LanriNor.Client.Process.Job.JobBrief>>> value) {
                this.value = value;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "ServerData", (object)this.value);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes an inline style and a render key, then lets the wrapped fragment continue from
        /// the next sequence number.
        /// </summary>
        [global::System.Serializable]
        internal sealed class KeyedStyleRenderer
        {
            public string gridRefreshKey;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render2;

            public KeyedStyleRenderer(string gridRefreshKey, global::Fun.Blazor.AttrRenderFragment render2) {
                this.gridRefreshKey = gridRefreshKey;
                this.render2 = render2;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The builder is taken from a shared pool and handed back in finally, so it
                // returns to the pool even if AddAttribute throws. ToString copies the text out
                // before the builder goes back, so later users of the pooled builder cannot change
                // the attribute value.
                global::System.Text.StringBuilder b = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Each property is appended as name, colon, value and a semicolon with a
                    // space, giving text that starts with flex: 1; height: 100%; width: 100%;
                    // position: relative; and ends with a trailing space. overflow-x and
                    // overflow-y each appear twice, and since the later CSS declaration wins, both
                    // end up as auto.
                    builder.AddAttribute(index, "style", b.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally
                {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(b);
                }

                // Keys the element with gridRefreshKey. When a later render brings a different
                // key, Blazor drops the old keyed element and builds a new one instead of updating
                // it in place, which starts the grid afresh.
                builder.SetKey(this.gridRefreshKey);

                // The style attribute took index, so the wrapped fragment starts at index + 1. The
                // next free number it returns is passed on unchanged.
                return this.render2.Invoke(comp, builder, index + 1);
            }
        }

        /// <summary>
        /// Chained renderer that runs the wrapped fragment first, then adds Hover = true at the
        /// number that fragment returned, and returns one past it. For example, if the inner
        /// fragment starts at 3 and uses 3 and 4, it returns 5, Hover goes at 5 and 6 is returned.
        /// </summary>
        [global::System.Serializable]
        internal sealed class HoverRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public HoverRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Hover", true);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, adding Elevation with the integer 0 boxed as an object.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ElevationRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public ElevationRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Elevation", (object)0);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, adding Dense = true after the wrapped fragment's
        /// attributes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DenseRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public DenseRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Dense", true);

                return a + 1;
            }
        }

        /// <summary>
        /// Despite its name, it writes any captured int option into its ChangeableValue inside
        /// transact. RowClickHandler uses it to store the selected job id.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PageIndexWriter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            internal PageIndexWriter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> @this, global::Microsoft.FSharp.Core.FSharpOption<int> pageIndex) { this.@this = @this; this.pageIndex = pageIndex; }

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> @this;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpOption<int> pageIndex;

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                this.@this.Value = this.pageIndex;
                return null;
            }
        }

        /// <summary>
        /// Handles a row click by making the clicked job the selected one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RowClickHandler
        {
            public global::Fun.Blazor.IComponentHook hook;

            public RowClickHandler(global::Fun.Blazor.IComponentHook hook) {
                this.hook = hook;
            }

            internal void Invoke(global::MudBlazor.DataGridRowClickEventArgs<LanriNor.Client.Process.Job.JobBrief> e)
            {
                // Looks up the selected-job-id value through the hook on every click instead of
                // keeping it in a field.
                global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> currentCurRef = global::LanriNor.Client.Process.Job.Hooks.SelectedJobIdValue(this.hook);

                int x = e.Item.id;

                // The id is wrapped in Some, so any click leaves a selection: clicking the row
                // whose id is 42 stores Some 42, replacing whatever id was selected before.
                global::Microsoft.FSharp.Core.FSharpOption<int> x2 = global::Microsoft.FSharp.Core.FSharpOption<int>.Some(x);

                // The write goes through transact so that adaptive values depending on the
                // selected id see the new job.
                global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new PageIndexWriter(currentCurRef, x2));
            }
        }

        /// <summary>
        /// Chained renderer that adds the RowClick event callback after the wrapped fragment's
        /// attributes.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RowClickRenderer
        {
            public global::Fun.Blazor.IComponentHook hook;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public RowClickRenderer(global::Fun.Blazor.IComponentHook hook, global::Fun.Blazor.AttrRenderFragment render) {
                this.hook = hook;
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                // The callback is created with comp as its receiver, so Blazor dispatches the
                // click through that component. A new RowClickHandler is built on each render,
                // capturing the current hook.
                builder.AddAttribute<global::MudBlazor.DataGridRowClickEventArgs<LanriNor.Client.Process.Job.JobBrief>>(a, "RowClick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::MudBlazor.DataGridRowClickEventArgs<LanriNor.Client.Process.Job.JobBrief>>((object)comp, new global::System.Action<global::MudBlazor.DataGridRowClickEventArgs<LanriNor.Client.Process.Job.JobBrief>>(new RowClickHandler(this.hook).Invoke)));

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, adding Striped = true at the number the wrapped fragment
        /// returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StripedRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public StripedRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Striped", true);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, adding Bordered = true at the number the wrapped
        /// fragment returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BorderedRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public BorderedRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Bordered", true);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, adding FixedHeader = true at the number the wrapped
        /// fragment returns.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FixedHeaderRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public FixedHeaderRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "FixedHeader", true);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, setting Breakpoint to MudBlazor's Breakpoint.None, boxed
        /// as an object.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BreakpointRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public BreakpointRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "Breakpoint", (object)global::MudBlazor.Breakpoint.None);

                return a + 1;
            }
        }

        /// <summary>
        /// Same chaining as HoverRenderer, setting FilterMode to
        /// DataGridFilterMode.ColumnFilterRow, boxed as an object.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FilterModeRenderer
        {
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public FilterModeRenderer(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                int a = this.render.Invoke(comp, builder, index);

                builder.AddAttribute(a, "FilterMode", (object)global::MudBlazor.DataGridFilterMode.ColumnFilterRow);

                return a + 1;
            }
        }

        [global::System.Serializable]
        internal sealed partial class ColumnsPanelReorderingWrapper
        {
            /// <summary>
            /// Fragment held by this wrapper; it is set once by the constructor and stored as
            /// given.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public ColumnsPanelReorderingWrapper(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }
        }
    }
}
