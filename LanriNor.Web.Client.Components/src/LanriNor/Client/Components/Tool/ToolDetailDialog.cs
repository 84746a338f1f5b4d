using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Tool;

/// <summary>
/// The tool editor as a dialog of its own, for IDialogService.Show&lt;ToolDetailDialog&gt; with the
/// parameter ToolNr (None for a new tool); closing the editor closes the dialog. (Lost from the
/// first commit; the tool component opens it.)
/// </summary>
[Serializable]
public class ToolDetailDialog : EditorDialog
{
    [Parameter]
    public FSharpOption<int> ToolNr { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        ToolDetail.Dialog(Close, ToolNr, null).Invoke(this, builder, 0);
}
