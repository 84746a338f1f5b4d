using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.Client;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The NC explorer (preview) of a file of the CNC archive widget, against the server signed in as admin.
public class NcPreviewCloseTests : SignedInClient
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   IRenderedComponent<MudDialogProvider> PreviewOpened()
   {
      var cut = ClientStart.CncArchive(this, out var dialogs);
      cut.WaitForAssertion(() => cut.FindAll("tr").First(r => r.InnerHtml.Contains("O1000.nc")).QuerySelectorAll("td").Last().QuerySelector("button").Click(), Wait);
      return dialogs;
   }

   // The dialog's empty title bar lay over the explorer's own close X, so a click on its centre missed it.
   [Fact]
   public void The_preview_shows_no_dialog_title_bar_over_its_close_button_which_closes_it()
   {
      var dialogs = PreviewOpened();
      dialogs.WaitForAssertion(() => Assert.NotNull(dialogs.Find(".dialog-title")), Wait);
      Assert.Empty(dialogs.FindAll(".mud-dialog-title"));
      dialogs.Find(".dialog-title + button").Click();
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), Wait);
   }

   // The editor (height 100%) stood in the dialog's column at no less than its own height, so the
   // arrows and the Save after it fell below the window, where the dialog hides its overflow.
   [Fact]
   public void The_preview_editor_shrinks_to_leave_room_for_the_arrows_and_save()
   {
      var editor = PreviewOpened().WaitForElement(".mud-dialog .monaco-editor-container", Wait);
      Assert.Contains("flex: 1; min-height: 0;", editor.ParentElement.GetAttribute("style") ?? "");
   }
}
