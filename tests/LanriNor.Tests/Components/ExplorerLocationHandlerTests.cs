using System;
using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.Client;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.Components;

/// A widget shown again after its dashboard was left (no reload) opens a row's
/// detail in one dialog; the left widget's address handler went with it.
public class ExplorerLocationHandlerTests : SignedInClient
{
   [Theory]
   [InlineData("tools", "1002", "Drill D8.5 in shrink chuck")]
   [InlineData("lists", "TL-1000", "TL-1000")]
   [InlineData("parts", "P003", "Drill D8.5")]
   public void A_widget_shown_again_opens_a_rows_detail_in_one_dialog(string widget, string row, string value)
   {
      // the app's providers stay while its dashboards come and go
      Render<MudBlazor.MudPopoverProvider>();
      var dialogs = Render<MudBlazor.MudDialogProvider>();
      IRenderedComponent<NodeHost> Shown()
      {
         var cut = Render<NodeHost>(p => p.Add(x => x.Node, widget == "tools" ? Widgets.toolsWidget(new WidgetViewProp("")) : widget == "lists" ? Widgets.toolListWidget(new WidgetViewProp("")) : Widgets.partsWidget(new WidgetViewProp(""))));
         cut.WaitForAssertion(() => Assert.Contains(row, cut.Find("tbody").TextContent), TimeSpan.FromSeconds(15));
         return cut;
      }
      // the dashboard is left: its widget goes
      Shown().Render(p => p.Add(x => x.Node, new NodeRenderFragment((comp, builder, index) => index)));
      var cut = Shown();

      // the button is built again as the grid settles; a click on a replaced one is retried
      cut.WaitForAssertion(() => cut.FindAll("tbody tr").First(r => r.TextContent.Contains(row)).QuerySelector("button").Click(), TimeSpan.FromSeconds(15));

      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll(".mud-dialog input"), i => i.GetAttribute("value") == value), TimeSpan.FromSeconds(15));
      Assert.Single(dialogs.FindAll(".mud-dialog"));
   }
}
