/*
 * Seeds a saved theme config row straight into the server database, then reads it through the
 * client's theme hook inside a bUnit-rendered component. A row owned by the signed-in admin gives
 * a loaded dark theme. A row with no owner is not picked up, and the hook stays not started.
 */
using System;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Data.Web;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// The user's settings (here the theme) come from the config rows the server keeps.
public class ConfigHooksTests : BunitContext
{
   [Theory]
   [InlineData("admin", true)]
   [InlineData(null, false)]
   public async Task The_dark_theme_is_the_users_own_saved_theme_config(string userId, bool dark)
   {
      using var factory = SqliteServer.Start();
      var client = await SqliteServer.LoggedIn(factory);
      // The DbContext is a scoped service, so it is taken from a scope of its own and disposed
      // with it.
      using (var scope = factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<WTWebDbContext>();
         db.UserDatas.Add(new UserData { Label = "app-theme", UserId = userId, Data = "{\"Theme\":\"dark\"}", CreatedTime = DateTime.Now, UpdatedTime = DateTime.Now });
         db.SaveChanges();
      }
      ClientStart.AddServices(this, client);
      IAdaptiveValue<Fun.Result.LoadingState<bool>> isDark = null;
      // The render function only captures the hook's adaptive value and renders nothing; its
      // fragment returns the sequence number unchanged.
      var renderFn = FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(hook =>
      {
         isDark = Hooks_Config.UseThemeIsDark(hook);
         return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
      });

      Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, renderFn));
      // Polls until the value is no longer loading and keeps the state seen at that point.
      var state = await Waits.Poll(() => Task.FromResult(isDark.GetValue(AdaptiveToken.Top)), x => !x.IsLoading);
      Assert.Equal(dark, state is Fun.Result.LoadingState<bool>.Loaded loaded && loaded.Item);
      Assert.Equal(!dark, state.IsNotStartYet);
   }
}
