/*
 * Checks that analysis settings group OData rows by a label field, total the Y value per group,
 * and sort and trim the result into chart points.
 */
using System;
using System.Linq;
using LanriNor.Client.Components.Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Components;

/// The analysis panel turns OData rows into chart points through its saved settings.
public class AnalysisTests
{
   [Fact]
   public void Rows_group_by_label_sum_sort_descending_and_keep_the_top()
   {
      var qty = new AnalysisYDefinition(Guid.NewGuid(), "Qty", "Qty", AnalysisValueProcessor.Sum);
      var settings = new AnalysisSettings(Guid.NewGuid(), "a", AnalysisType.Aggregator, AnalysisChartType.Bar, 2,
         AnalysisSort.Descending, FSharpOption<Guid>.Some(qty.Id), false, 0,
         ListModule.OfArray(new[] { "Site" }), ListModule.OfArray(new[] { qty }), "me", DateTime.Now, DateTime.Now);
      FSharpMap<string, object> Row(string site, decimal q) =>
         MapModule.OfArray(new[] { Tuple.Create("Site", (object)site), Tuple.Create("Qty", (object)q) });

      // Traced: site A totals 1 + 2.5 = 3.5, B totals 5 and C totals 4. Sorted descending on Qty
      // that gives B, C, A, and the limit of 2 set above keeps only B and C.
      var points = settings.TransformData(new[] { Row("A", 1m), Row("B", 5m), Row("A", 2.5m), Row("C", 4m) });

      Assert.Equal(new object[] { "B", "C" }, points.Select(p => p.Item1).ToArray());
      // Each point pairs the group label with a map from Y definition id to its total.
      Assert.Equal(5m, points.Head.Item2[qty.Id]);
   }
}
