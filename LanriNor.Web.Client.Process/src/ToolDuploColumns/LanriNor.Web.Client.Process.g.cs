namespace ToolDuploColumns
{
  using System;
  using System.Diagnostics;
  using System.Threading.Tasks;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.Extensions.DependencyInjection;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Fun.Blazor;
  using MudBlazor;
  using Fun.Result;
  using FSharp.Data.Adaptive;
  using LanriNor.Client.Process;
  using LanriNor.Client.Components;
  internal static partial class RenderFragments
  {
    [Serializable]
    internal sealed partial class TransferClickHandler2
    {
      public Fun.Blazor.IComponentHook hook;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public LanriNor.Client.Components.ProcessApi processApi;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public MudBlazor.IDialogService dialog;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation> > > allocations;
      public MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;
      public LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;
      public int transferTargetLoc;
      public Fun.Blazor.IComponentHook scopedHook;

      public TransferClickHandler2(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc, Fun.Blazor.IComponentHook scopedHook)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.ctx = ctx;
        this.duplo = duplo;
        this.transferTargetLoc = transferTargetLoc;
        this.scopedHook = scopedHook;
      }
    }

    [Serializable]
    internal sealed class TransferIconButtonRenderer
    {
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      public MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;
      public LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;
      public int transferTargetLoc;
      public Fun.Blazor.IComponentHook scopedHook;

      public TransferIconButtonRenderer(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc, Fun.Blazor.IComponentHook scopedHook)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.ctx = ctx;
        this.duplo = duplo;
        this.transferTargetLoc = transferTargetLoc;
        this.scopedHook = scopedHook;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int sequence = index + 1;
        builder.AddAttribute(sequence, "Variant", MudBlazor.Variant.Text);
        sequence++;
        builder.AddAttribute(sequence, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>");
        sequence++;
        builder.AddAttribute(sequence, "Size", MudBlazor.Size.Large);
        sequence++;
        builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(sequence, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task>(new TransferClickHandler2(hook, processApi, dialog, allocations, ctx, duplo, transferTargetLoc, scopedHook).Invoke)));
        sequence++;
        builder.CloseComponent();
        return sequence;
      }
    }

    [Serializable]
    internal sealed class TransferButtonFragmentFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      public MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;
      public LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;
      public int transferTargetLoc;
      [DebuggerNonUserCode]
      internal TransferButtonFragmentFactory(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.ctx = ctx;
        this.duplo = duplo;
        this.transferTargetLoc = transferTargetLoc;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook)
      {
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new TransferIconButtonRenderer(hook, processApi, dialog, allocations, ctx, duplo, transferTargetLoc, scopedHook).Invoke));
      }
    }

    [Serializable]
    internal sealed class DiComponentRenderer
    {
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ProcessApi processApi;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
      public MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;
      public LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;
      public int transferTargetLoc;
      public DiComponentRenderer(Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, MudBlazor.CellContext<LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc)
      {
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.ctx = ctx;
        this.duplo = duplo;
        this.transferTargetLoc = transferTargetLoc;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Fun.Blazor.DIComponent<IComponentHook>>(index);
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyFragment(key).Invoke);
        int sequence = keyFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(sequence, "RenderFn", new TransferButtonFragmentFactory(hook, processApi, dialog, allocations, ctx, duplo, transferTargetLoc));
        sequence++;
        builder.AddAttribute(sequence, "IsStatic", false);
        sequence++;
        builder.CloseComponent();
        return sequence;
      }
    }

    [Serializable]
    internal sealed class RenderKeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public RenderKeyFragment(string key)
      {
        this.Key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    [Serializable]
    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;
      [DebuggerNonUserCode]
      internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
      {
        this.scope = scope;
      }

      public override Unit Invoke(Unit unitArg)
      {
        if (scope.Tag == 1)
          scope.Item.Dispose();
        return null;
      }
    }

    [Serializable]
    internal sealed class ScopedServicesAttributeRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IServiceProvider Services;
      public ScopedServicesAttributeRenderer(IServiceProvider services)
      {
        this.Services = services;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
        builder.AddAttribute(index + 1, "IsFixed", true);
        builder.AddAttribute(index + 2, "Value", Services);
        return index + 3;
      }
    }

    [Serializable]
    internal sealed class ChildContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ChildContentRenderer(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        node.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    internal sealed class CascadingServiceProviderRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      public CascadingServiceProviderRenderer(NodeRenderFragment node, AttrRenderFragment attributes)
      {
        this.node = node;
        this.attributes = attributes;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Microsoft.AspNetCore.Components.CascadingValue<IServiceProvider>>(index);
        int sequence = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(sequence, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new ChildContentRenderer(node, comp).Invoke));
        builder.CloseComponent();
        return sequence + 1;
      }
    }

    [Serializable]
    internal sealed class ScopedHookFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerNonUserCode]
      internal ScopedHookFactory(NodeRenderFragment node)
      {
        this.node = node;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetService<Microsoft.Extensions.DependencyInjection.IServiceScopeFactory>(hook.ServiceProvider).CreateScope());
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));
        IServiceProvider services = scope.Tag == 0 ? hook.ServiceProvider : scope.Item.ServiceProvider;
        AttrRenderFragment attributes = new AttrRenderFragment(new ScopedServicesAttributeRenderer(services).Invoke);
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CascadingServiceProviderRenderer(node, attributes).Invoke));
      }
    }
  }
}
