/*
 * Builds a Blazor render fragment for a MudBlazor-based server status mask, driven by adaptive
 * values held in a Fun.Blazor global store. serverStatusMask hands back a fragment that opens a
 * DIComponent under a freshly generated key. The component's render function hooks a
 * StatusObserverAction onto the first after-render event. It then returns a fragment that binds
 * first to the shared store's i18n value and then to the "ServerStatus" entry.
 * InitializeStatusAction, ResetStatusAction and I18nBinder address the same "ServerStatus" key,
 * and the two actions also share "ServerStatusMsg". Each render helper writes frames from the
 * sequence index it receives and returns the next free index, so chained helpers keep sequence
 * numbers rising.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;

namespace LanriNor.Server.Starter.UI
{
  [AutoOpen]
  public static partial class ServerStatusMask
  {
    /// <summary>
    /// Curried entry point: the settings getter is passed as a function and not called here, and
    /// both arguments are captured into the renderer for later use.
    /// </summary>
    [CompilationArgumentCounts(new int[] {1, 1})]
    public static NodeRenderFragment serverStatusMask(bool checkImmediatly, FSharpFunc<Unit, Setting> getSetting)
    {
      // Nothing is rendered yet; the DIComponentRenderer instance becomes the fragment's delegate
      // and runs each time the fragment is rendered.
      return new NodeRenderFragment(new DIComponentRenderer(checkImmediatly, getSetting).Invoke);
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyedRenderFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;
      public KeyedRenderFragment(string key)
      {
        this.Key = key;
      }
      /// <summary>
      /// SetKey attaches the key to the component opened just before this call and uses no sequence
      /// number, so the incoming index is returned unchanged for the next attribute.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) Key);
        return index;
      }
    }
    [Serializable]
    internal sealed class SetStatusAction : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ChangeableValue<ServerStatus> Target;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ServerStatus Status;
      /// <summary>
      /// Writes the captured status into the captured changeable value; both fields are assigned
      /// directly, since there is no constructor.
      /// </summary>
      public override Unit Invoke(Unit unitVar0)
      {
        Target.Value = Status;
        // F# unit is represented as null in compiled code, so null is the normal return for these
        // unit functions.
        return null;
      }
    }
    [Serializable]
    internal sealed class InitializeStatusAction : FSharpFunc<Unit, Unit>
    {
      public IGlobalStore store;
      [DebuggerNonUserCode]
      internal InitializeStatusAction(IGlobalStore store)
      {
        this.store = store;
      }
      public override Unit Invoke(Unit unitVar0)
      {
        // Marks the server as running and stores a fixed message; ServerStatus is read with the
        // same key and NotStartedYet default as ResetStatusAction and I18nBinder, so all three
        // address one entry.
        store.CreateCVal<ServerStatus>("ServerStatus", ServerStatus.NotStartedYet).Value = ServerStatus.Running;
        store.CreateCVal<string>("ServerStatusMsg", "").Value = "Server is running";
        return null;
      }
    }
    [Serializable]
    internal sealed class ResetStatusAction : FSharpFunc<Unit, Unit>
    {
      public IGlobalStore store;
      public string Message;
      [DebuggerNonUserCode]
      internal ResetStatusAction(IGlobalStore store, string message)
      {
        this.store = store;
        this.Message = message;
      }
      public override Unit Invoke(Unit unitVar0)
      {
        // Puts the status back to NotStartedYet and stores the caller's message as the status
        // text, the reverse of InitializeStatusAction.
        store.CreateCVal<ServerStatus>("ServerStatus", ServerStatus.NotStartedYet).Value = ServerStatus.NotStartedYet;
        store.CreateCVal<string>("ServerStatusMsg", "").Value = Message;
        return null;
      }
    }
    [Serializable]
    internal sealed partial class StatusObserverAction : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// Flag carried in from serverStatusMask through DIComponentRenderer and
      /// DIComponentRenderFunc.
      /// </summary>
      public bool checkImmediatly;
      public FSharpFunc<Unit, Setting> getSetting;
      public IGlobalStore store;
      public IComponentHook hook;
      [DebuggerNonUserCode]
      internal StatusObserverAction(bool checkImmediatly, FSharpFunc<Unit, Setting> getSetting, IGlobalStore store, IComponentHook hook)
      {
        this.checkImmediatly = checkImmediatly;
        this.getSetting = getSetting;
        this.store = store;
        this.hook = hook;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class VisibilityAttributes
    {
      public bool isVisible;
      public VisibilityAttributes(bool isVisible)
      {
        this.isVisible = isVisible;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Sequence trace for index 5: Visible at 5, DarkBackground at 6, Absolute at 7, and 8 is
        // returned as the next free index.
        builder.AddAttribute(index, "Visible", isVisible);
        int num;
        int num2 = index + 1;
        builder.AddAttribute(num2, "DarkBackground", true);
        num = num2 + 1;
        builder.AddAttribute(num, "Absolute", true);
        return num + 1;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class AlignmentAttributes
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Fixed centred h6 primary styling, with the same numbering pattern: index 5 writes Align,
        // Typo and Color at 5, 6 and 7 and returns 8.
        builder.AddAttribute(index, "Align", (object)MudBlazor.Align.Center);
        int num;
        int num2 = index + 1;
        builder.AddAttribute(num2, "Typo", (object)MudBlazor.Typo.h6);
        num = num2 + 1;
        builder.AddAttribute(num, "Color", (object)MudBlazor.Color.Primary);
        return num + 1;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContent
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;
      public TextContent(string text)
      {
        this.Text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // A text node takes exactly one sequence slot, so index + 1 is returned.
        builder.AddContent(index, Text);
        return index + 1;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RootContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public RootContentRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        // The child fragment runs inside its own RenderFragment, which has a separate sequence
        // space, so numbering restarts at 0 here instead of continuing the parent's index.
        content.Invoke(comp, tb, 0);
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudTextRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      public MudTextRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Component opened at index; attribute frames start at index + 1.
        builder.OpenComponent<MudBlazor.MudText>(index);
        // The attribute fragment reports where it stopped, and ChildContent goes in that slot. For
        // index 0 with three attributes, those land at 1 to 3, ChildContent at 4, and 5 is
        // returned.
        int num = attributes.Invoke(comp, builder, index + 1);
        // ChildContent is a nested RenderFragment rather than inline frames, so MudText renders
        // the content itself.
        builder.AddAttribute(num, "ChildContent", new RenderFragment(new RootContentRenderer(content, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;
      public ContentRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }
      /// <summary>
      /// Same as RootContentRenderer: the child content restarts its sequence numbering at 0 within
      /// its own fragment.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        content.Invoke(comp, tb, 0);
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudOverlayRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attributes;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;
      public MudOverlayRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
      {
        this.attributes = attributes;
        this.content = content;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Same numbering scheme as MudTextRenderer, wrapping the content in a MudOverlay instead
        // of MudText.
        builder.OpenComponent<MudBlazor.MudOverlay>(index);
        int num = attributes.Invoke(comp, builder, index + 1);
        builder.AddAttribute(num, "ChildContent", new RenderFragment(new ContentRenderer(content, comp).Invoke));
        builder.CloseComponent();
        return num + 1;
      }
    }
    [Serializable]
    internal sealed partial class StatusI18nMapper : FSharpFunc<ServerStatus, IAdaptiveValue<NodeRenderFragment>>
    {
      public Fun.Blazor.I18n.I18n i18n;
      [DebuggerNonUserCode]
      internal StatusI18nMapper(Fun.Blazor.I18n.I18n i18n)
      {
        this.i18n = i18n;
      }
    }
    [Serializable]
    internal sealed class I18nBinder : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>
    {
      public IGlobalStore store;
      [DebuggerNonUserCode]
      internal I18nBinder(IGlobalStore store)
      {
        this.store = store;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n)
      {
        // bind reruns the mapper with the new status whenever the "ServerStatus" value changes,
        // and switches to the adaptive fragment it returns.
        return FSharp.Data.Adaptive.AValModule.bind<ServerStatus, NodeRenderFragment>(new StatusI18nMapper(i18n), store.CreateCVal<ServerStatus>("ServerStatus", ServerStatus.NotStartedYet));
      }
    }
    [Serializable]
    internal sealed class DIComponentRenderFunc : FSharpFunc<Tuple<IGlobalStore, IComponentHook>, Task<NodeRenderFragment>>
    {
      public bool checkImmediatly;
      public FSharpFunc<Unit, Setting> getSetting;
      [DebuggerNonUserCode]
      internal DIComponentRenderFunc(bool checkImmediatly, FSharpFunc<Unit, Setting> getSetting)
      {
        this.checkImmediatly = checkImmediatly;
        this.getSetting = getSetting;
      }
      /// <summary>
      /// The tuple's first item is the global store and the second is the component hook, in that
      /// order.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IGlobalStore, IComponentHook> x)
      {
        IGlobalStore store = x.Item1;
        IComponentHook hook = x.Item2;
        // The observer is registered before the fragment is returned, so it fires after the
        // component's first render and receives the store and hook it may act on.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>(hook.OnFirstAfterRender, new StatusObserverAction(checkImmediatly, getSetting, store, hook));
        // Binds twice: the outer i18n value picks the translations, and for each one I18nBinder
        // binds the status. adapt.Run turns the resulting adaptive value into a node fragment, and
        // the Task is completed immediately because no awaiting is needed.
        return Task.FromResult<NodeRenderFragment>(adapt.Run(FSharp.Data.Adaptive.AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(new I18nBinder(store), LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
      }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DIComponentRenderer
    {
      public bool checkImmediatly;
      public FSharpFunc<Unit, Setting> getSetting;
      public DIComponentRenderer(bool checkImmediatly, FSharpFunc<Unit, Setting> getSetting)
      {
        this.checkImmediatly = checkImmediatly;
        this.getSetting = getSetting;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The tuple type argument fixes the shape of the value the RenderFn below receives.
        builder.OpenComponent<DIComponent<Tuple<IGlobalStore, IComponentHook>>>(index);
        int num;
        int index2 = index + 1;
        string str = "DIComponent-";
        // A new GUID is generated on every Invoke, so each parent render gives the component a
        // different key. Blazor then treats it as a new instance, discarding the old one and
        // creating a fresh one along with its hook subscription.
        Guid guid = Guid.NewGuid();
        string k = str + guid.ToString();
        // Applies the key to the just-opened component; no sequence slot is used, so num2 equals
        // index2.
        int num2 = new KeyedRenderFragment(k).Invoke(comp, builder, index2);
        // A new render function object is created per render and carries the two captured
        // arguments.
        builder.AddAttribute(num2, "RenderFn", (object)new DIComponentRenderFunc(checkImmediatly, getSetting));
        int num3 = num2 + 1;
        builder.AddAttribute(num3, "IsStatic", (object) false);
        num = num3 + 1;
        builder.CloseComponent();
        // For index 0: component at 0, RenderFn at 1, IsStatic at 2, and 3 is returned as the next
        // free sequence number.
        return num;
      }
    }
  }
}
