/*
 * Builds the CNC archive manager page as a Fun.Blazor render tree whose content follows the
 * selected folder's loading state. A DI-backed component supplies the component hook and
 * NavigationManager to a render function. That function registers setup to run after the first
 * render and returns an adaptive fragment bound to the selected-folder cell. On first render the
 * folder filter is loaded and a LocationChanged handler is attached that refreshes from the URL;
 * the same handler instance is detached when the hook is disposed. Every render fragment takes a
 * sequence index, emits frames and returns the next free index, so fragments chain by passing that
 * integer along.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;
using System;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.CNC.CNCArchiveManager;

[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class CNCArchiveManager
{
  /// <summary>
  /// Each call wraps the hook in a new HookEventHandler and returns a new delegate bound to it.
  /// Delegate removal only matches an equal delegate, so the caller must keep the returned instance
  /// if it later needs to unsubscribe. AfterRenderSubscriber does this by passing the same handler
  /// to DisposeLocationUnsubscriber.
  /// </summary>
  internal static EventHandler<TArgs> CreateLocationHandler<TArgs>(IComponentHook hook)
  {
    return new EventHandler<TArgs>(new CNCArchiveManager.HookEventHandler<TArgs>(hook).Invoke);
  }

  /// <summary>
  /// Attribute fragment that puts a key on the component or element most recently opened. It emits
  /// no sequenced frame, so Invoke hands the index back unchanged.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class KeySetter
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public string Key;

    public KeySetter(string key)
    {
      this.Key = key;
    }

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      // SetKey applies to the frame just opened, so this fragment must run directly after
      // OpenComponent or OpenElement, before any attribute is added, as DIComponentRenderer does.
      builder.SetKey((object) this.Key);
      return index;
    }
  }

  /// <summary>
  /// Adapts the hook to the EventHandler shape. The sender and event args are ignored, and every
  /// raised event triggers RefreshFromLocation for the captured hook.
  /// </summary>
  [System.Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class HookEventHandler<TArgs>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public IComponentHook hook;

    public HookEventHandler(IComponentHook hook) => this.hook = hook;

    internal void Invoke(object sender, TArgs args)
    {
      // The task is kept in a local and not awaited, so the handler returns without waiting for
      // the refresh to finish.
      Task<Microsoft.FSharp.Core.Unit> task = CNCArchiveManager.RefreshFromLocation(this.hook, null);
    }
  }

  /// <summary>
  /// Deferred assignment: it captures a target cell and a form value, and writes the form into the
  /// cell only when invoked with unit.
  /// </summary>
  [Serializable]
  internal sealed class ValueSetter : FSharpFunc<Unit, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharp.Data.Adaptive.ChangeableValue<AdaptiveForm<NCFolderFilter, string>> @this;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AdaptiveForm<NCFolderFilter, string> Form;

    public override Unit Invoke(Unit unitVar0)
    {
      this.@this.Value = this.Form;
      return (Unit) null;
    }
  }

  [Serializable]
  internal sealed partial class FilterResultHandler : 
    FSharpFunc<FSharpOption<NCFolderFilter>, Unit>
  {
    /// <summary>
    /// Result callback handed to Hooks.LoadFolderFilter. It receives the loaded filter as an option
    /// and is tied to the hook it was created with.
    /// </summary>
    public IComponentHook hook;

    [System.Diagnostics.DebuggerNonUserCode]
    internal FilterResultHandler(IComponentHook hook) => this.hook = hook;
  }

  /// <summary>
  /// Subscribe half of the event wrapper that AfterRenderSubscriber builds over
  /// NavigationManager.LocationChanged.
  /// </summary>
  [Serializable]
  internal sealed class AddLocationHandler : 
    FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
  {
    public Microsoft.AspNetCore.Components.NavigationManager nav;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddLocationHandler(Microsoft.AspNetCore.Components.NavigationManager nav) => this.nav = nav;

    public override Unit Invoke(
      EventHandler<LocationChangedEventArgs> eventDelegate)
    {
      this.nav.LocationChanged += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe half of the same wrapper. Removal only takes effect when the delegate equals one
  /// that was added earlier.
  /// </summary>
  [Serializable]
  internal sealed class RemoveLocationHandler : 
    FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
  {
    public Microsoft.AspNetCore.Components.NavigationManager nav;

    [System.Diagnostics.DebuggerNonUserCode]
    internal RemoveLocationHandler(Microsoft.AspNetCore.Components.NavigationManager nav) => this.nav = nav;

    public override Unit Invoke(
      EventHandler<LocationChangedEventArgs> eventDelegate)
    {
      this.nav.LocationChanged -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Turns a curried F# callback (sender, then args) into a method with the EventHandler signature.
  /// InvokeFast passes both arguments in a single call instead of applying them one at a time.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class LocationForwarder
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

    public LocationForwarder(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(
      object delegateArg0,
      LocationChangedEventArgs delegateArg1)
    {
      FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Conversion function that the event wrapper uses to turn F# callbacks into EventHandler
  /// delegates. It holds no state, so one shared Instance serves every wrapper.
  /// </summary>
  [Serializable]
  internal sealed class LocationForwarderFactory : 
    FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, 
    EventHandler<LocationChangedEventArgs>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LocationForwarderFactory()
    {
    }

    public override EventHandler<LocationChangedEventArgs> Invoke(
      FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
    {
      return new EventHandler<LocationChangedEventArgs>(new CNCArchiveManager.LocationForwarder(callback).Invoke);
    }

    internal static readonly CNCArchiveManager.LocationForwarderFactory Instance = new CNCArchiveManager.LocationForwarderFactory();
  }

  /// <summary>
  /// Subscribe function for the event wrapper built in DisposeLocationUnsubscriber. It targets the
  /// same NavigationManager.LocationChanged event as AddLocationHandler.
  /// </summary>
  [Serializable]
  internal sealed class AddDisposeLocationHandler : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
  {
    public Microsoft.AspNetCore.Components.NavigationManager nav;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AddDisposeLocationHandler(Microsoft.AspNetCore.Components.NavigationManager nav) => this.nav = nav;

    public override Unit Invoke(
      EventHandler<LocationChangedEventArgs> eventDelegate)
    {
      this.nav.LocationChanged += eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Unsubscribe function for the dispose-time wrapper. DisposeLocationUnsubscriber reaches it
  /// through RemoveHandler, which results in LocationChanged -= handler.
  /// </summary>
  [Serializable]
  internal sealed class RemoveDisposeLocationHandler : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
  {
    public Microsoft.AspNetCore.Components.NavigationManager nav;

    [System.Diagnostics.DebuggerNonUserCode]
    internal RemoveDisposeLocationHandler(Microsoft.AspNetCore.Components.NavigationManager nav) => this.nav = nav;

    public override Unit Invoke(
      EventHandler<LocationChangedEventArgs> eventDelegate)
    {
      this.nav.LocationChanged -= eventDelegate;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Same curried-to-delegate forwarding as LocationForwarder, used by the dispose-time event
  /// wrapper.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class LocationForwarderAlt
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

    public LocationForwarderAlt(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(
      object delegateArg0,
      LocationChangedEventArgs delegateArg1)
    {
      FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(this.callback, delegateArg0, delegateArg1);
    }
  }

  /// <summary>
  /// Stateless conversion function for the dispose-time wrapper, shared through its single
  /// Instance.
  /// </summary>
  [Serializable]
  internal sealed class LocationForwarderAltFactory : 
    FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, 
    EventHandler<LocationChangedEventArgs>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal LocationForwarderAltFactory()
    {
    }

    public override EventHandler<LocationChangedEventArgs> Invoke(
      FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
    {
      return new EventHandler<LocationChangedEventArgs>(new CNCArchiveManager.LocationForwarderAlt(callback).Invoke);
    }

    internal static readonly CNCArchiveManager.LocationForwarderAltFactory Instance = new CNCArchiveManager.LocationForwarderAltFactory();
  }

  [Serializable]
  internal sealed class DisposeLocationUnsubscriber : FSharpFunc<Unit, Unit>
  {
    public Microsoft.AspNetCore.Components.NavigationManager nav;
    /// <summary>
    /// Must be the same delegate instance that AfterRenderSubscriber added. A freshly created
    /// HookEventHandler delegate would not compare equal, and the subscription would stay in place.
    /// </summary>
    public EventHandler<LocationChangedEventArgs> handler;

    [System.Diagnostics.DebuggerNonUserCode]
    internal DisposeLocationUnsubscriber(Microsoft.AspNetCore.Components.NavigationManager nav, EventHandler<LocationChangedEventArgs> handler)
    {
      this.nav = nav;
      this.handler = handler;
    }

    /// <summary>
    /// Builds a new event wrapper over nav.LocationChanged and calls RemoveHandler with the stored
    /// handler. The wrapper is only a view over the event, so removing through a different wrapper
    /// object still detaches the delegate added earlier.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      ((Microsoft.FSharp.Control.IDelegateEvent<EventHandler<LocationChangedEventArgs>>) Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>((FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>) new CNCArchiveManager.AddDisposeLocationHandler(this.nav), (FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>) new CNCArchiveManager.RemoveDisposeLocationHandler(this.nav), (FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>) CNCArchiveManager.LocationForwarderAltFactory.Instance)).RemoveHandler(this.handler);
      return (Unit) null;
    }
  }

  /// <summary>
  /// Work handed to Hooks.OnAfterFirstRender. It starts loading the selected folder detail for the
  /// captured hook.
  /// </summary>
  [Serializable]
  internal sealed class InitialRenderAction : FSharpFunc<Unit, Unit>
  {
    public IComponentHook hook;

    [System.Diagnostics.DebuggerNonUserCode]
    internal InitialRenderAction(IComponentHook hook) => this.hook = hook;

    public override Unit Invoke(Unit unitVar0)
    {
      // The task from LoadSelectedFolderDetail is not awaited, so this action returns as soon as
      // the call hands back its task.
      Task<Unit> result = Hooks.LoadSelectedFolderDetail(this.hook, FSharpOption<bool>.Some(true), null, null);
      return (Unit) null;
    }
  }

  /// <summary>
  /// Setup that DetailPageProvider attaches to the hook's OnFirstAfterRender. It holds the hook and
  /// the NavigationManager, which the location subscription needs.
  /// </summary>
  [Serializable]
  internal sealed class AfterRenderSubscriber : FSharpFunc<Unit, Unit>
  {
    public IComponentHook hook;
    public Microsoft.AspNetCore.Components.NavigationManager nav;

    [System.Diagnostics.DebuggerNonUserCode]
    internal AfterRenderSubscriber(IComponentHook hook, Microsoft.AspNetCore.Components.NavigationManager nav)
    {
      this.hook = hook;
      this.nav = nav;
    }

    /// <summary>
    /// Steps in order: load the filter with a result callback, create one location handler,
    /// subscribe it, register its removal on dispose, then queue the folder-detail load. The
    /// dispose registration must receive the same handler that was subscribed.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      // The adaptive value returned here is not read in this method. The loaded filter reaches the
      // page only through FilterResultHandler.
      FSharp.Data.Adaptive.IAdaptiveValue<Fun.Result.LoadingState<NCFolderFilter>> filter = Hooks.LoadFolderFilter(this.hook, null, FSharpOption<FSharpFunc<FSharpOption<NCFolderFilter>, Unit>>.Some((FSharpFunc<FSharpOption<NCFolderFilter>, Unit>) new CNCArchiveManager.FilterResultHandler(this.hook)));
      EventHandler<LocationChangedEventArgs> handler = CNCArchiveManager.CreateLocationHandler<LocationChangedEventArgs>(this.hook);
      ((Microsoft.FSharp.Control.IDelegateEvent<EventHandler<LocationChangedEventArgs>>) Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>((FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>) new CNCArchiveManager.AddLocationHandler(this.nav), (FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>) new CNCArchiveManager.RemoveLocationHandler(this.nav), (FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>) CNCArchiveManager.LocationForwarderFactory.Instance)).AddHandler(handler);
      // NavigationManager can outlive this component. Removing the handler when the hook disposes
      // stops later navigations from calling RefreshFromLocation on a hook that is gone.
      Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>((IObservable<Unit>) this.hook.OnDispose, (FSharpFunc<Unit, Unit>) new CNCArchiveManager.DisposeLocationUnsubscriber(this.nav, handler));
      LanriNor.Client.Components.Hooks.OnAfterFirstRender(this.hook, (FSharpFunc<Unit, Unit>) new CNCArchiveManager.InitialRenderAction(this.hook));
      return (Unit) null;
    }
  }

  /// <summary>
  /// Sets ListDetail's SelectedItem parameter. A null field means None, meaning nothing is
  /// selected.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class SelectedItemRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpOption<NCFolderDetail> SelectedFolder;

    public SelectedItemRenderer(FSharpOption<NCFolderDetail> selectedFolder) => this.SelectedFolder = selectedFolder;

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      builder.AddAttribute(index, "SelectedItem", (object) this.SelectedFolder);
      // One attribute frame consumes one sequence number, so the next fragment continues at index
      // + 1.
      return index + 1;
    }
  }

  [Serializable]
  internal sealed partial class LoadingStateSetter : FSharpFunc<Unit, Unit>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<NCFolderDetail>> @this;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Fun.Result.LoadingState<NCFolderDetail> NewState;

    /// <summary>
    /// Writes the captured state into the cell. LoadingStateResetter runs this through
    /// TransactionModule.transact, so dependent adaptive values see the change as one update.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      this.@this.Value = this.NewState;
      return (Unit) null;
    }
  }

  /// <summary>
  /// Value passed to ListDetail as its UnSelect callback. Invoking it clears the selection by
  /// putting the selected-folder cell back to NotStartYet.
  /// </summary>
  [Serializable]
  internal sealed class LoadingStateResetter : FSharpFunc<Unit, Unit>
  {
    public IComponentHook hook;

    [System.Diagnostics.DebuggerNonUserCode]
    internal LoadingStateResetter(IComponentHook hook) => this.hook = hook;

    public override Unit Invoke(Unit unitVar0)
    {
      // The cell comes from the same Hooks.CreateSelectedFolderDetail call that DetailPageProvider
      // binds the page to. With NotStartYet, ListDetailRenderer passes None as SelectedItem and
      // LoadingRegionRenderer shows no loader.
      FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<NCFolderDetail>> selectedFolder = Hooks.CreateSelectedFolderDetail(this.hook);
      Fun.Result.LoadingState<NCFolderDetail> notStartYet = Fun.Result.LoadingState<NCFolderDetail>.NotStartYet;
      return TransactionModule.transact<Unit>((FSharpFunc<Unit, Unit>) new CNCArchiveManager.LoadingStateSetter(selectedFolder, notStartYet));
    }
  }

  /// <summary>
  /// Chaining attribute fragment: it runs the wrapped fragment first, then adds UnSelect at the
  /// index that fragment returned. Wrapping fragments this way emits attributes from the innermost
  /// wrapper outward.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class UnSelectRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> UnSelectHandler;

    public UnSelectRenderer(
      AttrRenderFragment render,
      FSharpFunc<Unit, Unit> unSelectHandler)
    {
      this.render = render;
      this.UnSelectHandler = unSelectHandler;
    }

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      int index1 = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(index1, "UnSelect", (object) this.UnSelectHandler);
      return index1 + 1;
    }
  }

  /// <summary>
  /// Wraps the previous fragment and then sets IsListOnLeft to true on the ListDetail component.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ListOnLeftRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public ListOnLeftRenderer(AttrRenderFragment render) => this.render = render;

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      int index1 = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(index1, "IsListOnLeft", (object) true);
      return index1 + 1;
    }
  }

  /// <summary>
  /// Maps each folder to its NameValue. TitleStr receives this as the text to show for each item.
  /// </summary>
  [Serializable]
  internal sealed class FolderAnnotationSelector : FSharpFunc<NCFolderDetail, string>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal FolderAnnotationSelector()
    {
    }

    public override string Invoke(NCFolderDetail x) => x.NameValue;

    internal static readonly CNCArchiveManager.FolderAnnotationSelector Instance = new CNCArchiveManager.FolderAnnotationSelector();
  }

  /// <summary>
  /// Wraps the previous fragment and supplies the List parameter. The list comes from
  /// NCFolderListView.ncFolderList, not from the hook or the selected state.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ListRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;

    public ListRenderer(AttrRenderFragment render) => this.render = render;

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      int index1 = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(index1, "List", (object) NCFolderListView.ncFolderList);
      return index1 + 1;
    }
  }

  /// <summary>
  /// Wraps the previous fragment and supplies ListWidth as an option. ListDetailRenderer passes
  /// Some 250.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ListWidthRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public AttrRenderFragment render;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Microsoft.FSharp.Core.FSharpOption<int> ListWidth;

    public ListWidthRenderer(
      AttrRenderFragment render,
      Microsoft.FSharp.Core.FSharpOption<int> listWidth)
    {
      this.render = render;
      this.ListWidth = listWidth;
    }

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      int index1 = this.render.Invoke(comp, builder, index);
      builder.AddAttribute(index1, "ListWidth", (object) this.ListWidth);
      return index1 + 1;
    }
  }

  /// <summary>
  /// Renders the detail pane for one folder: a padded div holding the folder detail view, a
  /// vertical spacer, the folder toolbar, another spacer and the files table, in that order.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class FolderDetailRenderer
  {
    public NCFolderDetail ncFolder;

    public FolderDetailRenderer(NCFolderDetail ncFolder) => this.ncFolder = ncFolder;

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      builder.OpenElement(index, ((IElementBuilder) DslElements_generated.div).Name);
      // OpenElement consumed index, so the next frame starts at index + 1.
      int index1 = index + 1;
      // The StringBuilder is borrowed from a shared pool. ToString runs inside the try, so the
      // style string is complete before the finally returns the builder for reuse. The style
      // produced is "padding: 10px; ".
      StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(index1, "style", ((object) sb.Append("padding").Append(": ").Append(10).Append("px; ")).ToString());
      }
      finally
      {
        Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
      }
      // Each child fragment receives the index the previous one returned. That keeps sequence
      // numbers increasing whatever number of frames each child emits.
      int index2 = index1 + 1;
      NodeRenderFragment nodeRenderFragment1 = NCFolderDetailView.ncFolderDetail(this.ncFolder);
      int index3 = nodeRenderFragment1.Invoke(comp, builder, index2);
      int index4 = BasicControls.spaceV4.Invoke(comp, builder, index3);
      NodeRenderFragment nodeRenderFragment2 = NCFolderToolbar.FolderToolbarRenderer.Create(this.ncFolder, (Microsoft.FSharp.Core.FSharpOption<bool>) null);
      int index5 = nodeRenderFragment2.Invoke(comp, builder, index4);
      int index6 = BasicControls.spaceV4.Invoke(comp, builder, index5);
      int index7 = NCFilesTable.Create(this.ncFolder, (Microsoft.FSharp.Core.FSharpOption<bool>) null).Invoke(comp, builder, index6);
      // Closes the div opened above. index7 is the first free sequence number after all the
      // children.
      builder.CloseElement();
      return index7;
    }
  }

  /// <summary>
  /// Supplied as ListDetail's Detail parameter: given a folder, it returns a FolderDetailRenderer
  /// fragment for it. It is stateless and shared through Instance.
  /// </summary>
  [Serializable]
  internal sealed class FolderDetailRendererFactory : FSharpFunc<NCFolderDetail, NodeRenderFragment>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal FolderDetailRendererFactory()
    {
    }

    public override NodeRenderFragment Invoke(NCFolderDetail ncFolder)
    {
      return new NodeRenderFragment(new CNCArchiveManager.FolderDetailRenderer(ncFolder).Invoke);
    }

    internal static readonly CNCArchiveManager.FolderDetailRendererFactory Instance = new CNCArchiveManager.FolderDetailRendererFactory();
  }

  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed partial class ListDetailRenderer
  {
    public IComponentHook hook;
    /// <summary>
    /// Snapshot of the state at the time the fragment was built. A new ListDetailRenderer is made
    /// by SelectedFolderRenderFactory each time the state changes.
    /// </summary>
    public Fun.Result.LoadingState<NCFolderDetail> selectedNCFolder;

    public ListDetailRenderer(
      IComponentHook hook,
      Fun.Result.LoadingState<NCFolderDetail> selectedNCFolder,
      LanriNor.Client.Share.ListDetailBuilder<NCFolderDetail> listDetail)
    {
      this.hook = hook;
      this.selectedNCFolder = selectedNCFolder;
      this.listDetail = listDetail;
    }

    /// <summary>
    /// Opens a ListDetail component and builds its attributes as a chain of wrapping fragments.
    /// Only the outermost fragment is invoked; it runs the whole chain from the innermost outward.
    /// Detail is added last, then the component is closed.
    /// </summary>
    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      builder.OpenComponent<LanriNor.Client.Share.ListDetail<NCFolderDetail>>(index);
      int index1 = index + 1;
      LanriNor.Client.Share.ListDetailBuilder<NCFolderDetail> object1 = this.listDetail;
      FSharpOption<NCFolderDetail> some;
      // Only Loaded and Reloading carry a folder, so only those select an item. Any other state,
      // such as NotStartYet or Loading, yields None (null). During Reloading the old folder stays
      // selected while the loader shows.
      switch (this.selectedNCFolder.Tag)
      {
        case Fun.Result.LoadingState<NCFolderDetail>.Tags.Loaded:
          some = FSharpOption<NCFolderDetail>.Some(((Fun.Result.LoadingState<NCFolderDetail>.Loaded) this.selectedNCFolder).Item);
          break;
        case Fun.Result.LoadingState<NCFolderDetail>.Tags.Reloading:
          some = FSharpOption<NCFolderDetail>.Some(((Fun.Result.LoadingState<NCFolderDetail>.Reloading) this.selectedNCFolder).Item);
          break;
        default:
          some = (FSharpOption<NCFolderDetail>) null;
          break;
      }
      AttrRenderFragment attrRenderFragment1 = new AttrRenderFragment(new CNCArchiveManager.SelectedItemRenderer(some).Invoke);
      FSharpFunc<Unit, Unit> fsharpFunc = (FSharpFunc<Unit, Unit>) new CNCArchiveManager.LoadingStateResetter(this.hook);
      AttrRenderFragment attrRenderFragment2 = new AttrRenderFragment(new CNCArchiveManager.UnSelectRenderer(attrRenderFragment1, fsharpFunc).Invoke);
      // TitleStr on the builder wraps the IsListOnLeft fragment and adds the title selector. The
      // result continues the same chain.
      AttrRenderFragment attrRenderFragment3 = object1.TitleStr(new AttrRenderFragment(new CNCArchiveManager.ListOnLeftRenderer(attrRenderFragment2).Invoke), (FSharpFunc<NCFolderDetail, string>) CNCArchiveManager.FolderAnnotationSelector.Instance);
      AttrRenderFragment attrRenderFragment4 = new AttrRenderFragment(new CNCArchiveManager.ListRenderer(attrRenderFragment3).Invoke);
      FSharpOption<int> some1 = FSharpOption<int>.Some(250);
      AttrRenderFragment attrRenderFragment5 = new AttrRenderFragment(new CNCArchiveManager.ListWidthRenderer(attrRenderFragment4, some1).Invoke);
      FSharpFunc<NCFolderDetail, NodeRenderFragment> fsharpFunc1 = CNCArchiveManager.FolderDetailRendererFactory.Instance;
      // The index returned after all chained attributes is where Detail goes. The method returns
      // one past it.
      int index2 = attrRenderFragment5.Invoke(comp, builder, index1);
      builder.AddAttribute(index2, "Detail", (object) fsharpFunc1);
      int num = index2 + 1;
      builder.CloseComponent();
      return num;
    }
  }

  /// <summary>
  /// Shows a linear loader below the list while the selected folder is Loading or Reloading, and
  /// nothing in any other state.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class LoadingRegionRenderer
  {
    public Fun.Result.LoadingState<NCFolderDetail> selectedNCFolder;

    public LoadingRegionRenderer(Fun.Result.LoadingState<NCFolderDetail> selectedNCFolder)
    {
      this.selectedNCFolder = selectedNCFolder;
    }

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int sequence)
    {
      // The region gives the content its own sequence space, so the loader starts at 0. The outer
      // sequence advances by exactly one whether or not the loader is rendered.
      builder.OpenRegion(sequence);
      NodeRenderFragment nodeRenderFragment;
      switch (this.selectedNCFolder.Tag)
      {
        case Fun.Result.LoadingState<NCFolderDetail>.Tags.Loading:
        case Fun.Result.LoadingState<NCFolderDetail>.Tags.Reloading:
          nodeRenderFragment = Loader.linearLoader;
          break;
        default:
          nodeRenderFragment = (NodeRenderFragment) null;
          break;
      }
      NodeRenderFragment nodeRenderFragment1 = nodeRenderFragment;
      if (nodeRenderFragment1 != null)
        nodeRenderFragment1.Invoke(comp, builder, 0);
      builder.CloseRegion();
      return sequence + 1;
    }
  }

  /// <summary>
  /// Runs render1, then render2 at the index render1 returned, so the two fragments render one
  /// after the other.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class SequenceRenderer
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public NodeRenderFragment render2;

    public SequenceRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
    }
  }

  /// <summary>
  /// Holds the first fragment; given a second, it returns their sequence with render1 first.
  /// </summary>
  [Serializable]
  internal sealed class SequenceComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public NodeRenderFragment render1;

    [System.Diagnostics.DebuggerNonUserCode]
    internal SequenceComposer(NodeRenderFragment render1) => this.render1 = render1;

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      return new NodeRenderFragment(new CNCArchiveManager.SequenceRenderer(this.render1, render2).Invoke);
    }
  }

  /// <summary>
  /// Maps BoundValue so the result is render1 followed by BoundValue's current fragment. Used as
  /// the binder in SelectedFolderRenderFactory.
  /// </summary>
  [Serializable]
  internal sealed class RenderBinder : 
    FSharpFunc<NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> BoundValue;

    [System.Diagnostics.DebuggerNonUserCode]
    internal RenderBinder(FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> boundValue) => this.BoundValue = boundValue;

    public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(
      NodeRenderFragment render1)
    {
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, NodeRenderFragment>) new CNCArchiveManager.SequenceComposer(render1), this.BoundValue);
    }
  }

  [Serializable]
  internal sealed class SelectedFolderRenderFactory : 
    FSharpFunc<Fun.Result.LoadingState<NCFolderDetail>, 
    FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    [System.Diagnostics.DebuggerNonUserCode]
    internal SelectedFolderRenderFactory(IComponentHook hook) => this.hook = hook;

    /// <summary>
    /// For one loading state, builds the list-detail fragment and the loader region, both as
    /// constants, then binds them into list-detail followed by loader. Both inputs are constant, so
    /// the result changes only when the outer bind supplies a new state. A new ListDetailBuilder is
    /// made for each state.
    /// </summary>
    public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(
      Fun.Result.LoadingState<NCFolderDetail> selectedNCFolder)
    {
      FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CNCArchiveManager.ListDetailRenderer(this.hook, selectedNCFolder, new LanriNor.Client.Share.ListDetailBuilder<NCFolderDetail>()).Invoke));
      FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> adaptiveValue = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new CNCArchiveManager.LoadingRegionRenderer(selectedNCFolder).Invoke));
      return AValModule.bind<NodeRenderFragment, NodeRenderFragment>((FSharpFunc<NodeRenderFragment, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) new CNCArchiveManager.RenderBinder(adaptiveValue), val2);
    }
  }

  /// <summary>
  /// Render function given to DIComponent. It receives the hook and NavigationManager as a tuple.
  /// </summary>
  [Serializable]
  internal sealed class DetailPageProvider : FSharpFunc<Tuple<IComponentHook, Microsoft.AspNetCore.Components.NavigationManager>, Task<NodeRenderFragment>>
  {
    [System.Diagnostics.DebuggerNonUserCode]
    internal DetailPageProvider()
    {
    }

    public override Task<NodeRenderFragment> Invoke(
      Tuple<IComponentHook, Microsoft.AspNetCore.Components.NavigationManager> x)
    {
      IComponentHook firstArg = x.Item1;
      Microsoft.AspNetCore.Components.NavigationManager secondArg = x.Item2;
      Hooks.SetupPersistence(firstArg);
      // Loading the filter, subscribing to navigation and loading the folder detail all wait until
      // the first render has finished, through OnFirstAfterRender.
      Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>((IObservable<Unit>) firstArg.OnFirstAfterRender, (FSharpFunc<Unit, Unit>) new CNCArchiveManager.AfterRenderSubscriber(firstArg, secondArg));
      // Returns an already completed task, so the first render does no async work. The page
      // fragment is re-derived whenever the selected-folder cell changes, because the bind feeds
      // each new state through SelectedFolderRenderFactory.
      return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(AValModule.bind<Fun.Result.LoadingState<NCFolderDetail>, NodeRenderFragment>((FSharpFunc<Fun.Result.LoadingState<NCFolderDetail>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>) new CNCArchiveManager.SelectedFolderRenderFactory(firstArg), (FSharp.Data.Adaptive.IAdaptiveValue<Fun.Result.LoadingState<NCFolderDetail>>) Hooks.CreateSelectedFolderDetail(firstArg))));
    }

    internal static readonly CNCArchiveManager.DetailPageProvider Instance = new CNCArchiveManager.DetailPageProvider();
  }

  /// <summary>
  /// Opens the DIComponent that hosts the page, gives it a key, sets DetailPageProvider as its
  /// RenderFn and passes IsStatic as false.
  /// </summary>
  [Serializable]
  [System.Runtime.CompilerServices.SpecialName]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class DIComponentRenderer
  {
    internal static int Invoke(
      Microsoft.AspNetCore.Components.IComponent comp,
      Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
      int index)
    {
      builder.OpenComponent<DIComponent<Tuple<IComponentHook, Microsoft.AspNetCore.Components.NavigationManager>>>(index);
      int index1 = index + 1;
      // A new Guid is drawn each time this fragment runs. The key therefore differs from the one
      // in the previous render, and Blazor's diff treats the component as new, replacing the
      // earlier instance.
      AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new CNCArchiveManager.KeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
      int index2 = attrRenderFragment.Invoke(comp, builder, index1);
      // RenderFn uses the shared DetailPageProvider instance. Per-page state lives in the hook
      // that DIComponent passes in, not in the provider.
      builder.AddAttribute(index2, "RenderFn", (object) CNCArchiveManager.DetailPageProvider.Instance);
      int index3 = index2 + 1;
      builder.AddAttribute(index3, "IsStatic", (object) false);
      int num = index3 + 1;
      builder.CloseComponent();
      return num;
    }
  }
}
