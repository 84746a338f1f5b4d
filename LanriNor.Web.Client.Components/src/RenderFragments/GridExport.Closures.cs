// The GridExport closures the first commit lacks (DIComponentRenderer, DIComponentRenderer2 that
// CsvFile builds, and the click handlers and download steps that GridExport.cs calls), written
// from their callers: the export writes the grid's shown columns as CSV and hands the file to the
// browser.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using LanriNor.Client.Share;

namespace RenderFragments
{
    internal static partial class GridExport
    {
        /// <summary>
        /// Holds the arguments for one export button. Each render passes them to download and
        /// renders the fragment it gets back, returning that fragment's next index. download takes
        /// ignoreFields after getFieldValue, so the argument order differs from the constructor's.
        /// </summary>
        [Serializable]
        internal sealed class DIComponentRenderer<T, T2>
        {
            /// <summary>
            /// Loads the rows to export and takes a cancellation token. The loaded row type T may
            /// differ from the grid's row type T2.
            /// </summary>
            public FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData;
            public FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef;
            public FSharpOption<string> fileName;
            public FSharpOption<IEnumerable<string>> ignoreFields;
            public FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle;
            public FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue;
            public FSharpOption<int> maxDownloadCount;

            internal DIComponentRenderer(
                FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
                FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef,
                FSharpOption<string> fileName,
                FSharpOption<IEnumerable<string>> ignoreFields,
                FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
                FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
                FSharpOption<int> maxDownloadCount)
            {
                this.loadData = loadData;
                this.getGridRef = getGridRef;
                this.fileName = fileName;
                this.ignoreFields = ignoreFields;
                this.getHeaderTitle = getHeaderTitle;
                this.getFieldValue = getFieldValue;
                this.maxDownloadCount = maxDownloadCount;
            }

            public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                download(loadData, getGridRef, fileName, getHeaderTitle, getFieldValue, ignoreFields, maxDownloadCount)
                    .Invoke(comp, builder, index);
        }

        /// <summary>
        /// The grid-only variant. It has no loader and no row limit because it exports the rows the
        /// grid already holds, so the grid and the rows share one type T.
        /// </summary>
        [Serializable]
        internal sealed class DIComponentRenderer2<T>
        {
            public FSharpFunc<Unit, FSharpOption<MudDataGrid<T>>> getGridRef;
            public FSharpOption<string> fileName;
            public FSharpOption<IEnumerable<string>> ignoreFields;
            public FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle;
            public FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue;

            internal DIComponentRenderer2(
                FSharpFunc<Unit, FSharpOption<MudDataGrid<T>>> getGridRef,
                FSharpOption<string> fileName,
                FSharpOption<IEnumerable<string>> ignoreFields,
                FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
                FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue)
            {
                this.getGridRef = getGridRef;
                this.fileName = fileName;
                this.ignoreFields = ignoreFields;
                this.getHeaderTitle = getHeaderTitle;
                this.getFieldValue = getFieldValue;
            }

            public int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
                download(getGridRef, fileName, getHeaderTitle, getFieldValue, ignoreFields).Invoke(comp, builder, index);
        }

        /// <summary>A click while downloading cancels; otherwise the rows are loaded and exported.</summary>
        internal static async Task ExportClickHandler<T, T2>(
            FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
            FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef,
            FSharpOption<string> fileName,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            IComponentHook hook,
            ISnackbar snackbar,
            I18n i18n,
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading,
            IEnumerable<string> ignoreFields,
            int maxDownloadCount,
            FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setIsDownloading,
            FSharpOption<CancellationTokenSource> value)
        {
            // A Some value means an export is already running. That click cancels it, resets the
            // state and returns without starting a new export.
            if (CancelRunning(setIsDownloading, value))
                return;
            // A cancellation reaches this point as OperationCanceledException and is dropped
            // silently. Any other exception shows its message as an error snackbar.
            try
            {
                await DownloadGridAsync(loadData, getGridRef, fileName, getHeaderTitle, getFieldValue, hook, snackbar, i18n, isDownloading, ignoreFields, maxDownloadCount);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                snackbar.Add(ex.Message, Severity.Error);
            }
            finally
            {
                // Resets the state to None after success, cancellation or failure alike, so the
                // button always goes back to idle.
                setIsDownloading.Invoke(null);
            }
        }

        /// <summary>The rows the grid holds after filtering are exported as they stand.</summary>
        internal static async Task ExportClickHandlerT<T>(
            FSharpFunc<Unit, FSharpOption<MudDataGrid<T>>> getGridRef,
            FSharpOption<string> fileName,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            IComponentHook hook,
            ISnackbar snackbar,
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading,
            IEnumerable<string> ignoreFields,
            FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setIsDownloading,
            FSharpOption<CancellationTokenSource> value)
        {
            // Uses the same rule as ExportClickHandler: a second click while running only cancels
            // the running export.
            if (CancelRunning(setIsDownloading, value))
                return;
            // Passing null supplies F# unit. A None result means there is no grid yet, so the
            // method returns before any state is set.
            var gridRef = getGridRef.Invoke(null);
            if (gridRef == null)
                return;
            // The new source is stored before the await. A click that arrives during the export
            // then sees Some and cancels it.
            var cts = new CancellationTokenSource();
            setIsDownloading.Invoke(FSharpOption<CancellationTokenSource>.Some(cts));
            try
            {
                // FilteredItems is copied to a list when the click happens. Filter changes made
                // while the export runs do not affect the rows being written.
                await DownloadResultsStep(fileName, getHeaderTitle, getFieldValue, hook, ignoreFields, gridRef.Value, cts, gridRef.Value.FilteredItems.ToList());
            }
            catch (Exception ex)
            {
                // Unlike ExportClickHandler, this has no separate catch for cancellation, so any
                // exception ends up as an error snackbar.
                snackbar.Add(ex.Message, Severity.Error);
            }
            finally
            {
                setIsDownloading.Invoke(null);
            }
        }

        /// <summary>
        /// No grid yet, nothing to export; a grid holding more rows than the limit is refused with a
        /// warning, else the rows are loaded and written.
        /// </summary>
        internal static async Task<Unit> DownloadWorkflow<T, T2>(
            FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
            FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef,
            FSharpOption<string> fileName,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            IComponentHook hook,
            ISnackbar snackbar,
            I18n i18n,
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading,
            IEnumerable<string> ignoreFields,
            int maxDownloadCount)
        {
            // Returning null yields F# unit as the Task result.
            var gridRef = getGridRef.Invoke(null);
            if (gridRef == null)
                return null;
            // The limit is checked against the number of rows left after filtering. For example,
            // 12000 filtered rows with a limit of 10000 show the warning "<translated download
            // label>: 12000 > 10000", and nothing is loaded.
            var count = gridRef.Value.GetFilteredItemsCount();
            if (count > maxDownloadCount)
            {
                snackbar.Add(i18n.tran("Common.BtnDownload") + ": " + count + " > " + maxDownloadCount, Severity.Warning);
                return null;
            }
            // Reached only when the count is at or under the limit. The grid value and the shared
            // isDownloading state are handed on to StartDownloadAsync.
            await StartDownloadAsync(loadData, fileName, getHeaderTitle, getFieldValue, hook, isDownloading, ignoreFields, gridRef.Value);
            return null;
        }

        /// <summary>
        /// The grid's shown columns (less the ignored ones) give the header and, per row, the cells;
        /// the CSV goes to the browser unless the download was cancelled meanwhile.
        /// </summary>
        internal static async Task DownloadResultsStep<T, T2>(
            FSharpOption<string> fileName,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            IComponentHook hook,
            IEnumerable<string> ignoreFields,
            MudDataGrid<T2> gridRef,
            CancellationTokenSource cts,
            IEnumerable<T> results)
        {
            // Cancellation is checked once, before the CSV is built. If it was requested, nothing
            // is written and no file is sent.
            if (cts.IsCancellationRequested)
                return;
            // Keeps columns that are not hidden, have a property name and are not listed in
            // ignoreFields. The order of the surviving columns sets the CSV column order for the
            // header and every row.
            var columns = gridRef.RenderedColumns
                .Where(c => !c.Hidden && !string.IsNullOrEmpty(c.PropertyName) && !ignoreFields.Contains(c.PropertyName))
                .ToList();
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", columns.Select(c =>
            {
                // A header comes from getHeaderTitle when that is given and returns Some,
                // otherwise from the column Title, otherwise from PropertyName. For example, a
                // column with an empty Title and PropertyName "Nr" gets the header "Nr".
                var title = getHeaderTitle == null ? null : getHeaderTitle.Value.Invoke(c.PropertyName);
                return CsvCell(title != null ? title.Value : (string.IsNullOrEmpty(c.Title) ? c.PropertyName : c.Title));
            })));
            // Each row's cells come from FieldValues for every kept column, flattened in column
            // order, and each cell is escaped with CsvCell. An empty results sequence yields a
            // file that holds only the header line.
            foreach (var row in results)
                csv.AppendLine(string.Join(",", columns.SelectMany(c => FieldValues(getFieldValue, row, c)).Select(CsvCell)));
            // The JS runtime is resolved from the hook's service provider each time an export
            // runs.
            var js = hook.ServiceProvider.GetRequiredService<IJSRuntime>();
            // Without a file name the download is called export.csv, and the whole CSV text is
            // passed to the browser in a single call.
            await JsInterop.downloadTextFile(js, fileName == null ? "export.csv" : fileName.Value, csv.ToString());
        }

        /// <summary>A click while a download runs cancels it and shows the button idle again.</summary>
        private static bool CancelRunning(
            FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> setIsDownloading,
            FSharpOption<CancellationTokenSource> value)
        {
            // A null option is None, meaning no export is running, so the caller goes ahead.
            if (value == null)
                return false;
            // Signals the running export's token before the state is cleared.
            value.Value.Cancel();
            setIsDownloading.Invoke(null);
            return true;
        }

        /// <summary>
        /// Null becomes an empty cell. A value containing a comma, quote, CR or LF is wrapped in
        /// quotes with each inner quote doubled, so a"b,c becomes "a""b,c". Any other value is
        /// written unchanged.
        /// </summary>
        private static string CsvCell(string value) =>
            value == null ? "" : value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
    }
}
