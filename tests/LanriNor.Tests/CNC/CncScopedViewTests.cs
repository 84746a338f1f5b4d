using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.CNC;

/// The job's NC folder dialog, a view with its own service scope.
public class CncScopedViewTests : LanriNor.Tests.Process.LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The preview button of a folder's file opens the explorer over the folder's dialog (the scope's own dialog
   // service has no provider, so the explorer opened nothing).
   [Fact]
   public void A_file_of_the_jobs_NC_folder_previews_in_the_explorer()
   {
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Widgets.jobManagerWidget(new WidgetViewProp(""))));
      cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Trim() == "O1000").Click(), Wait);
      dialogs.WaitForAssertion(() => dialogs.FindAll("tbody tr").First(r => r.QuerySelectorAll("input").Any(i => i.GetAttribute("value") == "O1000.nc")).QuerySelectorAll("td").Last().QuerySelector("button").Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.Equal(2, dialogs.FindAll(".mud-dialog").Count), Wait);
   }
}
