using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Tests.ClientShare;
using MudBlazor.Services;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// Faults the browser runs of 003's widgets found, each through the program's own classes over the
/// SQLite server in-process.
public class ComponentBrowserFaultTests
{
   /// The tool, part and tool-list dialogs read the app settings (the release state's
   /// RCCommentMandatory) through SystemApi.GetWTSettings; the server had no /api/v1/AppSettings,
   /// so every dialog showed a "NotFound" error.
   [Fact]
   public async Task App_settings_come_through_SystemApi()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      using (var scope = factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
         db.AppSettings.Add(new LanriNor.Data.AppSettings { Setting = "RCCommentMandatory", ValB = true });
         db.SaveChanges();
      }
      var api = LanriNor.Tests.Client.ClientStart.Service<SystemApi>(client);

      var settings = await api.GetWTSettings<AppSetting>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(500));

      var setting = Assert.Single(settings.ResultValue.Value);
      Assert.Equal("RCCommentMandatory", setting.Setting);
      Assert.True(setting.ValB);
   }

   /// The parts grid's 3D button and the part editor's STL view open /api/v1/Parts/{id}/STL, which
   /// the server lacked: the viewer got the client's index page instead of the part's shape.
   [Fact]
   public async Task A_parts_shape_comes_from_its_STL_route()
   {
      using var factory = SqliteServer.Start();
      using var client = await SqliteServer.LoggedIn(factory);
      var shape = System.Text.Encoding.ASCII.GetBytes("solid cube\nendsolid cube\n");
      using (var scope = factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
         var part = db.Parts.Single(x => x.Id == 1);
         part.PartPic = new LanriNor.Data.PartPics { OwnerNr = part.OwnerNr, Nr = part.Nr, PartShape = shape };
         db.SaveChanges();
      }

      var stl = await client.GetAsync("/api/v1/Parts/1/STL");

      Assert.Equal(shape, await stl.Content.ReadAsByteArrayAsync());
   }

   /// The tools widget's settings view (chosen in the dashboard's widget picker) binds its switch
   /// through an F# quotation of ToolConfig.AutoPrintMarkReport, which needs ToolConfig to be an F#
   /// record: the picker threw "not an F# record type" instead of showing the switch.
   [Fact]
   public async Task Tools_widget_settings_show_the_auto_print_switch_and_give_it_back_as_json()
   {
      await using var ctx = new BunitContext();
      ctx.JSInterop.Mode = JSRuntimeMode.Loose;
      ctx.Services.AddMudServices();
      ctx.Services.AddFunBlazorWasm();
      var props = new WidgetConfigViewProp("t", "{\"autoPrintMarkReport\":false}", null, null);

      var cut = ctx.Render<NodeHost>(p => p.Add(x => x.Node, Widgets.toolsWidgetConfig.Invoke(props)));

      await cut.Find("input[type=checkbox]").ChangeAsync(new Microsoft.AspNetCore.Components.ChangeEventArgs { Value = true });
      Assert.Contains("\"autoPrintMarkReport\":true", props.GetConfig.Invoke(null));
   }
}
