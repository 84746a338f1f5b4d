using System.Linq;
using Bunit;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Process;

public class LocationTreeTests : LocationServerContext
{
   // The location tree (as the duplo transfer dialog shows it) lists the server's locations under
   // MudBlazor 7's tree items; a click on one hands it to the caller.
   [Fact]
   public void The_tree_lists_the_locations_and_a_click_selects_one()
   {
      MlocationDetail chosen = null;
      var onSelect = FSharpOption<FSharpFunc<FSharpOption<MlocationDetail>, Unit>>.Some(FuncConvert.FromAction<FSharpOption<MlocationDetail>>(x => chosen = x?.Value));
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Process.LocationTreeView.tree(null, onSelect, null, null, FSharpOption<bool>.Some(false))));

      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".mud-treeview-item-content"), i => i.TextContent.Contains("Tool crib")), System.TimeSpan.FromSeconds(30));
      cut.FindAll(".mud-treeview-item-content").First(i => i.TextContent.Contains("Tool crib")).Click();
      cut.WaitForAssertion(() => Assert.Equal("Tool crib", chosen?.Name));
   }
}
