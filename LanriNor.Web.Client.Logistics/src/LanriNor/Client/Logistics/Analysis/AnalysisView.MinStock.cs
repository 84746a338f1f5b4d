using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Analysis
{
    // The site minimum-stock analysis shown as a table: the site's parts under their minimum stock
    // as a grid (SitePartMinStockTable), reloaded with the widget's refresh, following the
    // selected site.
    public static partial class AnalysisView
    {
        /// <summary>
        /// For the minimum-stock analysis as a table: the grid of the configured site, else of the
        /// selected one as the selection changes (the chart while none is selected); the chart for
        /// other settings.
        /// </summary>
        internal static NodeRenderFragment MinStockTableOrChart(AnalysisConfig configData, IComponentHook hook, IShareStore store, FSharp.Data.Adaptive.IAdaptiveValue<int> refreshKey, NodeRenderFragment chart)
        {
            if (!(configData.analysisType.IsSitePartMinStock && configData.chartType.IsTable))
                return chart;
            if (configData.siteNr != null)
                return MinStockTable(configData, hook, configData.siteNr.Value, refreshKey);
            return DslAdaptive.adapt.Run(FSharp.Data.Adaptive.AValModule.map(FSharpFunc<FSharpOption<SiteBrief>, NodeRenderFragment>.FromConverter(site => site == null ? chart : MinStockTable(configData, hook, site.Value.Nr, refreshKey)), Stores.GetSelectedSite(store)));
        }

        /// <summary>The analysis' title over the site's minimum-stock grid (one block of the card's size), which reloads when refreshKey moves on.</summary>
        internal static NodeRenderFragment MinStockTable(AnalysisConfig configData, IComponentHook hook, int siteNr, FSharp.Data.Adaptive.IAdaptiveValue<int> refreshKey)
        {
            Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            NodeRenderFragment title = new NodeRenderFragment(new MudTextComponent(new AttrRenderFragment(TypographyAttributes.Invoke), new NodeRenderFragment(new TitleContent(i18n.tran("Widgets.Analysis." + configData.analysisType.ToString(), System.Array.Empty<object>())).Invoke)).Invoke);
            return LanriNor.Client.Logistics.LoadingFragments.CardBlock(new NodeRenderFragment(new NodesHolder(new[] { title, SitePartMinStockTable.Create(siteNr, FSharpOption<FSharp.Data.Adaptive.IAdaptiveValue<int>>.Some(refreshKey)) }).Invoke));
        }
    }
}
