using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Part;

/// <summary>
/// The part editor as a dialog of its own, for IDialogService.Show&lt;PartDetailDialog&gt; with the
/// parameter PartId (None for a new part); closing the editor closes the dialog. (Lost from the
/// first commit; the tool component opens it.)
/// </summary>
[Serializable]
public class PartDetailDialog : ComponentBase
{
    [CascadingParameter]
    public MudDialogInstance MudDialog { get; set; }

    [Parameter]
    public FSharpOption<int> PartId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        PartDetail.Dialog(FuncConvert.FromAction(() => MudDialog?.Close()), PartId, null).Invoke(this, builder, 0);
}
