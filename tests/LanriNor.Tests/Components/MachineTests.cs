/*
 * Checks the machine editor and machine selector against the SQLite server with a signed-in
 * client. Start wires the client services into this bUnit context and returns the server factory
 * together with the app's HTTP client. Each test disposes the factory and uses the client to read
 * and seed data over the same API the components use.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Machine;
using LanriNor.Share.Machine;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// Machines are added in the machine editor and picked in the machine selector, over the server.
public class MachineTests : BunitContext, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   /// <summary>
   /// Returns the factory as IDisposable; the caller owns it and disposes it after the test.
   /// </summary>
   async Task<(IDisposable, AppHttpClientExtensions.AppHttpClient)> Start()
   {
      var factory = SqliteServer.Start();
      ClientStart.AddServices(this, await SqliteServer.LoggedIn(factory));
      return (factory, Services.GetRequiredService<AppHttpClientExtensions.AppHttpClient>());
   }

   [Fact]
   public async Task The_editor_adds_a_machine_on_the_server()
   {
      var (factory, http) = await Start();
      using var _ = factory;
      int changed = 0;
      var dialogs = Render<MudDialogProvider>();
      // An editor button with no machine given and a change callback that counts saves.
      var btn = Render<NodeHost>(p => p.Add(x => x.Node, MachineEditor.Btn(null, FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(u => { changed++; return null; })), null, null, null, null)));

      btn.Find("button").Click();
      dialogs.WaitForAssertion(() => dialogs.Find("input"));
      dialogs.Find("input").Input("Lathe 7");
      // The save button is found by the text Common.BtnSave it carries.
      dialogs.FindAll("button").Single(b => b.TextContent.Contains("Common.BtnSave")).Click();

      // The change callback firing once marks the save as done; only then is the server asked for
      // the machine list.
      dialogs.WaitForAssertion(() => Assert.Equal(1, changed), TimeSpan.FromSeconds(30));
      var machines = await http.ODataQuery<MachineBrief>("/api/v1/Machines", null, FSharpOption<bool>.Some(true), null, null, null);
      // When the query failed, the assertion message shows the server's error.
      Assert.True(machines.IsOk, machines.IsError ? machines.ErrorValue.ToString() : "");
      Assert.Contains(machines.ResultValue.Value, m => m.Name == "Lathe 7");
   }

   [Fact]
   public async Task The_selector_lists_the_servers_machines_and_sets_the_picked_one()
   {
      var (factory, http) = await Start();
      using var _ = factory;
      // Seeds the machine over the API, then reads its number back from the list by name.
      var created = await http.Post<MachineCuo, int>("/api/v1/Machines", new MachineCuo(0, "Mill 3", null), null, null);
      var machines = await http.ODataQuery<MachineBrief>("/api/v1/Machines", null, FSharpOption<bool>.Some(true), null, null, null);
      int nr = machines.ResultValue.Value.Single(m => m.Name == "Mill 3").Nr;
      FSharpOption<int> picked = null;
      // A constant binding: the current value is None, and the setter records what the selector
      // picks.
      var binding = AValModule.constant(Tuple.Create<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(null, FSharpFunc<FSharpOption<int>, Unit>.FromConverter(x => { picked = x; return null; })));
      var popover = Render<MudPopoverProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, MachineSelector.Create(binding, null, null)));

      // The share store cell under "Machines"; the wait below expects the selector's load to fill
      // it before the list is opened.
      var loaded = ((IStoreManager)Services.GetRequiredService<IShareStore>()).CreateCVal("Machines", LoadingState<Microsoft.FSharp.Collections.FSharpList<MachineBrief>>.NotStartYet);
      cut.WaitForAssertion(() => Assert.IsType<LoadingState<Microsoft.FSharp.Collections.FSharpList<MachineBrief>>.Loaded>(loaded.Value), TimeSpan.FromSeconds(30));
      // Opens the drop-down, whose items render into the popover provider.
      cut.Find(".mud-select-input").Click();
      popover.WaitForAssertion(() => Assert.Contains("Mill 3", popover.Markup), TimeSpan.FromSeconds(30));
      popover.FindAll(".mud-list-item").First(i => i.TextContent.Contains("Mill 3")).Click();

      Assert.True(created.IsOk);
      cut.WaitForAssertion(() => Assert.Equal(nr, picked?.Value), TimeSpan.FromSeconds(30));
   }
}
