// Stand-in for the Blazor-ApexCharts option types the client sets (Blazor-ApexCharts, not served
// here). The plain table chart keeps them; it draws no themed chart and loads no chart script.
namespace ApexCharts
{
    public class ApexChartOptions<TItem> where TItem : class
    {
        public Chart Chart { get; set; }

        public Theme Theme { get; set; }

        public XAxis Xaxis { get; set; }

        public ApexChartsBlazorOptions Blazor { get; set; }
    }

    public class Chart
    {
        public Toolbar Toolbar { get; set; }
    }

    public class Toolbar
    {
        public bool? Show { get; set; }
    }

    public class Theme
    {
        public Mode? Mode { get; set; }

        public PaletteType? Palette { get; set; }
    }

    public enum Mode
    {
        Light,
        Dark
    }

    public enum PaletteType
    {
        Palette1,
        Palette2,
        Palette3,
        Palette4,
        Palette5,
        Palette6,
        Palette7,
        Palette8,
        Palette9,
        Palette10
    }

    public class XAxis
    {
        public XAxisLabels Labels { get; set; }
    }

    public class XAxisLabels
    {
        public bool? HideOverlappingLabels { get; set; }

        public bool? Trim { get; set; }
    }

    public class ApexChartsBlazorOptions
    {
        public string JavascriptPath { get; set; }
    }

    // The series kinds the client's chart types map to.
    public enum SeriesType
    {
        Line,
        Area,
        Bar
    }
}
