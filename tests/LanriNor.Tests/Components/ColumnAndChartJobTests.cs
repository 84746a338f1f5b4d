/*
 * Renders the tool list, tool list editor and tool parts list components through the signed-in
 * client base class and checks them against the seeded database. Data arrives from the server
 * asynchronously, so every assertion sits in a WaitForAssertion that retries for up to thirty
 * seconds.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Tool;
using LanriNor.Share;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Components;

/// The column-factory, column-fragment, cost-centre-chart and binding-fragment (tool-list tool
/// editor) components of 003, with the client's
/// services over the SQLite server, signed in as admin.
public class ColumnAndChartJobTests : SignedInClient
{
   [Fact]
   public void Tool_list_shows_its_tools_in_position_order()
   {
      // Tools of list 1; the assertions below expect its two seeded entries, the first labelled
      // with position #0.
      var cut = Show(LanriNor.Client.Components.ToolList.ToolListToolsList.Create(1, false));

      cut.WaitForAssertion(() =>
      {
         var rows = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         Assert.Equal(2, rows.Count);
         Assert.Contains("#0", rows[0]);
         Assert.Contains("End mill D10 in shrink chuck", rows[0]);
         Assert.Contains("Drill D8.5 in shrink chuck", rows[1]);
      }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void Tool_list_tool_editor_opens_with_the_list_entry_loaded()
   {
      // The editor opens in a dialog that renders into this provider, so the checks below read the
      // provider's markup, not the button's.
      var dialogs = Render<MudDialogProvider>();
      // Opens entry 2 of list 1.
      var btn = Show(LanriNor.Client.Components.ToolList.ToolListToolEditor.Btn(1, 2, null));

      btn.Find("button").Click();

      dialogs.WaitForAssertion(() =>
      {
         // the seed's second entry of list 1: tool 1002 as T 2
         Assert.Contains("TL#1 - T#1002", dialogs.Markup);
         // The first input holds the entry's T number.
         Assert.Equal("2", dialogs.FindAll("input").First().GetAttribute("value"));
      }, TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void Tool_parts_list_shows_the_tools_parts_in_position_order()
   {
      // Parts of tool 1001; the seed gives it two, checked in position order.
      var cut = Show(ToolPartsList.Create(1001, false));

      cut.WaitForAssertion(() =>
      {
         var rows = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
         Assert.Equal(2, rows.Count);
         Assert.Contains("P001", rows[0]);
         Assert.Contains("End mill D10 Z4", rows[1]);
      }, TimeSpan.FromSeconds(30));
   }
}
