using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Tests.Client;
using LanriNor.Tests.Server;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool component (IToolComponent as the client registers it) opened from where another part
/// calls it: the CNC archive's folder toolbar, against the server signed in as admin.
public class ToolComponentTests(SignedInServer server) : BunitContext, IClassFixture<SignedInServer>, IAsyncLifetime
{
   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void The_cnc_folder_toolbar_opens_the_tool_list_selector_with_the_servers_lists()
   {
      ClientStart.AddServices(this, server.Client);
      var cut = ClientStart.CncArchive(this, out var dialogs);

      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent.Contains("WT.Menu.meLists")), TimeSpan.FromSeconds(30));
      cut.FindAll("button").First(b => b.TextContent.Contains("WT.Menu.meLists")).Click();

      dialogs.WaitForAssertion(() => Assert.Contains("TL-1000", dialogs.Markup), TimeSpan.FromSeconds(30));
   }
}
