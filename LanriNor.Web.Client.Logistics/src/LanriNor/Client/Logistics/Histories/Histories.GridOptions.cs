/*
 * Assembles the pieces of a MudBlazor data grid over TransactionItem rows: a filterable user-name
 * column, the server-side data callback and the grid's own settings. Most classes hold the values
 * a render step needs and expose an Invoke method, which becomes a delegate handed to Fun.Blazor
 * or Blazor. Attribute steps take a builder and a sequence number, write their frames and return
 * the next free number. Each wrapper first runs the step it wraps and then writes its own
 * attribute at the number returned, so a chain of wrappers fills consecutive sequence numbers in
 * order.
 */
namespace LanriNor.Client.Logistics.Histories
{
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Fun.Result;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Core;
    using MudBlazor;
    using static LanriNor.Client.Components.DataGridExtensions;
    using static LanriNor.Client.Share.Table;
    using LanriNor.Client.Share;
    
    public static partial class Histories
    {
        internal sealed partial class RenderNodeClosure
        {
            /// <summary>
            /// Keeps the node fragment and the optional owning component so the fragment can later
            /// run as a plain Blazor RenderFragment.
            /// </summary>
            public RenderNodeClosure(Fun.Blazor.NodeRenderFragment render, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
            
            /// <summary>
            /// Matches the RenderFragment shape (Action&lt;RenderTreeBuilder&gt;), so Invoke can
            /// become a RenderFragment.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a;
                // The fragment starts at sequence 0 because it opens a new render fragment; when
                // the option holds no component, null is passed instead, and the returned next
                // sequence number is not needed here.
                a = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null!, tb, 0);
            }
        }
        
        /// <summary>
        /// Produces the filter content for the user column: for a given column it renders the user
        /// search built from searchUser.
        /// </summary>
        internal sealed class SearchColumnClosure
        {
            public SearchColumnClosure(Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.searchUser = searchUser;
                this.comp = comp;
            }
            
            /// <summary>
            /// Lookup from typed text to candidate user names, passed on to RenderUserSearch.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser;
            /// <summary>
            /// Owning component, rewrapped as Some on each call and passed to the node fragment.
            /// </summary>
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
            
            internal RenderFragment Invoke(Column<TransactionItem> x)
            {
                // RenderUserSearch yields a node fragment for this column, and RenderNodeClosure
                // turns it into a RenderFragment; if comp is None, the new option is Some(null),
                // so the fragment still receives null as its component.
                return new Microsoft.AspNetCore.Components.RenderFragment(new LanriNor.Client.Logistics.Histories.Histories.RenderNodeClosure(Histories.RenderUserSearch(this.searchUser, x), FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(this.comp) ? this.comp.Value : null!)).Invoke);
            }
        }
        
        /// <summary>
        /// Wraps an attribute step and adds a FilterTemplate parameter whose content is the user
        /// search from SearchColumnClosure.
        /// </summary>
        internal sealed class FilterTemplateClosure
        {
            public FilterTemplateClosure(Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser, AttrRenderFragment render)
            {
                this.searchUser = searchUser;
                this.render = render;
            }
            
            public Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser;
            public AttrRenderFragment render;
            
            /// <summary>
            /// The component it is given is captured as Some(comp), so the filter content later
            /// renders against the same component as the column.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                // The wrapped attributes go first; FilterTemplate takes the number they return,
                // and one past it is returned, for example 12 in gives 13 out if the wrapped step
                // writes one attribute at 12, FilterTemplate is written at 13 and 14 is returned.
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "FilterTemplate", (object)Histories.ColumnFilter(new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.Column<LanriNor.Client.Logistics.Histories.TransactionItem>>(new LanriNor.Client.Logistics.Histories.Histories.SearchColumnClosure(this.searchUser, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke)));
                return a + 1;
            }
        }
        
        /// <summary>
        /// Node step that writes a single content frame holding the stored value.
        /// </summary>
        internal sealed class ContentClosure
        {
            public ContentClosure(object? value)
            {
                this.Value = value;
            }
            
            /// <summary>
            /// Shown as the frame's content; with null, Blazor writes an empty text frame.
            /// </summary>
            public object? Value;
            
            /// <summary>
            /// The component argument is not used; the value goes in at the given index and one
            /// number is consumed.
            /// </summary>
            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                ((RenderTreeBuilder)builder).AddContent(index, this.Value);
                return index + 1;
            }
        }
        
        /// <summary>
        /// Works like RenderNodeClosure: it runs a node fragment from sequence 0, with the owning
        /// component or null.
        /// </summary>
        internal sealed class WrappedNodeRenderClosure
        {
            public WrappedNodeRenderClosure(Fun.Blazor.NodeRenderFragment render, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }
            
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;
            
            internal void Invoke(RenderTreeBuilder tb)
            {
                int a;
                a = this.render.Invoke(FSharpOption<IComponent>.get_IsSome(this.comp) ? this.comp.Value : null!, tb, 0);
            }
        }
        
        /// <summary>
        /// Supplies the CellTemplate for the user column, so each row's user name is shown as text.
        /// </summary>
        internal sealed class CellTextClosure
        {
            public CellTextClosure(FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.comp = comp;
            }
            
            /// <summary>
            /// Owning component passed on to the wrapped node fragment.
            /// </summary>
            public FSharpOption<IComponent> comp;
            
            /// <summary>
            /// Called once per cell; the context carries the row being rendered.
            /// </summary>
            internal RenderFragment Invoke(CellContext<TransactionItem> ctx)
            {
                Fun.Blazor.NodeRenderFragment a;
                string b;
                object c;
                // The row's userNameValue is the only field shown; it is boxed to object so
                // ContentClosure can add it as content.
                b = ctx.Item.userNameValue;
                c = b;
                a = new NodeRenderFragment(new LanriNor.Client.Logistics.Histories.Histories.ContentClosure(c).Invoke);
                // The content step is wrapped as a RenderFragment from sequence 0; a None comp
                // becomes Some(null) as in SearchColumnClosure.
                return new Microsoft.AspNetCore.Components.RenderFragment(new LanriNor.Client.Logistics.Histories.Histories.WrappedNodeRenderClosure(a, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(this.comp) ? this.comp.Value : null!)).Invoke);
            }
        }
        
        /// <summary>
        /// Renders one DynamicColumn&lt;TransactionItem&gt; component for the user column, with
        /// field, title, filter template and cell template.
        /// </summary>
        internal sealed class DynamicColumnBuilder
        {
            public DynamicColumnBuilder(Fun.Blazor.I18n.I18n i18n, Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser)
            {
                this.i18n = i18n;
                this.searchUser = searchUser;
            }
            
            /// <summary>
            /// Translates the key for the column title on every render.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;
            /// <summary>
            /// Passed through to FilterTemplateClosure for the filter's user search.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<string, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<string>>> searchUser;
            
            /// <summary>
            /// The component frame takes the given index and its attributes use the numbers after
            /// it; the return value is the first number after the last attribute.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                System.Type i;
                Fun.Blazor.AttrRenderFragment c;
                int d;
                Fun.Blazor.AttrRenderFragment e;
                Fun.Blazor.AttrRenderFragment f;
                Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> h;
                Fun.Blazor.AttrRenderFragment j;
                string k;
                ((RenderTreeBuilder)builder).OpenComponent<LanriNor.Client.Share.Table.DynamicColumn<LanriNor.Client.Logistics.Histories.TransactionItem>>(index);
                // Attributes start one past the component's own frame.
                a = index + 1;
                i = typeof(string);
                // The field step is built with typeof(string), the type of userNameValue that the
                // cell template shows.
                f = new Fun.Blazor.AttrRenderFragment(new LanriNor.Client.Logistics.Histories.Histories.UserNameFieldRenderer(i).Invoke);
                // The title text is resolved here, once per render, with an empty argument array.
                k = this.i18n.tran("Widgets.TransactionMonitor.ToolManager", new object[0]);
                // Three steps are nested: field first, title around it, then
                // FilterTemplateClosure, so their attributes come out in that order when the outer
                // step runs.
                e = new Fun.Blazor.AttrRenderFragment(new LanriNor.Client.Logistics.Histories.Histories.TitleRenderer(f, k).Invoke);
                c = new Fun.Blazor.AttrRenderFragment(new LanriNor.Client.Logistics.Histories.Histories.FilterTemplateClosure(this.searchUser, e).Invoke);
                j = c;
                // Runs the nested chain from the first attribute number; d is the next free number
                // after all three steps.
                d = j.Invoke(comp, builder, a);
                // The component is wrapped as Some for the cell template, which renders against
                // it.
                h = Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
                ((RenderTreeBuilder)builder).AddAttribute(d, "CellTemplate", (object)new Microsoft.AspNetCore.Components.RenderFragment<MudBlazor.CellContext<LanriNor.Client.Logistics.Histories.TransactionItem>>(new LanriNor.Client.Logistics.Histories.Histories.CellTextClosure(h).Invoke));
                // CellTemplate takes number d; for example, with index 10 and a chain that writes
                // three attributes at 11 to 13, d is 14 and 15 is returned.
                a = d + 1;
                ((RenderTreeBuilder)builder).CloseComponent();
                return a;
            }
        }
        
        /// <summary>
        /// Holds a sequence of node fragments so they can be passed around as one object.
        /// </summary>
        internal sealed class NodesHolder
        {
            public NodesHolder(System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }
            
            /// <summary>
            /// Stored as given; it is not copied or enumerated here.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> nodes;
        }
        
        /// <summary>
        /// F# function value from a grid context to a task of grid data; calling it passes the hook
        /// and context to Hooks.dnf.
        /// </summary>
        internal sealed class GridDataLoader : Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Logistics.Histories.TransactionItem, Microsoft.FSharp.Core.Unit>, System.Threading.Tasks.Task<MudBlazor.GridData<LanriNor.Client.Logistics.Histories.TransactionItem>>>
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal GridDataLoader(Fun.Blazor.IComponentHook hook)
            {
                this.hook = hook;
            }
            
            /// <summary>
            /// Component hook handed to Hooks.dnf on every call.
            /// </summary>
            public Fun.Blazor.IComponentHook hook;
            
            /// <summary>
            /// Adds no logic of its own; the result is whatever Hooks.dnf returns for the hook and
            /// context.
            /// </summary>
            public override System.Threading.Tasks.Task<MudBlazor.GridData<LanriNor.Client.Logistics.Histories.TransactionItem>> Invoke(LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Logistics.Histories.TransactionItem, Microsoft.FSharp.Core.Unit> context)
            {
                return Hooks.dnf(this.hook, context);
            }
        }
        
        /// <summary>
        /// Binds a hook and a grid context so MudBlazor's ServerData callback only has to supply
        /// the grid state.
        /// </summary>
        internal sealed class ServerDataClosure
        {
            public ServerDataClosure(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.DataGridExtensions.DataGridContext<TransactionItem, Microsoft.FSharp.Core.Unit> dataGrid)
            {
                this.hook = hook;
                this.dataGrid = dataGrid;
            }
            
            public Fun.Blazor.IComponentHook hook;
            /// <summary>
            /// The same context object is passed on every call, so all loads share it.
            /// </summary>
            public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Logistics.Histories.TransactionItem, Microsoft.FSharp.Core.Unit> dataGrid;
            
            /// <summary>
            /// The grid calls this with its current state; the hook, context and that state go to
            /// LoadGridData, whose task becomes the grid's data.
            /// </summary>
            internal System.Threading.Tasks.Task<MudBlazor.GridData<LanriNor.Client.Logistics.Histories.TransactionItem>> Invoke(MudBlazor.GridState<LanriNor.Client.Logistics.Histories.TransactionItem> delegateArg0)
            {
                return Histories.LoadGridData(this.hook, this.dataGrid, delegateArg0);
            }
        }
        
        /// <summary>
        /// Writes the ServerData parameter; unlike the wrappers below it wraps no other step, so it
        /// can start a chain.
        /// </summary>
        internal sealed class ServerDataAttributeClosure
        {
            public ServerDataAttributeClosure(System.Func<MudBlazor.GridState<TransactionItem>, System.Threading.Tasks.Task<MudBlazor.GridData<TransactionItem>>> value)
            {
                this.value = value;
            }
            
            public System.Func<MudBlazor.GridState<LanriNor.Client.Logistics.Histories.TransactionItem>, System.Threading.Tasks.Task<MudBlazor.GridData<LanriNor.Client.Logistics.Histories.TransactionItem>>> value;
            
            /// <summary>
            /// Uses exactly one sequence number and ignores the component argument.
            /// </summary>
            internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
            {
                ((RenderTreeBuilder)builder).AddAttribute(index, "ServerData", (object)this.value);
                return index + 1;
            }
        }
        
        /// <summary>
        /// Adds the grid's inline style and a render key, then runs the wrapped step after them.
        /// </summary>
        internal sealed class GridStyleClosure
        {
            public GridStyleClosure(string gridRefreshKey, AttrRenderFragment render2)
            {
                this.gridRefreshKey = gridRefreshKey;
                this.render2 = render2;
            }
            
            /// <summary>
            /// Key for the grid's frame; under Blazor's key rules, a new value makes Blazor drop
            /// the old grid and build a new one instead of updating it.
            /// </summary>
            public string gridRefreshKey;
            public AttrRenderFragment render2;
            
            /// <summary>
            /// Unlike the other wrappers, this one writes its own frames before the wrapped step,
            /// so the style comes first in the chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                System.Text.StringBuilder b;
                int h;
                // A StringBuilder is rented from Fun.Blazor's pool to build the style text.
                b = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                // ToString runs before the finally block, so the finished string no longer depends
                // on the builder that goes back to the pool.
                try
                {
                    ((RenderTreeBuilder)builder).AddAttribute(index, "style", (object)b.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").ToString());
                }
                finally
                {
                    // The builder goes back to the pool even if AddAttribute throws, so one failed
                    // render does not keep it out of the pool.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(b);
                }
                // The style attribute used the given index; later attributes start one past it.
                h = index + 1;
                ((RenderTreeBuilder)builder).SetKey((object)this.gridRefreshKey);
                // The wrapped step starts at the number after style and its result is returned, so
                // the chain keeps counting from there.
                return this.render2.Invoke(comp, builder, h);
            }
        }
        
        /// <summary>
        /// Sets Hover on the grid so rows are highlighted under the pointer.
        /// </summary>
        internal sealed class HoverClosure
        {
            public HoverClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                // Same ordering as every wrapper here: the inner step writes first, and this
                // attribute takes the number it returns.
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Hover", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets Elevation to 0, which gives the grid no drop shadow.
        /// </summary>
        internal sealed class ElevationClosure
        {
            public ElevationClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Elevation", (object)0);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets Dense for smaller row padding.
        /// </summary>
        internal sealed class DenseClosure
        {
            public DenseClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Dense", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets Striped so that every other row is shaded.
        /// </summary>
        internal sealed class StripedClosure
        {
            public StripedClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Striped", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets Bordered for cell borders.
        /// </summary>
        internal sealed class BorderedClosure
        {
            public BorderedClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Bordered", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets FixedHeader so the header stays in place while the rows scroll.
        /// </summary>
        internal sealed class FixedHeaderClosure
        {
            public FixedHeaderClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "FixedHeader", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets Breakpoint to None so that the grid keeps its table layout at all screen widths.
        /// </summary>
        internal sealed class BreakpointClosure
        {
            public BreakpointClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "Breakpoint", (object)MudBlazor.Breakpoint.None);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets FilterMode to ColumnFilterRow, so filters appear in a row under the headers; the
        /// user column's FilterTemplate is shown there.
        /// </summary>
        internal sealed class FilterModeClosure
        {
            public FilterModeClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "FilterMode", (object)MudBlazor.DataGridFilterMode.ColumnFilterRow);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets FilterCaseSensitivity to CaseInsensitive for the grid's filters.
        /// </summary>
        internal sealed class FilterCaseSensitivityClosure
        {
            public FilterCaseSensitivityClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "FilterCaseSensitivity", (object)MudBlazor.DataGridFilterCaseSensitivity.CaseInsensitive);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Turns on ColumnsPanelReordering, which lets users reorder columns from the columns
        /// panel.
        /// </summary>
        internal sealed class ColumnsPanelReorderingClosure
        {
            public ColumnsPanelReorderingClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "ColumnsPanelReordering", true);
                return a + 1;
            }
        }
        
        /// <summary>
        /// Sets ColumnResizeMode to Column, so dragging a column edge resizes only that column.
        /// </summary>
        internal sealed class ColumnResizeModeClosure
        {
            public ColumnResizeModeClosure(AttrRenderFragment render)
            {
                this.render = render;
            }
            
            public AttrRenderFragment render;
            
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a;
                a = this.render.Invoke(comp, builder, index);
                ((RenderTreeBuilder)builder).AddAttribute(a, "ColumnResizeMode", (object)MudBlazor.ResizeMode.Column);
                return a + 1;
            }
        }
    }
}
