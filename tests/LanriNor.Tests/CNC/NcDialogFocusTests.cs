using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The job's NC folder dialog (the job manager's folder button "O1000"), a full-screen dialog body
/// without a MudDialog.
public class NcDialogFocusTests : LanriNor.Tests.Process.LocationServerContext
{
   IRenderedComponent<MudDialogProvider> FolderDialogOpened()
   {
      var dialogs = Render<MudDialogProvider>();
      Render<MudPopoverProvider>();
      var jobs = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Widgets.jobManagerWidget(new WidgetViewProp(""))));
      jobs.WaitForAssertion(() => jobs.FindAll("button").First(b => b.TextContent.Trim() == "O1000").Click(), TimeSpan.FromSeconds(30));
      dialogs.WaitForAssertion(() => Assert.NotNull(dialogs.Find(".dialog-title")), TimeSpan.FromSeconds(30));
      return dialogs;
   }

   // The dialog's empty title bar lay over the folder view's own close X, so a click on its centre missed it.
   [Fact]
   public void No_dialog_title_bar_lies_over_the_close_button_which_closes_the_dialog()
   {
      var dialogs = FolderDialogOpened();
      Assert.Empty(dialogs.FindAll(".mud-dialog-title"));
      dialogs.Find(".dialog-title + button").Click();
      dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")), TimeSpan.FromSeconds(30));
   }

   // The dialog hears Escape only from inside it: the focus stayed on the opening button, so Escape did
   // nothing and Space or Enter opened another copy.
   [Fact]
   public void The_dialog_takes_the_focus_when_it_opens()
   {
      var dialogs = FolderDialogOpened();
      dialogs.WaitForAssertion(() => Assert.Contains(JSInterop.Invocations, i => i.Identifier == "Blazor._internal.domWrapper.focus"
         && dialogs.Find(".mud-dialog").OuterHtml.Contains(((ElementReference)i.Arguments[0]).Id)), TimeSpan.FromSeconds(30));
   }
}
