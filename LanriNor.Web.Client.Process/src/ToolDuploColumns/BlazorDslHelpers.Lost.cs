/*
 * Supplies the duplo dialog's data steps and its field grid. On first render ToolDuploSaveClosure
 * either loads an existing duplo into the form or prepares a new one for a tool, and
 * LoadNextDuploNr asks the OData endpoint for the tool's highest duplo number. eye saves the form
 * by POST, full PUT or partial PUT, depending on the id and the rights, and then runs SaveWorkflow
 * over the finished request. ProcessSaveWorkflow deletes the duplo after ShowConfirm. The
 * isLoading cell and the adaptive form are shared by all these steps and by the rendered fields,
 * and every change to them goes through a transaction.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.OData.Query;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Process;
using static AppHttpClientExtensions;
using LocationNode = LocationNavigationNode<int, LocationDetail2<string>, string>;
using UnitResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, AppHttpClientExtensions.HttpError>;

namespace ToolDuploColumns
{
    // The duplo dialog's bodies that the first commit lost (the save step eye, the first load, the
    // next duplo number, the form, the place field, the loading strip), written from their callers
    // and the closures beside them.
    internal static partial class BlazorDslHelpers
    {
        /// <summary>
        /// The base path for get, post, put, delete and the duplo number query; a single duplo's
        /// path appends "/" and its id.
        /// </summary>
        const string DuploUrl = "/api/v1/Tools/Duplos";

        /// <summary>The place (with its location's name) the default-place field shows.</summary>
        static readonly FSharpList<Query> PlaceNodeQuery = ListModule.OfArray(new[]
        {
            Query.NewExpandEx(ListModule.Singleton(new Tuple<string, FSharpList<Query>>("Location", FSharpList<Query>.Empty))),
        });

        /// <summary>The highest duplo number of the loaded list; 0 when none came (or the load failed).</summary>
        internal static int GetMaxDuploNr(FSharpResult<ODataResult<DuploNrRecord<int>>, HttpError> x)
        {
            // ListModule.Max throws on an empty list, so an error or an empty answer returns 0
            // before that point.
            if (x.IsError || x.ResultValue.Value.IsEmpty) return 0;
            // The query takes one row sorted in descending order, so the list holds at most one
            // number. Example: a tool with duplos 1, 4 and 2 comes back as [4] and gives 4.
            return ListModule.Max(ListModule.Map(DuploNrSelector.Instance, x.ResultValue.Value));
        }

        /// <summary>Loads the duplo numbers of the tool and puts the next one on the form.</summary>
        internal static void LoadNextDuploNr(ProcessApi processApi, AdaptiveForm<ToolDuploCuo, string> toolDuploForm, int toolNr)
        {
            // The filter is built by appending the integer tool number, for example "ToolNr eq
            // 12".
            var queries = ListModule.OfArray(new[]
            {
                Query.NewFilter("ToolNr eq " + toolNr),
                Query.NewOrderBy("DuploNr desc"),
                Query.NewTake(1),
            });
            // The task is not awaited: the caller returns at once, and the form changes when the
            // answer arrives.
            _ = LoadNextDuploNrAsync(processApi, new ToolDuploLoadHandler(toolDuploForm), queries);
        }

        static async Task LoadNextDuploNrAsync(ProcessApi processApi, ToolDuploLoadHandler handler, FSharpList<Query> queries)
        {
            var loaded = await processApi.http.ODataQuery<DuploNrRecord<int>>(DuploUrl,
                FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<DuploNrRecord<int>>>.Some(new Fun.OData.Query.DslCE.ODataQueryContext<DuploNrRecord<int>>(queries)), null, null, null, null);
            // The handler runs inside a transaction, so the form changes it makes apply together.
            TransactionModule.transact(FuncConvert.FromAction(() => handler.Invoke(loaded)));
        }

        /// <summary>
        /// The save button's step: saves the form (new: POST, else PUT; without all-write right only
        /// the partial fields), then runs the save workflow on the answer and clears the loading flag.
        /// </summary>
        internal static async Task eye(FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId, FSharpOption<FSharpFunc<int, Unit>> onSaved,
            FSharpFunc<Unit, Unit> onClose, IComponentHook hook, ProcessApi processApi, ChangeableValue<bool> isLoading, bool hasAllWriteRight,
            AdaptiveForm<ToolDuploCuo, string> toolDuploForm, IComponentHook scopedHook)
        {
            // SetLoading runs before any request, and the finally runs ClearLoading however the
            // save or the workflow ends.
            TransactionModule.transact(new SetLoading(isLoading));
            try
            {
                ToolDuploCuo duplo = toolDuploForm.GetValue();
                Task<FSharpResult<int, HttpError>> pendingSave;
                // Id 0 marks a duplo that is not yet stored, so it is posted; a stored duplo is
                // put whole with the all-write right and otherwise only in part. Example: Id 42
                // without the all-write right goes to SavePartial.
                if (duplo.Id == 0)
                    pendingSave = processApi.http.Post<ToolDuploCuo, int>(DuploUrl, duplo, null, null);
                else if (hasAllWriteRight)
                    pendingSave = processApi.http.Put<ToolDuploCuo, int>(DuploUrl + "/" + duplo.Id, duplo, null, null);
                else
                    pendingSave = SavePartial(processApi, duplo);
                // The request is awaited here so that the workflow's BindDone finds it finished
                // and reads its result without waiting.
                await pendingSave;
                var sm = new ResumableStateMachine<TaskStateMachineData<UnitResult>>();
                // The workflow's resumable code runs directly on a fresh state machine, with the
                // saved duplo and the finished request.
                new SaveWorkflow(targetPlaceId, targetLocationId, onSaved, onClose, hook, toolDuploForm, scopedHook, duplo, pendingSave).Invoke(null).Invoke(ref sm);
            }
            finally
            {
                TransactionModule.transact(new ClearLoading(isLoading));
            }
        }

        static async Task<FSharpResult<int, HttpError>> SavePartial(ProcessApi processApi, ToolDuploCuo duplo)
        {
            // Only ToolLife and How are sent, to the duplo's "/Partial" path, and the answer
            // carries no id.
            var r = await processApi.http.Put<ToolDuploPartialDto, Unit>(DuploUrl + "/" + duplo.Id + "/Partial", new ToolDuploPartialDto(duplo.ToolLife, duplo.How), null, null);
            // The unit answer is mapped to the duplo's own id, so all three save paths return the
            // same shape. Example: Ok for duplo 42 becomes Ok 42, and an error passes through
            // unchanged.
            return r.IsError ? FSharpResult<int, HttpError>.NewError(r.ErrorValue) : FSharpResult<int, HttpError>.NewOk(duplo.Id);
        }

        /// <summary>Asks before the given step runs (yes runs it, no does nothing).</summary>
        internal static void ShowConfirm(IComponentHook hook, string message, FSharpFunc<Unit, Task<Unit>> onOk)
        {
            // The translations come from the hook's shared store.
            I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // GetRequiredService throws when no dialog service is registered.
            var dialog = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<IDialogService>(hook.ServiceProvider);
            // The box's title and its yes button both read "Common.BtnConfirm", and the no button
            // reads "Common.BtnCancel"; the returned task is not awaited.
            _ = Dialogs.ShowMessageBox(dialog, i18n.tran("Common.BtnConfirm", Array.Empty<object>()), message,
                i18n.tran("Common.BtnConfirm", Array.Empty<object>()), i18n.tran("Common.BtnCancel", Array.Empty<object>()), onOk, null, null);
        }

        /// <summary>
        /// The confirmed delete of the dialog's duplo: while it runs the dialog shows loading; once
        /// deleted, the caller hears of the id and the dialog closes.
        /// </summary>
        internal sealed class ProcessSaveWorkflow : FSharpFunc<Unit, Task<Unit>>
        {
            /// <summary>
            /// onSaved is optional and receives the id, onClose is called after a successful
            /// delete, and id names the duplo to delete.
            /// </summary>
            public FSharpOption<FSharpFunc<int, Unit>> onSaved;
            public FSharpFunc<Unit, Unit> onClose;
            public ProcessApi processApi;
            public ChangeableValue<bool> isLoading;
            public int id;

            internal ProcessSaveWorkflow(FSharpOption<FSharpFunc<int, Unit>> onSaved, FSharpFunc<Unit, Unit> onClose, ProcessApi processApi, ChangeableValue<bool> isLoading, int id)
            {
                this.onSaved = onSaved;
                this.onClose = onClose;
                this.processApi = processApi;
                this.isLoading = isLoading;
                this.id = id;
            }

            public override Task<Unit> Invoke(Unit unitVar0) => Delete();

            async Task<Unit> Delete()
            {
                // SetLoading runs in its own transaction before the request, so its change is
                // visible during the wait.
                TransactionModule.transact(new SetLoading(isLoading));
                var deleted = await processApi.http.Delete(DuploUrl + "/" + id, null, null);
                // The flag step runs before the outcome is checked, so it runs after a failed
                // delete too.
                TransactionModule.transact(new ClearLoadingStep(isLoading));
                // On failure the dialog stays open and onSaved is not called.
                if (deleted.IsOk)
                {
                    // The caller hears of the id before the dialog closes.
                    if (onSaved != null) onSaved.Value.Invoke(id);
                    onClose.Invoke(null);
                }
                return null;
            }
        }

        /// <summary>
        /// Awaits a task that is already done and hands its result on (the save step awaits the
        /// request before it runs the workflow, so the workflow continues at once).
        /// </summary>
        internal static bool BindDone<TOverall, T1>(ref ResumableStateMachine<TaskStateMachineData<TOverall>> sm, Task<T1> task,
            FSharpFunc<T1, ResumableCode<TaskStateMachineData<TOverall>, TOverall>> continuation)
        {
            // GetResult returns at once for a finished task and rethrows a faulted task's
            // exception; on an unfinished task it would block, so the task must already be
            // complete.
            return continuation.Invoke(task.GetAwaiter().GetResult()).Invoke(ref sm);
        }

        /// <summary>
        /// Runs after the first render: an existing duplo is loaded into the form; a new one for a
        /// given tool gets the target place and the tool's next duplo number.
        /// </summary>
        internal sealed class ToolDuploSaveClosure : FSharpFunc<Unit, Task>
        {
            /// <summary>
            /// toolNr and toolDuploId decide what the first load does, and the target ids go to
            /// ToolNrHandler for a new duplo.
            /// </summary>
            public FSharpOption<int> toolNr;
            public FSharpOption<int> toolDuploId;
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public ProcessApi processApi;
            public ChangeableValue<bool> isLoading;
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;

            internal ToolDuploSaveClosure(FSharpOption<int> toolNr, FSharpOption<int> toolDuploId, FSharpOption<int> targetPlaceId, FSharpOption<int> targetLocationId,
                ProcessApi processApi, ChangeableValue<bool> isLoading, AdaptiveForm<ToolDuploCuo, string> toolDuploForm)
            {
                this.toolNr = toolNr;
                this.toolDuploId = toolDuploId;
                this.targetPlaceId = targetPlaceId;
                this.targetLocationId = targetLocationId;
                this.processApi = processApi;
                this.isLoading = isLoading;
                this.toolDuploForm = toolDuploForm;
            }

            public override Task Invoke(Unit unitVar0) => Load();

            async Task Load()
            {
                // A given duplo id wins over a tool number, and with neither the form stays as it
                // is.
                if (toolDuploId != null)
                {
                    // The loading flag is touched only while an existing duplo is fetched.
                    TransactionModule.transact(new SetLoadingPhase(isLoading));
                    var loaded = await processApi.http.Get<ToolDuploCuo>(DuploUrl + "/" + toolDuploId.Value, null, null);
                    // The form value and the loading flag change in one transaction; a failed load
                    // keeps the form's current value but still sets the flag to false.
                    TransactionModule.transact(FuncConvert.FromAction(() =>
                    {
                        if (loaded.IsOk) toolDuploForm.SetValue(loaded.ResultValue);
                        isLoading.Value = false;
                    }));
                }
                else if (toolNr != null)
                {
                    var handler = new ToolNrHandler(targetPlaceId, targetLocationId, processApi, toolDuploForm);
                    // The handler runs inside a transaction, with the tool number.
                    TransactionModule.transact(FuncConvert.FromAction(() => handler.Invoke(toolNr.Value)));
                }
            }
        }

        /// <summary>Places matching the typed text (name or dimensions), with their location's name.</summary>
        internal static async Task<System.Collections.Generic.IEnumerable<FSharpOption<LocationNode>>> SearchPlacesAsync(ProcessApi processApi, string text)
        {
            // Null text is searched as the empty string, and at most 20 places come back.
            var queries = ListModule.OfArray(new[]
            {
                Query.NewFilter(BuildODataFilter(text ?? "")),
                Query.NewTake(20),
            });
            // PlaceNodeQuery comes first, so every place found carries its expanded location.
            var found = await processApi.http.ODataQuery<LocationNode>("/api/v1/Locations/Places",
                FSharpOption<Fun.OData.Query.DslCE.ODataQueryContext<LocationNode>>.Some(new Fun.OData.Query.DslCE.ODataQueryContext<LocationNode>(ListModule.Append(PlaceNodeQuery, queries))), null, null, null, null);
            // A failed search gives an empty result, so the picker shows no options rather than an
            // error.
            if (found.IsError) return Enumerable.Empty<FSharpOption<LocationNode>>();
            // Each place is wrapped as Some, and ToArray reads the list once.
            return found.ResultValue.Value.Select(x => SomeWrapper.Instance.Invoke(x)).ToArray();
        }

        internal sealed partial class SaveResultHandler
        {
            public FSharpOption<int> targetPlaceId;
            public FSharpOption<int> targetLocationId;
            public FSharpOption<FSharpFunc<int, Unit>> onSaved;
            public FSharpFunc<Unit, Unit> onClose;
            public IComponentHook hook;
            public AdaptiveForm<ToolDuploCuo, string> toolDuploForm;
            public IComponentHook scopedHook;
            public ToolDuploCuo duplo;
        }

        internal sealed partial class PlaceFieldFactory
        {
            /// <summary>
            /// The default-place field: loads the chosen place (with its location's name) and shows
            /// it with the place picker; no place shows an empty field.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> field)
            {
                FSharpOption<int> placeId = field.Item1;
                // Without a place the field starts as NotStartYet and no request is made; with a
                // place it starts as Loading.
                var data = new ChangeableValue<LoadingState<LocationNode>>(placeId == null ? LoadingState<LocationNode>.NotStartYet : LoadingState<LocationNode>.Loading);
                if (placeId != null)
                {
                    // The place is fetched with its location expanded, and the continuation runs
                    // when the request ends.
                    _ = processApi.http.Get<LocationNode>("/api/v1/Locations/Places/" + placeId.Value + "?$expand=Location", null, null)
                        .ContinueWith(t =>
                        {
                            // A failed load falls back to NotStartYet, the same state as having no
                            // place chosen.
                            var state = t.Result.IsOk ? LoadingState<LocationNode>.NewLoaded(t.Result.ResultValue) : LoadingState<LocationNode>.NotStartYet;
                            // Setting the cell in a transaction lets the label bound below redraw
                            // with the result.
                            TransactionModule.transact(new ValueSetter(data, state));
                        });
                }
                // Each new field value runs this Invoke again, with a fresh cell and a fresh
                // request for the new place id.
                return AValModule.bind(new PlaceLabelBuilder(processApi, i18n, hasAllWriteRight, field.Item2), data);
            }
        }

        internal sealed partial class DefaultTitleBinder
        {
            /// <summary>The dialog's loading strip: a linear loader while loading, else nothing.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading) =>
                AValModule.constant(isLoading ? Loader.linearLoader : new NodeRenderFragment(EmptyRenderer.Invoke));
        }

        internal sealed partial class DialogContext
        {
            /// <summary>
            /// Binds the render function over the value and runs it through adapt, so the fragment
            /// redraws itself whenever the value changes.
            /// </summary>
            static NodeRenderFragment Adapt<T>(IAdaptiveValue<T> value, FSharpFunc<T, IAdaptiveValue<NodeRenderFragment>> render) =>
                DslAdaptive.adapt.Run(AValModule.bind(render, value));

            /// <summary>
            /// Wraps the content in a label field whose text is the translation of key.
            /// </summary>
            NodeRenderFragment Labelled(string key, NodeRenderFragment content) =>
                BasicControls.LabelField.Create(FSharpOption<string>.Some(i18n.tran(key, Array.Empty<object>())), null, null, null,
                    FSharpOption<NodeRenderFragment>.Some(content), FSharpOption<bool>.Some(false), FSharpOption<string>.Some("80px"), null, null, null);

            /// <summary>
            /// Places one grid item, with the given width attributes, around the content.
            /// </summary>
            static NodeRenderFragment Item(AttrRenderFragment xs, NodeRenderFragment content) =>
                new NodeRenderFragment(new ItemWithChildContent(xs, content).Invoke);

            /// <summary>
            /// The duplo's fields in a grid: number and T (edited with all-write right), tool life and
            /// how (also with the duplo right), unique text, and the default place.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: with only the transfer right, canEditAll is false and canEditUsage is
                // true, so tool life and how are editable while number, T and unique text show as
                // text.
                bool canEditAll = hasAllWriteRight;
                bool canEditUsage = hasAllWriteRight || hasTransferRight;
                var half = new AttrRenderFragment(ExtraSmallSixAttribute.Invoke);
                var full = new AttrRenderFragment(ExtraSmallTwelveAttribute.Invoke);
                // UseField gives the value with its setter for an input, and UseFieldValue gives
                // the value alone for a read-only span.
                NodeRenderFragment duploNr = canEditAll
                    ? Adapt(toolDuploForm.UseField<int>(x => x.DuploNr), NumericFieldFactory.Instance)
                    : Adapt(toolDuploForm.UseFieldValue<int>(x => x.DuploNr), IntSpanFactory.Instance);
                NodeRenderFragment t = canEditAll
                    ? Adapt(toolDuploForm.UseField<int>(x => x.T), VariantNumericFieldFactory.Instance)
                    : Adapt(toolDuploForm.UseFieldValue<int>(x => x.T), IntSpanFactory.Instance);
                NodeRenderFragment life = canEditUsage
                    ? Adapt(toolDuploForm.UseField<double>(x => x.ToolLife), NumericFieldFactory2.Instance)
                    : Adapt(toolDuploForm.UseFieldValue<double>(x => x.ToolLife), PercentSpanFactory.Instance);
                // How and unique text pass through OptionText, so the text field works on plain
                // strings.
                NodeRenderFragment how = canEditUsage
                    ? Adapt(AValModule.map(OptionText.Instance, toolDuploForm.UseField<FSharpOption<string>>(x => x.How)), TextFieldFactory.Instance)
                    : Adapt(toolDuploForm.UseFieldValue<FSharpOption<string>>(x => x.How), OptionalTextSpanFactory.Instance);
                NodeRenderFragment uniqueText = canEditAll
                    ? Adapt(AValModule.map(OptionText.Instance, toolDuploForm.UseField<FSharpOption<string>>(x => x.UniqueText)), TextFieldFactory.Instance)
                    : Adapt(toolDuploForm.UseFieldValue<FSharpOption<string>>(x => x.UniqueText), OptionalTextSpanFactory.Instance);
                // The default place always uses the place field, whatever the rights, and passes
                // it the all-write right.
                NodeRenderFragment defPlace = Adapt(toolDuploForm.UseField<FSharpOption<int>>(x => x.DefPlace), new PlaceFieldFactory(processApi, i18n, hasAllWriteRight));

                // half and full set each item's width, and the default place has no outer label.
                var items = new[]
                {
                    Item(half, Labelled("Domain.Duplicate.DuploNr", duploNr)),
                    Item(half, Labelled("Domain.Duplicate.T", t)),
                    Item(half, Labelled("Domain.Duplicate.ToolLife", life)),
                    Item(half, Labelled("Domain.Duplicate.How", how)),
                    Item(full, Labelled("Domain.Duplicate.IdentNr", uniqueText)),
                    Item(full, defPlace),
                };
                builder.OpenComponent<MudGrid>(index);
                builder.AddAttribute(index + 1, "Spacing", 2);
                // The items render through one fragment list, with comp as their component, inside
                // the grid's child content.
                builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new FragmentRenderer(new NodeRenderFragment(new RenderFragmentList(items).Invoke), FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // The grid, its spacing and its child content used three sequence numbers.
                return index + 3;
            }
        }

        /// <summary>An optional text field as a (text, setter) pair: empty text means None.</summary>
        internal sealed class OptionText : FSharpFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, Tuple<string, FSharpFunc<string, Unit>>>
        {
            internal static readonly OptionText Instance = new OptionText();

            public override Tuple<string, FSharpFunc<string, Unit>> Invoke(Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>> field)
            {
                FSharpFunc<FSharpOption<string>, Unit> set = field.Item2;
                // None shows as empty text; writing empty or null text stores None, and any other
                // text is stored as Some. Example: clearing how stores None, and typing "x" stores
                // Some "x".
                return Tuple.Create(field.Item1 == null ? "" : field.Item1.Value,
                    FuncConvert.FromFunc<string, Unit>(s => set.Invoke(string.IsNullOrEmpty(s) ? null : FSharpOption<string>.Some(s))));
            }
        }
    }

    internal sealed partial class SaveToolDuploClosure
    {
        /// <summary>
        /// The save succeeded: the caller gets the saved id, the dialog closes and the workflow
        /// ends with Ok.
        /// </summary>
        public override ResumableCode<TaskStateMachineData<UnitResult>, UnitResult> Invoke(Unit unitVar)
        {
            // This step follows an Ok result, whose value is the saved id.
            int id = result.ResultValue;
            // The caller gets the id before the dialog closes.
            if (onSaved != null) onSaved.Value.Invoke(id);
            onClose.Invoke(null);
            // OutcomeSetter stores Ok unit as the workflow's result.
            return new ResumableCode<TaskStateMachineData<UnitResult>, UnitResult>(new OutcomeSetter(UnitResult.NewOk(null)).Invoke);
        }
    }

    internal sealed partial class SaveResultContinuation
    {
        /// <summary>The same step as BlazorDslHelpers.SaveResultHandler, over the same values.</summary>
        public override ResumableCode<TaskStateMachineData<UnitResult>, UnitResult> Invoke(FSharpResult<int, HttpError> result) =>
            new BlazorDslHelpers.SaveResultHandler(targetPlaceId, targetLocationId, onSaved, onClose, hook, toolDuploForm, scopedHook, duplo).Invoke(result);
    }
}
