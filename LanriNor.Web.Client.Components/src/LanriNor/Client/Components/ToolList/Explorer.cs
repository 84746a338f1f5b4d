/*
 * Builds the Blazor render fragment for a tool-list explorer view and handles its navigation and
 * dialog events. `create` wraps `Props` in `DIComponentRenderer`, which opens a `DIComponent` and
 * gives it `AsyncPropsRenderFactory` as its render function. That factory receives the injected
 * hook, dialog service and `NavigationManager`. Unless `DialogMode` is set, it registers an
 * `AfterRenderTask`; in every case it returns `ToolListContentRenderer`, which emits a full-height
 * column holding a padded toolbar and the tool lists table. The location classes attach and detach
 * handlers on `NavigationManager.LocationChanged`, and `LocationChangeRelay` calls `Refresh` on
 * each event. `Props` holds four flags and compares, hashes and orders by their values alone.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Fun.Blazor;
using Fun.Blazor.Utils;
using MudBlazor;
using static LanriNor.Client.Share.Dialogs;
namespace LanriNor.Client.Components.ToolList
{
  public static partial class Explorer
  {
    /// <summary>
    /// Each call creates a new relay object, so the delegate it returns never equals one from an
    /// earlier call. To unsubscribe later, keep the exact delegate that was added, because removing
    /// a freshly built one leaves the old handler attached.
    /// </summary>
    internal static EventHandler<TArgs> CreateLocationHandler<TArgs>(IComponentHook hook, IDialogService dialog)
    {
      return new EventHandler<TArgs>(new LocationChangeRelay<TArgs>(hook, dialog).Invoke);
    }

    /// <summary>
    /// Nothing is rendered here. The returned fragment only writes to the render tree when
    /// Fun.Blazor invokes it with a builder and a starting sequence index.
    /// </summary>
    public static NodeRenderFragment create(Props props)
    {
      return new NodeRenderFragment(new DIComponentRenderer(props).Invoke);
    }

    /// <summary>
    /// Immutable, since the fields are set only in the constructor. Ordering compares the four
    /// flags in declaration order with false before true.
    /// </summary>
    [Serializable]
    public sealed class Props : IEquatable<Props>, IStructuralEquatable, IComparable<Props>, IComparable, IStructuralComparable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool autoPrintMarkReportValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool enableMutiSelectValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool saveFilterStateValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool dialogModeValue;

      public bool AutoPrintMarkReport
      {
        [DebuggerNonUserCode]
        get { return autoPrintMarkReportValue; }
      }

      public bool EnableMutiSelect
      {
        [DebuggerNonUserCode]
        get { return enableMutiSelectValue; }
      }

      public bool SaveFilterState
      {
        [DebuggerNonUserCode]
        get { return saveFilterStateValue; }
      }

      public bool DialogMode
      {
        [DebuggerNonUserCode]
        get { return dialogModeValue; }
      }

      public Props(bool autoPrintMarkReport, bool enableMutiSelect, bool saveFilterState, bool dialogMode)
      {
        this.autoPrintMarkReportValue = autoPrintMarkReport;
        this.enableMutiSelectValue = enableMutiSelect;
        this.saveFilterStateValue = saveFilterState;
        this.dialogModeValue = dialogMode;
      }

      /// <summary>
      /// A new instance is built on each access. Because `Equals` compares flags, two results still
      /// compare equal and hash alike.
      /// </summary>
      public static Props DefaultValue
      {
        get { return new Props(true, true, true, true); }
      }

      public override string ToString()
      {
        // Uses F# `%+A` structured formatting, so the text lists the record's fields rather than
        // the type name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Props, string>>(
          new PrintfFormat<FSharpFunc<Props, string>, Unit, string, string, Props>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Returns 1, 0 or -1. For example, (true, false) gives 1 and (false, true) gives -1.
      /// </summary>
      private static int CompareFlags(bool left, bool right)
      {
        return (left ? 1 : 0) - (right ? 1 : 0);
      }

      /// <summary>
      /// A null argument sorts before any instance. The first flag that differs decides the result;
      /// for example, (true, false, …) against (true, true, …) returns -1 at the second flag.
      /// </summary>
      public int CompareTo(Props obj)
      {
        if (obj == null)
          return 1;
        int result = CompareFlags(this.autoPrintMarkReportValue, obj.autoPrintMarkReportValue);
        if (result != 0)
          return result;
        result = CompareFlags(this.enableMutiSelectValue, obj.enableMutiSelectValue);
        if (result != 0)
          return result;
        result = CompareFlags(this.saveFilterStateValue, obj.saveFilterStateValue);
        if (result != 0)
          return result;
        return CompareFlags(this.dialogModeValue, obj.dialogModeValue);
      }

      public int CompareTo(object obj)
      {
        // A non-`Props` argument throws `InvalidCastException`, while null casts to null and
        // yields 1.
        return this.CompareTo((Props)obj);
      }

      public int CompareTo(object obj, IComparer comp)
      {
        // The comparer is ignored; ordering always uses the flag-by-flag comparison above.
        return this.CompareTo((Props)obj);
      }

      private static int MixHash(int hash, bool value)
      {
        // Each step adds the constant, the flag as 0 or 1, hash shifted left by 6 and hash shifted
        // right by 2. Arithmetic wraps silently in the default unchecked context. Starting from 0
        // with true gives -1640531527 + 1 = -1640531526.
        return -1640531527 + ((value ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      }

      /// <summary>
      /// Flags are folded in reverse declaration order, starting from 0, and the comparer is not
      /// used. Only the four flags feed the hash, so instances that are equal under `Equals` always
      /// hash the same.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        hash = MixHash(hash, this.dialogModeValue);
        hash = MixHash(hash, this.saveFilterStateValue);
        hash = MixHash(hash, this.enableMutiSelectValue);
        hash = MixHash(hash, this.autoPrintMarkReportValue);
        return hash;
      }

      public override int GetHashCode()
      {
        // The generic comparer is passed through but has no effect on the result.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(Props obj, IEqualityComparer comp)
      {
        // Delegates to the plain flag comparison; the comparer does not take part.
        return this.Equals(obj);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        Props other = obj as Props;
        // Null or any non-`Props` object returns false without calling the typed overload.
        return other != null && this.Equals(other, comp);
      }

      public bool Equals(Props obj)
      {
        // A null argument is never equal. Otherwise all four flags must match.
        if (obj == null)
          return false;
        return this.autoPrintMarkReportValue == obj.autoPrintMarkReportValue
          && this.enableMutiSelectValue == obj.enableMutiSelectValue
          && this.saveFilterStateValue == obj.saveFilterStateValue
          && this.dialogModeValue == obj.dialogModeValue;
      }

      public override bool Equals(object obj)
      {
        Props other = obj as Props;
        return other != null && this.Equals(other);
      }
    }

    [Serializable]
    internal sealed class KeySetter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeySetter(string key) => this.Key = key;

      /// <summary>
      /// `SetKey` applies to the element or component currently open on the builder, so it must run
      /// right after it is opened. It uses no sequence number, which is why the index comes back
      /// unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(Key);
        return index;
      }
    }

    [Serializable]
    internal sealed class DialogCloseAction : FSharpFunc<Unit, Unit>
    {
      public IComponentHook hook;
      public FunDialogProps ctx;

      [DebuggerNonUserCode]
      internal DialogCloseAction(IComponentHook hook, FunDialogProps ctx)
      {
        this.hook = hook;
        this.ctx = ctx;
      }

      /// <summary>
      /// The dialog is closed first, and only then does navigation run with no selected tool list
      /// number. Returning null is how F# represents unit.
      /// </summary>
      public override Unit Invoke(Unit arg)
      {
        ctx.Close.Invoke(null);
        Hooks.NavigateWithSelectedToolListNr(hook, null);
        return null;
      }
    }

    [Serializable]
    internal sealed class DialogRenderer : FSharpFunc<FunDialogProps, NodeRenderFragment>
    {
      public IComponentHook hook;
      public int toolListNr;

      [DebuggerNonUserCode]
      internal DialogRenderer(IComponentHook hook, int toolListNr)
      {
        this.hook = hook;
        this.toolListNr = toolListNr;
      }

      /// <summary>
      /// Each invocation builds a fresh close action bound to this dialog's context. The list
      /// number is wrapped in `Some`, and the last two arguments are passed as null.
      /// </summary>
      public override NodeRenderFragment Invoke(FunDialogProps ctx)
      {
        return ToolListDetail.Dialog(new DialogCloseAction(hook, ctx), FSharpOption<int>.Some(toolListNr), null, null);
      }
    }

    [Serializable]
    internal sealed class LocationChangeRelay<TArgs>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponentHook hook;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IDialogService dialog;

      public LocationChangeRelay(IComponentHook hook, IDialogService dialog)
      {
        this.hook = hook;
        this.dialog = dialog;
      }

      /// <summary>
      /// `EventHandler` returns void, so `Refresh` is started and its task is not awaited here. The
      /// handler can therefore return before the refresh completes.
      /// </summary>
      internal void Invoke(object sender, TArgs args)
      {
        Task<Unit> unitTask = Explorer.Refresh(this.hook, this.dialog, (Unit)null);
      }
    }

    [Serializable]
    internal sealed class LocationHandlerAdder : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
    {
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal LocationHandlerAdder(NavigationManager nav)
      {
        this.nav = nav;
      }

      /// <summary>
      /// Multicast delegate rules apply: adding the same delegate twice subscribes it twice.
      /// </summary>
      public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
      {
        this.nav.LocationChanged += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LocationHandlerRemover : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
    {
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal LocationHandlerRemover(NavigationManager nav)
      {
        this.nav = nav;
      }

      public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
      {
        // Removes one matching occurrence of the delegate. An unequal delegate instance leaves the
        // subscription untouched.
        this.nav.LocationChanged -= eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LocationEventForwarder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

      public LocationEventForwarder(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      /// <summary>
      /// `InvokeFast` applies the curried F# callback to both the sender and the args in one call,
      /// rather than invoking it twice.
      /// </summary>
      internal void Invoke(object sender, LocationChangedEventArgs args)
      {
        FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
    }

    [Serializable]
    internal sealed class LocationEventForwarderFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>
    {
      /// <summary>
      /// Stateless, so a single shared instance serves every call.
      /// </summary>
      internal static readonly LocationEventForwarderFactory Instance = new LocationEventForwarderFactory();

      [DebuggerNonUserCode]
      internal LocationEventForwarderFactory()
      {
      }

      public override EventHandler<LocationChangedEventArgs> Invoke(
        FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
      {
        // Each call wraps the callback in a new forwarder, giving a new delegate identity.
        return new EventHandler<LocationChangedEventArgs>(new LocationEventForwarder(callback).Invoke);
      }
    }

    [Serializable]
    internal sealed class LocationHandlerAdderEvent : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
    {
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal LocationHandlerAdderEvent(NavigationManager nav)
      {
        this.nav = nav;
      }

      public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
      {
        // Same subscription behaviour as `LocationHandlerAdder`; this copy is the one
        // `LocationHandlerDisposer` uses.
        this.nav.LocationChanged += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LocationHandlerRemoverEvent : FSharpFunc<EventHandler<LocationChangedEventArgs>, Unit>
    {
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal LocationHandlerRemoverEvent(NavigationManager nav)
      {
        this.nav = nav;
      }

      public override Unit Invoke(EventHandler<LocationChangedEventArgs> eventDelegate)
      {
        // Same unsubscription behaviour as `LocationHandlerRemover`, used through the disposer's
        // event wrapper.
        this.nav.LocationChanged -= eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LocationEventForwarderAlt
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback;

      public LocationEventForwarderAlt(FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, LocationChangedEventArgs args)
      {
        FSharpFunc<object, LocationChangedEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
    }

    [Serializable]
    internal sealed class LocationEventForwarderFactoryAlt : FSharpFunc<FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>>, EventHandler<LocationChangedEventArgs>>
    {
      internal static readonly LocationEventForwarderFactoryAlt Instance = new LocationEventForwarderFactoryAlt();

      [DebuggerNonUserCode]
      internal LocationEventForwarderFactoryAlt()
      {
      }

      public override EventHandler<LocationChangedEventArgs> Invoke(
        FSharpFunc<object, FSharpFunc<LocationChangedEventArgs, Unit>> callback)
      {
        // Mirrors `LocationEventForwarderFactory`; only the disposer path uses it.
        return new EventHandler<LocationChangedEventArgs>(new LocationEventForwarderAlt(callback).Invoke);
      }
    }

    [Serializable]
    internal sealed class LocationHandlerDisposer : FSharpFunc<Unit, Unit>
    {
      public NavigationManager nav;
      public EventHandler<LocationChangedEventArgs> handler;

      [DebuggerNonUserCode]
      internal LocationHandlerDisposer(NavigationManager nav, EventHandler<LocationChangedEventArgs> handler)
      {
        this.nav = nav;
        this.handler = handler;
      }

      public override Unit Invoke(Unit arg)
      {
        // `CreateEvent` builds an F# event view from the add, remove and wrap functions.
        // `RemoveHandler` then goes through `LocationHandlerRemoverEvent`, so it detaches from
        // `nav.LocationChanged` only if `handler` equals the delegate that was added.
        IDelegateEvent<EventHandler<LocationChangedEventArgs>> delegateEvent = RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>(new LocationHandlerAdderEvent(this.nav), new LocationHandlerRemoverEvent(this.nav), LocationEventForwarderFactoryAlt.Instance);
        delegateEvent.RemoveHandler(this.handler);
        return (Unit)null;
      }
    }

    [Serializable]
    internal sealed partial class AfterRenderTask : FSharpFunc<Unit, Task>
    {
      /// <summary>
      /// Captures the hook, dialog service and navigation manager so work can run after rendering
      /// without resolving them again.
      /// </summary>
      public IComponentHook hook;
      public IDialogService dialog;
      public NavigationManager nav;

      [DebuggerNonUserCode]
      internal AfterRenderTask(IComponentHook hook, IDialogService dialog, NavigationManager nav)
      {
        this.hook = hook;
        this.dialog = dialog;
        this.nav = nav;
      }
    }

    [Serializable]
    internal sealed class ToolListContentRenderer
    {
      public Props props;

      public ToolListContentRenderer(Props props) => this.props = props;

      /// <summary>
      /// Sequence numbers are assigned in order. With index 0: outer div 0, its style 1, inner div
      /// 2, inner style 3, toolbar from 4. The table starts at whatever index the toolbar returns,
      /// and the table's returned index is passed back to the caller.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        int num1 = 1;
        // The pooled builder is returned in `finally`, so it goes back to the pool even if
        // `AddAttribute` throws. `ToString` runs inside `try`, before the return.
        StringBuilder sb1 = Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(index + num1, "style",
          (sb1.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex")
          .Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ")
          .Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; ")).ToString());
        }
        finally
        {
          Internal.stringBuilderPool.Return(sb1);
        }
        int index1 = index + num1 + 1;
        builder.OpenElement(index1, ((IElementBuilder)DslElements_generated.div).Name);
        StringBuilder sb2 = Internal.stringBuilderPool.Get();
        try
        {
          // Produces the inline style `padding: 8px 4px; `.
          builder.AddAttribute(index1 + 1, "style", (sb2.Append("padding: ").Append(8).Append("px ").Append(4).Append("px; ")).ToString());
        }
        finally
        {
          Internal.stringBuilderPool.Return(sb2);
        }
        int nr = Toolbar.toolbar.Invoke(comp, builder, index1 + 2);
        // Closes only the padded inner div, which makes the table a sibling of the toolbar wrapper
        // inside the outer column.
        builder.CloseElement();
        int index3 = nr;
        // The argument order differs from the `Props` constructor order: multi-select, save
        // filter, auto print, dialog mode. Keep it aligned with the table's parameters when
        // editing.
        int index4 = ToolListsTable.toolListsTable(this.props.EnableMutiSelect, this.props.SaveFilterState, this.props.AutoPrintMarkReport, this.props.DialogMode).Invoke(comp, builder, index3);
        // Closes the outer column div opened at the start, balancing the two `OpenElement` calls.
        builder.CloseElement();
        return index4;
      }
    }

    [Serializable]
    internal sealed class AsyncPropsRenderFactory : FSharpFunc<Tuple<IComponentHook, IDialogService, NavigationManager>, Task<NodeRenderFragment>>
    {
      public Props props;

      [DebuggerNonUserCode]
      internal AsyncPropsRenderFactory(Props props)
      {
        this.props = props;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IDialogService, NavigationManager> x)
      {
        IComponentHook component = x.Item1;
        IDialogService dialog = x.Item2;
        NavigationManager nav = x.Item3;
        // In dialog mode no after-render task is registered, so only the content fragment is
        // produced.
        if (!this.props.DialogMode)
        {
          component.AddFirstAfterRenderTask(new AfterRenderTask(component, dialog, nav));
        }
        NodeRenderFragment nodeRenderFragment1 = new NodeRenderFragment(new ToolListContentRenderer(this.props).Invoke);
        // Nothing is awaited, so an already completed task carries the fragment.
        return Task.FromResult<NodeRenderFragment>(nodeRenderFragment1);
      }
    }

    [Serializable]
    internal sealed class DIComponentRenderer
    {
      public Props props;

      public DIComponentRenderer(Props props) => this.props = props;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The type argument decides which three services the `DIComponent` resolves and passes to
        // `RenderFn` as a tuple, in this order.
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IDialogService, NavigationManager>>>(index);
        int attrIndex1 = index + 1;
        // A new GUID is generated every time this fragment runs. Under Blazor's keyed diffing, a
        // changed key replaces the component instance instead of updating the existing one.
        AttrRenderFragment attrRenderFragment = new AttrRenderFragment(new KeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
        // The key setter consumes no sequence number, so `RenderFn` reuses index + 1. With index
        // 10: component 10, `RenderFn` 11, `IsStatic` 12, and 13 is returned.
        int attrIndex2 = attrRenderFragment.Invoke(comp, builder, attrIndex1);
        builder.AddAttribute(attrIndex2, "RenderFn", (object)new AsyncPropsRenderFactory(this.props));
        int index1 = attrIndex2 + 1;
        builder.AddAttribute(index1, "IsStatic", (object)false);
        int index2 = index1 + 1;
        builder.CloseComponent();
        return index2;
      }
    }
  }
}
