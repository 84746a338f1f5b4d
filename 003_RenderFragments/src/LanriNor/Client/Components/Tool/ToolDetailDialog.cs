using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Tool;

/// <summary>
/// The tool editor as a dialog of its own, for IDialogService.Show&lt;ToolDetailDialog&gt; with the
/// parameter ToolNr (None for a new tool); closing the editor closes the dialog. (Lost from the
/// first commit; the tool component opens it.)
/// </summary>
[Serializable]
public class ToolDetailDialog : ComponentBase
{
    [CascadingParameter]
    public MudDialogInstance MudDialog { get; set; }

    [Parameter]
    public FSharpOption<int> ToolNr { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        ToolDetail.Dialog(FuncConvert.FromAction(() => MudDialog?.Close()), ToolNr, null).Invoke(this, builder, 0);
}
