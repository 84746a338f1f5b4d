/*
 * Renders single client components in NodeHost against a real SQLite-backed server, with the
 * client's services sending their calls through an HTTP client that is already signed in.
 * InitializeAsync starts the server and patches its seeded data before registering the client
 * services and rights, so every test starts from the same rows. DisposeAsync tears down in reverse
 * order: the bUnit context first, then the HTTP client, then the server. Each test renders any
 * dialog or popover provider before the component that opens it. It then clicks through the
 * markup, waits with the shared timeout, and checks a callback value, a bound cell or rows read
 * straight from the database.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Machine;
using LanriNor.Data;
using LanriNor.Share;
using AppUserRights = LanriNor.Share.Account.AppUserRights;
using LanriNor.Share.Machine;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// The components of 003's render fragments, with the client's real services over the SQLite server,
/// signed in as admin.
public class RenderFragmentJobTests : BunitContext, IAsyncLifetime
{
   // The machine runs many builds at once; renders after a server call can take a while.
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   /// <summary>
   /// Server host for the whole test, created in InitializeAsync; tests use it afterwards to open
   /// scopes and read the database directly.
   /// </summary>
   WebApplicationFactory<LanriNor.Server.Program> factory;
   /// <summary>
   /// Signed-in client for the factory; the services registered by ClientStart send their calls
   /// through it.
   /// </summary>
   HttpClient http;

   async Task IAsyncLifetime.InitializeAsync()
   {
      factory = SqliteServer.Start();
      http = await SqliteServer.LoggedIn(factory);
      // A scoped context saves the seed changes and is released before any client code reads the
      // data.
      using (var scope = factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
         // The client reads a machine's remark as text (no null).
         (await db.Machines.SingleAsync()).Rem = "5-axis";
         // Tool 1001 was made a draft before.
         db.Rctools.Add(new Rctools { ToolsNr = 1001, Revision = 1, ChangeFromState = 1, ChangeToState = 1, ChangeDate = DateTime.Now.AddDays(-1), LanriNorUser = "admin", ChangeReason = "new" });
         // Saved before the client services are added, so the first render already sees the remark
         // and the draft row.
         await db.SaveChangesAsync();
      }
      ClientStart.AddServices(this, http);
      // The signed-in admin holds every right.
      await ClientStart.KeepRights(this);
   }

   async Task IAsyncLifetime.DisposeAsync()
   {
      // The bUnit context goes first, so rendered components are torn down while the HTTP client
      // and server they call still exist.
      await DisposeAsync();
      http.Dispose();
      factory.Dispose();
   }

   /// <summary>
   /// Mounts any render fragment in a NodeHost, which is how every test here mounts the component
   /// under test.
   /// </summary>
   IRenderedComponent<NodeHost> Show(NodeRenderFragment node) =>
      Render<NodeHost>(p => p.Add(x => x.Node, node));

   [Fact]
   public async Task RC_state_editor_changes_the_tools_state_with_a_reason_and_shows_it()
   {
      // The provider must be rendered first; the dialogs the editor opens appear in its markup,
      // not in cut.
      var dialogs = Render<MudDialogProvider>();
      // Set by the editor's change callback to the new state number; it stays null until a save
      // goes through.
      short? notified = null;
      var cut = Show(RCStateEditor.Dialog(RCStateTarget.NewTool(1001), null, null, null,
         FSharpOption<FSharpFunc<short, Unit>>.Some(FuncConvert.FromAction<short>(s => notified = s))));

      // The seeded row left tool 1001 in state 1, which the editor shows as Draft.
      cut.WaitForAssertion(() => Assert.Contains("Draft", cut.Markup), Wait);
      cut.Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.Contains("Released", dialogs.Markup), Wait);
      // Picking Released inside the dialog makes it ask for a change reason in a text area.
      dialogs.FindAll("button").First(b => b.TextContent.Contains("Released")).Click();
      dialogs.WaitForAssertion(() => Assert.NotEmpty(dialogs.FindAll("textarea")), Wait);
      dialogs.Find("textarea").Change("tested on the machine");
      // Buttons carry their resource keys as text, so the save button is found by its key.
      dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).Click();

      // Waiting for the callback value makes sure the save has finished before the database is
      // read.
      cut.WaitForAssertion(() => Assert.Equal((short)2, notified), Wait);
      using var scope = factory.Services.CreateScope();
      // Ordering by Id and taking the last row of tool 1001 gives the row that the save just added
      // after the seeded one.
      var row = await scope.ServiceProvider.GetRequiredService<WTDataContext>().Rctools.OrderBy(x => x.Id).LastAsync(x => x.ToolsNr == 1001);
      // Example: the seeded row holds revision 1 and state 1, so saving Released adds a row with
      // from 1, to 2, revision 2 and the typed reason.
      Assert.Equal(("tested on the machine", (short?)1, (short?)2, (short?)2), (row.ChangeReason, row.ChangeFromState, row.ChangeToState, row.Revision));
      cut.WaitForAssertion(() => Assert.Contains("Released", cut.Markup), Wait);
      // Opening the editor again shows the reason of the latest change in the dialog.
      cut.Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.Contains("tested on the machine", dialogs.Markup), Wait);
   }

   /// <summary>
   /// Looks the save button up again on every call, since re-renders replace the element and an
   /// earlier reference would point at a stale one.
   /// </summary>
   static AngleSharp.Dom.IElement SaveButton(IRenderedComponent<MudDialogProvider> dialogs) =>
      dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave"));

   /// A machine number cell with its setter, as the callers bind a selector.
   static (ChangeableValue<FSharpOption<int>>, IAdaptiveValue<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>) MachineBinding()
   {
      // No machine is picked at the start; null is F#'s None.
      var cell = new ChangeableValue<FSharpOption<int>>(null);
      // The setter writes the cell inside a transaction, as FSharp.Data.Adaptive requires for
      // changeable values, so the mapped binding sees the new value.
      var set = FuncConvert.FromAction<FSharpOption<int>>(v => TransactionModule.transact(FuncConvert.FromAction(() => cell.Value = v)));
      // Pairs every value of the cell with the same setter, so the selector gets a binding that
      // follows the cell.
      return (cell, AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(v => Tuple.Create(v, set)), cell));
   }

   [Fact]
   public void Machine_selector_button_picks_a_machine_from_the_dialog()
   {
      var dialogs = Render<MudDialogProvider>();
      var (cell, binding) = MachineBinding();
      // The trailing nulls leave the selector's optional arguments as None.
      var cut = Show(MachineSelector.Btn(binding, null, null, null, null, null, null));

      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button")), Wait);
      cut.Find("button").Click();
      // Waits until the seeded machines have loaded in the dialog, then clicks the first list
      // item.
      dialogs.WaitForAssertion(() => Assert.Contains("DMU 50", dialogs.Markup), Wait);
      dialogs.Find(".list-view-item").Click();

      cut.WaitForAssertion(() => Assert.Contains("DMU 50", cut.Markup), Wait);
      // The selector called the setter through the binding, so the cell now holds Some.
      Assert.NotNull(cell.Value);
   }

   [Fact]
   public async Task Machine_dialog_adds_a_machine_through_the_editor()
   {
      var dialogs = Render<MudDialogProvider>();
      var (_, binding) = MachineBinding();
      var cut = Show(MachineSelector.Btn(binding, null, null, null, null, null, null));
      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button")), Wait);
      cut.Find("button").Click();
      dialogs.WaitForAssertion(() => Assert.NotEmpty(dialogs.FindAll(".list-view-item")), Wait);

      // The last action button of the selector dialog opens the machine editor as a second dialog
      // on top.
      dialogs.FindAll(".mud-dialog-actions button").Last().Click();
      // Two dialogs means the selector is underneath and the editor is above it.
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll(".mud-dialog").Count), Wait);
      dialogs.FindAll(".mud-dialog").Last().QuerySelectorAll("input")[0].Input("Hermle C42");
      // Save is only enabled once a name is filled in, so the click waits until the disabled
      // attribute is gone.
      dialogs.WaitForAssertion(() => Assert.False(SaveButton(dialogs).HasAttribute("disabled")), Wait);
      SaveButton(dialogs).Click();

      // After the save the editor closes, leaving the selector as the only dialog, and its list
      // now holds the new machine.
      dialogs.WaitForAssertion(() => Assert.Contains("Hermle C42", dialogs.Find(".mud-dialog").TextContent), Wait);
      using var scope = factory.Services.CreateScope();
      Assert.True(await scope.ServiceProvider.GetRequiredService<WTDataContext>().Machines.AnyAsync(m => m.Name == "Hermle C42"));
   }

   [Fact]
   public void No_permission_alert_names_the_missing_rights()
   {
      // The alert is given the page right and Tools_W; the check is that Tools_W, as text, shows
      // in the error alert.
      var cut = Show(NoPermissionAlert.NoPermissionToPage(SystemRight.Machines, SystemRight.Tools_W));

      cut.WaitForAssertion(() => Assert.Contains(SystemRight.Tools_W + "", cut.Find(".mud-alert-text-error").TextContent), Wait);
   }

   [Fact]
   public void Job_step_selector_shows_the_count_and_adds_a_picked_step()
   {
      var popover = Render<MudPopoverProvider>();
      // As the callers do, the choice goes back into the selected ids.
      var ids = new ChangeableValue<FSharpList<int>>(ListModule.OfArray(new[] { 20 }));
      var cut = Show(JobStepSelector.Create(ids, FuncConvert.FromAction<FSharpList<int>>(x =>
         TransactionModule.transact(FuncConvert.FromAction(() => ids.Value = x))), null));

      cut.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.FilterWithMaxStep (1)", cut.Markup), Wait);
      // Opens the select; its items render in the popover provider, not in cut.
      cut.Find("div.mud-input-control").Click();
      // Waits until all eight step items are rendered before picking one.
      popover.WaitForAssertion(() => Assert.Equal(8, popover.FindAll(".mud-list-item").Count), Wait);
      popover.FindAll(".mud-list-item").First(x => x.TextContent.Contains("F30Done")).Click();

      // Sorted because the component may put the picked id anywhere in the list; 20 and 30 are
      // expected.
      cut.WaitForAssertion(() => Assert.Equal(new[] { 20, 30 }, ids.Value.OrderBy(x => x)), Wait);
      cut.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.FilterWithMaxStep (2)", cut.Markup), Wait);
   }

   [Fact]
   public async Task Tool_list_quick_search_shows_the_given_list_and_finds_lists_by_identity()
   {
      int nr;
      using (var scope = factory.Services.CreateScope())
         nr = (await scope.ServiceProvider.GetRequiredService<WTDataContext>().ToolLists.SingleAsync(x => x.Ident == "TL-1000")).Nr;
      // Given a number and the flag, the quick search shows that list without any typing.
      var shown = Show(LanriNor.Client.Components.ToolList.QuickSearch.Create(FSharpOption<int>.Some(nr), null, FSharpOption<bool>.Some(true), null, null, null));
      shown.WaitForAssertion(() => Assert.Contains("TL-1000", shown.Markup), Wait);

      // The searching instance shows its results in this popover provider.
      var popover = Render<MudPopoverProvider>();
      var cut = Show(LanriNor.Client.Components.ToolList.QuickSearch.Create(null, null, null, null, null, null));
      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("input")), Wait);
      // L-10 sits inside TL-1000 rather than at its start, so the search must match within an
      // identity.
      cut.Find("input").Input("L-10");
      popover.WaitForAssertion(() => Assert.Contains("TL-1000", popover.Markup), Wait);
   }
}
