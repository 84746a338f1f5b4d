using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class LocationEditorSaveTests : LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The duplo transfer dialog: the tool crib's editor, opened from the location tree, saves a new
   // name; the tree shows it, and chosen there, the places grid lists its places (those without a
   // duplicate too).
   [Fact]
   public void Location_saved_from_the_transfer_tree_shows_again()
   {
      int duploId = Db(db => db.ToolDuplos.OrderBy(d => d.Id).First().Id);
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, ToolDuploTransferDialog.Btn(duploId, null, null, null, null, null, null, null, null, null, null, null, null, null)));
      cut.Find("button").Click();

      dialogs.WaitForAssertion(() => dialogs.FindAll(".mud-treeview-item-content").First(i => i.TextContent.Contains("Tool crib")).QuerySelector(".mud-icon-button-size-small").Click(), Wait);
      dialogs.WaitForAssertion(() => dialogs.FindAll("input").First(i => i.GetAttribute("value") == "Tool crib").Change("Tool crib north"), Wait);
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave") && !b.HasAttribute("disabled")).Click(), Wait);

      dialogs.WaitForAssertion(() => dialogs.FindAll(".mud-treeview-item-content").First(i => i.TextContent.Contains("Tool crib north")).Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("td"), c => c.TextContent == "A1"), Wait);
   }
}
