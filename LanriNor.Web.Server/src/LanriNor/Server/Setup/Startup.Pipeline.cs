/*
 * Lets pages rendered on the server call the app's own HTTP API, and routes plain page requests.
 * SetupHttpClientHelperFactory reads the current request once, capturing its Cookie header plus
 * scheme and host, and passes them with the notification and navigation services to
 * SetupHttpClientHelper, which the shared client code queries for cookie, base URL and error
 * handling. The remaining classes are a predicate separating page GETs from API traffic, wrappers
 * turning a page mode into an F# function from HttpContext to a render fragment, and a redirect to
 * "/client".
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Server.Pages;

namespace LanriNor.Server.Setup
{
    public static partial class SetupClient
    {
        internal sealed partial class SetupHttpClientHelper : AppHttpClientExtensions.IHttpClientHelper
        {
            /// <summary>
            /// Kept so that IShareStore is resolved only when an error other than 404 arrives.
            /// </summary>
            public IServiceProvider ServiceProvider;
            public LanriNor.Client.Share.Notification notify;
            public NavigationManager nav;
            public string cookie;
            public string baseUrl;

            public SetupHttpClientHelper(IServiceProvider serviceProvider, LanriNor.Client.Share.Notification notify, NavigationManager nav, string cookie, string baseUrl)
            {
                ServiceProvider = serviceProvider;
                this.notify = notify;
                this.nav = nav;
                this.cookie = cookie;
                this.baseUrl = baseUrl;
            }

            /// <summary>
            /// Returns the Cookie header captured at creation, so later changes to the request are
            /// not seen.
            /// </summary>
            string AppHttpClientExtensions.IHttpClientHelper.GetCookie() => cookie;

            string AppHttpClientExtensions.IHttpClientHelper.GetBaseUrl() => baseUrl;

            bool AppHttpClientExtensions.IHttpClientHelper.IsLightMode => true;

            void AppHttpClientExtensions.IHttpClientHelper.InspectResponseError(AppHttpClientExtensions.HttpError error)
            {
                // A 404 does a full reload to "/light" (forceLoad true bypasses the client router)
                // and skips the notification path.
                if (error.IsNotFound)
                {
                    nav.NavigateTo("/light", true);
                    return;
                }

                // Any other error is shown through the shared notification using the current i18n
                // texts from the share store.
                var str = ServiceProvider.GetService<IShareStore>();
                error.Handle(ShareStore.GetI18n(str).Value, notify);
            }
        }

        internal static class SetupHttpClientHelperFactory
        {
            internal static AppHttpClientExtensions.IHttpClientHelper Invoke(IServiceProvider sp)
            {
                // Needs an active HTTP request; outside one, HttpContext is null and the reads
                // below throw.
                var context = sp.GetService<IHttpContextAccessor>();

                var notify = sp.GetService<LanriNor.Client.Share.Notification>();
                var nav = sp.GetService<NavigationManager>();

                // Several Cookie header values are joined with commas; no header gives an empty
                // string.
                var cookie = context.HttpContext.Request.Headers.Cookie.ToString();

                var baseUrl =
                    context.HttpContext.Request.Scheme + "://" + context.HttpContext.Request.Host.ToString();

                return new SetupHttpClientHelper(sp, notify, nav, cookie, baseUrl);
            }
        }

        internal static class IsNonApiGetRequest
        {
            internal static bool Invoke(HttpContext ctx)
            {
                if ("GET".Equals(ctx.Request.Method, StringComparison.OrdinalIgnoreCase))
                {
                    if (ctx.Request.Path.HasValue)
                    {
                        // Case-insensitive substring match anywhere in the path: "/API/items" and
                        // "/docs/apiary" both give false, "/home" gives true.
                        return !ctx.Request.Path.Value.Contains("/api", StringComparison.OrdinalIgnoreCase);
                    }
                    return true;
                }
                // Any method other than GET gives false, whatever the path.
                return false;
            }
        }

        internal sealed class ClientPageRouteHandler1 : FSharpFunc<HttpContext, NodeRenderFragment>
        {
            public ClientPageMode pageType;

            internal ClientPageRouteHandler1(ClientPageMode pageType)
            {
                this.pageType = pageType;
            }

            /// <summary>
            /// Renders ClientPage.page with the mode fixed at construction and the current request
            /// context.
            /// </summary>
            public override NodeRenderFragment Invoke(HttpContext ctx) => ClientPage.page(pageType, ctx);
        }

        internal sealed class ClientPageRouteHandler2 : FSharpFunc<HttpContext, NodeRenderFragment>
        {
            public ClientPageMode pageType;

            internal ClientPageRouteHandler2(ClientPageMode pageType)
            {
                this.pageType = pageType;
            }

            public override NodeRenderFragment Invoke(HttpContext ctx) => ClientPage.page(pageType, ctx);
        }

        internal sealed class ClientPageRouteHandler3 : FSharpFunc<HttpContext, NodeRenderFragment>
        {
            public ClientPageMode pageType;

            internal ClientPageRouteHandler3(ClientPageMode pageType)
            {
                this.pageType = pageType;
            }

            public override NodeRenderFragment Invoke(HttpContext ctx) => ClientPage.page(pageType, ctx);
        }

        internal static class RedirectToClient
        {
            internal static Task Invoke(HttpContext ctx)
            {
                // Redirect sends a 302 to "/client"; the task is already complete because nothing
                // is awaited.
                ctx.Response.Redirect("/client");
                return Task.CompletedTask;
            }
        }
    }
}
