using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Tool
{
    // The explorer's start-up, lost from the first commit: the tool named by the address
    // (?selectedToolNr=) opens in the detail dialog, at once and whenever the address changes.
    public static partial class Explorer
    {
        /// <summary>
        /// Opens the detail dialog of the given tool, else of the one the address selects; with
        /// neither, nothing.
        /// </summary>
        internal static Unit gsp(IComponentHook hook, IDialogService dialog, [OptionalArgument] FSharpOption<int> toolNr)
        {
            FSharpOption<int> nr = toolNr ?? Hooks.ReadSelectedToolNrFromQuery(hook).Value;
            if (nr != null)
                LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog, new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseOnEscapeKey = true }, new ToolDialogFactory(hook, nr.Value));
            return null;
        }

        internal sealed partial class DeferredStartupTask
        {
            public override Task Invoke(Unit _)
            {
                gsp(hook, dialog, null);
                var handler = CreateEventHandler<LocationChangedEventArgs>(hook, dialog);
                nav.LocationChanged += handler;
                hook.AddDispose(new FunctionDisposable(new DetachLocationHandler(nav, handler)));
                return Task.CompletedTask;
            }
        }

        internal sealed class FunctionDisposable : System.IDisposable
        {
            public FSharpFunc<Unit, Unit> dispose;

            public FunctionDisposable(FSharpFunc<Unit, Unit> dispose) => this.dispose = dispose;

            public void Dispose() => dispose.Invoke(null);
        }
    }
}
