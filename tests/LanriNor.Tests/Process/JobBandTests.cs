using System;
using System.Linq;
using Bunit;
using LanriNor.Client.Process.Job;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Tests.ClientShare;
using Xunit;

namespace LanriNor.Tests.Process;

/// The job and duplo lists' header bands lie within their own list.
public class JobBandTests : DuploServerContext
{
   // The band is absolutely positioned, so a positioned element of the list's own markup must hold
   // it; otherwise it lies over whatever widget is above the list on a dashboard.
   [Theory]
   [InlineData("job")]
   [InlineData("duplo")]
   public void The_band_is_held_by_a_positioned_element_of_its_list(string list)
   {
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, list == "job" ? JobList.jobsList : ToolDuploList.toolDuploList));
      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".mud-list-item")), TimeSpan.FromSeconds(30));

      var band = cut.FindAll("div").Single(d => (d.GetAttribute("style") ?? "").Contains("--mud-palette-tertiary"));
      Assert.NotNull(band.ParentElement.Closest("[style*=\"position: relative\"]"));
   }
}
