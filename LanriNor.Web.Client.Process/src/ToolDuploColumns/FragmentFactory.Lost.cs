/*
 * Drives the job detail dialog: it loads a job into a loading-state cell and an adaptive form,
 * saves and deletes it through the job endpoints, gives a new job the day's next order code, and
 * renders the form's rows, pickers, status chip, step button and delete button. Data flows from
 * FetchJobDetail into jobDetail and, through ToJobCuo, into jobForm. Saving reads the form back,
 * writes it, then reloads through eka, so the detail and the form always come from the server's
 * copy. State writes are wrapped in transact so adaptive views update once per change. The NC
 * folder picker and field read folders with OData queries over the CNC API's HTTP client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using LanriNor.Share;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using MudBlazor;
using static AppHttpClientExtensions;
using static LanriNor.Client.Share.BasicControls;
using I18n = Fun.Blazor.I18n.I18n;
using JobForm = Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string>;
using LocationList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>;

namespace ToolDuploColumns;

// The job detail dialog's pieces whose bodies the first commit lost (the closures kept their
// fields, or only their callers remain): written from the closures beside them in
// FragmentFactory*.cs and Client.Share.cs, from the server's job endpoints (GET/POST/PUT/DELETE
// /api/v1/Jobs) and from the CNC folder list (GET /api/v1/NCFolders).
internal static partial class FragmentFactory
{
    /// <summary>
    /// Reloading still carries the previous job, so both Loaded and Reloading yield it; any other
    /// state yields null.
    /// </summary>
    static T LoadedOrDefault<T>(LoadingState<T> state) where T : class =>
        state is LoadingState<T>.Loaded l ? l.Item : state is LoadingState<T>.Reloading r ? r.Item : null;

    /// <summary>
    /// Writes nothing and returns the index it was given, so the following fragment keeps the same
    /// sequence number.
    /// </summary>
    static readonly NodeRenderFragment Empty = new NodeRenderFragment((c, b, i) => i);

    /// <summary>The job as the form edits it.</summary>
    internal static JobCuo ToJobCuo(JobDetail job) =>
        new JobCuo(job.Id, job.OrderNo, job.Status, job.Qty, job.Rem,
            job.MlocationId != null ? job.MlocationId.Value : 0, job.ToolCartId, job.NcfolderNr,
            job.ToolListNr != null ? job.ToolListNr.Value : 0,
            job.PrepDate != null ? job.PrepDate.Value : DateTime.Today,
            job.EndDate != null ? job.EndDate.Value : DateTime.Today);

    /// <summary>Loads the job (with its location, NC folder and tool list) into the detail and the form.</summary>
    internal static async Task<Unit> eka(IComponentHook hook, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, JobForm jobForm, int jobId)
    {
        // The job shown before the fetch is kept so the state can be restored if the fetch fails.
        JobDetail current = LoadedOrDefault(jobDetail.Value);
        // With a job already shown the state becomes Reloading, which keeps it visible during the
        // fetch; otherwise it becomes Loading.
        TransactionModule.transact(FuncConvert.FromAction(() =>
            jobDetail.Value = current == null ? LoadingState<JobDetail>.Loading : LoadingState<JobDetail>.NewReloading(current)));
        FSharpResult<JobDetail, HttpError> result = await LanriNor.Client.Process.Job.Hooks.FetchJobDetail(hook, jobId);
        TransactionModule.transact(FuncConvert.FromAction(() =>
        {
            // On success the detail and the form are set in the same transaction; on failure the
            // earlier job comes back as Loaded, or NotStartYet if there was none, so the state
            // never stays Loading.
            if (result.IsOk)
            {
                jobDetail.Value = LoadingState<JobDetail>.NewLoaded(result.ResultValue);
                jobForm.SetValue(ToJobCuo(result.ResultValue));
            }
            else
                jobDetail.Value = current == null ? LoadingState<JobDetail>.NotStartYet : LoadingState<JobDetail>.NewLoaded(current);
        }));
        // The F# unit value is null.
        return null;
    }

    /// <summary>
    /// Saves the form: a new job (id 0) is posted, a stored one put under its id; the saved job is
    /// loaded again and the caller told.
    /// </summary>
    internal static async Task ekc(FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, JobForm jobForm, Unit _)
    {
        // The form is read once, and that single value is both sent and used to pick the reload
        // id.
        JobCuo job = jobForm.GetValue();
        AppHttpClient http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
        // Id 0 means unsaved: it is posted and the returned int is taken as the new id. Example: a
        // new job posted back as 57 reloads job 57, while stored job 12 is put to /api/v1/Jobs/12
        // and reloads 12, whatever the put returns.
        FSharpResult<int, HttpError> result = job.Id == 0
            ? await http.Post<JobCuo, int>("/api/v1/Jobs", job, null, null)
            : await http.Put<JobCuo, int>($"/api/v1/Jobs/{job.Id}", job, null, null);
        // On an error result nothing else happens: no reload and no change notice.
        if (result.IsOk)
        {
            await eka(hook, js, jobDetail, jobForm, job.Id == 0 ? result.ResultValue : job.Id);
            // The caller is told only after the reload has finished.
            if (onChanged != null)
                onChanged.Value.Invoke(null);
        }
    }

    /// <summary>Deletes the job shown (after a confirmation), closes the dialog, reloads the job grid and tells the caller.</summary>
    internal sealed class ProcessJobFunc : FSharpFunc<Unit, Task<Unit>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpOption<FSharpFunc<Unit, Unit>> onChanged;
        public IComponentHook hook;
        public ProcessApi processApi;
        public JobForm jobForm;

        internal ProcessJobFunc(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onChanged, IComponentHook hook, ProcessApi processApi, JobForm jobForm)
        {
            this.onClose = onClose;
            this.onChanged = onChanged;
            this.hook = hook;
            this.processApi = processApi;
            this.jobForm = jobForm;
        }

        /// <summary>
        /// The unit argument is ignored; all the work happens in Run.
        /// </summary>
        public override Task<Unit> Invoke(Unit _) => Run();

        async Task<Unit> Run()
        {
            // The id is read from the form before the confirmation, so the job deleted is the one
            // shown when the button was pressed.
            int id = jobForm.GetValue().Id;
            IDialogService dialogs = hook.ServiceProvider.GetRequiredService<IDialogService>();
            I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // The box has a delete and a cancel button and no "no" button; cancelling or
            // dismissing yields something other than true.
            bool? confirmed = await dialogs.ShowMessageBox(i18n.tran("Common.BtnDelete"), i18n.tran("Common.ConfirmDelete"), i18n.tran("Common.BtnDelete"), null, i18n.tran("Common.BtnCancel"));
            if (confirmed != true)
                return null;
            AppHttpClient http = hook.ServiceProvider.GetRequiredService<AppHttpClient>();
            FSharpResult<Unit, HttpError> result = await http.Delete($"/api/v1/Jobs/{id}", null, null);
            // Only a successful delete closes the dialog and notifies; on failure the dialog stays
            // open.
            if (result.IsOk)
                new JobDialogCloser(onClose, onChanged, hook).Invoke(null);
            return null;
        }
    }

    /// <summary>
    /// Once the form exists: a stored job is loaded; a new one gets today's next order code
    /// ("yyMMdd" and the number of the jobs of today plus one).
    /// </summary>
    internal sealed class LoadJobFunc : FSharpFunc<Unit, Task>
    {
        public IComponentHook hook;
        public IJSRuntime js;
        public FSharpOption<int> jobId;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public JobForm jobForm;

        internal LoadJobFunc(IComponentHook hook, IJSRuntime js, FSharpOption<int> jobId, ChangeableValue<LoadingState<JobDetail>> jobDetail, JobForm jobForm)
        {
            this.hook = hook;
            this.js = js;
            this.jobId = jobId;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
        }

        /// <summary>
        /// Some id loads that job; None means a new job, which only gets an order code and keeps
        /// the form's other values.
        /// </summary>
        public override Task Invoke(Unit _) => jobId != null ? eka(hook, js, jobDetail, jobForm, jobId.Value) : NewOrderCode();

        async Task NewOrderCode()
        {
            var andBuilder = new OdataAndQuery<object>();
            // The filter restricts the query to today's jobs, built through an AND query builder.
            string today = andBuilder.Run(new Internal.FilterCombinator(new LanriNor.Client.Process.Job.Hooks.DateRangeFilter(andBuilder).Invoke));
            // One row is taken with a counted projection; BuildSequenceCode forms the code from
            // that result.
            var queries = ListModule.OfSeq(new[] { Query.NewFilter(today), Query.NewTake(1), Query.NewSelectType(typeof(CountedItem<int>)) });
            FSharpResult<ODataResult<CountedItem<int>>, HttpError> result = await hook.ServiceProvider.GetRequiredService<ProcessApi>().GetJobs<CountedItem<int>>(
                FSharpOption<ODataQueryContext<CountedItem<int>>>.Some(new ODataQueryContext<CountedItem<int>>(queries)), null, null, null, null);
            // On failure the form keeps whatever order number it had.
            if (result.IsOk)
            {
                string code = LanriNor.Client.Process.Job.Hooks.BuildSequenceCode(result.ResultValue);
                // The current form value is read just before writing, so only the order number
                // changes and every other field the user entered is kept.
                JobCuo job = jobForm.GetValue();
                TransactionModule.transact(FuncConvert.FromAction(() =>
                    jobForm.SetValue(new JobCuo(job.Id, code, job.Status, job.Qty, job.Rem, job.MlocationId, job.ToolCartId, job.NcfolderNr, job.ToolListNr, job.PrepDate, job.EndDate))));
            }
        }
    }

    /// <summary>A loading bar while the job loads.</summary>
    internal sealed class LoadingStateViewMapper : FSharpFunc<LoadingState<JobDetail>, IAdaptiveValue<NodeRenderFragment>>
    {
        public IComponentHook hook;
        public ISystemComponent systemComponent;
        public IJSRuntime js;
        public ChangeableValue<LoadingState<JobDetail>> jobDetail;
        public JobForm jobForm;

        internal LoadingStateViewMapper(IComponentHook hook, ISystemComponent systemComponent, IJSRuntime js, ChangeableValue<LoadingState<JobDetail>> jobDetail, JobForm jobForm)
        {
            this.hook = hook;
            this.systemComponent = systemComponent;
            this.js = js;
            this.jobDetail = jobDetail;
            this.jobForm = jobForm;
        }

        /// <summary>
        /// The view is a constant for one state; the caller maps this function over jobDetail, so
        /// each change of state yields a new loading view.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<JobDetail> state) =>
            AValModule.constant(new NodeRenderFragment(new LoadingStateRenderer(state).Invoke));
    }

    internal sealed partial class JobDetailViewFactory
    {
        /// <summary>The loaded job's record stamps and its steps (with the step button), below a divider.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<JobDetail> state)
        {
            // Loading, NotStartYet and failed loads give no job and render nothing; Reloading
            // still shows the previous job.
            JobDetail job = LoadedOrDefault(state);
            if (job == null)
                return AValModule.constant(Empty);
            // A divider, the record grid, the tasks header, then the steps; the steps get a
            // refresher that reloads this job, the dialog closer and the edit flag.
            var nodes = new NodeRenderFragment[]
            {
                new NodeRenderFragment(DividerRenderer.Invoke),
                new NodeRenderFragment(new JobDetailGrid(i18n, job).Invoke),
                new NodeRenderFragment(new JobTasksHeader(i18n).Invoke),
                JobSteps.Create(job,
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new JobDetailRefresher(onChanged, hook, js, jobDetail, jobForm, job)),
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new JobDialogCloser(onClose, onChanged, hook)),
                    FSharpOption<bool>.Some(allowEdit)),
            };
            return AValModule.constant(new NodeRenderFragment(new FragmentSequence(nodes).Invoke));
        }
    }

    internal sealed partial class JobFormFields
    {
        /// <summary>The form's rows: order number and id, machine and tool cart, tool list and NC folder, status and quantity, the dates, the remark and the job's details.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The number row sits alone in a zero-spacing MudGrid numbered from index to index +
            // 2; the other rows follow from index + 3.
            builder.OpenComponent<MudGrid>(index);
            builder.AddAttribute(index + 1, "Spacing", 0);
            NodeRenderFragment numberRow = new NodeRenderFragment(new FragmentFactory.JobNumberRow(jobForm, JobDetailDialogModule.twoColumnField(jobNameField)).Invoke);
            builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new RowContent(numberRow, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            var rows = new NodeRenderFragment[]
            {
                new NodeRenderFragment(new MachineAndToolCartGrid(toolCartField, machineField).Invoke),
                new NodeRenderFragment(new ToolListAndNcFolderGrid(toolListField, ncFolderField).Invoke),
                new NodeRenderFragment(new JobStatusQuantityRow(jobStatusField, quantityField).Invoke),
                new NodeRenderFragment(new ScheduleGridBuilder(expectedStartTimeField, expectedEndTimeField).Invoke),
                remarkField,
                detailInfo,
            };
            // The remaining rows render in order, and the sequence number after them is returned.
            return JobColumns.RenderAll(rows, comp, builder, index + 3);
        }
    }

    internal sealed partial class LocationHolder
    {
        /// <summary>
        /// Renders only the location's name, delegating numbering to LocationNameSpan.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            new LocationNameSpan(location).Invoke(comp, builder, index);
    }

    internal sealed partial class LocationAutocompleteState
    {
        /// <summary>The tool cart picker: errors, required hint, the location, a pick (or clearing it) sets the id; searched by name.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<LanriNor.Client.Share.Autocomplete<MlocationDetail>>(index);
            // The error flag is set when there is any error, and the texts are joined with ", ",
            // so ["Required", "Too long"] shows "Required, Too long".
            AttrRenderFragment error = new AttrRenderFragment(new ErrorFlagFragment(!errors.IsEmpty).Invoke);
            AttrRenderFragment errorText = new AttrRenderFragment(new ErrorTextFragment(error, string.Join(", ", errors)).Invoke);
            AttrRenderFragment attrs = new AttrRenderFragment(new ValueFragment(location, new AttrRenderFragment(new PassThroughFragment(errorText).Invoke)).Invoke);
            // The chained attributes return the next free number, and the fixed attributes take
            // next to next + 6, so the method returns next + 7.
            int next = attrs.Invoke(comp, builder, index + 1);
            // A pick or a clear goes through LocationIdCallback to setLocationId.
            builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<MlocationDetail>>(comp, new LocationIdCallback(setLocationId).Invoke));
            builder.AddAttribute(next + 1, "SearchFunc", (object)new LocationSearch(locations));
            builder.AddAttribute(next + 2, "ToStringFunc", (object)NameSelector.Instance);
            builder.AddAttribute(next + 3, "Clearable", true);
            // The picker is disabled while data loads.
            builder.AddAttribute(next + 4, "Disabled", isLoading);
            builder.AddAttribute(next + 5, "Margin", Margin.Dense);
            builder.AddAttribute(next + 6, "Variant", Variant.Outlined);
            builder.CloseComponent();
            return next + 7;
        }
    }

    internal sealed partial class LocationFormBinder
    {
        /// <summary>The machine field: its name, and (when it may be edited) the picker over the machines.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>> field)
        {
            // The field's value is the location id with its setter; Item2 holds the field's error
            // texts.
            int locationId = field.Item1.Item1;
            // An id with no match gives None; a job without a location is mapped to id 0 by
            // ToJobCuo and so shows no machine.
            FSharpOption<MlocationDetail> location = SeqModule.TryFind(new LocationIdMatcher(FSharpOption<int>.Some(locationId)), locations);
            NodeRenderFragment picker = new NodeRenderFragment(new LocationAutocompleteRenderer2(Translator, locations, field.Item1.Item2, field.Item2, location).Invoke);
            // The shown value is the location's name, and the picker is the edit view; the flag
            // passed is true when the user cannot edit or data is still loading.
            return AValModule.constant(LabelField.Create(
                FSharpOption<string>.Some(Translator.tran("Domain.Job.Location")), null, null,
                FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new LocationNameSpan(location).Invoke)),
                FSharpOption<NodeRenderFragment>.Some(picker),
                FSharpOption<bool>.Some(!canEdit || isLoading), null, null, null, null));
        }
    }

    /// <summary>The NC folders whose name holds the text (the first 20), as picker entries.</summary>
    internal static async Task<IEnumerable<FSharpOption<NcFolderEntry<string, int>>>> SearchNcFolders(CNCApi cncApi, string searchText)
    {
        var andBuilder = new OdataAndQuery<object>();
        // The name filter is built with the same AND query builder as the job queries.
        string filter = andBuilder.Run(new Internal.FilterCombinator(new ContainsNameFilter(searchText, andBuilder).Invoke));
        FSharpResult<ODataResult<NcFolderEntry<string, int>>, HttpError> result = await FindNcFolders(cncApi, filter, 20);
        // Each folder is wrapped in Some for the picker; an error result gives an empty list, so
        // the picker shows no entries.
        return result.IsOk ? result.ResultValue.Value.Select(OptionWrapper.Instance.Invoke).ToArray() : Array.Empty<FSharpOption<NcFolderEntry<string, int>>>();
    }

    static Task<FSharpResult<ODataResult<NcFolderEntry<string, int>>, HttpError>> FindNcFolders(CNCApi cncApi, string filter, int take)
    {
        // CNCApi has no folder query yet, so the folders are read over its client.
        AppHttpClient http = cncApi.http;
        // The query always selects the entry type and caps the count; an empty filter adds no
        // filter clause, so the first take folders come back.
        var queries = new List<Query> { Query.NewSelectType(typeof(NcFolderEntry<string, int>)), Query.NewTake(take) };
        if (!string.IsNullOrEmpty(filter))
            queries.Add(Query.NewFilter(filter));
        return http.ODataQuery<NcFolderEntry<string, int>>("/api/v1/NCFolders", FSharpOption<ODataQueryContext<NcFolderEntry<string, int>>>.Some(new ODataQueryContext<NcFolderEntry<string, int>>(ListModule.OfSeq(queries))), null, null, null, null);
    }

    internal sealed partial class NcFolderContext
    {
        /// <summary>The NC folder picker: the folder, searched by name; clearing it sets no folder.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The value type is an option, so None stands for no folder.
            builder.OpenComponent<MudAutocomplete<FSharpOption<NcFolderEntry<string, int>>>>(index);
            AttrRenderFragment search = new AttrRenderFragment(new SearchFuncRenderer3(new NcFolderSearch(cncApi).Invoke).Invoke);
            AttrRenderFragment value = new AttrRenderFragment(new NcFolderValueRenderer(setNcFolderNr, ncFolder, search).Invoke);
            AttrRenderFragment clear = new AttrRenderFragment(new ClearButtonRenderer(setNcFolderNr, new AttrRenderFragment(new ClearableRenderer(value).Invoke)).Invoke);
            // The attribute chain covers search, value and clearing, and the fixed attributes
            // continue from the number it returns.
            int next = clear.Invoke(comp, builder, index + 1);
            // None shows as an empty text; a folder shows its name.
            builder.AddAttribute(next, "ToStringFunc", new Func<FSharpOption<NcFolderEntry<string, int>>, string>(x => x == null ? "" : x.Value.Name));
            builder.AddAttribute(next + 1, "Margin", Margin.Dense);
            builder.AddAttribute(next + 2, "Variant", Variant.Outlined);
            builder.CloseComponent();
            return next + 3;
        }
    }

    internal sealed partial class JobIdFieldFactory
    {
        /// <summary>The NC folder field; the folder's name is looked up by its number.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> field)
        {
            // A new cell per call: the field first renders without a folder and rerenders once the
            // lookup fills the cell.
            var data = new ChangeableValue<FSharpOption<NcFolderEntry<string, int>>>(null);
            if (field.Item1 != null)
            {
                int nr = field.Item1.Value;
                // The lookup is not awaited. It filters on the exact number, for example "Nr eq
                // 42" with take 1; an error or empty result leaves the cell at None.
                _ = FindNcFolders(cncApi, $"Nr eq {nr}", 1).ContinueWith(t =>
                {
                    // The write happens inside transact so the bound field factory reruns with the
                    // found folder.
                    if (t.Result.IsOk && !t.Result.ResultValue.Value.IsEmpty)
                        TransactionModule.transact(new ChangeableValueSetter(data, FSharpOption<NcFolderEntry<string, int>>.Some(t.Result.ResultValue.Value.Head)));
                });
            }
            // Binding over the cell makes the field follow the looked-up folder; the setter for
            // the number is handed through as field.Item2.
            return AValModule.bind(new NcFolderFieldFactory(i18n, cncApi, cncComp, jobId, canEdit, field.Item2), data);
        }
    }

    internal sealed partial class I18nIndexedFactory
    {
        /// <summary>The job's status as a chip with the step it has done (the factory carries no job type, so the full one).</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int status)
        {
            // The status is translated as the step it has reached, through the full job type.
            string text = LanriNor.Client.Process.Job.Utils.tranDoneStep(JTNrEnum.full, new TranslationLookup(i18n), status);
            return AValModule.constant(new NodeRenderFragment(new MudChipFragment(new AttrRenderFragment(SizeColorAttributeFragment.Invoke), new NodeRenderFragment(new TextContentFragment(text).Invoke)).Invoke));
        }
    }

    internal sealed partial class JobLocationFragmentFactory
    {
        /// <summary>A stored job's step button (to the step after its status; no job type carried, so the full one); nothing for a new job.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int status) =>
            AValModule.constant(jobId <= 0 ? Empty : GotoNextStep.Btn(jobId, status, FSharpOption<JTNrEnum>.Some(JTNrEnum.full), FSharpOption<int>.Some(locationId), null, null, null, FSharpOption<Size>.Some(Size.Medium), null));
    }

    internal sealed partial class EditActionsBinder
    {
        /// <summary>A stored job's delete button, for a user with the right.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(int jobId)
        {
            // New jobs (id 0 or below), a dialog without editing, and a user without the right all
            // get the empty fragment.
            if (jobId <= 0 || !allowEdit || !hasRight)
                return AValModule.constant(Empty);
            return AValModule.constant(new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "Icon", Icons.Material.Filled.Delete);
                builder.AddAttribute(index + 2, "Color", Color.Error);
                // The button's click starts delete with the unit value, and the returned task goes
                // to the event callback.
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Func<MouseEventArgs, Task>)(_ => delete.Invoke(null))));
                builder.CloseComponent();
                // The button takes index to index + 3, so the next fragment starts at index + 4.
                return index + 4;
            }));
        }
    }
}
