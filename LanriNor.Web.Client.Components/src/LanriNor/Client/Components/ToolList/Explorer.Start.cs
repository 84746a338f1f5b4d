using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Fun.Blazor.Utils;
using MudBlazor;
using static LanriNor.Client.Share.Dialogs;

namespace LanriNor.Client.Components.ToolList
{
    // The explorer's start-up, lost from the first commit: the list named by the address
    // (?selectedToolListNr=) opens in the detail dialog, at once and whenever the address changes.
    public static partial class Explorer
    {
        /// <summary>Opens the detail dialog of the list the address selects; with none, nothing.</summary>
        internal static Task<Unit> Refresh(IComponentHook hook, IDialogService dialog, Unit _)
        {
            FSharpOption<int> nr = Hooks.GetSelectedToolListNrFromQuery(hook).Value;
            if (nr != null)
            {
                ShowFunDialog(dialog, new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true, CloseOnEscapeKey = true }, new DialogRenderer(hook, nr.Value));
            }
            return Task.FromResult<Unit>(null);
        }

        internal sealed partial class AfterRenderTask
        {
            public override Task Invoke(Unit _)
            {
                IDelegateEvent<EventHandler<LocationChangedEventArgs>> locationChanged = RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>(
                    new LocationHandlerAdder(nav), new LocationHandlerRemover(nav), LocationEventForwarderFactory.Instance);
                EventHandler<LocationChangedEventArgs> handler = CreateLocationHandler<LocationChangedEventArgs>(hook, dialog);
                locationChanged.AddHandler(handler);
                CommonExtensions.AddToObservable(hook.OnDispose, new LocationHandlerDisposer(nav, handler));
                return Refresh(hook, dialog, null);
            }
        }
    }
}
