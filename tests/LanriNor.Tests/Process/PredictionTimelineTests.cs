/*
 * Feeds the prediction timeline four predicted new-duplo bundles and checks how its calendar
 * groups them. In the week view, bundles are grouped by the time span of their job, so the three
 * bundles of job 1 make one entry and job 2's bundle makes another. Clicking the first entry opens
 * the day view for that span, which shows the machine name and groups the bundles by tool number.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Process.PredictNewDuplos;
using LanriNor.Share.Process;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.Process;

public class PredictionTimelineTests : ProcessUiContext
{
   /// <summary>
   /// Builds one bundle for a tool and a job; the job carries the time span and the machine "Mill
   /// 3", which the day view shows.
   /// </summary>
   static PredictedFactoryNewDuploBundle Bundle(int jobId, int toolNr, DateTime start, DateTime end) =>
      new(new PredictedFactoryNewDuploResultItem(toolNr, jobId, 1),
          new JobBrief(jobId, "J" + jobId, 20, start, end, new MlocationNavigation(3, "Mill 3", null), null),
          new ToolBrief(toolNr, "tool " + toolNr, "", "", null));

   // The week view shows one entry per job time span with its number of bundles; clicking one
   // opens the day view, which lists the machine and the new copies per tool number.
   [Fact]
   public void Week_entries_count_bundles_per_span_and_open_the_day_view()
   {
      // Eight o'clock today, so both spans, 8 to 10 and 11 to 12, fall within the same day and
      // week.
      var start = DateTime.Today.AddHours(8);
      var bundles = new[]
      {
         Bundle(1, 7, start, start.AddHours(2)), Bundle(1, 7, start, start.AddHours(2)),
         Bundle(1, 9, start, start.AddHours(2)), Bundle(2, 7, start.AddHours(3), start.AddHours(4))
      };

      var cut = Render<NodeHost>(p => p.Add(x => x.Node, TimelineView.Create(bundles, null)));

      var counts = cut.FindAll(".mud-calendar-item").Select(i => i.TextContent.Trim()).ToArray();
      // Job 1's span holds three bundles (two of tool 7, one of tool 9) and job 2's span holds
      // one, which gives "3" and "1" in that order.
      Assert.Equal(new[] { "3", "1" }, counts);

      // Clicks the paper inside the first week entry, the span holding three bundles.
      cut.FindAll(".mud-calendar-item .mud-paper")[0].Click();

      // The day view renders after the click, so these checks are retried until it appears.
      cut.WaitForAssertion(() =>
      {
         var dayItems = cut.FindAll(".mud-calendar-item");
         // Two day items, one per job span; the first is job 1's, where tool 7 has two bundles and
         // tool 9 has one, shown as "7 x 2" and "9 x 1".
         Assert.Equal(2, dayItems.Count);
         Assert.Contains("Mill 3", dayItems[0].TextContent);
         Assert.Contains("7 x 2", dayItems[0].TextContent);
         Assert.Contains("9 x 1", dayItems[0].TextContent);
      });
   }
}
