/*
 * Renders a MudBlazor button that exports a data grid's rows and toggles between download and
 * cancel while an export runs. Each button is wrapped in an injected component keyed by its
 * inputs, which supplies the component hook and snackbar. The button's state lives in one adaptive
 * cell: it holds None when idle and Some(token source) while loading. Changes to that cell go
 * through a transaction, and an adaptive map re-renders the button with the cancel label and a
 * loader. Row values come from an optional per-field callback, falling back to reading the
 * property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace RenderFragments
{
    internal static partial class GridExport
    {
        /// <summary>
        /// SVG inner markup handed to MudButton as its StartIcon; it is shared by both button
        /// overloads.
        /// </summary>
        private const string DownloadIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>";

        /// <summary>
        /// Export button whose rows come from loadData, cancellable through the token it receives,
        /// while the grid is reached through getGridRef; T and T2 may differ. Options passed as
        /// null count as None.
        /// </summary>
        internal static NodeRenderFragment download<T, T2>(
            FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
            FSharpFunc<Unit, FSharpOption<MudDataGrid<T2>>> getGridRef,
            FSharpOption<string> fileName = null,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle = null,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue = null,
            FSharpOption<IEnumerable<string>> ignoreFields = null,
            FSharpOption<int> maxDownloadCount = null) =>
            Inject((loadData, getGridRef, fileName, getHeaderTitle, getFieldValue, ignoreFields, maxDownloadCount), (hook, snackbar) =>
            {
                // Reads the current translator once, when the injected component builds its render
                // function.
                I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // In F# interop a null option is None, so the cell starts idle; Some holds the
                // token source of the running load.
                var isDownloading = new ChangeableValue<FSharpOption<CancellationTokenSource>>(null);
                var fields = ignoreFields == null ? Enumerable.Empty<string>() : ignoreFields.Value;
                // Without maxDownloadCount the cap handed to the click handler is 5000.
                var maxCount = maxDownloadCount == null ? 5000 : maxDownloadCount.Value;
                var setIsDownloading = DownloadingSetter(isDownloading);
                // AVal.map rebuilds the button each time isDownloading changes, and the click
                // lambda captures that render's value so the handler knows which state was
                // clicked.
                return DslAdaptive.adapt.Run(AValModule.map(
                    FuncConvert.FromFunc<FSharpOption<CancellationTokenSource>, NodeRenderFragment>(value =>
                        DownloadButton(
                            _ => ExportClickHandler(loadData, getGridRef, fileName, getHeaderTitle, getFieldValue, hook, snackbar, i18n, isDownloading, fields, maxCount, setIsDownloading, value),
                            Color.Primary,
                            i18n,
                            value)),
                    isDownloading));
            });

        /// <summary>
        /// Export from the grid alone, with no loader function and no row cap; it renders with the
        /// default colour instead of Primary.
        /// </summary>
        internal static NodeRenderFragment download<T>(
            FSharpFunc<Unit, FSharpOption<MudDataGrid<T>>> getGridRef,
            FSharpOption<string> fileName = null,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle = null,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue = null,
            FSharpOption<IEnumerable<string>> ignoreFields = null) =>
            Inject((getGridRef, fileName, getHeaderTitle, getFieldValue, ignoreFields), (hook, snackbar) =>
            {
                I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                var isDownloading = new ChangeableValue<FSharpOption<CancellationTokenSource>>(null);
                var fields = ignoreFields == null ? Enumerable.Empty<string>() : ignoreFields.Value;
                var setIsDownloading = DownloadingSetter(isDownloading);
                return DslAdaptive.adapt.Run(AValModule.map(
                    FuncConvert.FromFunc<FSharpOption<CancellationTokenSource>, NodeRenderFragment>(value =>
                        DownloadButton(
                            _ => ExportClickHandlerT(getGridRef, fileName, getHeaderTitle, getFieldValue, hook, snackbar, isDownloading, fields, setIsDownloading, value),
                            Color.Default,
                            i18n,
                            value)),
                    isDownloading));
            });

        /// <summary>
        /// Forwards every argument unchanged, in the same order, to DownloadWorkflow.
        /// </summary>
        internal static Task<Unit> DownloadGridAsync<T, T2>(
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
            int maxDownloadCount) =>
            DownloadWorkflow(loadData, getGridRef, fileName, getHeaderTitle, getFieldValue, hook, snackbar, i18n, isDownloading, ignoreFields, maxDownloadCount);

        internal static async Task StartDownloadAsync<T, T2>(
            FSharpFunc<CancellationToken, Task<IEnumerable<T>>> loadData,
            FSharpOption<string> fileName,
            FSharpOption<FSharpFunc<string, FSharpOption<string>>> getHeaderTitle,
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            IComponentHook hook,
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading,
            IEnumerable<string> ignoreFields,
            MudDataGrid<T2> gridRef)
        {
            // The token source is created before the state change so the cancel button can reach
            // it at once.
            var cts = new CancellationTokenSource();
            // Switching to Some re-renders the button as a cancel button with a loader, before any
            // data arrives.
            SetDownloading(isDownloading, FSharpOption<CancellationTokenSource>.Some(cts));
            // loadData gets the token, so a cancel from the button can stop the load.
            var results = await loadData.Invoke(cts.Token);
            await DownloadResultsStep(fileName, getHeaderTitle, getFieldValue, hook, ignoreFields, gridRef, cts, results);
        }

        /// <summary>
        /// Always yields exactly one string per row and column.
        /// </summary>
        internal static IEnumerable<string> FieldValues<T, TItem>(
            FSharpOption<FSharpFunc<T, FSharpFunc<string, FSharpOption<string>>>> getFieldValue,
            T value,
            Column<TItem> column)
        {
            try
            {
                // A null option means no callback; the callback takes the row and the column's
                // property name and returns None to ask for the default.
                var custom = getFieldValue == null
                    ? null
                    : FSharpFunc<T, string>.InvokeFast(getFieldValue.Value, value, column.PropertyName);
                // Example: for a column "Name", a callback returning Some "x" gives "x"; returning
                // None gives the property value read through Utils.Obj.getPropertyValue.
                return new[] { custom != null ? custom.Value : Utils.Obj.getPropertyValue(column.PropertyName, 0, value) };
            }
            catch (Exception)
            {
                // Any failure in the callback or the property read becomes this placeholder, so
                // one bad cell does not abort the export.
                return new[] { "???" };
            }
        }

        internal static void SetDownloading(
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading,
            FSharpOption<CancellationTokenSource> value) =>
            TransactionModule.transact(FuncConvert.FromFunc<Unit>(() =>
            {
                // Adaptive cells may only change inside transact; leaving the transaction marks
                // the mapped button out of date so it renders again.
                isDownloading.Value = value;
                return null;
            }));

        /// <summary>
        /// Wraps SetDownloading as an F# function so it can be passed on to the click handlers.
        /// </summary>
        private static FSharpFunc<FSharpOption<CancellationTokenSource>, Unit> DownloadingSetter(
            ChangeableValue<FSharpOption<CancellationTokenSource>> isDownloading) =>
            FuncConvert.FromAction<FSharpOption<CancellationTokenSource>>(x => SetDownloading(isDownloading, x));

        private static NodeRenderFragment DownloadButton(
            Func<MouseEventArgs, Task> onClick,
            Color color,
            I18n i18n,
            FSharpOption<CancellationTokenSource> isDownloading)
        {
            // Some means a download is running, so the label offers cancel; None offers download.
            var text = i18n.tran(isDownloading != null ? "Common.BtnCancel" : "Common.BtnDownload", Array.Empty<object>());

            // Writes four attributes at sequence numbers index to index + 3 and returns the next
            // free number.
            AttrRenderFragment attrs = (comp, builder, index) =>
            {
                builder.AddAttribute(index, "StartIcon", DownloadIcon);
                builder.AddAttribute(index + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, onClick));
                builder.AddAttribute(index + 2, "Variant", Variant.Filled);
                builder.AddAttribute(index + 3, "Color", color);
                return index + 4;
            };

            NodeRenderFragment content = (comp, builder, index) =>
            {
                builder.AddContent(index, text);
                var next = index + 1;
                // The loader is appended after the text only while downloading.
                return isDownloading != null ? Loader.circularLoader.Invoke(comp, builder, next) : next;
            };

            // Sequence numbers: the component opens at index, the attributes take index + 1 to
            // index + 4, ChildContent takes index + 5, and index + 6 is returned for the caller's
            // next frame.
            return (comp, builder, index) =>
            {
                builder.OpenComponent<MudButton>(index);
                var next = attrs.Invoke(comp, builder, index + 1);
                // The child content renders into its own builder, so its numbering restarts at 0.
                builder.AddAttribute(next, "ChildContent", (RenderFragment)(tb => content.Invoke(comp, tb, 0)));
                builder.CloseComponent();
                return next + 1;
            };
        }

        /// <summary>
        /// Hosts render in a component that supplies the hook and snackbar; render runs with them
        /// when the component asks for its RenderFn.
        /// </summary>
        private static NodeRenderFragment Inject(object key, Func<IComponentHook, ISnackbar, NodeRenderFragment> render) =>
            (comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, ISnackbar>>>(index);
                // Keyed by the button's inputs: the injected component, with its downloading state
                // and cancel token, stays while the parent renders again, and is made anew when an
                // input changes (RenderFn runs once per instance).
                builder.SetKey(key);
                // The render is synchronous, so its fragment is wrapped in an already completed
                // task.
                builder.AddAttribute(index + 1, "RenderFn",
                    FuncConvert.FromFunc<Tuple<IComponentHook, ISnackbar>, Task<NodeRenderFragment>>(x =>
                        Task.FromResult(render(x.Item1, x.Item2))));
                builder.AddAttribute(index + 2, "IsStatic", false);
                builder.CloseComponent();
                return index + 3;
            };
    }
}
