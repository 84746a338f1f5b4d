using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Process.Job;

// The job detail dialog itself (missing from the first commit; its button opens it as
// JobDetailDialog.Dialog): the DI component that builds the dialog, keyed by the job and location
// so another job gets a new dialog.
public partial class JobDetailDialog
{
    public static NodeRenderFragment Dialog(
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<int> jobId,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<int> locationId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onChanged)
    {
        string key = $"job-detail-{Operators.DefaultArg(jobId, 0)}-{Operators.DefaultArg(locationId, 0)}";
        return new NodeRenderFragment(new global::ToolDuploColumns.FragmentFactory.JobDetailComponentBuilder(onClose, jobId, allowEdit, locationId, onChanged, key).Invoke);
    }
}
