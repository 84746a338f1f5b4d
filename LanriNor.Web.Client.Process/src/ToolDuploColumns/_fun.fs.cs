/*
 * Builds Blazor render-tree pieces for a tool-transfer icon button and for a child node that gets
 * its own service scope. The render functions all follow one pattern: each takes a component, a
 * RenderTreeBuilder and a sequence index, writes frames, and returns the next free index for the
 * caller. TransferDIComponent opens a DIComponent whose RenderFn is a TransferButtonFactory, and
 * that factory returns a ToolDuploTransferContext that emits the MudIconButton. ScopedDIComponent
 * does the same for any node through ScopedNodeFactory, which opens a DI scope per hook, disposes
 * it when the hook is disposed, and cascades the scoped provider around the node. The remaining
 * classes hold values for allocation rows and editing, or are render functions that add nothing.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process;

using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns
{
internal static partial class RenderFragments
{
  internal sealed partial class ToolDuploTransferContext
  {
    /// <summary>
    /// Stores every value the button needs, so that Invoke can build the click handler later
    /// without any outside state; scopedHook is the hook handed to TransferButtonFactory.Invoke,
    /// while hook is the one captured one level up.
    /// </summary>
    public ToolDuploTransferContext
    (
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      [MaybeNull] FSharpOption<int> transferTargetLoc,
      MachiningToolLean.LocationPlace place,
      MachiningToolLean.ToolDuplo need,
      [MaybeNull] FSharpOption<MachiningToolLean.ToolDuplo> current,
      IComponentHook scopedHook
    )
    {
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allocations = allocations;
      this.transferTargetLoc = transferTargetLoc;
      this.place = place;
      this.need = need;
      this.current = current;
      this.scopedHook = scopedHook;
    }
    /// <summary>
    /// Emits one MudIconButton: the component opens at index, the disabled fragment starts at index
    /// + 1, OnClick takes the index that fragment returns, and the result is one past that.
    /// Example: with index 5 and a disabled fragment that writes one attribute, the component opens
    /// at 5, disabled sits at 6, OnClick at 7, and 8 is returned.
    /// </summary>
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      builder.OpenComponent<MudIconButton>(index);
      RenderTreeBuilder builder1 = builder;
      int seq = index;
      int index1 = seq + 1;
      // The flag passed on is true only when no transfer target location is set and a current tool
      // is present; both options are F# options, where None is null.
      int fragment1 =
        new
          AttrRenderFragment(
            new RenderFragments.DisabledAttributeRender(
              transferTargetLoc == null
              && current != null
            ).Invoke
          ).Invoke(comp, builder1, index1);
      // comp is the callback receiver, so Blazor dispatches the click through that component. Each
      // render builds a new ToolDuploTransferState holding the values current at that render.
      builder.AddAttribute<MouseEventArgs>(fragment1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Func<MouseEventArgs, Task>(new RenderFragments.ToolDuploTransferState(hook, processApi, dialog, allocations, transferTargetLoc, place, need, current, scopedHook).Invoke)));
      // The next free sequence number comes after OnClick's slot, and it must be taken before
      // CloseComponent so the caller continues from there.
      index = fragment1 + 1;
      builder.CloseComponent();
      return index;
    }
  }

  /// <summary>
  /// F# function from a hook to a task of a node; the DIComponent calls it as its RenderFn and gets
  /// back the button fragment.
  /// </summary>
  [Serializable]
  internal sealed class TransferButtonFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
  {
    public IComponentHook hook;
    public ProcessApi processApi;
    public IDialogService dialog;
    public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
    [MaybeNull]
    public FSharpOption<int> transferTargetLoc;
    public MachiningToolLean.LocationPlace place;
    public MachiningToolLean.ToolDuplo need;
    [MaybeNull]
    public FSharpOption<MachiningToolLean.ToolDuplo> current;
    [DebuggerNonUserCode]
    internal TransferButtonFactory
    (
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      [MaybeNull] FSharpOption<int> transferTargetLoc,
      MachiningToolLean.LocationPlace place,
      MachiningToolLean.ToolDuplo need,
      [MaybeNull] FSharpOption<MachiningToolLean.ToolDuplo> current
    )
    {
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allocations = allocations;
      this.transferTargetLoc = transferTargetLoc;
      this.place = place;
      this.need = need;
      this.current = current;
    }

    /// <summary>
    /// Completes synchronously with Task.FromResult. No work is awaited; it only binds the received
    /// hook into a new ToolDuploTransferContext.
    /// </summary>
    public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook) => 
      Task.FromResult<NodeRenderFragment>(new
      NodeRenderFragment(new
      RenderFragments.ToolDuploTransferContext(hook, processApi, dialog, allocations, transferTargetLoc, place, need, current, scopedHook).Invoke));
  }

  /// <summary>
  /// Wraps the transfer button in a DIComponent so that the button's render function receives an
  /// IComponentHook from that component.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class TransferDIComponent
  {
    public IComponentHook hook;
    public ProcessApi processApi;
    public IDialogService dialog;
    public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
    [MaybeNull]
    public FSharpOption<int> transferTargetLoc;
    public MachiningToolLean.LocationPlace place;
    public MachiningToolLean.ToolDuplo need;
    [MaybeNull]
    public FSharpOption<MachiningToolLean.ToolDuplo> current;
    public TransferDIComponent
    (
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      [MaybeNull] FSharpOption<int> transferTargetLoc,
      MachiningToolLean.LocationPlace place,
      MachiningToolLean.ToolDuplo need,
      [MaybeNull] FSharpOption<MachiningToolLean.ToolDuplo> current
    )
    {
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allocations = allocations;
      this.transferTargetLoc = transferTargetLoc;
      this.place = place;
      this.need = need;
      this.current = current;
    }
    /// <summary>
    /// Opens DIComponent&lt;IComponentHook&gt; at index, writes a component-id attribute built from
    /// a fresh Guid starting at index + 1, then RenderFn and IsStatic on the following slots, and
    /// returns one past IsStatic.
    /// </summary>
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      builder.OpenComponent<DIComponent<IComponentHook>>(index);
      RenderTreeBuilder builder1 = builder;
      int seq = index;
      int index1 = seq + 1;
      // The id is "DIComponent-" plus a new Guid, so each call gets a different id, even for the
      // same row.
      string text = "DIComponent-";
      Guid guid = Guid.NewGuid();
      string str = $"{text}{guid.ToString()}";
      int fragment1 = new AttrRenderFragment(new RenderFragments.ComponentIdAttributeRender(str).Invoke).Invoke(comp, builder1, index1);
      builder.AddAttribute(fragment1, "RenderFn", (object) new RenderFragments.TransferButtonFactory(hook, processApi, dialog, allocations, transferTargetLoc, place, need, current));
      int index2 = fragment1 + 1;
      // IsStatic is written as false here and also in ScopedDIComponent below.
      builder.AddAttribute(index2, "IsStatic", false);
      index = index2 + 1;
      builder.CloseComponent();
      return index;
    }
  }

  /// <summary>
  /// Render function that only sets the Blazor key of the element or component opened just before
  /// it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class KeyedFragment
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public string Key;
    public KeyedFragment(string key) => this.Key = key;
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      // SetKey writes no frame with a sequence number, so the index is returned unchanged and the
      // next attribute reuses it.
      builder.SetKey((object) this.Key);
      return index;
    }
  }

  /// <summary>
  /// Disposes the captured scope when it runs, and only when the value option holds one.
  /// </summary>
  [Serializable]
  internal sealed class ScopeDisposer2 : FSharpFunc<Unit, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpValueOption<IServiceScope> scope;
    [DebuggerNonUserCode]
    internal ScopeDisposer2(FSharpValueOption<IServiceScope> scope)
    {
      this.scope = scope;
    }

    public override Unit Invoke(Unit _arg1)
    {
      // In FSharpValueOption, Tag 1 is ValueSome and Tag 0 is ValueNone, so an empty option is
      // skipped and nothing is disposed.
      if (scope.Tag != 1)
        return null;
      scope.Item.Dispose();
      return null;
    }
  }

  /// <summary>
  /// Writes the three attributes of a CascadingValue&lt;IServiceProvider&gt;: the name under which
  /// descendants look up the provider, IsFixed, and the provider itself.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ScopedServicesRender
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IServiceProvider Services;
    public ScopedServicesRender(IServiceProvider services) => this.Services = services;
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      // Uses three consecutive sequence numbers, so the result is index + 3. Example: index 1
      // gives Name at 1, IsFixed at 2, Value at 3, and 4 is returned.
      builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
      int index1 = index + 1;
      // IsFixed set to true tells Blazor that descendants receive the value once and do not
      // subscribe to changes.
      builder.AddAttribute(index1, "IsFixed", true);
      int index2 = index1 + 1;
      builder.AddAttribute(index2, "Value", (object) this.Services);
      return index2 + 1;
    }
  }

  /// <summary>
  /// Adapts a NodeRenderFragment into a plain Blazor RenderFragment delegate for use as
  /// ChildContent.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class NodeRenderer
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment node;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IComponent comp;
    public NodeRenderer(NodeRenderFragment node, IComponent comp)
    {
      this.node = node;
      this.comp = comp;
    }
    [CompilerGenerated]
    internal void Invoke([In] RenderTreeBuilder tb)
    {
      NodeRenderFragment nodeRenderFragment = this.node;
      IComponent comp = this.comp;
      RenderTreeBuilder builder = tb;
      // A ChildContent fragment has its own sequence space, so it starts at 0, and the returned
      // next index is not needed.
      int index = 0;
      int num = nodeRenderFragment.Invoke(comp, builder, index);
    }
  }

  /// <summary>
  /// Puts the given node inside a CascadingValue&lt;IServiceProvider&gt; whose attributes come from
  /// _arg1_0.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class CascadingServicesRender
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment node;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public AttrRenderFragment _arg1_0;
    public CascadingServicesRender(NodeRenderFragment node, AttrRenderFragment _arg1_0)
    {
      this.node = node;
      this._arg1_0 = _arg1_0;
    }
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
      // Attributes start at index + 1, right after the component frame, and the returned index is
      // where ChildContent goes.
      int index1 = this._arg1_0.Invoke(comp, builder, index + 1);
      // The child node runs with the outer comp and not with the CascadingValue, so event
      // callbacks inside it still target that component.
      builder.AddAttribute(index1, "ChildContent", (MulticastDelegate) new RenderFragment(new RenderFragments.NodeRenderer(node, comp).Invoke));
      builder.CloseComponent();
      return index1 + 1;
    }
  }

  /// <summary>
  /// RenderFn for ScopedDIComponent: each call with a hook creates a new service scope and returns
  /// the node wrapped in a cascade of that scope's provider.
  /// </summary>
  [Serializable]
  internal sealed class ScopedNodeFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment node;
    [DebuggerNonUserCode]
    internal ScopedNodeFactory(NodeRenderFragment node)
    {
      this.node = node;
    }

    public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
    {
      NodeRenderFragment scope = this.node;
      // The scope comes from the IServiceScopeFactory of the hook's provider and is always wrapped
      // as ValueSome.
      FSharpValueOption<IServiceScope> valueSome = FSharpValueOption<IServiceScope>.NewValueSome(ServiceProviderServiceExtensions.GetService<IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
      // The disposer is tied to hook.OnDispose, so the scope lives as long as the hook and ends
      // with it.
      CommonExtensions.AddToObservable<Unit>((IObservable<Unit>) hook.OnDispose, (FSharpFunc<Unit, Unit>) new RenderFragments.ScopeDisposer2(valueSome));
      IServiceProvider serviceProvider = hook.ServiceProvider;
      // valueSome is always ValueSome at this point, so the scoped provider always replaces
      // hook.ServiceProvider; the hook's own provider is only the starting value.
      if (valueSome.Tag != 0)
        serviceProvider = valueSome.Item.ServiceProvider;
      IServiceProvider x = serviceProvider;
      return Task.FromResult<NodeRenderFragment>(new
      NodeRenderFragment(new RenderFragments.CascadingServicesRender(scope, new
      AttrRenderFragment(new RenderFragments.ScopedServicesRender(x).Invoke)).Invoke));
    }
  }

  /// <summary>
  /// Same layout as TransferDIComponent, but it renders an arbitrary node under its own service
  /// scope instead of the transfer button.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ScopedDIComponent
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment node;
    public ScopedDIComponent(NodeRenderFragment node) => this.node = node;
    [CompilerGenerated]
    internal int Invoke
    (
      [In] IComponent comp,
      [In] RenderTreeBuilder builder,
      int index
    )
    {
      builder.OpenComponent<DIComponent<IComponentHook>>(index);
      RenderTreeBuilder builder1 = builder;
      int seq = index;
      int index1 = seq + 1;
      string text = "DIComponent-";
      Guid guid = Guid.NewGuid();
      string str = $"{text}{guid.ToString()}";
      // Keys the DIComponent with "DIComponent-" plus a fresh Guid. Each render therefore gives a
      // key that differs from the previous render, and Blazor matches components by that key.
      int fragment1 = new AttrRenderFragment(new RenderFragments.KeyedFragment(str).Invoke).Invoke(comp, builder1, index1);
      // The ScopedNodeFactory object is passed as RenderFn; its scope is created only when the
      // DIComponent calls it with a hook.
      builder.AddAttribute(fragment1, "RenderFn", (object) new RenderFragments.ScopedNodeFactory(node));
      int index2 = fragment1 + 1;
      builder.AddAttribute(index2, "IsStatic", false);
      index = index2 + 1;
      builder.CloseComponent();
      return index;
    }
  }

  /// <summary>
  /// Render function that writes nothing and returns the index it was given, so it can stand in for
  /// an absent fragment.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class EmptyRender
  {
    [CompilerGenerated]
    internal static int Invoke
    (
      [In] IComponent _arg2,
      [In] RenderTreeBuilder _arg1,
      int i)
    {
      return i;
    }
  }

  /// <summary>
  /// Also writes nothing and passes the index through unchanged, exactly as EmptyRender does.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class PassThroughRender
  {
    [CompilerGenerated]
    internal static int Invoke
    (
      [In] IComponent _arg2,
      [In] RenderTreeBuilder _arg1,
      int i)
    {
      return i;
    }
  }

  /// <summary>
  /// Pairs one allocation record with the node fragment used to render it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class AllocationRow
  {
    public MachiningToolLean.Allocation row;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    public AllocationRow(MachiningToolLean.Allocation row, NodeRenderFragment render1)
    {
      this.row = row;
      this.render1 = render1;
    }
  }

  /// <summary>
  /// Action of type unit to unit that starts a reload of a job's allocations using the captured
  /// location, job id, services and changeable values.
  /// </summary>
  [Serializable]
  internal sealed class JobAllocationAction : FSharpFunc<Unit, Unit>
  {
    public int mlocationId;
    public int jobId;
    public IComponentHook hook;
    public ProcessApi processApi;
    public IDialogService dialog;
    public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
    public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
    public IAdaptiveValue<FSharpOption<int>> toolCartId;
    public ChangeableValue<FSharpOption<int>> transferTargetLoc;
    [DebuggerNonUserCode]
    internal JobAllocationAction
    (
      int mlocationId,
      int jobId,
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      ChangeableValue<FSharpOption<MachiningToolLean.Job>> job,
      IAdaptiveValue<FSharpOption<int>> toolCartId,
      ChangeableValue<FSharpOption<int>> transferTargetLoc
    )
    {
      this.mlocationId = mlocationId;
      this.jobId = jobId;
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allocations = allocations;
      this.job = job;
      this.toolCartId = toolCartId;
      this.transferTargetLoc = transferTargetLoc;
    }

    /// <summary>
    /// Starts ReloadJobAllocations and returns unit at once; the task is kept in a local but is
    /// never awaited here.
    /// </summary>
    public override Unit Invoke(Unit x)
    {
      Task<Unit> task =
        RenderFragments.ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, x);
      return null;
    }
  }

  /// <summary>
  /// Another render function that emits nothing and returns the given index.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class IdentityRender
  {
    [CompilerGenerated]
    internal static int Invoke
    (
      [In] IComponent _arg2,
      [In] RenderTreeBuilder _arg1,
      int i)
    {
      return i;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class AllocationEditState
  {
    /// <summary>
    /// Values held for editing one allocation row: allowEdit is a plain flag, and transferTargetLoc
    /// is kept both as the changeable cell and as the plain option value transferTargetLoc0.
    /// </summary>
    public int mlocationId;
    public int jobId;
    public IComponentHook hook;
    public ProcessApi processApi;
    public IDialogService dialog;
    public bool allowEdit;
    public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
    public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
    public IAdaptiveValue<FSharpOption<int>> toolCartId;
    public ChangeableValue<FSharpOption<int>> transferTargetLoc;
    [MaybeNull]
    public FSharpOption<int> transferTargetLoc0;
    public MachiningToolLean.Allocation row;
    public AllocationEditState
    (
      int mlocationId,
      int jobId,
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      bool allowEdit,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      ChangeableValue<FSharpOption<MachiningToolLean.Job>> job,
      IAdaptiveValue<FSharpOption<int>> toolCartId,
      ChangeableValue<FSharpOption<int>> transferTargetLoc,
      [MaybeNull] FSharpOption<int> transferTargetLoc0,
      MachiningToolLean.Allocation row
    )
    {
      this.mlocationId = mlocationId;
      this.jobId = jobId;
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allowEdit = allowEdit;
      this.allocations = allocations;
      this.job = job;
      this.toolCartId = toolCartId;
      this.transferTargetLoc = transferTargetLoc;
      this.transferTargetLoc0 = transferTargetLoc0;
      this.row = row;
    }
  }

  /// <summary>
  /// Adapts a NodeRenderFragment into a RenderFragment, given a component that may be absent.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class OptionalComponentRender
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public NodeRenderFragment render;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public OptionalComponentRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
    {
      this.render = render;
      this.comp = comp;
    }
    [CompilerGenerated]
    internal void Invoke([In] RenderTreeBuilder tb)
    {
      NodeRenderFragment nodeRenderFragment = this.render;
      // A None component becomes null, so the wrapped render runs with a null component in that
      // case.
      IComponent defaultArg = Operators.DefaultArg<IComponent>(this.comp, (IComponent) null);
      RenderTreeBuilder builder = tb;
      // This is a separate ChildContent-style fragment, so numbering restarts at 0 and the
      // returned index is discarded.
      int index = 0;
      int num = nodeRenderFragment.Invoke(defaultArg, builder, index);
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class AllocationEditContext
  {
    /// <summary>
    /// Holds the same edit values as AllocationEditState, but keeps an optional component in place
    /// of a single allocation row.
    /// </summary>
    public int mlocationId;
    public int jobId;
    public IComponentHook hook;
    public ProcessApi processApi;
    public IDialogService dialog;
    public bool allowEdit;
    public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
    public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
    public IAdaptiveValue<FSharpOption<int>> toolCartId;
    public ChangeableValue<FSharpOption<int>> transferTargetLoc;
    [MaybeNull]
    public FSharpOption<int> transferTargetLoc0;
    /// <summary>
    /// Optional component, turned into null by OptionalComponentRender when absent.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpOption<IComponent> comp;
    public AllocationEditContext
    (
      int mlocationId,
      int jobId,
      IComponentHook hook,
      ProcessApi processApi,
      IDialogService dialog,
      bool allowEdit,
      ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
      ChangeableValue<FSharpOption<MachiningToolLean.Job>> job,
      IAdaptiveValue<FSharpOption<int>> toolCartId,
      ChangeableValue<FSharpOption<int>> transferTargetLoc,
      [MaybeNull] FSharpOption<int> transferTargetLoc0,
      FSharpOption<IComponent> comp
    )
    {
      this.mlocationId = mlocationId;
      this.jobId = jobId;
      this.hook = hook;
      this.processApi = processApi;
      this.dialog = dialog;
      this.allowEdit = allowEdit;
      this.allocations = allocations;
      this.job = job;
      this.toolCartId = toolCartId;
      this.transferTargetLoc = transferTargetLoc;
      this.transferTargetLoc0 = transferTargetLoc0;
      this.comp = comp;
    }
  }
}
}
