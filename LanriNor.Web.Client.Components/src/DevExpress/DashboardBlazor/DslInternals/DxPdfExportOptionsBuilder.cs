using System;
using DevExpress.DashboardCommon;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using static d.n.DashboardBlazor;

namespace DevExpress.DashboardBlazor.DslInternals
{
    /// <summary>
    /// PDF export settings; names repeated from the image builder wrap the Second fragment types,
    /// so each builder sets its own options.
    /// </summary>
    [Serializable]
    public class DxPdfExportOptionsBuilder<FunBlazorGeneric> : DxComplexSettingsComponentBuilder<FunBlazorGeneric>
        where FunBlazorGeneric : IComponent
    {
        /// <summary>
        /// Gets or sets the size, or kind, of the paper to use.
        /// </summary>
        [CustomOperation("PaperKind")]
        public AttrRenderFragment PaperKind([InlineIfLambda] AttrRenderFragment render, System.Drawing.Printing.PaperKind x)
        {
            // Takes the System.Drawing.Printing PaperKind enum, so paper sizes follow that enum's
            // values.
            return new AttrRenderFragment(new PaperKindFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the page layout.
        /// </summary>
        [CustomOperation("PageLayout")]
        public AttrRenderFragment PageLayout([InlineIfLambda] AttrRenderFragment render, DashboardExportPageLayout x)
        {
            // The page layout value is passed on as given.
            return new AttrRenderFragment(new PageLayoutFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the document scale mode.
        /// </summary>
        [CustomOperation("DocumentScaleMode")]
        public AttrRenderFragment DocumentScaleMode(
            [InlineIfLambda] AttrRenderFragment render,
            DashboardExportDocumentScaleMode x)
        {
            // The scale mode decides whether ScaleFactor or AutoFitPageCount takes effect; setting
            // both leaves the mode to choose.
            return new AttrRenderFragment(new DocumentScaleModeFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets a scale factor that is applied when exporting a document. 
        /// </summary>
        [CustomOperation("ScaleFactor")]
        public AttrRenderFragment ScaleFactor([InlineIfLambda] AttrRenderFragment render, float x)
        {
            // Float multiplier for the PDF; 0.5 halves the content size.
            return new AttrRenderFragment(new ScaleFactorFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the maximum count of pages that should fit to the page.
        /// </summary>
        [CustomOperation("AutoFitPageCount")]
        public AttrRenderFragment AutoFitPageCount([InlineIfLambda] AttrRenderFragment render, int x)
        {
            // Upper limit on pages for auto-fit; with 2, the content is shrunk to fit on at most
            // two pages.
            return new AttrRenderFragment(new AutoFitPageCountFragment(render, x).Invoke);
        }

        /// <summary>
        /// If enabled, the Dashboard Title appears above the chosen selection.
        /// </summary>
        [CustomOperation("ShowTitle")]
        public AttrRenderFragment ShowTitle(
            [InlineIfLambda] AttrRenderFragment render,
            DevExpress.Utils.DefaultBoolean x)
        {
            // Three-state DefaultBoolean, as in the image builder.
            return new AttrRenderFragment(new ShowTitleFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the dashboard interactivity state position in the exported file.
        /// </summary>
        [CustomOperation("DashboardStatePosition")]
        public AttrRenderFragment DashboardStatePosition(
            [InlineIfLambda] AttrRenderFragment render,
            DashboardStateExportPosition x)
        {
            // Where filter and parameter state is placed in the PDF.
            return new AttrRenderFragment(new DashboardStatePositionFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of cards is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("CardAutoArrangeContent")]
        public AttrRenderFragment CardAutoArrangeContent([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the card centering switch.
            return new AttrRenderFragment(new CardAutoArrangeContentFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of cards is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("CardAutoArrangeContent")]
        public AttrRenderFragment CardAutoArrangeContent([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the card centering switch.
            return new AttrRenderFragment(new CardAutoArrangeContentFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the chart size mode when the chart is exported.
        /// </summary>
        [CustomOperation("ChartSizeMode")]
        public AttrRenderFragment ChartSizeMode([InlineIfLambda] AttrRenderFragment render, ChartExportSizeMode x)
        {
            // Size mode for charts only; other item kinds use their own size modes below.
            return new AttrRenderFragment(new ChartSizeModeFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the chart automatically changes its page layout when it is exported.
        /// </summary>
        [CustomOperation("ChartAutomaticPageLayout")]
        public AttrRenderFragment ChartAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the chart layout switch.
            return new AttrRenderFragment(new ChartAutomaticPageLayoutFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the chart automatically changes its page layout when it is exported.
        /// </summary>
        [CustomOperation("ChartAutomaticPageLayout")]
        public AttrRenderFragment ChartAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the chart layout switch.
            return new AttrRenderFragment(new ChartAutomaticPageLayoutFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of gauges is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("GaugeAutoArrangeContent")]
        public AttrRenderFragment GaugeAutoArrangeContent([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the gauge centering switch.
            return new AttrRenderFragment(new GaugeAutoArrangeContentFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of gauges is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("GaugeAutoArrangeContent")]
        public AttrRenderFragment GaugeAutoArrangeContent([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the gauge centering switch.
            return new AttrRenderFragment(new GaugeAutoArrangeContentFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the grid automatically adjusts column widths so that the entire grid uses the available space and fits within the document width.
        /// </summary>
        [CustomOperation("GridFitToPageWidth")]
        public AttrRenderFragment GridFitToPageWidth([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form; column widths shrink so the grid fits the page width.
            return new AttrRenderFragment(new GridFitToPageWidthFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the grid automatically adjusts column widths so that the entire grid uses the available space and fits within the document width.
        /// </summary>
        [CustomOperation("GridFitToPageWidth")]
        public AttrRenderFragment GridFitToPageWidth([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form; false keeps column widths, so wide grids can run past the page.
            return new AttrRenderFragment(new GridFitToPageWidthFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the grid is printed with headers on every page.
        /// </summary>
        [CustomOperation("GridPrintHeadersOnEveryPage")]
        public AttrRenderFragment GridPrintHeadersOnEveryPage([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of grid repeated headers.
            return new AttrRenderFragment(new GridPrintHeadersOnEveryPageFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the grid is printed with headers on every page.
        /// </summary>
        [CustomOperation("GridPrintHeadersOnEveryPage")]
        public AttrRenderFragment GridPrintHeadersOnEveryPage([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of grid repeated headers.
            return new AttrRenderFragment(new GridPrintHeadersOnEveryPageFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the map size mode when the map is exported.
        /// </summary>
        [CustomOperation("MapSizeMode")]
        public AttrRenderFragment MapSizeMode([InlineIfLambda] AttrRenderFragment render, MapExportSizeMode x)
        {
            // Size mode for maps.
            return new AttrRenderFragment(new MapSizeModeFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the map automatically changes its page layout when it is exported.
        /// </summary>
        [CustomOperation("MapAutomaticPageLayout")]
        public AttrRenderFragment MapAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the map layout switch.
            return new AttrRenderFragment(new MapAutomaticPageLayoutFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the map automatically changes its page layout when it is exported.
        /// </summary>
        [CustomOperation("MapAutomaticPageLayout")]
        public AttrRenderFragment MapAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the map layout switch.
            return new AttrRenderFragment(new MapAutomaticPageLayoutFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of pies is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("PieAutoArrangeContent")]
        public AttrRenderFragment PieAutoArrangeContent([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the pie centering switch.
            return new AttrRenderFragment(new PieAutoArrangeContentFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the content of pies is aligned vertically to the center when the content is exported.
        /// </summary>
        [CustomOperation("PieAutoArrangeContent")]
        public AttrRenderFragment PieAutoArrangeContent([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the pie centering switch.
            return new AttrRenderFragment(new PieAutoArrangeContentFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the pivot table is printed with headers on every page.
        /// </summary>
        [CustomOperation("PivotPrintHeadersOnEveryPage")]
        public AttrRenderFragment PivotPrintHeadersOnEveryPage([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of pivot repeated headers.
            return new AttrRenderFragment(new PivotPrintHeadersOnEveryPageFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the pivot table is printed with headers on every page.
        /// </summary>
        [CustomOperation("PivotPrintHeadersOnEveryPage")]
        public AttrRenderFragment PivotPrintHeadersOnEveryPage([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of pivot repeated headers.
            return new AttrRenderFragment(new PivotPrintHeadersOnEveryPageFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the range filter size mode when it is exported.
        /// </summary>
        [CustomOperation("RangeFilterSizeMode")]
        public AttrRenderFragment RangeFilterSizeMode([InlineIfLambda] AttrRenderFragment render, RangeFilterExportSizeMode x)
        {
            // Size mode for the range filter.
            return new AttrRenderFragment(new RangeFilterSizeModeFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the range filter automatically changes its layout when it is exported. 
        /// </summary>
        [CustomOperation("RangeFilterAutomaticPageLayout")]
        public AttrRenderFragment RangeFilterAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the range filter layout switch.
            return new AttrRenderFragment(new RangeFilterAutomaticPageLayoutFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the range filter automatically changes its layout when it is exported. 
        /// </summary>
        [CustomOperation("RangeFilterAutomaticPageLayout")]
        public AttrRenderFragment RangeFilterAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the range filter layout switch.
            return new AttrRenderFragment(new RangeFilterAutomaticPageLayoutFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets the Treemap size mode when the treemap is exported.
        /// </summary>
        [CustomOperation("TreemapSizeMode")]
        public AttrRenderFragment TreemapSizeMode([InlineIfLambda] AttrRenderFragment render, TreemapExportSizeMode x)
        {
            // Size mode for treemaps.
            return new AttrRenderFragment(new TreemapSizeModeFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the Treemap automatically changes its layout when it is exported. 
        /// </summary>
        [CustomOperation("TreemapAutomaticPageLayout")]
        public AttrRenderFragment TreemapAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the treemap layout switch.
            return new AttrRenderFragment(new TreemapAutomaticPageLayoutFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the Treemap automatically changes its layout when it is exported. 
        /// </summary>
        [CustomOperation("TreemapAutomaticPageLayout")]
        public AttrRenderFragment TreemapAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the treemap layout switch.
            return new AttrRenderFragment(new TreemapAutomaticPageLayoutFlagFragment(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether filter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render)
        {
            // Applies to the PDF, though the summary speaks of an image.
            return new AttrRenderFragment(new ExportFiltersFragmentSecond(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether filter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportFilters")]
        public AttrRenderFragment ExportFilters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the PDF filters switch.
            return new AttrRenderFragment(new ExportFiltersFlagFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether parameter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form of the PDF parameters switch.
            return new AttrRenderFragment(new ExportParametersFragmentSecond(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether parameter values should be included in exported image.
        /// </summary>
        [CustomOperation("ExportParameters")]
        public AttrRenderFragment ExportParameters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form; IncludeHiddenParameters depends on this being on.
            return new AttrRenderFragment(new ExportParametersFlagFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether hidden parameter values should be included in exported file. Use the ExportParameters property to specify whether to export parameter values. Available only for the PDF export format.
        /// </summary>
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render)
        {
            // Bare form; takes effect only while ExportParameters is on.
            return new AttrRenderFragment(new IncludeHiddenParametersFragmentSecond(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether hidden parameter values should be included in exported file. Use the ExportParameters property to specify whether to export parameter values. Available only for the PDF export format.
        /// </summary>
        [CustomOperation("IncludeHiddenParameters")]
        public AttrRenderFragment IncludeHiddenParameters([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of hidden parameter export.
            return new AttrRenderFragment(new IncludeHiddenParametersFlagFragmentSecond(render, x).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the dashboard automatically changes its layout when it is exported.
        /// </summary>
        [CustomOperation("DashboardAutomaticPageLayout")]
        public AttrRenderFragment DashboardAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render)
        {
            // Whole-dashboard layout switch, apart from the per-item layout switches above.
            return new AttrRenderFragment(new DashboardAutomaticPageLayoutFragment(render).Invoke);
        }

        /// <summary>
        /// Gets or sets whether the dashboard automatically changes its layout when it is exported.
        /// </summary>
        [CustomOperation("DashboardAutomaticPageLayout")]
        public AttrRenderFragment DashboardAutomaticPageLayout([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // Explicit form of the dashboard layout switch.
            return new AttrRenderFragment(new DashboardAutomaticPageLayoutFlagFragment(render, x).Invoke);
        }
    }
}
