/*
 * Performs the second step's transfer: a scanned code is looked up as a tool copy, the copy is
 * moved to the chosen location or place, and the outcome is logged. DuploQueryState.Invoke starts
 * TransferAsync, which raises the shared transfer flag, queries by unique text, sends the transfer
 * and prepends a log entry. It then lowers the flag and clears and refocuses the scan field
 * through duploQueryRef. DuploPageArgs lays out the panel: the target title, a busy bar bound to
 * the flag, the scan field and the log list.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Css.Internal;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using static Fun.Blazor.Utils.Internal;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
    // The scanner transfer page's bodies that the first commit lost, written from the closures
    // beside them: the transfer log list, the scanned-code handler and the page layout.
    public static partial class Page2
    {
        /// <summary>
        /// Key of the shared transfer flag. TransferStateTaskFunc builds the same string by
        /// interpolation, so both sides read one value and must be kept in step.
        /// </summary>
        internal const string IsTransferingKey = "DuplicatesTransfer-IsTransferingDuplo";

        /// <summary>
        /// Joins the tool number and the copy number with a dash: tool 12, copy 3 gives "12-3".
        /// </summary>
        static string DuploText(ToolDuplo duplo) =>
            duplo.toolNr.ToString(CultureInfo.InvariantCulture) + "-" + duplo.duploNr.ToString(CultureInfo.InvariantCulture);

        static string PlaceText(LocationPlace place) =>
            place.name != null && !string.IsNullOrEmpty(place.name.Value)
                ? place.name.Value
                : string.Format(CultureInfo.InvariantCulture, "{0}/{1}/{2}", place.dim1, place.dim2, place.dim3);

        /// <summary>
        /// A location shows its name and a place shows its PlaceText. Any other case shows nothing.
        /// </summary>
        static string TargetText(SelectedTarget target) =>
            target is SelectedTarget.Location location ? location.Item.Name
            : target is SelectedTarget.Place place ? PlaceText(place.Item)
            : "";

        internal sealed partial class LogsHolder
        {
            /// <summary>One line per transfer, newest first: green for a success, red for a failure.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The list is one div at index with its style at index + 1, and the entries then
                // number from index + 2.
                builder.OpenElement(index, "div");
                var sb = stringBuilderPool.Get();
                try
                {
                    var style = new CombineKeyValue(new ColumnFlexStyle(new CombineKeyValue(new FlexStyle(new CombineKeyValue(new GapStyle("gap: 4px").Invoke)).Invoke)).Invoke);
                    // The style string is taken before the pooled builder goes back in finally.
                    // The chain writes GapStyle's declarations first, then display flex, then the
                    // column direction.
                    builder.AddAttribute(index + 1, "style", style.Invoke(sb).ToString());
                }
                finally
                {
                    stringBuilderPool.Return(sb);
                }
                int next = index + 2;
                // Entries appear in the order held, which is newest first because each transfer
                // conses its entry onto the front. Entries of any other case are skipped.
                foreach (TransferLog log in logs)
                {
                    if (log is TransferLog.Success success)
                        next = new MudTextWithChild(new AttrRenderFragment(ColorAttribute.Invoke), new NodeRenderFragment(new TextContent(DuploText(success.Item1) + " -> " + PlaceText(success.Item2)).Invoke)).Invoke(comp, builder, next);
                    else if (log is TransferLog.SuccessForLocation forLocation)
                        next = new MudTextWithChildB(new AttrRenderFragment(ColorAttributeWriter.Invoke), new NodeRenderFragment(new TextContentB(DuploText(forLocation.Item1) + " -> " + forLocation.Item2.Name).Invoke)).Invoke(comp, builder, next);
                    else if (log is TransferLog.Failed failed)
                        next = new MudTextWithChildC(new AttrRenderFragment(ColorVariantAttribute.Invoke), new NodeRenderFragment(new TextContentC(failed.Item).Invoke)).Invoke(comp, builder, next);
                }
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class DuploQueryState
        {
            /// <summary>
            /// A scanned code (the copy's unique text) is looked up and the copy is moved to the
            /// chosen location or place; the result goes to the front of the log, and the field is
            /// cleared and focused for the next scan.
            /// </summary>
            internal void Invoke(string text)
            {
                // Empty or whitespace-only input is ignored. Otherwise the trimmed code is
                // transferred without being awaited, so the change handler returns at once.
                if (string.IsNullOrWhiteSpace(text)) return;
                _ = TransferAsync(text.Trim());
            }

            async Task TransferAsync(string code)
            {
                // The flag is fetched by key from the share store and the log through
                // Hooks.CreateTransferLogsValue. This method therefore writes the same flag that
                // disables the scan field and the same log value that ProcessFragmentFunc binds
                // the list to.
                var transfering = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(IsTransferingKey, false);
                var logs = Hooks.CreateTransferLogsValue(hook);
                void Set(Action action) => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { action(); return null; }));
                Set(() => transfering.Value = true);
                TransferLog log;
                try
                {
                    var http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
                    // Single quotes in the code are doubled, as OData string literals need, so a
                    // code ab'c is sent as 'ab''c'.
                    var query = new ODataQueryContext<ToolDuplo>(ListModule.OfArray(new[]
                    {
                        Query.NewFilter("UniqueText eq '" + code.Replace("'", "''") + "'"),
                        Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("ToolNrNavigation", ListModule.OfArray(new[] { Query.NewSelectType(typeof(NrNavigation<string, int>)) })) })),
                    }));
                    var found = await http.ODataQuery<ToolDuplo>("/api/v1/Tools/Duplos", FSharpOption<ODataQueryContext<ToolDuplo>>.Some(query), null, null, null, null);
                    // A failed lookup logs the code with the error, and no match logs the bare
                    // code. When there is a match, only the first result is used.
                    if (found.IsError)
                        log = TransferLog.NewFailed(code + ": " + found.ErrorValue);
                    else if (found.ResultValue.Value.IsEmpty)
                        log = TransferLog.NewFailed(code);
                    else
                    {
                        ToolDuplo duplo = found.ResultValue.Value.Head;
                        // Any target that is not a place is cast to a location. An unexpected case
                        // would throw here, and the catch below would log it as a failure.
                        ToolDuploTransferTarget target = location is SelectedTarget.Place place
                            ? ToolDuploTransferTarget.NewPlace(place.Item.id)
                            : ToolDuploTransferTarget.NewLocation(((SelectedTarget.Location)location).Item.LocationId);
                        // The transfer is a PUT that carries the target and the copy's id.
                        var moved = await http.Put<ToolDuploTransferReq, ToolDuploTransferResp>("/api/v1/Tools/Duplos/Transformation", new ToolDuploTransferReq(target, duplo.id), null, null);
                        if (moved.IsError)
                            log = TransferLog.NewFailed(code + ": " + moved.ErrorValue);
                        else if (location is SelectedTarget.Place toPlace)
                            log = TransferLog.NewSuccess(duplo, toPlace.Item);
                        else
                            log = TransferLog.NewSuccessForLocation(duplo, ((SelectedTarget.Location)location).Item);
                    }
                }
                catch (Exception e)
                {
                    // Any exception from the lookup, the cast or the PUT becomes a failed entry,
                    // so the flag below is still lowered.
                    log = TransferLog.NewFailed(code + ": " + e.Message);
                }
                // The log entry and the flag change go out in one transaction, so the busy bar
                // clears as the new line appears.
                Set(() =>
                {
                    logs.Value = FSharpList<TransferLog>.Cons(log, logs.Value);
                    transfering.Value = false;
                });
                // The ref is None until the field has rendered once. When it is set, the field is
                // cleared and focused after the flag has been set back to false.
                if (duploQueryRef.contents != null)
                {
                    MudTextField<string> field = duploQueryRef.contents.Value;
                    await field.Clear();
                    await field.FocusAsync();
                }
            }
        }

        internal sealed partial class DuploPageArgs
        {
            /// <summary>
            /// Invoke runs on every render, and this flag makes the dispose handler register only
            /// once per instance.
            /// </summary>
            bool disposeRegistered;

            /// <summary>
            /// A raised panel: the chosen target as title, the busy bar while a transfer runs, the
            /// scan field and the transfer log.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                if (!disposeRegistered)
                {
                    // Leaving the page (its hook disposed) clears the log.
                    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new HookDisposeFunc(hook));
                    disposeRegistered = true;
                }
                var transfering = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(IsTransferingKey, false);
                var title = new MudTextWithChildD(new AttrRenderFragment(TypoStyle.Invoke), new NodeRenderFragment(new TextContentD(TargetText(location)).Invoke));
                // The busy bar is rebuilt through TransferBlockFunc each time the transfer flag
                // changes.
                var busy = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(TransferBlockFunc.Instance, transfering));
                // The title and the busy bar use the running index. The scan field sits in a
                // region, so its inner numbers start at 0, and the log list takes the number after
                // the region.
                var children = new NodeRenderFragment((c, b, i) =>
                {
                    i = title.Invoke(c, b, i);
                    i = busy.Invoke(c, b, i);
                    b.OpenRegion(i);
                    new DuploQueryDiWrapper(location, hook, I18n, duploQueryRef, c).Invoke(b);
                    b.CloseRegion();
                    return logs.Invoke(c, b, i + 1);
                });
                builder.OpenComponent<MudPaper>(index);
                // ElevationPaper writes the style and Elevation from index + 1, and ChildContent
                // takes the number it returns. The paper thus ends at next + 1.
                int next = ElevationPaper.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (RenderFragment)new ChildFragmentRendererF(comp, children).Invoke);
                builder.CloseComponent();
                return next + 1;
            }
        }
    }
}
