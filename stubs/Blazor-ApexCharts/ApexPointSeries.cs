// Stand-in for ApexCharts.ApexPointSeries<TItem> (Blazor-ApexCharts, not served here): one named
// series of the enclosing ApexChart<TItem>, taking its points from Items through XValue and
// YValue. It renders nothing itself; the chart shows it.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;

namespace ApexCharts
{
    public class ApexPointSeries<TItem> : ComponentBase, IDisposable where TItem : class
    {
        [CascadingParameter] public ApexChart<TItem> Chart { get; set; }

        [Parameter] public IEnumerable<TItem> Items { get; set; }

        [Parameter] public string Name { get; set; }

        [Parameter] public Func<TItem, object> XValue { get; set; }

        [Parameter] public Func<TItem, decimal?> YValue { get; set; }

        [Parameter] public SeriesType SeriesType { get; set; }

        protected override void OnParametersSet() => Chart?.AddSeries(this);

        public void Dispose() => Chart?.RemoveSeries(this);
    }
}
