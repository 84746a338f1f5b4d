namespace RenderFragments
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Microsoft.FSharp.Core;
    using LanriNor.Client.Components.Report;
    using static LanriNor.Share.Reports;

    // The Invoke bodies of the report viewer's closures, lost in the first commit, and the load
    // step they share (LoadReport, called by the refresh button and the first render).
    internal static partial class ReportViewerFragments
    {
        /// <summary>
        /// Loads the report once: the cancel source is held while the load runs (the loader shows,
        /// refresh is disabled), the result replaces the shown report, then the source is dropped.
        /// </summary>
        internal static async Task LoadReport(
            FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
            ChangeableValue<FSharpValueOption<CancellationTokenSource>> cts,
            ChangeableValue<FSharpOption<ReportData>> reportData,
            FSharpOption<Unit> _arg)
        {
            var source = new CancellationTokenSource();
            TransactionModule.transact<Unit>(new CancelSourceSetter(cts, FSharpValueOption<CancellationTokenSource>.NewValueSome(source)));
            try
            {
                FSharpOption<ReportData> result = await loadReport.Invoke(source.Token);
                TransactionModule.transact<Unit>(new ReportDataSetter(reportData, result));
            }
            finally
            {
                TransactionModule.transact<Unit>(new CancelSourceClearer(cts, FSharpValueOption<CancellationTokenSource>.ValueNone));
                source.Dispose();
            }
        }

        internal sealed partial class ReportFirstRenderTask
        {
            /// <summary>
            /// Applies the viewer mode kept in local storage, then loads the report.
            /// </summary>
            public override async Task Invoke(Unit unit)
            {
                if (await localStorage.ContainKeyAsync("pdf-viewer-type", default(CancellationToken)))
                {
                    PdfViewerType stored = await localStorage.GetItemAsync<PdfViewerType>("pdf-viewer-type", default(CancellationToken));
                    TransactionModule.transact<Unit>(new PdfViewerTypeSetter(pdfViewerType, stored));
                }
                await LoadReport(loadReport, cts, reportData, null);
            }
        }

        internal sealed partial class PdfViewerTypeFragmentMapper
        {
            /// <summary>
            /// The loaded report in the chosen viewer; nothing until a report is there.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ReportData> data)
            {
                if (data == null)
                {
                    return AValModule.constant(new NodeRenderFragment(EmptyFragmentInvoker.Invoke));
                }
                return AValModule.constant(new NodeRenderFragment(new PdfEmbedRenderer(pdfViewerType, data.Value).Invoke));
            }
        }

        internal sealed partial class PdfViewerTypeStoreMapper
        {
            /// <summary>
            /// The viewer-mode select (browser, pdf.js, simple pdf.js) bound to the current mode.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<PdfViewerType, FSharpFunc<PdfViewerType, Unit>> binding)
            {
                var attributes = new AttrRenderFragment(new PdfViewerSelectRenderer(localStorage, binding.Item1, binding.Item2, new AttrRenderFragment(FlexGrowStyleRenderer.Invoke)).Invoke);
                var options = new NodeRenderFragment(new PdfViewerOptionsRenderer(i18n).Invoke);
                return AValModule.constant(new NodeRenderFragment(new SelectComponentRenderer(options, attributes).Invoke));
            }
        }

        internal sealed partial class ReportMapAdaptiveFactory
        {
            /// <summary>
            /// A download link to the loaded report (its address passed through mapDownloadUrl when
            /// given); nothing until a report is there.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ReportData> data)
            {
                if (data == null)
                {
                    return AValModule.constant(new NodeRenderFragment(IndexPassthroughRenderer.Invoke));
                }
                string url = mapDownloadUrl == null ? data.Value.Url : mapDownloadUrl.Value.Invoke(data.Value.Url);
                var attributes = new AttrRenderFragment(new UnderlineRenderer(new AttrRenderFragment(new TargetBlankRenderer(new AttrRenderFragment(new HrefAttributeRenderer(url).Invoke)).Invoke)).Invoke);
                var text = new NodeRenderFragment(new ContentTextRenderer(i18n.tran("Common.BtnDownload", Array.Empty<object>())).Invoke);
                return AValModule.constant(new NodeRenderFragment(new LinkComponentRenderer(attributes, text).Invoke));
            }
        }

        internal sealed partial class ReportFetchFunc
        {
            /// <summary>
            /// Runs the template for the query; the report is named after the template, and a
            /// failed run gives None (the viewer stays empty).
            /// </summary>
            public override async Task<FSharpOption<ReportData>> Invoke(CancellationToken cancellationToken)
            {
                var result = await reportApi.Print(reportType, reportQuery, cancellationToken);
                if (result.IsOk)
                {
                    return FSharpOption<ReportData>.Some(new ReportData(template, result.ResultValue));
                }
                return null;
            }
        }
    }
}
