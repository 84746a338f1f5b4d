using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolList;

/// <summary>
/// The tool-list editor as a dialog of its own, for IDialogService.Show&lt;ToolListDetailDialog&gt;
/// with the parameter ToolListNr (None for a new list); closing the editor closes the dialog. (Lost
/// from the first commit; the tool component opens it.)
/// </summary>
[Serializable]
public class ToolListDetailDialog : EditorDialog
{
    [Parameter]
    public FSharpOption<int> ToolListNr { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) =>
        ToolListDetail.Dialog(Close, ToolListNr, null, null).Invoke(this, builder, 0);
}
