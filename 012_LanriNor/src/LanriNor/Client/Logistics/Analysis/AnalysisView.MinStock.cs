using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Share;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Analysis
{
    // The site minimum-stock analysis shown as a table: the site's parts under their minimum stock
    // as a grid (SitePartMinStockTable), reloaded with the widget's refresh.
    public static partial class AnalysisView
    {
        /// <summary>
        /// The site whose minimum-stock grid the widget shows: for the minimum-stock analysis as a
        /// table, the configured site, else the selected one; None for other settings.
        /// </summary>
        internal static FSharpOption<int> MinStockTableSite(AnalysisConfig configData, IShareStore store)
        {
            if (!(configData.analysisType.IsSitePartMinStock && configData.chartType.IsTable))
                return null;
            if (configData.siteNr != null)
                return configData.siteNr;
            FSharpOption<SiteBrief> site = Stores.GetSelectedSite(store).Value;
            return site == null ? null : FSharpOption<int>.Some(site.Value.Nr);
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
