using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components;

/// <summary>
/// What the editors opened as dialogs of their own (IDialogService.Show&lt;T&gt;, as ToolComponent
/// opens them) share: the dialog they sit in, closed when the editor closes.
/// </summary>
public abstract class EditorDialog : ComponentBase
{
    [CascadingParameter]
    public MudDialogInstance MudDialog { get; set; }

    protected FSharpFunc<Unit, Unit> Close => FuncConvert.FromAction(() => MudDialog?.Close());
}
