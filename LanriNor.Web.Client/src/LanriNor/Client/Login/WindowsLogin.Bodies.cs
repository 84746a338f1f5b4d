using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Login;

// The bodies of WindowsLogin's closures that the first commit lost (written from the closures
// beside them): the WebAssembly client posts the Windows login itself and starts again signed in;
// the light client posts it as a page form.
public static partial class WindowsLogin
{
    internal sealed partial class LoginClickHandler
    {
        internal void Invoke(MouseEventArgs args)
        {
            TransactionModule.transact(new SetLoadingTrue(isLoading));
            var nav = hook.ServiceProvider.GetRequiredService<NavigationManager>();
            var notify = hook.ServiceProvider.GetRequiredService<Notification>();
            var loading = isLoading;
            var post = http.Post(url, null, FSharpOption<bool>.Some(true), null);
            _ = post.ContinueWith(t =>
            {
                TransactionModule.transact(new ResetLoadingFlag(loading));
                if (t.Result.IsOk) nav.NavigateTo(nav.Uri, true);
                else notify.DisplayError(t.Result.ErrorValue.Message);
            }, TaskScheduler.Default);
        }
    }

    internal sealed partial class AttrNodePair
    {
        /// <summary>The login button.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudButton>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBodyRenderer(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class MainViewAttrPair
    {
        /// <summary>The form that posts the Windows login (light client).</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudForm>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new MainViewRenderer(mainView, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class NodeListRenderer
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
            html.fragment(nodes).Invoke(comp, builder, index);
    }
}
