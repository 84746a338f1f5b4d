using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;
using ToolDuploColumns;

namespace LanriNor.Client.Components;

/// <summary>
/// The process part's IProcessComponent (missing from the first commit; written from its closures in
/// RenderHelpers.cs, which read the dialog service from it, and from the CNC archive's callers).
/// The client registers it as a scoped service; the dialog service comes from DI.
/// </summary>
public class ProcessComponent : IProcessComponent
{
    internal IDialogService dialog;

    public ProcessComponent(IDialogService dialog)
    {
        this.dialog = dialog;
    }

    NodeRenderFragment IProcessComponent.JobTableDialog(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<int> ncFolderNr,
        FSharpOption<int> toolListNr,
        FSharpOption<bool> hideNCFolderBtn)
        => LanriNor.Client.Process.Job.JobTableDialog.Create(onClose, null, ncFolderNr, toolListNr, hideNCFolderBtn);

    NodeRenderFragment IProcessComponent.JobTableDialogBtn(
        FSharpOption<int> ncFolderNr,
        FSharpOption<int> toolListNr,
        FSharpOption<bool> hideNCFolderBtn,
        FSharpOption<Variant> variant,
        FSharpOption<Color> color)
        => new NodeRenderFragment(new RenderHelpers.IconButtonBuilder(this, ncFolderNr, toolListNr, hideNCFolderBtn, variant, color).Invoke);
}
