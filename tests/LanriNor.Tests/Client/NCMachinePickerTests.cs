/*
 * Checks that the NC machine picker button opens a dialog listing a machine the Administrators
 * role may use, and that picking it writes the machine's number into an adaptive value bound to
 * the button. The test first adds the machine and its role link to the shared database, then
 * builds the value-and-setter binding the button takes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.CNC.NCMachine;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Client;

/// The NC machine picker with the client's services, against the server signed in as admin: the
/// seeded machine and one more the admin's role may use.
public class NCMachinePickerTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void Machine_button_opens_the_picker_and_sets_the_picked_machine()
   {
      int nr;
      using (var scope = server.Factory.Services.CreateScope())
      {
         var db = scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>();
         var mill = new LanriNor.Data.Ncmachines { Name = "Mill 7", Descript = "", CommandToolTip = "Mill seven" };
         db.NcroleMachines.Add(new LanriNor.Data.NcroleMachines { NcmachineNrNavigation = mill, UserRoleId = db.AppUserRoles.Single(r => r.UserRole == "Administrators").UserRoleId });
         db.SaveChanges();
         // Nr is read after SaveChanges, once the database has given the new machine its number.
         nr = mill.Nr;
      }
      ClientStart.AddServices(this, server.Client);
      // A null FSharpOption is None, so the button starts with no machine picked.
      var machine = new ChangeableValue<FSharpOption<int>>(null);
      // A ChangeableValue may only be changed inside a transaction, so the setter wraps the
      // assignment in transact.
      var setMachine = FuncConvert.FromAction<FSharpOption<int>>(v => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
         machine.Value = v;
         return null;
      })));
      // The button takes an adaptive pair of the current value and its setter; mapping over
      // machine keeps the pair in step with each change.
      var binding = AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(
         m => Tuple.Create(m, setMachine)), machine);

      // The picker is shown as a MudBlazor dialog, which renders only inside this provider, so it
      // is rendered before the button.
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, SelectorBtn.create(binding, null, null)));
      cut.WaitForAssertion(() => cut.Find("button"));
      cut.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains("Mill seven", dialogs.Markup), TimeSpan.FromSeconds(30));
      // The machine is found by its tooltip text; the dialog's last button then confirms the pick.
      dialogs.FindAll(".mud-paper").First(x => x.TextContent.Contains("Mill seven")).Click();
      dialogs.FindAll("button").Last().Click();

      cut.WaitForAssertion(() => Assert.Equal(nr, machine.Value?.Value));
      // After the pick, the button shows the picked machine's number as its text.
      cut.WaitForAssertion(() => Assert.Equal(nr.ToString(), cut.Find("button").TextContent.Trim()));
      dialogs.WaitForAssertion(() => Assert.DoesNotContain("Mill seven", dialogs.Markup));
   }
}
