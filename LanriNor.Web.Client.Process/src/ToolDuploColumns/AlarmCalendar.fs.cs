/*
 * Builds a save-or-add button for a ToolDuploCuo form and a wrapper that gives a render node its
 * own dependency-injection scope, both as render fragments for a Fun.Blazor tree.
 * DiComponentFragment mounts a DIComponent whose render function (ScopedRenderFactory) binds the
 * form's has-changes value, then the isLoading value (HasChangesBinder, LoadingStateMapper), and
 * renders the button through SaveButtonClosure whenever either changes. DiComponentNodeFragment
 * mounts a DIComponent whose render function (ScopedNodeRenderFunc) opens a service scope,
 * disposes it when the hook is disposed, and cascades that scope's provider to the wrapped node.
 * Each fragment takes the next render-tree sequence number and returns the one after the last it
 * used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share.Process;
using LanriNor.Client.Components;

namespace ToolDuploColumns
{
  internal static partial class BlazorDslHelpers
  {
    /// <summary>
    /// Renders the MudButton for one combination of has-changes and loading values; the other
    /// captured values are passed on unchanged to the click handler.
    /// </summary>
    [Serializable]
    internal sealed class SaveButtonClosure
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<int, Unit>> onSaved;

      public FSharpOption<int> targetPlaceId;

      public FSharpOption<int> targetLocationId;

      public IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public Fun.Blazor.I18n.I18n i18n;

      /// <summary>
      /// The mutable loading cell, passed on to the click handler. The plain bool isLoading0 below
      /// is the value that cell held when this closure was built.
      /// </summary>
      public ChangeableValue<bool> isLoading;

      public bool isNew;

      public bool hasAllWriteRight;

      public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

      public IComponentHook scopedHook;

      /// <summary>
      /// Whether the form differs from its starting state, taken from the outer bind in
      /// HasChangesBinder.
      /// </summary>
      public bool hasChanges;

      public bool isLoading0;

      public SaveButtonClosure(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook, bool hasChanges, bool isLoading0)
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.hook = hook;
        this.processApi = processApi;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.isNew = isNew;
        this.hasAllWriteRight = hasAllWriteRight;
        this.toolDuploForm = toolDuploForm;
        this.scopedHook = scopedHook;
        this.hasChanges = hasChanges;
        this.isLoading0 = isLoading0;
      }

      /// <summary>
      /// Opens the button at index and returns the first free sequence number after CloseComponent,
      /// so the caller can keep numbering siblings from there.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudButton>(index);
        int result = index + 1;
        bool flag;
        // The flag is true when there is nothing to save or a save is already running. For
        // example, hasChanges=true with isLoading0=false gives false, hasChanges=true with
        // isLoading0=true gives true, and hasChanges=false gives true whatever the loading state
        // is.
        if (hasChanges)
        {
          flag = isLoading0;
        }
        else
        {
          flag = true;
        }

        bool x = flag;
        // The flag only reaches the button through ButtonStyleRender. That fragment is then handed
        // to AsyncClickRender, so both sets of attributes come from the single argAttr2 call
        // below.
        Fun.Blazor.AttrRenderFragment argAttr = new Fun.Blazor.AttrRenderFragment(new ButtonStyleRender(x).Invoke);
        Fun.Blazor.AttrRenderFragment argAttr2 = new Fun.Blazor.AttrRenderFragment(new AsyncClickRender(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, isLoading, hasAllWriteRight, toolDuploForm, scopedHook, argAttr).Invoke);
        // New records get the add label and existing ones get the save label, both looked up
        // through i18n with no format arguments.
        string text = (!isNew) ? i18n.tran("Common.BtnSave", Array.Empty<object>()) : i18n.tran("Common.BtnAdd", Array.Empty<object>());
        object text2 = text;
        NodeRenderFragment nrf = new Fun.Blazor.NodeRenderFragment(new ObjectContentRender(text2).Invoke);
        // The attribute chain starts one past the OpenComponent sequence number and reports where
        // it stopped, so ChildContent takes exactly the next number.
        int newIndex = argAttr2.Invoke(comp, builder, result);
        RenderTreeBuilder arg = builder;
        int arg2 = newIndex;
        string arg3 = "ChildContent";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        // The label node is wrapped so that it renders against this component when Blazor invokes
        // the child content.
        arg.AddAttribute(arg2, arg3, (object)new RenderFragment(new OptionalComponentRender(nrf, some).Invoke));
        int result2 = newIndex + 1;
        builder.CloseComponent();
        return result2;
      }
    }

    /// <summary>
    /// Inner step of the two-level bind. For each loading value it yields a constant node holding a
    /// fresh SaveButtonClosure, so the button is rebuilt whenever the loading cell changes.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateMapper : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<int, Unit>> onSaved;

      public FSharpOption<int> targetPlaceId;

      public FSharpOption<int> targetLocationId;

      public IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public Fun.Blazor.I18n.I18n i18n;

      /// <summary>
      /// Despite its name, this field holds the ChangeableValue cell. The Invoke parameter
      /// isLoading is the bool read from it, and the two swap names when passed to
      /// SaveButtonClosure.
      /// </summary>
      public ChangeableValue<bool> isLoading0;

      public bool isNew;

      public bool hasAllWriteRight;

      public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

      public IComponentHook scopedHook;

      public bool hasChanges;

      [DebuggerNonUserCode]
      internal LoadingStateMapper(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading0, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook, bool hasChanges)
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.hook = hook;
        this.processApi = processApi;
        this.i18n = i18n;
        this.isLoading0 = isLoading0;
        this.isNew = isNew;
        this.hasAllWriteRight = hasAllWriteRight;
        this.toolDuploForm = toolDuploForm;
        this.scopedHook = scopedHook;
        this.hasChanges = hasChanges;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading)
      {
        // Uses a constant rather than a further bind because both inputs are already fixed plain
        // values at this point.
        return AValModule.constant<NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new SaveButtonClosure(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, i18n, isLoading0, isNew, hasAllWriteRight, toolDuploForm, scopedHook, hasChanges, isLoading).Invoke));
      }
    }

    /// <summary>
    /// Outer step of the two-level bind. For each has-changes value it binds the loading cell, so a
    /// change to either input yields a new button node.
    /// </summary>
    [Serializable]
    internal sealed class HasChangesBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<int, Unit>> onSaved;

      public FSharpOption<int> targetPlaceId;

      public FSharpOption<int> targetLocationId;

      public IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isLoading;

      public bool isNew;

      public bool hasAllWriteRight;

      public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

      public IComponentHook scopedHook;

      [DebuggerNonUserCode]
      internal HasChangesBinder(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook)
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.hook = hook;
        this.processApi = processApi;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.isNew = isNew;
        this.hasAllWriteRight = hasAllWriteRight;
        this.toolDuploForm = toolDuploForm;
        this.scopedHook = scopedHook;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool hasChanges)
      {
        // The bind reads from the same cell that LoadingStateMapper receives, so the bool it maps
        // always comes from that cell.
        return AValModule.bind<bool, NodeRenderFragment>(new LoadingStateMapper(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, i18n, isLoading, isNew, hasAllWriteRight, toolDuploForm, scopedHook, hasChanges), isLoading);
      }
    }

    /// <summary>
    /// Render function given to the DIComponent. The scopedHook it receives is the DIComponent's
    /// own hook, which is kept alongside the outer hook and passed down to the click handler.
    /// </summary>
    [Serializable]
    internal sealed class ScopedRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<int, Unit>> onSaved;

      public FSharpOption<int> targetPlaceId;

      public FSharpOption<int> targetLocationId;

      public IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isLoading;

      public bool isNew;

      public bool hasAllWriteRight;

      public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

      [DebuggerNonUserCode]
      internal ScopedRenderFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.hook = hook;
        this.processApi = processApi;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.isNew = isNew;
        this.hasAllWriteRight = hasAllWriteRight;
        this.toolDuploForm = toolDuploForm;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook)
      {
        // adapt.Run turns the adaptive node into a plain node that re-renders as the bound values
        // change. The result is already available, so it is wrapped in a completed task.
        return Task.FromResult<NodeRenderFragment>(Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new HasChangesBinder(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, i18n, isLoading, isNew, hasAllWriteRight, toolDuploForm, scopedHook), toolDuploForm.UseHasChanges())));
      }
    }

    /// <summary>
    /// Mounts the DIComponent that hosts the adaptive save button and passes it every value the
    /// button needs.
    /// </summary>
    [Serializable]
    internal sealed class DiComponentFragment
    {
      public FSharpFunc<Unit, Unit> onClose;

      public FSharpOption<FSharpFunc<int, Unit>> onSaved;

      public FSharpOption<int> targetPlaceId;

      public FSharpOption<int> targetLocationId;

      public IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public Fun.Blazor.I18n.I18n i18n;

      public ChangeableValue<bool> isLoading;

      public bool isNew;

      public bool hasAllWriteRight;

      public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

      public DiComponentFragment(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isLoading, bool isNew, bool hasAllWriteRight, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
      {
        this.onClose = onClose;
        this.onSaved = onSaved;
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.hook = hook;
        this.processApi = processApi;
        this.i18n = i18n;
        this.isLoading = isLoading;
        this.isNew = isNew;
        this.hasAllWriteRight = hasAllWriteRight;
        this.toolDuploForm = toolDuploForm;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Fun.Blazor.DIComponent<IComponentHook>>(index);
        int result = index + 1;
        string text = "DIComponent-";
        // A new Guid is drawn on each call, so the key differs on every render and Blazor's diff
        // treats the DIComponent as a new instance each time the parent renders.
        string text2 = Guid.NewGuid().ToString();
        Fun.Blazor.AttrRenderFragment argAttr = new Fun.Blazor.AttrRenderFragment(new KeyedRender(text + text2).Invoke);
        int newIndex = argAttr.Invoke(comp, builder, result);
        // SetKey does not use a sequence number, so RenderFn takes the number right after
        // OpenComponent. For example, index 10 gives OpenComponent at 10, RenderFn at 11, IsStatic
        // at 12, and a return value of 13.
        builder.AddAttribute(newIndex, "RenderFn", (object)new ScopedRenderFactory(onClose, onSaved, targetPlaceId, targetLocationId, hook, processApi, i18n, isLoading, isNew, hasAllWriteRight, toolDuploForm));
        int arg = newIndex + 1;
        builder.AddAttribute(arg, "IsStatic", false);
        int result2 = arg + 1;
        builder.CloseComponent();
        return result2;
      }
    }

    /// <summary>
    /// Attribute fragment that sets the Blazor key on the component currently open in the builder.
    /// </summary>
    [Serializable]
    internal sealed class KeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string key;

      public KeyFragment(string key)
      {
        this.key = key;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        // The index is returned unchanged because setting a key does not take a sequence number.
        return index;
      }
    }

    /// <summary>
    /// Runs when the hook's OnDispose fires and disposes the scope that ScopedNodeRenderFunc
    /// created.
    /// </summary>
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

      public override Unit Invoke(Unit _arg1)
      {
        // Guards against an empty option. Only Some values are built in this code, but the check
        // keeps the call valid for ValueNone.
        if (scope.IsValueSome)
        {
          scope.Item.Dispose();
        }

        // F# Unit is represented as null in compiled code, so null is the normal unit result.
        return null;
      }
    }

    /// <summary>
    /// Sets the three CascadingValue parameters and uses three sequence numbers: index i gives Name
    /// at i, IsFixed at i+1, Value at i+2, and a return value of i+3.
    /// </summary>
    [Serializable]
    internal sealed class ServicesFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IServiceProvider services;

      public ServicesFragment(IServiceProvider services)
      {
        this.services = services;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The cascade is given this name so that descendants can look the provider up by name
        // rather than only by type. IsFixed tells Blazor the value will not change, so descendants
        // are not re-notified.
        builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
        int arg = index + 1;
        builder.AddAttribute(arg, "IsFixed", true);
        int arg2 = arg + 1;
        builder.AddAttribute(arg2, "Value", (object)services);
        return arg2 + 1;
      }
    }

    /// <summary>
    /// Adapter that lets a NodeRenderFragment serve as a Blazor RenderFragment, using the captured
    /// component.
    /// </summary>
    [Serializable]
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

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Sequence numbers restart at 0 because a RenderFragment gets its own sequence frame.
        node.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a node in a CascadingValue&lt;IServiceProvider&gt; so that the node and its
    /// descendants see the provider set by servicesAttr.
    /// </summary>
    [Serializable]
    internal sealed class CascadingServicesFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment servicesAttr;

      public CascadingServicesFragment(NodeRenderFragment node, AttrRenderFragment servicesAttr)
      {
        this.node = node;
        this.servicesAttr = servicesAttr;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
        // The services attributes start one past OpenComponent; with ServicesFragment they use
        // index+1 to index+3.
        int newIndex = servicesAttr.Invoke(comp, builder, index + 1);
        // Child content goes in the next free slot (index+4 with ServicesFragment), and the method
        // returns index+5.
        builder.AddAttribute(newIndex, "ChildContent", (MulticastDelegate)new RenderFragment(new NodeRenderer(node, comp).Invoke));
        builder.CloseComponent();
        return newIndex + 1;
      }
    }

    /// <summary>
    /// Render function that gives a node its own DI scope for the lifetime of the hosting
    /// DIComponent.
    /// </summary>
    [Serializable]
    internal sealed class ScopedNodeRenderFunc : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [DebuggerNonUserCode]
      internal ScopedNodeRenderFunc(NodeRenderFragment node)
      {
        this.node = node;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        // The scope comes from the hook's provider, so its services are resolved as children of
        // the component's own scope.
        FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
        // Ties the scope's lifetime to the hook: the scope is disposed when the DIComponent's hook
        // raises OnDispose.
        CommonExtensions.AddToObservable<Unit>((IObservable<Unit>)hook.OnDispose, new ScopeDisposer(scope));
        Fun.Blazor.DslComponents.ServiceProviderHolder<IServiceProvider> value = new Fun.Blazor.DslComponents.ServiceProviderHolder<IServiceProvider>();
        FSharpValueOption<IServiceScope> fSharpValueOption = scope;
        // The scope is always present here, so the scope's provider is the one that is cascaded;
        // the hook's provider is only a fallback for ValueNone.
        IServiceProvider x = fSharpValueOption.IsValueSome ? fSharpValueOption.Item.ServiceProvider : hook.ServiceProvider;
        Fun.Blazor.AttrRenderFragment argAttr = new Fun.Blazor.AttrRenderFragment(new ServicesFragment(x).Invoke);
        // The completed task carries a node that cascades the scoped provider around the captured
        // node.
        return Task.FromResult<NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new CascadingServicesFragment(node, argAttr).Invoke));
      }
    }

    /// <summary>
    /// Mounts a DIComponent that renders the captured node inside its own service scope. Numbering
    /// and keying are the same as in DiComponentFragment, including a fresh Guid key on each
    /// render.
    /// </summary>
    [Serializable]
    internal sealed class DiComponentNodeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      public DiComponentNodeFragment(NodeRenderFragment node)
      {
        this.node = node;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<Fun.Blazor.DIComponent<IComponentHook>>(index);
        int result = index + 1;
        string text = "DIComponent-";
        string text2 = Guid.NewGuid().ToString();
        Fun.Blazor.AttrRenderFragment argAttr = new Fun.Blazor.AttrRenderFragment(new KeyFragment(text + text2).Invoke);
        int newIndex = argAttr.Invoke(comp, builder, result);
        // RenderFn creates a new scope each time the DIComponent calls it, and each scope is
        // released only through that hook's OnDispose.
        builder.AddAttribute(newIndex, "RenderFn", (object)new ScopedNodeRenderFunc(node));
        int arg = newIndex + 1;
        builder.AddAttribute(arg, "IsStatic", false);
        int result2 = arg + 1;
        builder.CloseComponent();
        return result2;
      }
    }

    [Serializable]
    internal sealed partial class FragmentSequence
    {
      /// <summary>
      /// The nodes to render in sequence, kept exactly as they were enumerated.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> fragments;

      public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }
    }

    /// <summary>
    /// Adapter that runs a fragment as a Blazor RenderFragment when its owning component is
    /// optional.
    /// </summary>
    [Serializable]
    internal sealed class ComponentFragmentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // A missing component becomes null through DefaultArg, so the fragment must handle a null
        // component; numbering starts at 0 in the new frame.
        fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
      }
    }
  }
}
