using System.Linq;
using Bunit;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The NC editor in the full-screen preview of the CNC archive widget, signed in as admin.
public class NcPreviewSaveReachTests : SignedInClient
{
   // The editor (height 100%) stood in the dialog's column at no less than its own height, so the
   // arrows and the Save after it fell below the window, where the dialog hides its overflow.
   [Fact]
   public void The_preview_editor_shrinks_to_leave_room_for_the_arrows_and_save()
   {
      var wait = System.TimeSpan.FromSeconds(30);
      var cut = ClientStart.CncArchive(this, out var dialogs);
      cut.WaitForAssertion(() => cut.FindAll("tr").First(r => r.InnerHtml.Contains("O1000.nc")).QuerySelectorAll("td").Last().QuerySelector("button").Click(), wait);
      var editor = dialogs.WaitForElement(".mud-dialog .monaco-editor-container", wait);
      Assert.Contains("flex: 1; min-height: 0;", editor.ParentElement.GetAttribute("style") ?? "");
   }
}
