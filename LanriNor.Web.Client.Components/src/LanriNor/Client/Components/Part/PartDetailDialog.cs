using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Part;

/// <summary>
/// The part editor as a dialog of its own, for IDialogService.Show&lt;PartDetailDialog&gt; with the
/// parameter PartId (None for a new part); closing the editor closes the dialog. (Lost from the
/// first commit; the tool component opens it.)
/// </summary>
[Serializable]
public class PartDetailDialog : EditorDialog
{
    [Parameter]
    public FSharpOption<int> PartId { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        PartDetail.Dialog(Close, PartId, null).Invoke(this, builder, 0);
}
