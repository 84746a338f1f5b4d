using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using static LanriNor.Client.Share.Dialogs;

namespace LanriNor.Client.Components.Part
{
    // The part explorer's link between the address and the part detail dialog, lost from the
    // first commit: a part named in the address (?selectedPartId=) opens in its detail dialog,
    // on the first render and at every navigation after it.
    public static partial class Explorer
    {
        /// <summary>
        /// Opens the detail dialog of partId, or else of the part the address names; with
        /// neither, nothing.
        /// </summary>
        internal static Task<Unit> StartDialog(IComponentHook hook, IDialogService dialog, FSharpOption<int> partId)
        {
            FSharpOption<int> id = partId;
            if (id == null)
            {
                var nav = (NavigationManager)hook.ServiceProvider.GetService(typeof(NavigationManager));
                if (QueryHelpers.ParseQuery(nav.ToAbsoluteUri(nav.Uri).Query).TryGetValue("selectedPartId", out var values)
                    && int.TryParse(values.ToString(), out var n))
                    id = FSharpOption<int>.Some(n);
            }
            if (id != null)
                ShowFunDialog(dialog, new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, BackdropClick = false }, new DetailDialogFactory(hook, id.Value));
            return Task.FromResult<Unit>(null);
        }

        internal sealed partial class NavigationSetupTask
        {
            /// <summary>
            /// Follows the address from now on (the handler is taken off again when the explorer
            /// goes), and opens the part the address names now.
            /// </summary>
            public override Task Invoke(Unit _arg1)
            {
                IDelegateEvent<EventHandler<LocationChangedEventArgs>> locationChanged = RuntimeHelpers.CreateEvent<EventHandler<LocationChangedEventArgs>, LocationChangedEventArgs>(new LocationChangedSubscribe(nav), new LocationChangedUnsubscribe(nav), CallbackHandlerFactory.DefaultInstance);
                EventHandler<LocationChangedEventArgs> handler = CreateEventHandler<LocationChangedEventArgs>(hook, dialog);
                locationChanged.AddHandler(handler);
                CommonExtensions.AddToObservable(hook.OnDispose, new RemoveLocationHandlerAction(nav, handler));
                return StartDialog(hook, dialog, null);
            }
        }
    }
}
