/*
 * Builds the server controller's button group and the confirmation step that guards a start.
 * ServerStatusSelector turns the enabled flag and the current status into Start and Open buttons.
 * A click on Start goes through DialogClickState, which reads the form's settings only after the
 * user confirms.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using Tran = Fun.Blazor.I18n.I18n;

namespace LanriNor.Server.Starter.UI
{
  public static partial class Controller
  {
    /// <summary>Asks before starting; on yes starts the server with the form's settings.</summary>
    static async Task DialogClickState(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook, IDialogService dialog, Tran i18n, MouseEventArgs args)
    {
      // The No text is null, so the box offers only Yes and Cancel. The result is null when the
      // box is cancelled or closed, and the strict true test below treats that as no.
      bool? yes = await dialog.ShowMessageBox(i18n.tran("Controller.Start"), i18n.tran("Controller.StartConfirm"), i18n.tran("Common.BtnYes"), null, i18n.tran("Common.BtnCancel"));
      if (yes == true)
      {
        // getSetting is invoked with unit only here, after the confirmation, so the settings come
        // from the moment of the click rather than from when the buttons were built.
        await SettingsHookTask(hook, getSetting.Invoke(null)).Invoke(null);
      }
    }

    /// <summary>
    /// Start (while enabled and not running), open the server's page (while running), then Stop.
    /// </summary>
    static IAdaptiveValue<NodeRenderFragment> ServerStatusSelector(FSharpFunc<Unit, Setting> getSetting, IComponentHook hook, IJSRuntime js, IDialogService dialog, Tran i18n, bool enabled, ServerStatus status)
    {
      // For example, enabled with status Running disables Start and enables Open. Enabled while
      // not running enables Start and disables Open. Not enabled disables Start whatever the
      // status.
      bool running = status.Equals(ServerStatus.Running);
      AttrRenderFragment startAttrs = DialogButtonRender(getSetting, hook, dialog, i18n, FullWidthDisabledAttrs(!enabled || running));
      NodeRenderFragment start = ButtonWithChild(startAttrs, TextContent(i18n.tran("Controller.Start")));
      AttrRenderFragment openAttrs = ClickableRender(getSetting, js, FullWidthDisabledAttrs(!running));
      NodeRenderFragment open = ButtonWithChild(openAttrs, TextContent(i18n.tran("Controller.Open")));
      NodeRenderFragment buttons = ServerStatusButton(getSetting, hook, i18n, status, SequenceRender(start, open));
      return AValModule.constant(ButtonGroupRender(StyledButtonAttrs, buttons));
    }
  }
}
