/*
 * Drives the part explorer, the part editor and the part picker dialog through the signed-in
 * client base class. Part looks up a seeded part by its Mid over ToolApi, both to get ids for the
 * components and to confirm saves on the server. Each UI step waits up to thirty seconds for data
 * from the server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Share.Tool;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Components;

/// The part explorer (toolbar and parts grid) and the part editor, with the client's services over
/// the SQLite server, signed in as admin.
public class PartExplorerTests : SignedInClient
{
   /// <summary>
   /// Resolved from the context's services on each use.
   /// </summary>
   ToolApi toolApi => Services.GetRequiredService<ToolApi>();

   /// <summary>
   /// Fetches the one part with the given Mid; Single fails the test if there is none or more than
   /// one.
   /// </summary>
   async Task<PartBrief> Part(string mid)
   {
      // Selects the PartBrief fields and filters on Mid, with the value inside single quotes.
      var queries = ListModule.OfArray(new[] { Query.NewSelectType(typeof(PartBrief)), Query.NewFilter($"Mid eq '{mid}'") });
      var parts = await toolApi.GetParts<PartBrief>(FSharpOption<FSharpList<Query>>.Some(queries), null, null, null, null);
      return parts.ResultValue.Value.Single();
   }

   [Fact]
   public void Part_explorer_lists_the_parts_with_their_site_stock()
   {
      var cut = Show(Explorer.create(new Explorer.Props(false, true, false, true)));

      cut.WaitForAssertion(() =>
      {
         var rows = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         // The seed has three parts.
         Assert.Equal(3, rows.Count);
         // newest first; each row with its site part (stock 5, price 50)
         Assert.Contains("Drill D8.5", rows[0]);
         Assert.Contains("P003", rows[0]);
         Assert.Contains("Shrink chuck HSK63 D10", rows[2]);
         // Every row shows the site price of 50.
         Assert.All(rows, r => Assert.Contains("50", r));
      }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public async Task Part_editor_saves_a_changed_description()
   {
      var drill = await Part("P003");
      var dialogs = Render<MudDialogProvider>();
      // Opens the editor dialog for the drill by its id.
      Show(PartDetail.Btn(FSharpOption<int>.Some(drill.Id), null, null, null, null, null, null)).Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "Drill D8.5"), TimeSpan.FromSeconds(30));
      dialogs.FindAll("input").First(i => i.GetAttribute("value") == "Drill D8.5").Change("Drill D8.5 long");
      // Waits for the save button to lose its disabled attribute after the edit.
      dialogs.WaitForAssertion(() => Assert.False(dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).HasAttribute("disabled")), TimeSpan.FromSeconds(30));
      dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).Click();

      // Polls the server until the saved description shows up there.
      await WaitFor(async () => (await Part("P003")).Descript == "Drill D8.5 long");
      // After the save the dialog must close.
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public async Task Part_picker_hands_on_the_part_clicked_in_its_explorer()
   {
      var drill = await Part("P003");
      int? chosen = null;
      var dialogs = Render<MudDialogProvider>();
      Render<MudPopoverProvider>();
      var dialog = Services.GetRequiredService<IDialogService>();
      // The dialog content is built from its props; the picker gets a callback that records the
      // picked id, plus the dialog's Close.
      await dialogs.InvokeAsync(() => LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, new DialogOptions(),
         FuncConvert.FromFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>(ctx =>
            ExplorerDialog.Create(FuncConvert.FromAction<int>(id => chosen = id), ctx.Close, false, FSharpOption<bool>.Some(false)))));

      // The drill, the newest part, is listed first.
      dialogs.WaitForAssertion(() => Assert.Contains("Drill D8.5", dialogs.FindAll("tbody tr").First().TextContent), TimeSpan.FromSeconds(30));
      // the picker's explorer renders anew as the selection comes in: a click on an old row retries
      dialogs.WaitForAssertion(() => dialogs.FindAll("tbody tr").First().Click(), TimeSpan.FromSeconds(30));
      // The click sits inside the retry, so it is tried again until the Select button is found
      // without its disabled attribute.
      dialogs.WaitForAssertion(() =>
      {
         var select = dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSelect"));
         Assert.False(select.HasAttribute("disabled"));
         select.Click();
      }, TimeSpan.FromSeconds(30));

      // The callback received the id of the clicked part.
      Assert.Equal(drill.Id, chosen);
   }

   [Fact]
   public async Task Part_explorer_opens_the_part_the_address_names_in_the_editor()
   {
      var drill = await Part("P003");
      // The selectedPartId query parameter names the part to open.
      Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().NavigateTo($"/?selectedPartId={drill.Id}");
      var dialogs = Render<MudDialogProvider>();
      Show(Explorer.create(new Explorer.Props(false, true, false, false)));

      // The explorer opens the editor dialog with that part's description loaded.
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "Drill D8.5"), TimeSpan.FromSeconds(30));
   }

   /// <summary>
   /// Asserts that the condition held when Waits.Poll returned.
   /// </summary>
   static async Task WaitFor(Func<Task<bool>> condition)
   {
      Assert.True(await Waits.Poll(condition, holds => holds));
   }
}
