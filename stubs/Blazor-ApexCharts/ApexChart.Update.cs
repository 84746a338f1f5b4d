// Stand-in for ApexCharts.ApexChart<TItem>.UpdateSeriesAsync (Blazor-ApexCharts, not served here):
// redraws the chart's table from the series' current items.
using System.Threading.Tasks;

namespace ApexCharts
{
    public partial class ApexChart<TItem>
    {
        public Task UpdateSeriesAsync(bool animate = false)
        {
            table?.Refresh();
            return Task.CompletedTask;
        }
    }
}
