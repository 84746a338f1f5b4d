/*
 * Renders one allocation cell of a data grid and connects its buttons to allocation actions.
 * AllocationCellRenderer is called with each grid CellContext. It packs the shared services, the
 * allocations store, the job, the tool-cart id, the full list and the row into an
 * AllocationCellState, then returns a RenderFragment that runs that state's render at sequence 0
 * against the captured component. The attribute helpers follow the Fun.Blazor convention: each
 * adds attributes from a given sequence number and returns the next free one, so they can be
 * chained. The handler classes are F# functions: two start AllocateTool for their row from a
 * chosen duplo or duplo id, and one reloads the row through ReloadAllocation, using the
 * allocations ChangeableValue it was built with.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using I18n = Fun.Blazor.I18n.I18n;
using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
using ToolDuplo = LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
  internal static partial class AllocationColumns2
  {
    /// <summary>
    /// Attribute fragment for a button that first runs the wrapped fragment and then appends Color,
    /// Variant and Size after the sequence numbers it used.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ButtonStyleAttributes
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment AttributesFragment;

      public ButtonStyleAttributes(AttrRenderFragment attributesFragment) => this.AttributesFragment = attributesFragment;

      /// <summary>
      /// Returns the next free sequence number. Example: if the wrapped fragment starts at 3, adds
      /// two attributes and returns 5, then Color, Variant and Size take 5, 6 and 7, and the method
      /// returns 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int colorIndex = this.AttributesFragment.Invoke(comp, builder, index);
        builder.AddAttribute(colorIndex, "Color", Color.Success);
        int variantIndex = colorIndex + 1;
        builder.AddAttribute(variantIndex, "Variant", Variant.Filled);
        int sizeIndex = variantIndex + 1;
        builder.AddAttribute(sizeIndex, "Size", Size.Large);
        return sizeIndex + 1;
      }
    }

    /// <summary>
    /// Body of a ChildContent RenderFragment that runs the captured node fragment into the child
    /// builder, with the captured component.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentRenderer2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment ContentFragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildContentRenderer2(NodeRenderFragment contentFragment, IComponent comp)
      {
        this.ContentFragment = contentFragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Sequence numbers restart at 0 because this runs in the child content's own frame. The
        // returned next index is not needed here.
        int next = this.ContentFragment.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Node fragment that emits a MudButton: its parameters come from the attribute fragment and
    /// its ChildContent comes from the content fragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudButtonRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment ContentFragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;

      public MudButtonRenderer(NodeRenderFragment contentFragment, AttrRenderFragment attributes)
      {
        this.ContentFragment = contentFragment;
        this.attributes = attributes;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        // The component frame itself takes index, so attributes start at index + 1 and
        // ChildContent takes the number they return. Example: index 10 with three attributes puts
        // the attributes at 11 to 13 and ChildContent at 14, and the method returns 15.
        int next = this.attributes.Invoke(comp, builder, index + 1);
        // The content is wrapped at each render with comp captured, so it renders against the same
        // component that owns the button.
        builder.AddAttribute(next, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new AllocationColumns2.ChildContentRenderer2(this.ContentFragment, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Empty attribute fragment that adds nothing and hands back the sequence number unchanged.
    /// IndexPassThroughB to IndexPassThroughF do the same.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughA
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughB
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughC
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughD
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// Captured values for a row-level closure: the duplo mode flag, the row and the cell fragment
    /// built for that row. It has no behaviour of its own.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RowRenderState
    {
      public bool useRealDuplo;
      public MachiningToolLean.Allocation row;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment cellRender;

      public RowRenderState(bool useRealDuplo, MachiningToolLean.Allocation row, NodeRenderFragment cellRender)
      {
        this.useRealDuplo = useRealDuplo;
        this.row = row;
        this.cellRender = cellRender;
      }
    }

    /// <summary>
    /// Attribute fragment that sets the outlined variant and turns OverrideStyles off, using two
    /// sequence numbers. Example: index 4 puts the attributes at 4 and 5 and returns 6.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class OverrideStylesAttributes
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Variant", Variant.Outlined);
        int next = index + 1;
        builder.AddAttribute(next, "OverrideStyles", false);
        return next + 1;
      }
    }

    /// <summary>
    /// F# function that is called with a duplo id and allocates it to the captured row.
    /// </summary>
    [Serializable]
    internal sealed class AllocationIdHandler : FSharpFunc<int, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      public I18n i18n;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public MachiningToolLean.Allocation row;

      [DebuggerNonUserCode]
      internal AllocationIdHandler(ProcessApi processApi, IDialogService dialog, I18n i18n, ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, MachiningToolLean.Allocation row)
      {
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allocations = allocations;
        this.toolCartId = toolCartId;
        this.row = row;
      }

      public override Unit Invoke(int id)
      {
        // Id 0 is treated as no selection and does nothing. Any other id starts AllocateTool for
        // the row. The returned task is not awaited, so the handler returns at once while the
        // allocation continues.
        switch (id)
        {
          case 0:
            // F# represents unit as null, so null is the normal result here.
            return null;
          default:
            Task<Unit> task = AllocationColumns2.AllocateTool(this.processApi, this.dialog, this.i18n, this.allocations, this.toolCartId, this.row, id);
            return null;
        }
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughE
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// F# function that is called with a chosen duplo. It checks the duplo's tool number against
    /// the row before it allocates.
    /// </summary>
    [Serializable]
    internal sealed class DuploSelectionHandler : FSharpFunc<ToolDuplo.ToolDuplo, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      public I18n i18n;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public MachiningToolLean.Allocation row;

      [DebuggerNonUserCode]
      internal DuploSelectionHandler(ProcessApi processApi, IDialogService dialog, I18n i18n, ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, MachiningToolLean.Allocation row)
      {
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allocations = allocations;
        this.toolCartId = toolCartId;
        this.row = row;
      }

      public override Unit Invoke(ToolDuplo.ToolDuplo duplo)
      {
        // A row that names no needed tool accepts any duplo and goes straight to allocation.
        FSharpOption<MachiningToolLean.Tool> neededTool = this.row.neededTool;
        if (neededTool != null)
        {
          MachiningToolLean.Tool tool = neededTool.Value;
          // When the row names a needed tool, the duplo's ToolNumber must equal that tool's
          // ToolNrValue.
          if (duplo.toolNrNavigation.ToolNumber != tool.ToolNrValue)
          {
            // On a mismatch only the dialog is shown and no allocation starts. Example: a row
            // needing tool 12 given a duplo of tool 15 gets the dialog, and the method returns.
            AllocationColumns2.ShowToolNrMismatchDialog(this.dialog, this.i18n, null);
            return null;
          }
        }
        // Takes the same path as AllocationIdHandler, using the duplo's id. The task is started
        // without being awaited.
        Task<Unit> task = AllocationColumns2.AllocateTool(this.processApi, this.dialog, this.i18n, this.allocations, this.toolCartId, this.row, duplo.id);
        return null;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class IndexPassThroughF
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// F# function of unit that returns the task from ReloadAllocation for the captured row. Unlike
    /// the allocate handlers, it lets the caller await the reload.
    /// </summary>
    [Serializable]
    internal sealed class AllocationReloadHandler : FSharpFunc<Unit, Task<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public MachiningToolLean.Allocation row;

      [DebuggerNonUserCode]
      internal AllocationReloadHandler(ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, MachiningToolLean.Allocation row)
      {
        this.allocations = allocations;
        this.row = row;
      }

      public override Task<Unit> Invoke(Unit unit) => AllocationColumns2.ReloadAllocation(this.allocations, this.row);
    }

    /// <summary>
    /// Captured values for a per-row closure that also needs the curried swapAllocation, which
    /// takes two allocations, and the full allocation list. It has no behaviour of its own.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SwapAllocationState
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      public I18n i18n;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation;
      public FSharpList<MachiningToolLean.Allocation> allAllocations;
      public MachiningToolLean.Allocation row;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment cellRender;

      public SwapAllocationState(ProcessApi processApi, IDialogService dialog, I18n i18n, ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation, FSharpList<MachiningToolLean.Allocation> allAllocations, MachiningToolLean.Allocation row, NodeRenderFragment cellRender)
      {
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allocations = allocations;
        this.toolCartId = toolCartId;
        this.swapAllocation = swapAllocation;
        this.allAllocations = allAllocations;
        this.row = row;
        this.cellRender = cellRender;
      }
    }

    /// <summary>
    /// Does the same job as ChildContentRenderer2: runs the content fragment at sequence 0 with the
    /// captured component, and ignores the returned index.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public ComponentContentRenderer(IComponent comp, NodeRenderFragment content)
      {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int next = this.content.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class AllocationCellState
    {
      /// <summary>
      /// Per-row state built for each cell from AllocationCellRenderer's shared fields plus that
      /// cell's row. Its Invoke serves as the cell's node fragment.
      /// </summary>
      public ProcessApi processApi;
      public IDialogService dialog;
      public I18n i18n;
      public bool useRealDuplo;
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation;
      public FSharpList<MachiningToolLean.Allocation> allAllocations;
      /// <summary>
      /// This is ctx.Item of the cell being rendered, so each instance belongs to exactly one row.
      /// </summary>
      public MachiningToolLean.Allocation row;

      public AllocationCellState(ProcessApi processApi, IDialogService dialog, I18n i18n, bool useRealDuplo, ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation, FSharpList<MachiningToolLean.Allocation> allAllocations, MachiningToolLean.Allocation row)
      {
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.useRealDuplo = useRealDuplo;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.swapAllocation = swapAllocation;
        this.allAllocations = allAllocations;
        this.row = row;
      }
    }

    /// <summary>
    /// RenderFragment body that runs a node fragment at sequence 0, passing the optional component
    /// or null when there is none.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // DefaultArg yields the component held in Some, or null for None.
        int next = this.render.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Cell template factory. It holds the values shared by all rows and is called once per cell
    /// with that cell's context.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AllocationCellRenderer
    {
      public ProcessApi processApi;
      public IDialogService dialog;
      public I18n i18n;
      public bool useRealDuplo;
      public ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation;
      public FSharpList<MachiningToolLean.Allocation> allAllocations;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public AllocationCellRenderer(ProcessApi processApi, IDialogService dialog, I18n i18n, bool useRealDuplo, ChangeableValue<Fun.Result.LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, FSharpFunc<MachiningToolLean.Allocation, FSharpFunc<MachiningToolLean.Allocation, Unit>> swapAllocation, FSharpList<MachiningToolLean.Allocation> allAllocations, FSharpOption<IComponent> comp)
      {
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.useRealDuplo = useRealDuplo;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.swapAllocation = swapAllocation;
        this.allAllocations = allAllocations;
        this.comp = comp;
      }

      /// <summary>
      /// Each call builds a fresh AllocationCellState, so each cell captures its own row while all
      /// cells share the services, stores and allocation list.
      /// </summary>
      internal Microsoft.AspNetCore.Components.RenderFragment Invoke(CellContext<MachiningToolLean.Allocation> ctx)
      {
        NodeRenderFragment cellFragment = new NodeRenderFragment(new AllocationColumns2.AllocationCellState(this.processApi, this.dialog, this.i18n, this.useRealDuplo, this.allocations, this.job, this.toolCartId, this.swapAllocation, this.allAllocations, ctx.Item).Invoke);
        // The optional component is unwrapped to null and then wrapped in Some again, so
        // OptionalComponentRenderer later passes on the same component, or null if none was
        // captured.
        IComponent component = Operators.DefaultArg<IComponent>(this.comp, null);
        FSharpOption<IComponent> componentOption = FSharpOption<IComponent>.Some(component);
        return new Microsoft.AspNetCore.Components.RenderFragment(new AllocationColumns2.OptionalComponentRenderer(cellFragment, componentOption).Invoke);
      }
    }
  }
}
