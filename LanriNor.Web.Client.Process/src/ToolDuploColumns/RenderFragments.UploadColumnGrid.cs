/*
 * Builds the allocation table for a machining job as a MudDataGrid of Allocation rows, showing
 * either every allocation or only those that pass AffectedToolFilter. Grid options and columns are
 * chained render fragments. Each one writes its frames at the sequence number it is given and
 * returns the next free number, so the nesting order fixes the frame order. The last of the seven
 * columns is a DynamicColumn whose cell template builds an edit view for each row from the job,
 * allocation and transfer-target state handed down by AllocationTableBuilder. After the grid's
 * attributes, a component reference capture passes the live grid instance to gridRef.
 */
namespace ToolDuploColumns;

internal static partial class RenderFragments
{
    internal sealed partial class AllocationEditContext
    {
        /// <summary>
        /// Serves as the DynamicColumn CellTemplate, so it runs for each cell rendered in that
        /// column. It pairs the row's Allocation with the shared state captured when the column was
        /// built and returns a Blazor RenderFragment that draws the edit view for that row.
        /// </summary>
        internal global::Microsoft.AspNetCore.Components.RenderFragment Invoke(global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx)
        {
            // The row this cell belongs to. It is the only value here that differs from cell to
            // cell; everything else is shared by the whole column.
            global::LanriNor.Client.Process.MachiningToolLean.Allocation item = ctx.Item;
            // AllocationEditState receives every captured value plus the row item, so the edit
            // view can read and change the shared allocation list, job and transfer-target values,
            // not only its own row.
            global::Fun.Blazor.NodeRenderFragment content = new global::Fun.Blazor.NodeRenderFragment(new AllocationEditState(mlocationId, jobId, hook, processApi, dialog, allowEdit, allocations, job, toolCartId, transferTargetLoc, transferTargetLoc0, item).Invoke);
            // comp is an option; DefaultArg unwraps it and turns None into a null owner instead of
            // failing.
            global::Microsoft.AspNetCore.Components.IComponent owner = global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null);
            // The owner is wrapped again as Some, so OptionalComponentRender always receives Some.
            // The wrapped value may itself be null when comp was None.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> ownerOption = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(owner);
            return new global::Microsoft.AspNetCore.Components.RenderFragment(new OptionalComponentRender(content, ownerOption).Invoke);
        }
    }

    /// <summary>
    /// Renders the column that holds the per-row edit cells. Its fields are the shared values that
    /// each cell template needs, copied in once when the column is built.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class DynamicColumnRenderer
    {
        /// <summary>
        /// Location id that is passed through unchanged to each row's AllocationEditState.
        /// </summary>
        public int mlocationId;

        public int jobId;

        public global::Fun.Blazor.IComponentHook hook;

        public global::LanriNor.Client.Components.ProcessApi processApi;

        public global::MudBlazor.IDialogService dialog;

        public global::Fun.Blazor.I18n.I18n Translator;

        public bool allowEdit;

        /// <summary>
        /// Shared loading state of the allocation list. It is passed by reference into every cell,
        /// so a change made from one row's edit view is seen through the same value everywhere.
        /// </summary>
        public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;

        /// <summary>
        /// Read-only adaptive value, unlike the changeable job and transferTargetLoc values next to
        /// it. Cells can observe it but cannot set it through this reference.
        /// </summary>
        public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

        /// <summary>
        /// Plain option, not adaptive: it holds whatever transfer target was current when this
        /// renderer was created. It is kept separate from the changeable transferTargetLoc.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0;

        public DynamicColumnRenderer(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n translator, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.Translator = translator;
            this.allowEdit = allowEdit;
            this.allocations = allocations;
            this.job = job;
            this.toolCartId = toolCartId;
            this.transferTargetLoc = transferTargetLoc;
            this.transferTargetLoc0 = transferTargetLoc0;
        }

        /// <summary>
        /// Opens the DynamicColumn at index and writes its attributes from index + 1. It returns
        /// the number after the last one used, so the caller can continue numbering from there.
        /// </summary>
        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Blazor needs the component's attributes to follow the open frame directly, with
            // nothing in between. So every attribute below must be added before CloseComponent and
            // before any other frame type.
            builder.OpenComponent<global::LanriNor.Client.Share.Table.DynamicColumn<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>(index);
            // The header text is looked up through the translator each time the column renders, so
            // it follows the current language. The empty array means the entry takes no format
            // arguments.
            string title = Translator.tran("Domain.MachiningLean.UploadSuggestions", global::System.Array.Empty<object>());
            // Each wrapper below takes the previous fragment and runs it first, so the attributes
            // come out in the order title, filterable, sortable, hideable.
            global::Fun.Blazor.AttrRenderFragment titleAttr = new global::Fun.Blazor.AttrRenderFragment(new FieldTitleAttributeRenderer(title).Invoke);
            // Turns off filtering for this column.
            global::Fun.Blazor.AttrRenderFragment filterableAttr = new global::Fun.Blazor.AttrRenderFragment(new FilterableAttributeRenderer(titleAttr, false).Invoke);
            // Turns off sorting for this column.
            global::Fun.Blazor.AttrRenderFragment sortableAttr = new global::Fun.Blazor.AttrRenderFragment(new SortableAttributeRenderer(filterableAttr, false).Invoke);
            // Turns off hiding for this column.
            global::Fun.Blazor.AttrRenderFragment hideableAttr = new global::Fun.Blazor.AttrRenderFragment(new HideableAttributeRenderer(sortableAttr, false).Invoke);
            // Running the outermost wrapper writes all four attributes from index + 1 upward. For
            // example, with index 10 the open frame uses 10, the four attributes use 11 to 14, and
            // next comes back as 15.
            int next = hideableAttr.Invoke(comp, builder, index + 1);
            // The rendering component becomes the owner passed to each cell's fragment.
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
            // CellTemplate is set last, at the number after the chained attributes. The template
            // captures the same shared state plus the owner, and AllocationEditContext builds each
            // cell from it.
            builder.AddAttribute(next, "CellTemplate", (object)new global::Microsoft.AspNetCore.Components.RenderFragment<global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>(new AllocationEditContext(mlocationId, jobId, hook, processApi, dialog, allowEdit, allocations, job, toolCartId, transferTargetLoc, transferTargetLoc0, owner).Invoke));
            // One number is used by CellTemplate, so the caller continues at next + 1.
            int result = next + 1;
            builder.CloseComponent();
            return result;
        }
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed partial class FragmentList
    {
        /// <summary>
        /// Holds the column fragments that are rendered as the grid's Columns content;
        /// AllocationTableBuilder fills it with its seven columns.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments;

        public FragmentList(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment, which takes an owner, a builder and a start index, into
    /// Blazor's RenderFragment, which takes only the builder.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class FragmentRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

        public FragmentRenderer(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// The child content gets its own render tree, so numbering starts again at 0. An absent
        /// owner is passed as null.
        /// </summary>
        internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// Supplies the grid's Columns parameter as a child RenderFragment that draws the wrapped
    /// column fragments.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ColumnsAttributeRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.NodeRenderFragment fragment;

        public ColumnsAttributeRenderer(global::Fun.Blazor.NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The current component is captured as the owner for the child content. The attribute
            // uses exactly one sequence number.
            builder.AddAttribute(index, "Columns", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentRenderer(fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Runs two attribute fragments one after the other and passes the first one's returned number
    /// to the second. This is how the grid options and the Columns attribute share one numbering.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class RenderSequence2
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render2;

        public RenderSequence2(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.AttrRenderFragment render2)
        {
            this.render = render;
            this.render2 = render2;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // render writes first and render2 starts where render stopped. If the two are swapped,
            // the frames come out in the other order.
            return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
        }
    }

    /// <summary>
    /// A unit function that stores the captured grid option into gridRef when it is invoked.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GridRefSetter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> Grid;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GridRefSetter(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> grid)
        {
            this.gridRef = gridRef;
            this.Grid = grid;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Writes the grid option into the shared changeable value, so anything that reads
            // gridRef sees the new grid reference.
            gridRef.Value = Grid;
            return null;
        }
    }

    /// <summary>
    /// Receives the grid instance from the reference capture and records it as Some in gridRef
    /// through SetGridRef.
    /// </summary>
    [global::System.Serializable]
    internal sealed class GridCaptureHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit>
    {
        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal GridCaptureHandler(global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef)
        {
            this.gridRef = gridRef;
        }

        public override global::Microsoft.FSharp.Core.Unit Invoke(global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation> x)
        {
            // The grid is stored as Some, so readers of gridRef hold None until the first capture
            // has happened.
            SetGridRef(gridRef, global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>.Some(x));
            return null;
        }
    }

    /// <summary>
    /// Adapts the typed grid handler to the Action&lt;object&gt; signature that Blazor's reference
    /// capture expects.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class GridReferenceAction
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> Handler;

        public GridReferenceAction(global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> handler)
        {
            this.Handler = handler;
        }

        internal void Invoke(object x)
        {
            // The boxed component is cast back to the grid type. It only succeeds when the
            // captured component is MudDataGrid of Allocation, which DataGridComponentRenderer
            // makes sure of by opening exactly that component.
            Handler.Invoke((global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>)x);
        }
    }

    /// <summary>
    /// Adds the reference capture frame that hands the rendered grid instance to Handler.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class GridReferenceCapture
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> Handler;

        public GridReferenceCapture(global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> handler)
        {
            this.Handler = handler;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Blazor calls the action with the component instance after it has been created. The
            // frame uses one sequence number.
            builder.AddComponentReferenceCapture(index, new global::System.Action<object>(new GridReferenceAction(Handler).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Opens the MudDataGrid, writes all of its attributes, then adds the reference capture and
    /// closes the component.
    /// </summary>
    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class DataGridComponentRenderer
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.AttrRenderFragment render;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Fun.Blazor.PostRenderFragment referenceCapture;

        public DataGridComponentRenderer(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.PostRenderFragment referenceCapture)
        {
            this.render = render;
            this.referenceCapture = referenceCapture;
        }

        internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>(index);
            // The attributes are written from index + 1 and the capture follows them. Blazor only
            // accepts attributes directly after the open frame, so putting the capture first would
            // make the attribute calls fail.
            int result = referenceCapture.Invoke(comp, builder, render.Invoke(comp, builder, index + 1));
            builder.CloseComponent();
            return result;
        }
    }

    /// <summary>
    /// Builds the whole allocation grid for a given value of the "affected tools only" switch. Its
    /// fields are the page state copied in at construction, and all columns and the grid are built
    /// from them.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AllocationTableBuilder : global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
    {
        public int mlocationId;

        public int jobId;

        public global::Fun.Blazor.IComponentHook hook;

        public global::LanriNor.Client.Components.ProcessApi processApi;

        public global::MudBlazor.IDialogService dialog;

        public global::Fun.Blazor.I18n.I18n Translator;

        public bool allowEdit;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;

        public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;

        public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

        /// <summary>
        /// Grid context passed to BuildDataGrid together with the DSL builder and the hook.
        /// </summary>
        public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

        /// <summary>
        /// Passed to AllocationGrid together with the rows that are shown.
        /// </summary>
        public string gridRefreshKey;

        public global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0;

        /// <summary>
        /// Plain snapshot of the loading flag taken at construction. A later change is only picked
        /// up by a new builder.
        /// </summary>
        public bool isLoading;

        /// <summary>
        /// Plain snapshot of the full list. Filtering in Invoke always starts from this list, never
        /// from the grid's current rows.
        /// </summary>
        public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allAllocations;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal AllocationTableBuilder(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n translator, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, global::Microsoft.FSharp.Core.FSharpOption<int> transferTargetLoc0, bool isLoading, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allAllocations)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.Translator = translator;
            this.allowEdit = allowEdit;
            this.allocations = allocations;
            this.gridRef = gridRef;
            this.job = job;
            this.toolCartId = toolCartId;
            this.transferTargetLoc = transferTargetLoc;
            this.dataGrid = dataGrid;
            this.gridRefreshKey = gridRefreshKey;
            this.transferTargetLoc0 = transferTargetLoc0;
            this.isLoading = isLoading;
            this.allAllocations = allAllocations;
        }

        /// <summary>
        /// Picks the rows, builds the chain of grid options and the seven columns, then wraps the
        /// grid so that its reference ends up in gridRef. A new set of fragments is built on every
        /// call.
        /// </summary>
        public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(bool showAffectedToolsOnly)
        {
            global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation> shownAllocations;
            // When the switch is on, only allocations that pass AffectedToolFilter are shown;
            // otherwise every allocation is shown. An empty list gives an empty grid.
            if (showAffectedToolsOnly)
            {
                // ListModule.Filter keeps the original order of the allocations it keeps.
                shownAllocations = global::Microsoft.FSharp.Collections.ListModule.Filter<global::LanriNor.Client.Process.MachiningToolLean.Allocation>(AffectedToolFilter.Instance, allAllocations);
            }
            else
            {
                shownAllocations = allAllocations;
            }
            // A new DSL builder on each call; it is passed to BuildDataGrid below.
            global::MudBlazor.DslCE.AllocationGridDsl<global::LanriNor.Client.Process.MachiningToolLean.Allocation> gridDsl = new global::MudBlazor.DslCE.AllocationGridDsl<global::LanriNor.Client.Process.MachiningToolLean.Allocation>();

            // Innermost fragment of the chain: it supplies the rows and the refresh key. Each
            // later wrapper runs the one before it first, so the items come out first and the
            // resize mode last.
            global::Fun.Blazor.AttrRenderFragment itemsAttr = new global::Fun.Blazor.AttrRenderFragment(new AllocationGrid(gridRefreshKey, shownAllocations).Invoke);
            global::Fun.Blazor.AttrRenderFragment fixedHeaderAttr = new global::Fun.Blazor.AttrRenderFragment(new FixedHeaderWrapper(itemsAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment sortAttr = new global::Fun.Blazor.AttrRenderFragment(new GridSortAttribute(fixedHeaderAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment elevationAttr = new global::Fun.Blazor.AttrRenderFragment(new ElevationWrapper(sortAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment denseAttr = new global::Fun.Blazor.AttrRenderFragment(new DenseWrapper(elevationAttr).Invoke);
            // The loading flag is the only value in this chain that comes from builder state; the
            // other wrappers take only the previous fragment.
            global::Fun.Blazor.AttrRenderFragment loadingAttr = new global::Fun.Blazor.AttrRenderFragment(new LoadingAttribute(isLoading, denseAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment stateAttr = new global::Fun.Blazor.AttrRenderFragment(new GridStateAttribute(loadingAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment borderedAttr = new global::Fun.Blazor.AttrRenderFragment(new BorderedWrapper(stateAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment fixedHeaderAttr2 = new global::Fun.Blazor.AttrRenderFragment(new FixedHeaderWrapper2(borderedAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment filterModeAttr = new global::Fun.Blazor.AttrRenderFragment(new FilterModeWrapper(fixedHeaderAttr2).Invoke);
            global::Fun.Blazor.AttrRenderFragment caseSensitivityAttr = new global::Fun.Blazor.AttrRenderFragment(new FilterCaseSensitivityWrapper(filterModeAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment reorderingAttr = new global::Fun.Blazor.AttrRenderFragment(new ColumnsPanelReorderingWrapper(caseSensitivityAttr).Invoke);
            global::Fun.Blazor.AttrRenderFragment resizeModeAttr = new global::Fun.Blazor.AttrRenderFragment(new ColumnResizeModeWrapper(reorderingAttr).Invoke);

            // Seven columns in a fixed display order. The first five only need the translator for
            // their headers, the sixth also gets the editing services and shared allocation state,
            // and the seventh is the per-row edit column.
            global::Fun.Blazor.NodeRenderFragment[] columns = new global::Fun.Blazor.NodeRenderFragment[7];
            columns[0] = new global::Fun.Blazor.NodeRenderFragment(new PropertyColumnComponent(Translator).Invoke);
            columns[1] = new global::Fun.Blazor.NodeRenderFragment(new I18nHolder(Translator).Invoke);
            columns[2] = new global::Fun.Blazor.NodeRenderFragment(new Dim1Column(Translator).Invoke);
            columns[3] = new global::Fun.Blazor.NodeRenderFragment(new ActionColumnFragment(Translator).Invoke);
            columns[4] = new global::Fun.Blazor.NodeRenderFragment(new Dim3Column(Translator).Invoke);
            // This column gets the transfer-target snapshot transferTargetLoc0, not the changeable
            // transferTargetLoc.
            columns[5] = new global::Fun.Blazor.NodeRenderFragment(new ButtonsColumnFragment(hook, processApi, dialog, Translator, allowEdit, allocations, transferTargetLoc0).Invoke);
            // The per-row edit column. It receives every shared value so that each cell can build
            // its own AllocationEditState.
            columns[6] = new global::Fun.Blazor.NodeRenderFragment(new DynamicColumnRenderer(mlocationId, jobId, hook, processApi, dialog, Translator, allowEdit, allocations, job, toolCartId, transferTargetLoc, transferTargetLoc0).Invoke);
            global::Fun.Blazor.NodeRenderFragment columnsFragment = new global::Fun.Blazor.NodeRenderFragment(new FragmentList(columns).Invoke);
            // All seven columns go into the single Columns attribute as one child fragment.
            global::Fun.Blazor.AttrRenderFragment columnsAttr = new global::Fun.Blazor.AttrRenderFragment(new ColumnsAttributeRenderer(columnsFragment).Invoke);

            // The grid options are written first and Columns after them, within one numbering, and
            // BuildDataGrid combines them with the hook and grid context. The last argument is
            // passed as null.
            global::Fun.Blazor.AttrRenderFragment gridAttrs = global::LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation, object>(gridDsl, new global::Fun.Blazor.AttrRenderFragment(new RenderSequence2(resizeModeAttr, columnsAttr).Invoke), hook, dataGrid, null);
            // Captures the rendered grid into the shared gridRef.
            global::Microsoft.FSharp.Core.FSharpFunc<global::MudBlazor.MudDataGrid<global::LanriNor.Client.Process.MachiningToolLean.Allocation>, global::Microsoft.FSharp.Core.Unit> captureGrid = new GridCaptureHandler(gridRef);
            global::Fun.Blazor.PostRenderFragment referenceCapture = new global::Fun.Blazor.PostRenderFragment(new GridReferenceCapture(captureGrid).Invoke);
            // The result is a constant adaptive value, so it never signals a change. Different
            // rows or loading state only appear when this function is called again with new
            // inputs.
            return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new DataGridComponentRenderer(gridAttrs, referenceCapture).Invoke));
        }
    }
}
