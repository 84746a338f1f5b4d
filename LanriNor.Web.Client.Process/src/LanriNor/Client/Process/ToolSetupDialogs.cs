using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using ToolDuploColumns;

namespace LanriNor.Client.Process;

/// <summary>
/// Tool setup: the tools planned for the job are set up on the tool cart (missing from the first commit, called by the job's step button; written like its
/// sibling ToolPlanner from the hosts in AllocationFragments): the dialog for one machine location and job,
/// and the button that opens it.
/// </summary>
[Serializable]
public class ToolSetup
{
    public static NodeRenderFragment Dialog(
        int mlocationId,
        int jobId,
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle)
    {
        var key = new Tuple<string, int, int>("tool-setup-", mlocationId, jobId);
        return new NodeRenderFragment(new AllocationFragments.ToolSetupDiHost(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle, key).Invoke);
    }

    public static NodeRenderFragment DialogBtn(
        int mlocationId,
        int jobId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<bool> disableElevation,
        [OptionalArgument] FSharpOption<bool> disabled)
    {
        var key = new Tuple<int, FSharpOption<bool>>(mlocationId, allowEdit);
        return new NodeRenderFragment(new AllocationFragments.IconButtonComponent(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, allowEdit, disableElevation, disabled, key).Invoke);
    }
}

/// <summary>
/// Machine setup: the tools on the tool cart are loaded into the machine (missing from the first commit, called by the job's step button; written like its
/// sibling ToolPlanner from the hosts in RenderFragments): the dialog for one machine location and job,
/// and the button that opens it.
/// </summary>
[Serializable]
public class ToolMachineSetup
{
    public static NodeRenderFragment Dialog(
        int mlocationId,
        int jobId,
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle)
    {
        var key = new Tuple<string, int, int>("tool-machine-setup-", mlocationId, jobId);
        return new NodeRenderFragment(new ToolDuploColumns.RenderFragments.DialogHostComponent(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle, key).Invoke);
    }

    public static NodeRenderFragment DialogBtn(
        int mlocationId,
        int jobId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<bool> disableElevation,
        [OptionalArgument] FSharpOption<bool> disabled)
    {
        var key = new Tuple<int, FSharpOption<bool>>(mlocationId, allowEdit);
        return new NodeRenderFragment(new ToolDuploColumns.RenderFragments.IconButtonHostComponent(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, allowEdit, disableElevation, disabled, key).Invoke);
    }
}

/// <summary>
/// Tool offloading: the job's tools are taken off the machine (missing from the first commit, called by the job's step button; written like its
/// sibling ToolPlanner from the hosts in AllocationColumns): the dialog for one machine location and job,
/// and the button that opens it.
/// </summary>
[Serializable]
public class ToolOffloader
{
    public static NodeRenderFragment Dialog(
        int mlocationId,
        int jobId,
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle)
    {
        var key = new Tuple<string, int, int>("tool-offloader-", mlocationId, jobId);
        return new NodeRenderFragment(new AllocationColumns.DialogHostFragment(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle, key).Invoke);
    }

    public static NodeRenderFragment DialogBtn(
        int mlocationId,
        int jobId,
        [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        [OptionalArgument] FSharpOption<string> dialogTitle,
        [OptionalArgument] FSharpOption<string> label,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<bool> vertical,
        [OptionalArgument] FSharpOption<bool> allowEdit,
        [OptionalArgument] FSharpOption<bool> disableElevation,
        [OptionalArgument] FSharpOption<bool> disabled)
    {
        var key = new Tuple<int, FSharpOption<bool>>(mlocationId, allowEdit);
        return new NodeRenderFragment(new AllocationColumns.IconButtonHostFragment(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, allowEdit, disableElevation, disabled, key).Invoke);
    }
}
