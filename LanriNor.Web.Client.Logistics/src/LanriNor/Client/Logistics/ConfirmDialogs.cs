using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics
{
    /// <summary>
    /// The delete confirmation the logistics managers ask before removing a cost centre, role
    /// rule or site: a yes/no box whose yes runs onConfirm.
    /// </summary>
    internal static class ConfirmDialogs
    {
        internal static void DeleteDlg(IComponentHook hook, string message, FSharpFunc<Unit, Task<Unit>> onConfirm)
        {
            var i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
            var dialogService = hook.ServiceProvider.GetRequiredService<IDialogService>();
            _ = Dialogs.ShowMessageBox(dialogService, i18n.tran("Common.Delete", System.Array.Empty<object>()), message,
                i18n.tran("Common.BtnDelete", System.Array.Empty<object>()), i18n.tran("Common.BtnCancel", System.Array.Empty<object>()),
                onConfirm, null, FSharpOption<Severity>.Some(Severity.Warning));
        }
    }
}
