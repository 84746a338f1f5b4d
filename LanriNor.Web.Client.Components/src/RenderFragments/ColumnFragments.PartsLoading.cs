/*
 * Holds the captured state and render steps behind a tool's parts data grid. Four FSharpFunc
 * subclasses carry the tool number, the tool API, the adaptive cell with the parts list's loading
 * state and the grid context. Each of them passes these values to ColumnFragments.LoadToolParts or
 * ColumnFragments.UpdateToolPart, so a load or update can be started from an event callback. Most
 * of the RenderFragment classes wrap an inner attribute fragment, let it write first, and then
 * append one MudBlazor data grid parameter at the next sequence number, so nesting them builds the
 * grid's attribute list. ToolPartsState renders one row's action buttons, and
 * ComponentRenderFragment runs a node fragment from sequence 0.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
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
using static LanriNor.Client.Components.DataGridExtensions;

using Tool = LanriNor.Client.Components.Tool;
namespace RenderFragments
{
    internal static partial class ColumnFragments
    {
        /// <summary>
        /// Function object that holds what LoadToolParts needs. Invoking it with unit returns that
        /// load's task, so the caller can await the reload.
        /// </summary>
        [Serializable]
        internal sealed class LoadToolPartsClosure : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// Number of the tool whose parts are loaded. It is passed through unchanged.
            /// </summary>
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            /// <summary>
            /// Adaptive cell holding the parts list together with its loading state. It is handed
            /// to LoadToolParts on every invocation.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            /// <summary>
            /// Grid context, handed to LoadToolParts together with the cell.
            /// </summary>
            public DataGridContext<Tool.ToolParts, object> dataGrid;

            [DebuggerNonUserCode]
            internal LoadToolPartsClosure(int toolNr, LanriNor.Client.Components.ToolApi toolApi,
                         ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                         DataGridContext<Tool.ToolParts, object> dataGrid)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
            }

            /// <summary>
            /// The final argument is null, which is how F# represents the unit value at runtime.
            /// </summary>
            public override Task Invoke(Unit unitValue) =>
                ColumnFragments.LoadToolParts(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, null);
        }

        /// <summary>
        /// Holds the same values as LoadToolPartsClosure but has the shape string to unit, so it
        /// fits a callback that supplies a string. The string is ignored and only triggers a
        /// reload.
        /// </summary>
        [Serializable]
        internal sealed class ToolPartsRefreshClosure : FSharpFunc<string, Unit>
        {
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            public DataGridContext<Tool.ToolParts, object> dataGrid;

            [DebuggerNonUserCode]
            internal ToolPartsRefreshClosure(int toolNr, LanriNor.Client.Components.ToolApi toolApi,
                         ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                         DataGridContext<Tool.ToolParts, object> dataGrid)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
            }

            public override Unit Invoke(string x)
            {
                // The returned task is kept only in a local and is never awaited. Invoke returns
                // once LoadToolParts has handed back its task, without waiting for the load to
                // finish.
                Task<Unit> task = ColumnFragments.LoadToolParts(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, null);
                // A null return is the unit result the FSharpFunc signature requires.
                return (Unit)null;
            }
        }

        /// <summary>
        /// Writes the grid's own attributes: an inline style, a key and the row Items.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DataGridRenderFragment
        {
            /// <summary>
            /// Key value for the grid. Giving it a new value makes Blazor treat the grid as a new
            /// instance instead of diffing it against the old one.
            /// </summary>
            public string gridRefreshKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<Tool.ToolParts> Items;

            public DataGridRenderFragment(string gridRefreshKey, IEnumerable<Tool.ToolParts> items)
                : base()
            {
                this.gridRefreshKey = gridRefreshKey;
                this.Items = items;
            }

            /// <summary>
            /// Uses two sequence numbers, one for the style and one for Items. For example, with
            /// index 4 the style goes at 4, Items at 5, and the method returns 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Borrows a builder from Fun.Blazor's shared pool. ToString runs inside the try,
                // so the string is taken before the finally block returns the builder for reuse,
                // even if building the string throws.
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                int num;
                int num2;
                try
                {
                    // Makes the grid fill its flex parent at full width and height. overflow-x and
                    // overflow-y each appear twice, and under CSS the later declaration wins, so
                    // both axes end up as auto.
                    builder.AddAttribute(index, "style",
                                         ((object)stringBuilder.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ")
                                                               .Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ")
                                                               .Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden")
                                                               .Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ").Append("overflow-x")
                                                               .Append(": ").Append("auto").Append("; ").Append("overflow-y").Append(": ").Append("auto")
                                                               .Append("; ")).ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                // The style used sequence number index, so everything after it starts at index +
                // 1.
                num2 = index + 1;
                // Sets the key on the currently open frame. It takes no sequence number.
                builder.SetKey((object)this.gridRefreshKey);
                num = num2;
                // Passes the rows as they were captured when this fragment was built.
                builder.AddAttribute(num, "Items", (object)Items);
                // Returns the next free sequence number so an outer wrapper can keep appending
                // attributes.
                return num + 1;
            }
        }

        /// <summary>
        /// Wraps an inner fragment and adds the Loading flag that was captured when this object was
        /// built.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class LoadingRenderFragment
        {
            public bool isLoading;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public LoadingRenderFragment(bool isLoading, AttrRenderFragment render)
                : base()
            {
                this.isLoading = isLoading;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner fragment writes first and returns the next free number. For example,
                // if it starts at 3 and writes two attributes, it returns 5; Loading goes at 5 and
                // 6 is returned to the next wrapper.
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Loading", this.isLoading);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds Hover = true after the inner fragment's attributes, using the same chaining as
        /// LoadingRenderFragment.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class HoverRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public HoverRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                // Takes one sequence number. The method returns num + 1 so the numbers stay unique
                // and ascending across the chain.
                builder.AddAttribute(num, "Hover", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds Elevation after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ElevationRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ElevationRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                // An elevation of 0 draws the grid without a shadow. The value is boxed as an int
                // to match the parameter's type.
                builder.AddAttribute(num, "Elevation", (object)0);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds Dense = true after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DenseRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public DenseRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Dense", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds Striped = true after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class StripedRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public StripedRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Striped", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds Bordered = true after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class BorderedRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public BorderedRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Bordered", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds FixedHeader = true after the inner fragment's attributes, which keeps the header
        /// row in place while the body scrolls.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FixedHeaderRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public FixedHeaderRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "FixedHeader", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds the Breakpoint parameter after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class BreakpointRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public BreakpointRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                // The enum value is boxed so it is passed as a component parameter of type
                // Breakpoint.
                builder.AddAttribute(num, "Breakpoint", (object)Breakpoint.None);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds FilterMode after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FilterModeRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public FilterModeRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                // ColumnFilterRow places per-column filter inputs in a row of the grid.
                builder.AddAttribute(num, "FilterMode", (object)DataGridFilterMode.ColumnFilterRow);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds ColumnsPanelReordering = true after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ColumnsPanelReorderingRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ColumnsPanelReorderingRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "ColumnsPanelReordering", true);
                return num + 1;
            }
        }

        /// <summary>
        /// Adds ColumnResizeMode after the inner fragment's attributes.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ColumnResizeModeRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ColumnResizeModeRenderFragment(AttrRenderFragment render)
                : base() =>
                this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = this.render.Invoke(comp, builder, index);
                // Container mode lets the columns be resized by dragging within the grid's
                // container.
                builder.AddAttribute(num, "ColumnResizeMode", (object)ResizeMode.Container);
                return num + 1;
            }
        }

        /// <summary>
        /// Function object for one row. When invoked, it hands that row's part id and position to
        /// UpdateToolPart and returns its task.
        /// </summary>
        [Serializable]
        internal sealed class ToolPartUpdateClosure : FSharpFunc<Unit, Task<Unit>>
        {
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            public DataGridContext<Tool.ToolParts, object> dataGrid;

            /// <summary>
            /// The grid row this closure was built for.
            /// </summary>
            public Tool.ToolParts item;

            [DebuggerNonUserCode]
            internal ToolPartUpdateClosure(int toolNr, LanriNor.Client.Components.ToolApi toolApi,
                         ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                         DataGridContext<Tool.ToolParts, object> dataGrid, Tool.ToolParts item)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
                this.item = item;
            }

            /// <summary>
            /// Id and position are read from item only when the closure runs. They always refer to
            /// the row it was created for, not to whichever row is current.
            /// </summary>
            public override Task<Unit> Invoke(Unit unitValue) => ColumnFragments.UpdateToolPart(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, this.item.partBrief.Id, this.item.position);
        }

        /// <summary>
        /// Has the shape unit to unit. Like ToolPartsRefreshClosure, it starts a reload and returns
        /// without awaiting the task.
        /// </summary>
        [Serializable]
        internal sealed class LoadToolPartsUnitClosure : FSharpFunc<Unit, Unit>
        {
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            public DataGridContext<Tool.ToolParts, object> dataGrid;

            [DebuggerNonUserCode]
            internal LoadToolPartsUnitClosure(int toolNr, LanriNor.Client.Components.ToolApi toolApi,
                         ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                         DataGridContext<Tool.ToolParts, object> dataGrid)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
            }

            public override Unit Invoke(Unit x)
            {
                // Forwards its own unit argument, which is null at runtime, as LoadToolParts'
                // final parameter.
                Task<Unit> task = ColumnFragments.LoadToolParts(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, x);
                return (Unit)null;
            }
        }

        /// <summary>
        /// Holds everything needed to render the action cell for one row: the row item, the edit
        /// permission and the values the delete handler needs.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ToolPartsState
        {
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            public ISystemComponent basicComp;

            /// <summary>
            /// Decides whether the delete button is rendered at all.
            /// </summary>
            public bool canEdit;

            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            public DataGridContext<Tool.ToolParts, object> dataGrid;

            public FSharpList<Tool.ToolParts> toolParts0;

            /// <summary>
            /// The part shown in this row; its id picks the STL resource.
            /// </summary>
            public Tool.ToolParts item;

            public ToolPartsState(int toolNr, LanriNor.Client.Components.ToolApi toolApi, ISystemComponent basicComp,
                       bool canEdit, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                       DataGridContext<Tool.ToolParts, object> dataGrid,
                       FSharpList<Tool.ToolParts> toolParts0, Tool.ToolParts item)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.basicComp = basicComp;
                this.canEdit = canEdit;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
                this.toolParts0 = toolParts0;
                this.item = item;
            }

            /// <summary>
            /// The row's actions: the part's 3D shape and, for a user who may edit, removing the
            /// part (at its position) from the tool after a confirmation.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The div uses sequence index and its style uses index + 1. Child content starts
                // at index + 2; for example, with index 10 the div is 10, the style 11 and the STL
                // button starts at 12.
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; ");
                // The STL address is built from the part id, for example part 42 gives
                // /api/v1/Parts/42/STL. The button returns the next free sequence number, which is
                // kept in next.
                int next = this.basicComp.STLDialogBtn($"/api/v1/Parts/{this.item.partBrief.Id}/STL", null, null, FSharpOption<Size>.Some(Size.Small), null).Invoke(comp, builder, index + 2);
                // Without edit permission, the shape button is the only child of the div.
                if (this.canEdit)
                {
                    // A new handler is built on every render, and it holds this row's item.
                    FSharpFunc<Unit, Task<Unit>> onDelete = new ColumnFragments.ToolPartUpdateClosure(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, this.item);
                    // The delete button continues numbering from where the STL button stopped, so
                    // the sequence numbers never overlap.
                    next = LanriNor.Client.Components.DeleteBtn.Create(onDelete, null, FSharpOption<Size>.Some(Size.Small), null, FSharpOption<bool>.Some(true), null, null, null, null, null, null).Invoke(comp, builder, next);
                }
                // Closes the div opened above. The caller continues from next.
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// Adapts a node fragment to the void(RenderTreeBuilder) form that Blazor's RenderFragment
        /// delegate uses.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class ComponentRenderFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public ComponentRenderFragment(NodeRenderFragment render, FSharpOption<IComponent> comp)
                : base()
            {
                this.render = render;
                this.comp = comp;
            }

            /// <summary>
            /// Always starts at sequence 0. The number returned by the node fragment is discarded
            /// because nothing is written after it.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg turns None into a null component, so the node fragment must accept a
                // null component.
                int num = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class ActionsCellClosure
        {
            /// <summary>
            /// Holds the same per-grid values as ToolPartsState, without a row item but with an
            /// optional component.
            /// </summary>
            public int toolNr;

            public LanriNor.Client.Components.ToolApi toolApi;

            public ISystemComponent basicComp;

            /// <summary>
            /// Edit permission for the rows rendered from these values.
            /// </summary>
            public bool canEdit;

            public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

            public DataGridContext<Tool.ToolParts, object> dataGrid;

            public FSharpList<Tool.ToolParts> toolParts0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            /// <summary>
            /// Copies each argument into the field of the same name, with no checks on null or
            /// empty values.
            /// </summary>
            public ActionsCellClosure(int toolNr, LanriNor.Client.Components.ToolApi toolApi, ISystemComponent basicComp,
                       bool canEdit, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts,
                       DataGridContext<Tool.ToolParts, object> dataGrid,
                       FSharpList<Tool.ToolParts> toolParts0, FSharpOption<IComponent> comp)
                : base()
            {
                this.toolNr = toolNr;
                this.toolApi = toolApi;
                this.basicComp = basicComp;
                this.canEdit = canEdit;
                this.toolParts = toolParts;
                this.dataGrid = dataGrid;
                this.toolParts0 = toolParts0;
                this.comp = comp;
            }
        }
    }
}
