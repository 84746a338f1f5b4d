/*
 * Exposes the WebAssembly host builder and its service collection, and provides an
 * IHttpClientHelper. ClientHttpHelperFactory pulls Notification and NavigationManager from the
 * container, turns the host's base address into a Uri, and returns a ClientHttpHelper holding them
 * along with the provider itself. The helper derives the base URL from that Uri and routes each
 * response error either to a full reload or to a notification.
 */
using System;
using System.Globalization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Fun.Blazor;
using LanriNor.Client.Share;
using MudBlazor.Services;
using static Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers;

[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Startup
{
    /// <summary>
    /// ClientHttpHelperFactory reads this builder for the host's base address, so it must be
    /// available by the time the helper is first resolved.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static WebAssemblyHostBuilder builder => AccountForms.HostSetup.HostBuilder;
    /// <summary>
    /// Webassembly的依赖注入容器。
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static IServiceCollection services => AccountForms.HostSetup.Services;


    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ClientHttpHelper : global::AppHttpClientExtensions.IHttpClientHelper
    {
        /// <summary>
        /// Kept so that a share store can be looked up when an error occurs rather than at
        /// construction.
        /// </summary>
        public IServiceProvider Services;

        public Notification notify;

        public NavigationManager nav;

        public Uri uri;

        public ClientHttpHelper(IServiceProvider services, Notification notify, NavigationManager nav, Uri uri)
        {
            this.Services = services;
            this.notify = notify;
            this.nav = nav;
            this.uri = uri;
        }

        public string GetCookie()
        {
            return $"";
        }
        public string GetBaseUrl()
        {
            // The port is always written, even when it is the default. For example, an https base
            // address on host h with path /app/ gives scheme https, host h and port 443, with no
            // path or trailing slash.
            return $"{uri.Scheme}://{uri.Host}:{uri.Port.ToString(CultureInfo.InvariantCulture)}"
            ;
        }
        bool global::AppHttpClientExtensions.IHttpClientHelper.IsLightMode => false;

        void global::AppHttpClientExtensions.IHttpClientHelper.InspectResponseError(global::AppHttpClientExtensions.HttpError error)
        {
           // Tag 0 triggers navigation; any other tag is reported through notify with the store's
           // translations.
           switch (error.Tag)
            {
                case 0:
                    {
                        // Passing true as forceLoad makes the browser load the page afresh instead
                        // of routing in place, so the in-memory client state is discarded.
                        nav.NavigateTo("/" + "client", true);
                        return;
                    }
                default:
                    {
                        // If no share store is registered, this returns null and GetI18n receives
                        // null.
                        var store = Services.GetService<Fun.Blazor.IShareStore>();
                        error.Handle(LanriNor.Client.Share.ShareStore.GetI18n(store).Value, notify);
                        return;
                    }
            }
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class ClientHttpHelperFactory
    {
        internal static global::AppHttpClientExtensions.IHttpClientHelper Invoke(IServiceProvider sp)
        {
            var tuple_ = Fun.Blazor.DIComponentExtensions.GetMultipleServices<Tuple<Notification, NavigationManager>>(sp);
            var notify = tuple_.Item1;
            var nav = tuple_.Item2;
            var uri = new System.Uri(Startup.builder.HostEnvironment.BaseAddress);
            return new Startup.ClientHttpHelper(sp, notify, nav, uri);
        }
    }
}
