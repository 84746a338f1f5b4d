using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;

namespace ToolDuploColumns
{
    // The step button's lost pieces (the step advance called as ekz, the loading mark, the step
    // after the planner), written from their callers in Process.JobGp.cs and Process.JobButtonGp.cs
    // and from the server's job endpoints: a job goes to the next step of its job master's steps
    // (GET /api/v1/Jobs/Steps), saved with PUT /api/v1/Jobs/{id}.
    internal static partial class StepButtonBuilders
    {
        /// <summary>A field of the server's answer, whatever the case of its name.</summary>
        static bool TryGetField(JsonElement item, string name, out JsonElement value)
        {
            foreach (JsonProperty p in item.EnumerateObject())
                if (string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) { value = p.Value; return true; }
            value = default;
            return false;
        }

        /// <summary>
        /// Moves the job from currentStep to the next step of its job master (none after the last);
        /// the button shows it is busy meanwhile, and onFinished runs after.
        /// </summary>
        internal static async Task<Unit> ekz(FSharpOption<FSharpFunc<Unit, Unit>> onFinished, int jobId, int currentStep, ProcessApi processApi, ChangeableValue<bool> isLoading, Unit _)
        {
            TransactionModule.transact(new StartLoadingAction(isLoading));
            try
            {
                AppHttpClient http = processApi.http;
                FSharpResult<JobCuo, HttpError> job = await processApi.GetJob<JobCuo>(jobId, null);
                if (job.IsOk)
                {
                    JobCuo j = job.ResultValue;
                    FSharpResult<JsonElement, HttpError> location = await http.ODataQuerySingle<JsonElement>($"/api/v1/Locations/{j.MlocationId}", null, null, null);
                    int? masterId = location.IsOk && TryGetField(location.ResultValue, "JobMasterId", out JsonElement m) && m.ValueKind == JsonValueKind.Number ? m.GetInt32() : null;
                    string filter = (masterId.HasValue ? $"JobMasterId eq {masterId.Value} and " : "") + $"JobStep gt {currentStep}";
                    var queries = ListModule.OfSeq(new[] { Query.NewFilter(filter), Query.NewOrderBy("JobStep"), Query.NewTake(1) });
                    FSharpResult<ODataResult<JsonElement>, HttpError> steps = await http.ODataQuery<JsonElement>("/api/v1/Jobs/Steps", FSharpOption<ODataQueryContext<JsonElement>>.Some(new ODataQueryContext<JsonElement>(queries)), null, null, null, null);
                    if (steps.IsOk && !steps.ResultValue.Value.IsEmpty)
                    {
                        int next = TryGetField(steps.ResultValue.Value.Head, "JobStep", out JsonElement step) ? step.GetInt32() : currentStep;
                        var saved = new JobCuo(j.Id, j.OrderNo, next, j.Qty, j.Rem, j.MlocationId, j.ToolCartId, j.NcfolderNr, j.ToolListNr, j.PrepDate, j.EndDate);
                        await http.Put<JobCuo, int>($"/api/v1/Jobs/{jobId}", saved, null, null);
                    }
                }
            }
            finally
            {
                TransactionModule.transact(new StopLoadingAction(isLoading));
            }
            if (onFinished != null)
                onFinished.Value.Invoke(null);
            return null;
        }

        internal sealed partial class BoolToFragmentMapper
        {
            /// <summary>A small spinner while the step runs, nothing otherwise.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isLoading) =>
                AValModule.constant(isLoading
                    ? new NodeRenderFragment((comp, builder, index) =>
                    {
                        builder.OpenComponent<MudProgressCircular>(index);
                        builder.AddAttribute(index + 1, "Indeterminate", true);
                        builder.AddAttribute(index + 2, "Size", Size.Small);
                        builder.CloseComponent();
                        return index + 3;
                    })
                    : new NodeRenderFragment(IdentityFragment.Invoke));
        }

        internal sealed partial class ShowDialogStep
        {
            /// <summary>After the tool planning: the job goes to its next step, then its net list report is printed.</summary>
            public override Unit Invoke(Unit unit)
            {
                Task run = Run();
                return null;
            }

            async Task Run()
            {
                await ekz(onFinished, jobId, currentStep, processApi, isLoading, null);
                await sysComp.PrintReport(hook, ListModule.Singleton(jobId), LanriNor.Share.Reports.ReportsCategory.Process, IsNetListPathCheck.Instance);
            }
        }
    }
}

namespace AllocationWorkflows
{
    internal static class StepRenderers
    {
        /// <summary>
        /// A job's steps (missing from the first commit; JobSteps.Create shows it): each step the
        /// job has done with its date and user, and the button to the next step.
        /// </summary>
        internal sealed class JobStepComponentRenderer
        {
            public LanriNor.Client.Process.Job.JobDetail job;
            public FSharpOption<FSharpFunc<Unit, Unit>> reload;
            public FSharpOption<FSharpFunc<Unit, Unit>> deleted;
            public FSharpOption<bool> allowEdit;

            public JobStepComponentRenderer(LanriNor.Client.Process.Job.JobDetail job, FSharpOption<FSharpFunc<Unit, Unit>> reload, FSharpOption<FSharpFunc<Unit, Unit>> deleted, FSharpOption<bool> allowEdit)
            {
                this.job = job;
                this.reload = reload;
                this.deleted = deleted;
                this.allowEdit = allowEdit;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var j = job;
                var steps = new (int step, FSharpOption<DateTime> date, FSharpOption<string> user)[]
                {
                    (0, j.storedStep00Date, j.storedStep00User), (10, j.storedStep10Date, j.storedStep10User),
                    (20, j.storedStep20Date, j.storedStep20User), (30, j.storedStep30Date, j.storedStep30User),
                    (40, j.storedStep40Date, j.storedStep40User), (50, j.storedStep50Date, j.storedStep50User),
                    (60, j.storedStep60Date, j.storedStep60User), (70, j.storedStep70Date, j.storedStep70User),
                    (80, j.storedStep80Date, j.storedStep80User),
                };
                FSharpOption<LanriNor.Client.Process.Job.JobMasterNavigation> master = j.storedMlocation != null ? j.storedMlocation.Value.jobMaster : null;
                FSharpOption<JTNrEnum> jobType = master != null ? FSharpOption<JTNrEnum>.Some((JTNrEnum)master.Value.masterJobType) : null;
                FSharpOption<int> locationId = j.storedMlocation != null ? FSharpOption<int>.Some(j.storedMlocation.Value.locationId) : null;
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "class", "job-steps");
                int seq = index + 2;
                foreach (var (step, date, user) in steps.Where(s => s.date != null))
                {
                    builder.OpenElement(seq, "div");
                    builder.AddContent(seq + 1, $"{step:D2}  {date.Value:yyyy-MM-dd HH:mm}  {(user != null ? user.Value : "")}");
                    builder.CloseElement();
                }
                seq += 2;
                bool canEdit = Operators.DefaultArg(allowEdit, true);
                seq = LanriNor.Client.Process.Job.GotoNextStep.Btn(j.Id, j.Status, jobType, locationId, null, FSharpOption<bool>.Some(!canEdit), reload, null, null).Invoke(comp, builder, seq);
                builder.CloseElement();
                return seq;
            }
        }
    }
}
