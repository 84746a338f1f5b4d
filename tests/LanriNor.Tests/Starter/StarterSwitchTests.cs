/*
 * Renders the Windows login switch alone in bUnit, with a setter that records the value it is
 * given. It checks that the switch shows an unset value as on and hands a change back as
 * Some(false).
 */
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Server.Starter.UI;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Starter;

public class StarterSwitchTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void Windows_login_switch_shows_its_setting_and_stores_the_change()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      FSharpOption<bool> stored = null;
      var setV = FuncConvert.FromAction<FSharpOption<bool>>(v => stored = v);
      // an unset Windows login shows as on
      var node = new NodeRenderFragment(new Other.WindowsLoginSwitchRenderer(Fun.Blazor.I18n.I18n.Empty, null, setV).Invoke);
      var view = Render<NodeHost>(p => p.Add(x => x.Node, node));
      var input = view.Find("input[type=checkbox]");
      // Either the checked attribute or aria-checked being true counts, and the markup serves as
      // the failure message.
      Assert.True(input.HasAttribute("checked") || input.GetAttribute("aria-checked") == "true", view.Markup);
      input.Change(false);
      view.WaitForAssertion(() => Assert.Equal(FSharpOption<bool>.Some(false), stored), Waits.Long);
   }
}
