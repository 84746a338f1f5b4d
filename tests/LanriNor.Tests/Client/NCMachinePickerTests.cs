using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.CNC.NCMachine;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Tests.ClientShare;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Client;

public class NCMachinePickerTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   /// The server's NC machines (OData), two machines.
   sealed class MachinesServer : HttpMessageHandler
   {
      protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct) =>
         Task.FromResult(request.RequestUri.AbsolutePath == "/api/v1/NCMachines"
            ? new HttpResponseMessage(HttpStatusCode.OK)
            {
               Content = new StringContent("""{"@odata.count":2,"value":[{"Nr":7,"CommandToolTip":"Mill seven"},{"Nr":9,"CommandToolTip":null}]}""",
                  Encoding.UTF8, "application/json")
            }
            : new HttpResponseMessage(HttpStatusCode.NotFound));
   }

   [Fact]
   public void Machine_button_opens_the_picker_and_sets_the_picked_machine()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Services.AddScoped(_ => new CNCApi(FakeServer.Client(new MachinesServer())));
      var machine = new ChangeableValue<FSharpOption<int>>(null);
      var setMachine = FuncConvert.FromAction<FSharpOption<int>>(v => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
         machine.Value = v;
         return null;
      })));
      var binding = AValModule.map(FuncConvert.FromFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>(
         m => Tuple.Create(m, setMachine)), machine);

      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, SelectorBtn.create(binding, null, null)));
      cut.WaitForAssertion(() => cut.Find("button"));
      cut.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains("Mill seven", dialogs.Markup));
      dialogs.FindAll(".mud-paper").First(x => x.TextContent.Contains("Mill seven")).Click();
      dialogs.FindAll("button").Last().Click();

      Assert.Equal(7, machine.Value.Value);
      cut.WaitForAssertion(() => Assert.Equal("7", cut.Find("button").TextContent.Trim()));
      dialogs.WaitForAssertion(() => Assert.DoesNotContain("Mill seven", dialogs.Markup));
   }
}
