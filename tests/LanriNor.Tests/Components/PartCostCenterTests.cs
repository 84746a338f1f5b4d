using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Share;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;
using AppUserRights = LanriNor.Share.Account.AppUserRights;

namespace LanriNor.Tests.Components;

/// The part's availability per cost centre of a site, with the client's services over the SQLite
/// server, signed in as admin.
public class PartCostCenterTests : SignedInClient
{
   [Fact]
   public void Cost_centre_availability_lists_the_cost_centres_of_the_selected_site()
   {
      var store = (IStoreManager)Services.GetRequiredService<IShareStore>();
      var site = store.CreateCVal<FSharpOption<SiteBrief>>("SelectedSite", null);
      TransactionModule.transact(FuncConvert.FromAction(() => site.Value = FSharpOption<SiteBrief>.Some(new SiteBrief(1, "Main site"))));
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      Render<NodeHost>(p => p.Add(x => x.Node, PartCostCenterAvailableInfo.Btn(1, null))).Find("button").Click();

      dialogs.WaitForAssertion(() =>
      {
         var rows = dialogs.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         // the seed's five cost centres of the site, each with what of part 1 is available there
         Assert.Equal(5, rows.Count);
         Assert.Contains(rows, r => r.Contains("Stock"));
         Assert.Contains(rows, r => r.Contains("Outflow"));
      }, TimeSpan.FromSeconds(30));
   }
}
