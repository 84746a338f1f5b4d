/*
 * Builds a Blazor control panel for a server from composable render fragments, each writing
 * attributes or nodes at a starting sequence index and returning the next free index so callers
 * can chain them. The public entry point renders a DI component that resolves the store, component
 * hook, JS runtime and dialog service. It then binds translations, the enabled flag and the shared
 * "ServerStatus" store value into one adaptive fragment, so any change to these re-renders the
 * controls. Button handlers read the current Setting through getSetting on each click, open the
 * server URL in the browser, or start and stop the server through Hooks.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using FSharp.Data.Adaptive;
using Tran = Fun.Blazor.I18n.I18n;
using LanriNor.Client.Share;
using Microsoft.JSInterop;

namespace LanriNor.Server.Starter.UI
{
  public static partial class Controller
  {
    /// <summary>
    /// Uses three sequence slots, so starting at 5 it writes style, Variant and Color at 5, 6 and 7
    /// and returns 8.
    /// </summary>
    static readonly AttrRenderFragment StyledButtonAttrs =
      new AttrRenderFragment((comp, builder, index) =>
      {
        builder.AddAttribute(index, "style", "width: 100%; margin-top: 10px; ");
        builder.AddAttribute(index + 1, "Variant", Variant.Filled);
        builder.AddAttribute(index + 2, "Color", Color.Primary);
        return index + 3;
      });

    /// <summary>
    /// Takes two slots, FullWidth at index and Disabled at index + 1, and returns index + 2.
    /// </summary>
    static AttrRenderFragment FullWidthDisabledAttrs(bool isDisabled) =>
      new AttrRenderFragment((comp, builder, index) =>
      {
        builder.AddAttribute(index, "FullWidth", true);
        var next = index + 1;
        builder.AddAttribute(next, "Disabled", isDisabled);
        return next + 1;
      });

    static Action<MouseEventArgs> OpenUrlHandler(FSharpFunc<Unit, Setting> getSetting, IJSRuntime js) =>
      args =>
      {
        var url = getSetting.Invoke(null).httpSetting.ToUrl().Replace("*", "localhost");
        // Calls the browser's open function without awaiting it, so the click handler returns at
        // once and the result is dropped.
        _ = js.InvokeAsync<object>("open", url);
      };

    static AttrRenderFragment ClickableRender(FSharpFunc<Unit, Setting> getSetting, IJSRuntime js, AttrRenderFragment render) =>
      new AttrRenderFragment((comp, builder, index) =>
      {
        // The wrapped attributes go first, and OnClick takes the slot they return.
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, OpenUrlHandler(getSetting, js)));
        return next + 1;
      });

    static NodeRenderFragment TextContent(string text) =>
      new NodeRenderFragment((comp, builder, index) =>
      {
        builder.AddContent(index, text);
        return index + 1;
      });

    /// <summary>
    /// Child content is its own RenderFragment with its own sequence numbering, so it restarts at 0
    /// rather than going on from the parent's index.
    /// </summary>
    static RenderFragment ComponentRenderer(NodeRenderFragment child, IComponent comp) =>
      tb => child.Invoke(comp, tb, 0);

    static NodeRenderFragment ButtonWithChild(AttrRenderFragment attrs, NodeRenderFragment child) =>
      new NodeRenderFragment((comp, builder, index) =>
      {
        // For index 10 with the stop attributes, this gives MudButton 10, FullWidth 11, Disabled
        // 12, OnClick 13 and ChildContent 14, and returns 15.
        builder.OpenComponent<MudButton>(index);
        var next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", ComponentRenderer(child, comp));
        builder.CloseComponent();
        return next + 1;
      });

    static NodeRenderFragment ButtonGroupRender(AttrRenderFragment attrs, NodeRenderFragment child) =>
      new NodeRenderFragment((comp, builder, index) =>
      {
        builder.OpenComponent<MudButtonGroup>(index);
        var next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", ComponentRenderer(child, comp));
        builder.CloseComponent();
        return next + 1;
      });

    /// <summary>
    /// Wraps StartServer as an F# function that ignores its unit argument and always uses the
    /// settings captured here.
    /// </summary>
    static FSharpFunc<Unit, Task<Unit>> SettingsHookTask(IComponentHook hook, Setting settings) =>
      FuncConvert.FromFunc<Unit, Task<Unit>>(unit => Hooks.StartServer(hook, settings));

    static AttrRenderFragment DialogButtonRender(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook, IDialogService dialog, Tran i18n, AttrRenderFragment render) =>
      new AttrRenderFragment((comp, builder, index) =>
      {
        var next = render.Invoke(comp, builder, index);
        // A new handler is built for each render, and each click passes the current arguments to
        // DialogClickState.
        var onClick = new Func<MouseEventArgs, Task>(args => DialogClickState(getSetting, hook, dialog, i18n, args));
        builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
        return next + 1;
      });

    static Action<MouseEventArgs> StopClickHandler(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook) =>
      args =>
      {
        // The stop task is started and not awaited, so a failure there does not reach the click
        // handler.
        _ = Hooks.StopServer(hook, getSetting.Invoke(null));
      };

    static AttrRenderFragment StopButtonRender(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook, AttrRenderFragment render) =>
      new AttrRenderFragment((comp, builder, index) =>
      {
        var next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, StopClickHandler(getSetting, hook)));
        return next + 1;
      });

    static NodeRenderFragment ServerStatusButton(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook, Tran i18n, ServerStatus status, NodeRenderFragment render1) =>
      new NodeRenderFragment((comp, builder, index) =>
      {
        var next = render1.Invoke(comp, builder, index);
        // The stop button is enabled only while the status is Running, and disabled for
        // NotStartedYet and every other state.
        var disabled = !status.Equals(ServerStatus.Running);
        var attrs = StopButtonRender(getSetting, hook, FullWidthDisabledAttrs(disabled));
        var label = TextContent(i18n.tran("Controller.Stop", Array.Empty<object>()));
        // The stop button starts at the index returned by render1, so it renders right after that
        // content.
        return ButtonWithChild(attrs, label).Invoke(comp, builder, next);
      });

    /// <summary>
    /// Threads the index through both fragments: render2 starts where render1 stopped, and its
    /// result is returned.
    /// </summary>
    static NodeRenderFragment SequenceRender(NodeRenderFragment render1, NodeRenderFragment render2) =>
      new NodeRenderFragment((comp, builder, index) =>
        render2.Invoke(comp, builder, render1.Invoke(comp, builder, index)));

    static FSharpFunc<NodeRenderFragment, NodeRenderFragment> ComposeRenderFunc(NodeRenderFragment render1) =>
      FuncConvert.FromFunc<NodeRenderFragment, NodeRenderFragment>(render2 => SequenceRender(render1, render2));

    /// <summary>
    /// Maps each fragment the source produces so that it renders after render1.
    /// </summary>
    static FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>> MapAdaptiveRender(IAdaptiveValue<NodeRenderFragment> valueSource) =>
      FuncConvert.FromFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>(render1 =>
        AValModule.map(ComposeRenderFunc(render1), valueSource));

    static FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> StoreStatusBinder(
      FSharpFunc<Unit, Setting> getSetting, IGlobalStore store, IComponentHook hook, IJSRuntime js, IDialogService dialog, Tran i18n) =>
      FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>(flag =>
      {
        // Reads or creates the store value under the "ServerStatus" key, starting at
        // NotStartedYet, so every user of this store and key sees the same status.
        var serverStatus = (IAdaptiveValue<ServerStatus>)((IStoreManager)store).CreateCVal("ServerStatus", ServerStatus.NotStartedYet);
        var selector = FuncConvert.FromFunc<ServerStatus, IAdaptiveValue<NodeRenderFragment>>(status =>
          ServerStatusSelector(getSetting, hook, js, dialog, i18n, flag, status));
        // Binding, not mapping, makes ServerStatusSelector run again with the new status each time
        // the status changes.
        return AValModule.bind(selector, serverStatus);
      });

    static FSharpFunc<Tran, IAdaptiveValue<NodeRenderFragment>> I18nBinder(
      IAdaptiveValue<bool> enabledValue, FSharpFunc<Unit, Setting> getSetting, IGlobalStore store, IComponentHook hook, IJSRuntime js, IDialogService dialog) =>
      FuncConvert.FromFunc<Tran, IAdaptiveValue<NodeRenderFragment>>(i18n =>
        AValModule.bind(StoreStatusBinder(getSetting, store, hook, js, dialog, i18n), enabledValue));

    static FSharpFunc<Tuple<IGlobalStore, IComponentHook, IJSRuntime, IDialogService>, Task<NodeRenderFragment>> ResolveRenderFn(
      IAdaptiveValue<bool> enabledValue, FSharpFunc<Unit, Setting> getSetting) =>
      FuncConvert.FromFunc<Tuple<IGlobalStore, IComponentHook, IJSRuntime, IDialogService>, Task<NodeRenderFragment>>(services =>
      {
        var store = services.Item1;
        var hook = services.Item2;
        var js = services.Item3;
        var dialog = services.Item4;
        var i18n = (IAdaptiveValue<Tran>)ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook));
        // The binds nest as translations, then the enabled flag, then server status, so a change
        // at any level rebuilds the inner layers; adapt.Run turns the adaptive result into one
        // fragment.
        var render1 = DslAdaptive.adapt.Run(AValModule.bind(I18nBinder(enabledValue, getSetting, store, hook, js, dialog), i18n));
        return Task.FromResult(render1);
      });

    static NodeRenderFragment DIComponentRender(IAdaptiveValue<bool> enabledValue, FSharpFunc<Unit, Setting> getSetting) =>
      new NodeRenderFragment((comp, builder, index) =>
      {
        // Uses three slots: the component at index, RenderFn at index + 1 and IsStatic at index +
        // 2, and returns index + 3.
        builder.OpenComponent<DIComponent<Tuple<IGlobalStore, IComponentHook, IJSRuntime, IDialogService>>>(index);
        var next = index + 1;
        builder.AddAttribute(next, "RenderFn", (object)ResolveRenderFn(enabledValue, getSetting));
        next = next + 1;
        builder.AddAttribute(next, "IsStatic", (object)true);
        builder.CloseComponent();
        return next + 1;
      });

    /// <summary>
    /// Takes the enabled flag as an adaptive value and the settings as a getter, so the rendered
    /// controls follow the flag's changes and handlers always read the current settings.
    /// </summary>
    public static NodeRenderFragment controller(IAdaptiveValue<bool> enabledValue, FSharpFunc<Unit, Setting> getSetting)
    {
      return DIComponentRender(enabledValue, getSetting);
    }
  }
}
