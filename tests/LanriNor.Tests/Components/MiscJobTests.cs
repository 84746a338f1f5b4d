/*
 * Runs dashboard, report and tool list components over the SQLite server, using temporary
 * dashboard and report folders. InitializeAsync writes one report template, starts the server
 * pointed at both folders and signs in. It then fills the share store with the user, their rights
 * and the chosen site, as after sign-in, and each test renders through Show. Teardown disposes the
 * bUnit context before the HTTP client and the server it talks to.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.WTDashboard;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using LanriNor.Tests.Client;
using Xunit;
using static LanriNor.Share.Reports;

namespace LanriNor.Tests.Components;

/// WT dashboards and reports from 003, with the client's real services over the SQLite server,
/// signed in as admin; the dashboards and report templates sit in folders the server is pointed at.
public class MiscJobTests : BunitContext, IAsyncLifetime
{
   /// <summary>
   /// Upper bound for each WaitForAssertion, because data comes from the server asynchronously.
   /// </summary>
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   /// <summary>
   /// Created when the test instance is constructed, so each test gets folders of its own.
   /// </summary>
   readonly string dashboards = Directory.CreateTempSubdirectory("wt-dashboards-").FullName;
   readonly string reports = Directory.CreateTempSubdirectory("wt-reports-").FullName;
   WebApplicationFactory<LanriNor.Server.Program> factory;
   HttpClient http;

   async Task IAsyncLifetime.InitializeAsync()
   {
      // One template in a Labels subfolder under the tool list category folder; the printer test
      // expects exactly this path.
      Directory.CreateDirectory(Path.Combine(reports, "3-ToolLists", "Labels"));
      File.WriteAllText(Path.Combine(reports, "3-ToolLists", "Labels", "ListLabel.mrt"), "<Report />");
      factory = SqliteServer.Start().WithWebHostBuilder(b => b
         .UseSetting("WTSettings:UserDashboardsDir", dashboards)
         .UseSetting("WTSettings:UserReportsDir", reports));
      http = await SqliteServer.LoggedIn(factory);
      ClientStart.AddServices(this, http);
      // As after sign-in: the current user and the chosen site are in the share store.
      var store = (IStoreManager)Services.GetRequiredService<IShareStore>();
      // Cells of the share store, keyed by name; the user starts as Loading and the site as None
      // until the transaction below.
      var user = store.CreateCVal("CurrentUser", Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.Loading);
      var site = store.CreateCVal<FSharpOption<LanriNor.Share.SiteBrief>>("SelectedSite", null);
      // The signed-in user's rights come from the server.
      var rights = await Services.GetRequiredService<AccountApi>().GetRights<LanriNor.Share.Account.AppUserRights>(null);
      var userRights = store.CreateCVal("CurrentUserSystemRights", FSharpList<LanriNor.Share.Account.AppUserRights>.Empty);
      // All three cells change in one transaction, so dependents see the user, rights and site
      // together.
      TransactionModule.transact(FuncConvert.FromAction(() =>
      {
         userRights.Value = rights.ResultValue.Value;
         user.Value = Fun.Result.LoadingState<LanriNor.Share.Account.AccountResp>.NewLoaded(new LanriNor.Share.Account.AccountResp(1, "admin", FSharpList<LanriNor.Share.Account.Role>.Empty));
         site.Value = FSharpOption<LanriNor.Share.SiteBrief>.Some(new LanriNor.Share.SiteBrief(1, "Main"));
      }));
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      // Components are disposed first, while the client and server they call still exist.
      await DisposeAsync();
      http.Dispose();
      factory.Dispose();
   }

   IRenderedComponent<NodeHost> Show(NodeRenderFragment node) =>
      Render<NodeHost>(p => p.Add(x => x.Node, node));

   [Fact]
   public async Task The_dashboard_widget_lists_the_dashboards_and_opens_the_one_picked()
   {
      var created = await http.PostAsync("/api/dashboard/dashboards",
         new StringContent("<Dashboard><Title Text=\"Stock overview\" /></Dashboard>", Encoding.UTF8, "application/xml"));
      // The create call answers with the new id as a JSON string.
      var id = System.Text.Json.JsonSerializer.Deserialize<string>(await created.Content.ReadAsStringAsync());

      var cut = Show(WTDashboardViewer.create(new WTDashboardViewer.DashboardViewerConfig("", true, 0)));
      cut.WaitForAssertion(() => Assert.Contains("Stock overview", cut.Markup), Wait);
      // No dashboard is open until one is picked.
      Assert.Empty(cut.FindAll(".dx-dashboard-placeholder"));

      // Clicks the innermost element whose whole text is the title, which is the list entry rather
      // than a container around it.
      await cut.InvokeAsync(() => cut.FindAll("*").Last(e => e.TextContent == "Stock overview" && e.Children.Length == 0).Click());
      cut.WaitForAssertion(() =>
      {
         var dashboard = cut.Find(".dx-dashboard-placeholder");
         Assert.Equal(id, dashboard.GetAttribute("data-dashboard-id"));
         // The open dashboard is the one created above, in viewer mode.
         Assert.Equal("Viewer", dashboard.GetAttribute("data-working-mode"));
      }, Wait);
   }

   [Fact]
   public void The_printer_button_lists_the_categorys_templates_and_opens_the_report_dialog()
   {
      var dialogs = Render<MudDialogProvider>();
      var popovers = Render<MudPopoverProvider>();
      var system = Services.GetRequiredService<ISystemComponent>();
      // A printer button for the tool list category, with the constant selection [7] and the label
      // Print.
      var cut = Show(system.ReportPrinterBtn(ReportsCategory.ToolList, AValModule.constant(ListModule.OfSeq(new[] { 7 })),
         null, null, FSharpOption<string>.Some("Print"), null, null, null, null, null));

      cut.WaitForAssertion(() => Assert.Contains("Print", cut.Markup), Wait);
      cut.FindAll("button").First(b => b.TextContent.Contains("Print")).Click();
      // The template list opens in a popover and shows the template with its subfolder.
      popovers.WaitForAssertion(() => Assert.Contains("ListLabel.mrt", popovers.Markup), Wait);
      Assert.Contains("Labels", popovers.Markup);

      // The last popover button is taken as the template entry.
      popovers.FindAll("button").Last().Click();
      // The dialog names the template as UserReport: plus its path inside the reports folder, with
      // backslash separators.
      dialogs.WaitForAssertion(() => Assert.Contains(@"UserReport:3-ToolLists\Labels\ListLabel.mrt", dialogs.Markup), Wait);
   }

   [Fact]
   public void A_dashboards_context_reaches_the_widgets_inside_it_and_none_outside()
   {
      // Writes which context arrived: none, the one holding 42, or another.
      NodeRenderFragment ShowContext(FSharpOption<DashboardContext> ctx) => (comp, builder, index) =>
      {
         builder.AddContent(index, ctx == null ? "no dashboard" : ctx.Value.Equals(new DashboardContext(42)) ? "dashboard 42" : "another dashboard");
         return index + 1;
      };
      var view = FuncConvert.FromFunc<FSharpOption<DashboardContext>, NodeRenderFragment>(ShowContext);

      // Inside the provider the consumer gets Some of the given context; outside it gets None.
      var inside = Show(DashboardContextCascade.provide(new DashboardContext(42), DashboardContextCascade.consume(view)));
      Assert.Contains("dashboard 42", inside.Markup);
      var outside = Show(DashboardContextCascade.consume(view));
      Assert.Contains("no dashboard", outside.Markup);
   }

   [Fact]
   public async Task The_tool_list_explorer_lists_the_lists_and_its_editor_saves_a_change()
   {
      Render<MudDialogProvider>();
      Render<MudPopoverProvider>();
      var explorer = Show(LanriNor.Client.Components.ToolList.Explorer.create(new LanriNor.Client.Components.ToolList.Explorer.Props(false, true, false, false)));
      explorer.WaitForAssertion(() => Assert.Contains("TL-1000", explorer.Markup), Wait);

      int nr;
      // Reads the list's number straight from the data context, in a scope of its own.
      using (var scope = factory.Services.CreateScope())
         nr = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().ToolLists.Single(l => l.Ident == "TL-1000").Nr;
      int saved = 0;
      var editor = Show(LanriNor.Client.Components.ToolList.ToolListDetail.Create(FSharpOption<int>.Some(nr), null, null,
         FSharpOption<FSharpFunc<Unit, Unit>>.Some(FuncConvert.FromAction(() => saved++)), null));
      editor.WaitForAssertion(() => Assert.Contains("Housing, first side", editor.Markup), Wait);
      editor.FindAll("input").First(i => i.GetAttribute("value") == "Housing, first side").Change("Housing, second side");
      // Waits until the save button loses its disabled attribute after the edit.
      editor.WaitForAssertion(() => Assert.False(editor.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).HasAttribute("disabled")), Wait);
      editor.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).Click();

      editor.WaitForAssertion(() => Assert.Equal(1, saved), Wait);
      // The new description is read back from the database, not from the rendered editor.
      using (var scope = factory.Services.CreateScope())
         Assert.Equal("Housing, second side", scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().ToolLists.Single(l => l.Nr == nr).Descript);
   }
}
