using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components.Tool;
using LanriNor.Tests.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// The tool's and the tool list's forms as the widgets open them, over the seeded server: a saved
/// tool's form lists its parts (ToolPartsList), a saved list's form its tools (ToolListToolsList);
/// a tool's dimensions edited in its form are stored.
public class ComponentFormJoinBrowserTests : SignedInClient
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   [Fact]
   public void A_saved_tools_form_lists_its_parts_from_the_server()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var btn = Show(ToolDetail.Btn(FSharpOption<int>.Some(1001), null, null, null, null, null, null));
      btn.Find("button").Click();

      dialogs.WaitForAssertion(() => Assert.Contains("Shrink chuck HSK63 D10", dialogs.FindAll(".mud-dialog tbody td").Select(td => td.TextContent)), Wait);
      Assert.Contains("End mill D10 Z4", dialogs.FindAll(".mud-dialog tbody td").Select(td => td.TextContent));
   }

   [Fact]
   public void A_saved_lists_form_lists_its_tools_from_the_server()
   {
      var editor = Show(LanriNor.Client.Components.ToolList.ToolListDetail.Create(FSharpOption<int>.Some(1), null, null, null, null));

      editor.WaitForAssertion(() => Assert.Contains("Drill D8.5 in shrink chuck", editor.FindAll("tbody td").Select(td => td.TextContent)), Wait);
      Assert.Contains("End mill D10 in shrink chuck", editor.FindAll("tbody td").Select(td => td.TextContent));
   }

   /// Seen in Chromium: the list's rows were numbered #1, #2 as seeded and #0, #1 after a move
   /// (the server numbers the entries from 0).
   [Fact]
   public void A_lists_rows_keep_their_numbers_when_a_tool_moves()
   {
      var editor = Show(LanriNor.Client.Components.ToolList.ToolListDetail.Create(FSharpOption<int>.Some(1), null, null, null, null));
      string[] Rows() => editor.FindAll("tbody tr").Select(r => r.TextContent).ToArray();
      editor.WaitForAssertion(() => Assert.Contains("1002", Rows().Last()), Wait);
      var numbers = editor.FindAll("tbody tr td:first-child").Select(td => td.TextContent.Trim()).ToArray();

      editor.Find("tbody tr:first-child td:first-child button:not([disabled])").Click();

      editor.WaitForAssertion(() => Assert.Contains("1002", Rows().First()), Wait);
      Assert.Equal(numbers, editor.FindAll("tbody tr td:first-child").Select(td => td.TextContent.Trim()).ToArray());
   }

   /// Seen in Chromium: a changed length was sent with the tool and not stored (the server kept
   /// only the texts, type and machine of the form).
   [Fact]
   public void A_tools_length_changed_in_its_form_is_stored()
   {
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      Show(ToolDetail.Btn(FSharpOption<int>.Some(1002), null, null, null, null, null, null)).Find("button").Click();
      AngleSharp.Dom.IElement Length() => dialogs.FindAll(".mud-dialog .mud-input-control").First(c => c.TextContent.Contains("WT.Tool.cmtLength")).QuerySelector("input");
      dialogs.WaitForAssertion(() => Assert.Equal("135", Length().GetAttribute("value")), Wait);

      Length().Change("140");
      dialogs.FindAll(".mud-dialog button").First(b => b.TextContent.Contains("Common.BtnSave")).Click();

      dialogs.WaitForAssertion(() =>
      {
         using var scope = Factory.Services.CreateScope();
         Assert.Equal(140f, scope.ServiceProvider.GetRequiredService<LanriNor.Data.WTDataContext>().Tools.Single(x => x.Nr == 1002).Length);
      }, Wait);
   }
}
