/*
 * Creates the dialog as a render node. Create builds one host view from the aliased fragments
 * class, passing the close callback and four optional settings, and then wraps the host's Invoke
 * as a NodeRenderFragment.
 */
using System;
using Fun.Blazor;
using Fun.Blazor.Integration.MudBlazor;
using LanriNor.Client.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share.Process;
using WorkflowViews = ToolDuploColumns.JobDialogFragments;

namespace LanriNor.Client.Process.Job {

/// <summary>
/// Dialog da Tabella lavori
/// </summary>
[Serializable]
public class JobTableDialog
{
    /// <summary>
    /// Optional arguments that are not supplied are forwarded unchanged as empty F# options, so
    /// nothing here picks defaults.
    /// </summary>
    public static NodeRenderFragment Create(
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<FSharpFunc<JobFilter, JobFilter>> setFilter,
        [OptionalArgument] FSharpOption<int> ncFolderNr,
        [OptionalArgument] FSharpOption<int> toolListNr,
        [OptionalArgument] FSharpOption<bool> hideNCFolderBtn)
    {
        return new NodeRenderFragment(new WorkflowViews.JobsDialogHost(onClose, setFilter, ncFolderNr, toolListNr, hideNCFolderBtn).Invoke);
    }
}

} // namespace LanriNor.Client.Process.Job
