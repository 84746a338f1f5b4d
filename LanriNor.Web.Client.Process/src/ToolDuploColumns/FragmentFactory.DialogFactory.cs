/*
 * Builds the render fragment for a job detail dialog from a hook, share store, process API and two
 * component services, and returns it as an already-completed task. It creates an adaptive `JobCuo`
 * form with validators and a `jobDetailST` loading state that starts as not-started and is filled
 * by an initialization task. Each field fragment is an adaptive view bound to `canEdit`, the
 * form's status field, a location list or `jobDetailST`, so it re-renders when that value changes.
 * The fields are combined into `JobFormFields`, and that fragment is passed, together with the
 * shared state and the `processJob` function, to `JobDetailDialogBuilder`.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using LanriNor.Client.Components;
using LanriNor.Client.Process.Job;
using LanriNor.Client.Share;
using LanriNor.Share.Process;
using JobForm = Fun.Blazor.AdaptiveForm<LanriNor.Share.Process.JobCuo, string>;
using LocationList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>;

namespace ToolDuploColumns;

internal static partial class FragmentFactory
{
    internal sealed partial class JobDetailDialogFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>>
    {
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi, IToolComponent, ISystemComponent> x)
        {
            IComponentHook hook = x.Item1;
            IShareStore store = x.Item2;
            ProcessApi processApi = x.Item3;
            IToolComponent toolComponent = x.Item4;
            ISystemComponent systemComponent = x.Item5;
            I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            // When the `allowEdit` option is None, editing is allowed; an explicit false turns
            // editing off for every field that `edit` is passed to.
            bool edit = Operators.DefaultArg<bool>(allowEdit, true);
            IJSRuntime jsRuntime = hook.ServiceProvider.GetService<IJSRuntime>();
            CNCApi cncApi = hook.ServiceProvider.GetService<CNCApi>();
            ICNCComponent cncComponent = hook.ServiceProvider.GetService<ICNCComponent>();

            // A job id of 0 is treated like a new job.
            FSharpOption<int> requestedJobId = jobId != null && jobId.Value == 0 ? null : jobId;

            // This is the only holder of load progress. `LoadJobFunc` fills it, and `loadingView`,
            // `jobTypeLabel` and `detailView` all rebind when it changes, so they share one load.
            ChangeableValue<LoadingState<JobDetail>> jobDetailST = new ChangeableValue<LoadingState<JobDetail>>(LoadingState<JobDetail>.NotStartYet);

            JobCuo defaults = JobCuo.DefaultValue;
            // The form starts from `JobCuo.DefaultValue`, with only `MlocationId` taken from
            // `locationId`. If `locationId` is None, this becomes 0, which fails the at-least-1
            // validator below until a location is chosen.
            JobForm initialForm = hook.UseAdaptiveForm<JobCuo, string>(
                new JobCuo(defaults.Id, defaults.OrderNo, defaults.Status, defaults.Qty, defaults.Rem, Operators.DefaultArg<int>(locationId, 0), defaults.ToolCartId, defaults.NcfolderNr, defaults.ToolListNr, defaults.PrepDate, defaults.EndDate));
            string requiredMessage = i18n.tran("Validation.Required", Array.Empty<object>());
            // Each `AddValidators` call returns the form with one more field validator, so `m`
            // carries all five. Order number must be present, and location, tool list number and
            // quantity must each be at least 1. Quantity passes no custom message (None), while
            // the others use translated texts.
            JobForm m = initialForm
                .AddValidators<string>(
                    job => job.OrderNo,
                    false,
                    ListModule.Singleton<FSharpFunc<JobForm, FSharpFunc<string, FSharpList<string>>>>(new RequiredErrorValidator(requiredMessage)))
                .AddValidators<int>(
                    job => job.MlocationId,
                    false,
                    ListModule.Singleton(Fields.AtLeast<int, JobCuo>(i18n, 1, FSharpOption<string>.Some(i18n.tran("Validation.Required", Array.Empty<object>())))))
                .AddValidators<FSharpOption<int>>(
                    job => job.ToolCartId,
                    false,
                    ListModule.Singleton<FSharpFunc<JobForm, FSharpFunc<FSharpOption<int>, FSharpList<string>>>>(new JobIdValidator(i18n)))
                .AddValidators<int>(
                    job => job.ToolListNr,
                    false,
                    ListModule.Singleton(Fields.AtLeast<int, JobCuo>(i18n, 1, FSharpOption<string>.Some(i18n.tran("Domain.Job.ToolListIsRequired", Array.Empty<object>())))))
                .AddValidators<int>(
                    job => job.Qty,
                    false,
                    ListModule.Singleton(Fields.AtLeast<int, JobCuo>(i18n, 1, null)));

            // Edit permission depends on both the `edit` flag and the job's current status.
            // Fragments bound to `canEdit` are rebuilt whenever the status field changes.
            IAdaptiveValue<bool> canEdit = AValModule.map<int, bool>(new EditableStatusPredicate(store, edit), m.UseFieldValue<int>(job => job.Status));

            // `processJob` is not run here; it is handed to the dialog builder, which decides when
            // to call it.
            FSharpFunc<Unit, Task<Unit>> processJob = new ProcessJobFunc(onClose, onChanged, hook, processApi, m);
            // The job is loaded after the component initializes, not during `Invoke`. Until then,
            // `jobDetailST` stays `NotStartYet`.
            hook.AddInitializedTask(new LoadJobFunc(hook, jsRuntime, requestedJobId, jobDetailST, m));

            NodeRenderFragment loadingView = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<JobDetail>, NodeRenderFragment>(new LoadingStateViewMapper(hook, systemComponent, jsRuntime, jobDetailST, m), jobDetailST));
            NodeRenderFragment orderNoField = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new JobFormFieldBinder(i18n, m), canEdit));
            NodeRenderFragment jobTypeLabel = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<JobDetail>, NodeRenderFragment>(new JobTypeLabel(i18n), jobDetailST));

            // Tool cart selection (JobFormFields takes it as its tool cart field)
            DslAdaptive.AdaptiviewBuilder locationBuilder = DslAdaptive.adapt;
            // Builds one selector in three steps: filter the location list inside its loading
            // state, unwrap it to a list plus a flag (with an empty list as fallback), and then
            // render through `locationEditor`.
            LocationEditorBinder locationEditor = new LocationEditorBinder(store, i18n, edit, m, canEdit);
            ChangeableValue<LoadingState<LocationList>> locations = Hooks_AppBasic.LocationsHook(hook, null);
            FSharpFunc<MlocationDetail, bool> locationPredicate = LocationTypeFilter.Instance;
            FSharpFunc<LocationList, LocationList> listFilter = new LocationListFilter(locationPredicate);
            FSharpFunc<LoadingState<LocationList>, LoadingState<LocationList>> stateMapper = new LoadingStateMapper(listFilter);
            LocationList emptyLocations = LocationList.Empty;
            FSharpFunc<LoadingState<LocationList>, Tuple<LocationList, bool>> stateUnwrapper = new LoadingStateUnwrapper(emptyLocations);
            NodeRenderFragment locationField = locationBuilder.Run(
                AValModule.bind<Tuple<LocationList, bool>, NodeRenderFragment>(
                    locationEditor,
                    AValModule.map<LoadingState<LocationList>, Tuple<LocationList, bool>>(new LoadingStatePipeline(stateMapper, stateUnwrapper), locations)));

            // Machine location selection (JobFormFields takes it as its machine field)
            DslAdaptive.AdaptiviewBuilder toolCartBuilder = DslAdaptive.adapt;
            // This editor gets no store or `edit` flag, only `canEdit`.
            LocationsCanEditBinder toolCartEditor = new LocationsCanEditBinder(i18n, m, canEdit);
            // Each selector calls UseMlocationDetails separately, so the machine list has its
            // own loading state, independent of the tool cart list above.
            locations = Hooks_AppBasic.LocationsHook(hook, null);
            // The machine list holds the machine locations (type 6), the tool cart list above the
            // tool carts (type 3).
            locationPredicate = LocationTypeSixFilter.Instance;
            // Reassigning the same locals is safe because the first pipeline has already captured
            // its own filter, mapper and unwrapper instances.
            listFilter = new LocationFilter(locationPredicate);
            stateMapper = new LoadingStateMapper2(listFilter);
            emptyLocations = LocationList.Empty;
            stateUnwrapper = new LoadingStateUnwrapper2(emptyLocations);
            NodeRenderFragment toolCartField = toolCartBuilder.Run(
                AValModule.bind<Tuple<LocationList, bool>, NodeRenderFragment>(
                    toolCartEditor,
                    AValModule.map<LoadingState<LocationList>, Tuple<LocationList, bool>>(new LoadingStateComposer(stateMapper, stateUnwrapper), locations)));

            // The tool list field takes `toolComponent`, so it can render that component's picker
            // when `canEdit` is true.
            NodeRenderFragment toolListField = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new EditableLabelBinder(toolComponent, i18n, m), canEdit));
            // The NC folder field also receives `requestedJobId` and the CNC services, so what it
            // renders can depend on whether an existing job was requested.
            NodeRenderFragment ncFolderField = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new JobIdBindingFactory(i18n, cncApi, cncComponent, requestedJobId, m), canEdit));
            // The status chip follows the status field directly, not `canEdit`.
            NodeRenderFragment statusChip = DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(new I18nIndexedFactory(i18n), m.UseFieldValue<int>(job => job.Status)));
            NodeRenderFragment prepDateField = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new DateFieldBuilder(i18n, m), canEdit));
            NodeRenderFragment startDateField = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(new StartDateFieldBinder(i18n, m), canEdit));
            // The quantity field is rebound on status changes, not on `canEdit`, so
            // `QuantityBinding` works out editability from the status itself.
            NodeRenderFragment qtyField = DslAdaptive.adapt.Run(AValModule.bind<int, NodeRenderFragment>(new QuantityBinding(i18n, m), m.UseFieldValue<int>(job => job.Status)));
            // `toStringBinding` turns the optional remark field into a plain string value with a
            // setter, which `BoundFieldLabel` renders.
            NodeRenderFragment remarkField = DslAdaptive.adapt.Run(
                AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                    new BoundFieldLabel(i18n),
                    LanriNor.Client.Share.Hooks.toStringBinding(m.UseField<FSharpOption<string>>(job => job.Rem))));
            // The detail view shares `jobDetailST` and the form with the dialog, so it shows
            // whatever load result `LoadJobFunc` stored.
            NodeRenderFragment detailView = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<JobDetail>, NodeRenderFragment>(new JobDetailViewFactory(onClose, onChanged, hook, i18n, edit, jsRuntime, jobDetailST, m), jobDetailST));

            // The positional order must match the constructor of `JobFormFields`, because each
            // argument is a `NodeRenderFragment` and a swap would still compile.
            NodeRenderFragment formFields = new NodeRenderFragment(
                new JobFormFields(m, orderNoField, locationField, toolCartField, toolListField, ncFolderField, statusChip, prepDateField, startDateField, qtyField, remarkField, detailView).Invoke);

            // The task completes at once; any asynchronous loading happens through the initialized
            // task registered above.
            return Task.FromResult(new NodeRenderFragment(
                new JobDetailDialogBuilder(onClose, onChanged, hook, store, processApi, i18n, edit, jsRuntime, jobDetailST, m, processJob, loadingView, formFields).Invoke));
        }
    }
}
