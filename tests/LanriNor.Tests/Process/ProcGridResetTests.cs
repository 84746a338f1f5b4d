using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class ProcGridResetTests : LocationServerContext
{
   static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

   // The duplo manager widget: a duplo saved from its row's dialog resets the table (resetOnce
   // with the grid's reset); the table then still follows the location list (DMU 50, holding no
   // duplos, lists none of the crib's copies).
   [Fact]
   public void After_a_duplo_saved_from_its_row_the_location_list_still_filters_the_table()
   {
      Render<MudPopoverProvider>();
      var dialogs = Render<MudDialogProvider>();
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.Widgets.toolDuploManagerWidget(new WidgetViewProp("{}"))));

      cut.WaitForAssertion(() => cut.FindAll("tbody tr").First(r => r.TextContent.Contains("1001")).QuerySelectorAll("td")[0].QuerySelectorAll("button")[1].Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.Contains(dialogs.FindAll("input"), i => i.GetAttribute("value") == "SC-1"), Wait);
      dialogs.WaitForAssertion(() => dialogs.FindAll("button").First(b => b.TextContent.Contains("Common.BtnSave")).Click(), Wait);
      dialogs.WaitForAssertion(() => Assert.DoesNotContain(dialogs.FindAll("button"), b => b.TextContent.Contains("Common.BtnSave")), Wait);

      // The location is picked once the reset's reload has shown the rows again and ended, as a user
      // would: a reload still running when the filter changes can end last and keep its rows.
      cut.WaitForAssertion(() =>
      {
         Assert.Contains(cut.FindAll("tbody tr"), r => r.TextContent.Contains("1001"));
         Assert.DoesNotContain(cut.FindComponents<MudDataGrid<LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo>>(), g => g.Instance.Loading);
      }, Wait);
      cut.WaitForAssertion(() => cut.FindAll(".mud-list-item").First(i => i.TextContent.Contains("DMU 50")).Click(), Wait);
      cut.WaitForAssertion(() => Assert.Empty(cut.FindAll("tbody tr").Where(r => r.TextContent.Contains("100"))), Wait);
   }
}
