using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.Process;

/// The duplo screen's location list over the server (the seed's tool crib, tool cart and machine).
public class ToolDuploListTests : DuploServerContext
{
   // The duplo screen's location list filters by the clicked location; clicking it again clears
   // the filter.
   [Fact]
   public void Clicking_a_location_selects_it_and_clicking_again_clears_it()
   {
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, ToolDuploList.toolDuploList));
      string Selected() => string.Join(",", cut.FindAll(".mud-selected-item").Select(e => e.TextContent.Trim()));

      cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll(".mud-list-item").Count), TimeSpan.FromSeconds(30));
      Assert.Equal("", Selected());

      cut.FindAll(".mud-list-item").First(e => e.TextContent.Contains("DMU 50")).Click();
      cut.WaitForAssertion(() => Assert.Equal("DMU 50", Selected()));

      cut.FindAll(".mud-list-item").First(e => e.TextContent.Contains("DMU 50")).Click();
      cut.WaitForAssertion(() => Assert.Equal("", Selected()));
   }
}
