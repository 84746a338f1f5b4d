using System;
using System.Linq;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tools and parts widgets and the WT dashboards, through the client's
/// services over the SQLite server, signed in as admin.
public class ToolsAndPartsWidgetTests : SignedInClient
{
   IRenderedComponent<NodeHost> Tools()
   {
      var cut = Show(Widgets.toolsWidget(new WidgetViewProp("")));
      cut.WaitForAssertion(() => Assert.Contains("1002", cut.Find("tbody").TextContent), TimeSpan.FromSeconds(30));
      return cut;
   }

   /// A tool opens from its row in the tools widget: the detail button in its # cell.
   [Fact]
   public void A_tool_opens_from_its_row_in_the_tools_widget()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Tools();

      // the button is built again as the grid settles; a click on a replaced one is retried
      cut.WaitForAssertion(() => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("1002")).QuerySelector("button").Click(), TimeSpan.FromSeconds(30));

      dialogs.WaitForAssertion(() => Assert.Equal("Drill D8.5 in shrink chuck", dialogs.FindAll("input").First().GetAttribute("value")), TimeSpan.FromSeconds(30));
   }

   /// A released tool's V cell shows its release state and revision.
   [Fact]
   public void A_released_tools_V_cell_shows_its_state()
   {
      using (var scope = Factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
         db.Rctools.Add(new LanriNor.Data.Rctools { ToolsNr = 1002, Revision = 3, ChangeFromState = 1, ChangeToState = 2 });
         db.SaveChanges();
      }
      var cut = Tools();

      var v = cut.FindAll("tbody tr").First(r => r.TextContent.Contains("1002")).QuerySelector("td").TextContent;
      Assert.Contains(LanriNor.Share.Rcstate.getBriefName.Invoke(2), v);
      Assert.Contains("3", v);
   }

   /// The shipped WT dashboard (009 Dashboards) is listed with its title.
   [Fact]
   public async System.Threading.Tasks.Task The_shipped_WT_dashboard_is_listed()
   {
      var dashboards = await Services.GetRequiredService<WTDashboardApi>().GetDashboards();

      Assert.Contains(dashboards.ResultValue, d => d.Id == "SYSTEM-ToolsOverview" && d.Name == "Tools overview");
   }

   /// A parts search that matches nothing empties the grid (it kept the rows shown before).
   [Fact]
   public void A_parts_search_matching_nothing_shows_no_rows()
   {
      var cut = Show(Widgets.partsWidget(new WidgetViewProp("")));
      cut.WaitForAssertion(() => Assert.Contains("Drill D8.5", cut.Find("tbody").TextContent), TimeSpan.FromSeconds(30));

      // as in Chromium: Enter's key-down loads under the old filter; the box commits "zzz" while it is on its way
      // (both in one turn of the renderer, which that load needs to end: it is surely on its way)
      var grid = cut.FindComponent<MudBlazor.MudDataGrid<LanriNor.Share.Tool.PartBrief>>().Instance;
      var filter = ((IStoreManager)Services.GetRequiredService<IShareStore>()).CreateCVal("part-PartsFilter", PartFilter.DefaultValue);
      cut.InvokeAsync(() =>
      {
         cut.FindAll("input").First(i => i.GetAttribute("type") == "text").KeyDown(new Microsoft.AspNetCore.Components.Web.KeyboardEventArgs { Key = "Enter" });
         Assert.True(grid.Loading);
         TransactionModule.transact(FuncConvert.FromAction(() => filter.Value = new PartFilter(null, FSharpOption<string>.Some("zzz"), FSharpOption<bool>.Some(true))));
      }).GetAwaiter().GetResult();

      cut.WaitForAssertion(() => Assert.Contains("0-0 of 0", cut.Markup), TimeSpan.FromSeconds(30));
      Assert.DoesNotContain("Drill D8.5", cut.Find("tbody").TextContent);
   }
}
