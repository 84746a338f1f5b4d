/*
 * Provides static factories that wrap report UI renderers as NodeRenderFragment values: a report
 * viewer, report dialogs, a tree for a reports category and a print control. Each factory only
 * builds a renderer object from its arguments and hands that object's Invoke method to the
 * fragment.
 */
using System.Threading;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static LanriNor.Share.Reports;

namespace LanriNor.Client.Components.Report
{
    [Serializable]
    public class ReportDialog
    {
        /// <summary>
        /// loadReport takes a cancellation token and resolves to an optional ReportData;
        /// mapDownloadUrl, when given, maps one string to another.
        /// </summary>
        public static NodeRenderFragment Viewer(
            FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
            string actionsSectionName,
            [OptionalArgument] FSharpOption<FSharpFunc<string, string>> mapDownloadUrl)
        {
            return new NodeRenderFragment(
                new RenderFragments.ReportViewerFragments.DIComponentHost(loadReport, actionsSectionName, mapDownloadUrl).Invoke);
        }

        public static NodeRenderFragment Create(
            FSharpFunc<CancellationToken, Task<FSharpOption<ReportData>>> loadReport,
            FSharpFunc<Unit, Unit> onClose,
            [OptionalArgument] FSharpOption<string> dialogTitle,
            [OptionalArgument] FSharpOption<FSharpFunc<string, string>> mapDownloadUrl)
        {
            // A random non-negative suffix makes it unlikely that two dialogs share an actions
            // section name. The same name is passed on to the dialog renderer.
            string actionsSectionName = $"ReportDialogActions-{Random.Shared.Next()}";
            return new NodeRenderFragment(
                new RenderFragments.ReportViewerFragments.ReportDialogRenderer(loadReport, onClose, dialogTitle, mapDownloadUrl, actionsSectionName).Invoke);
        }

        public static NodeRenderFragment Create(
            string reportType,
            string template,
            FSharpList<int> ids,
            FSharpOption<Guid> guid,
            FSharpFunc<Unit, Unit> onClose)
        {
            // This overload takes a report type, a template and integer ids instead of a loader,
            // and passes them to the host renderer unchanged.
            return new NodeRenderFragment(
                new RenderFragments.ReportViewerFragments.ReportDialogHostRenderer(reportType, template, ids, guid, onClose).Invoke);
        }
    }

    [Serializable]
    public class ReportsTree
    {
        public static NodeRenderFragment Create(
            ReportsCategory category,
            FSharpList<int> ids,
            FSharpOption<Guid> guid,
            FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter,
            FSharpFunc<Unit, Unit> onPrint)
        {
            // templateFilter is curried: it takes an int, then a FileData, and returns a bool.
            return new NodeRenderFragment(
                new RenderFragments.RenderClosures.CategoryComponent(category, ids, guid, templateFilter, onPrint).Invoke);
        }
    }

    [Serializable]
    public class Printer
    {
        public static NodeRenderFragment Create(
            ReportsCategory category,
            IAdaptiveValue<FSharpList<int>> ids,
            FSharpOption<Guid> guid,
            FSharpFunc<int, FSharpFunc<FileData, bool>> templateFilter,
            [OptionalArgument] FSharpOption<string> label,
            [OptionalArgument] FSharpOption<MudBlazor.Variant> variant,
            [OptionalArgument] FSharpOption<MudBlazor.Color> color,
            [OptionalArgument] FSharpOption<string> icon,
            [OptionalArgument] FSharpOption<MudBlazor.Size> size,
            [OptionalArgument] FSharpOption<bool> vertical)
        {
            // Unlike ReportsTree, ids arrives as an FSharp.Data.Adaptive value rather than a fixed
            // list. Each styling argument is passed on as an option, unchanged.
            return new NodeRenderFragment(
                new RenderFragments.ReportTreeFragments.ReportsTreeHost(category, ids, guid, templateFilter, label, variant, color, icon, size, vertical).Invoke);
        }
    }
}
