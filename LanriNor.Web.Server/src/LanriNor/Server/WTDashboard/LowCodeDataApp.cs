/*
 * Connects a DevExpress dashboard backend to ASP.NET Core. A factory builds the configurator from
 * storage and connection-string services in dependency injection, and route helpers map the
 * dashboard endpoints under api/dashboard. Copying a dashboard sends a CopyWTDashboard request
 * through MediatR and turns the typed result into an HTTP result. Helpers write a copy of a
 * dashboard file with a new title and build the id for the copied name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.DashboardAspNetCore;
using DevExpress.DashboardWeb;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using LanriNor.Server.Domain;

namespace LanriNor.Server.WTDashboard
{
    public static class SetupWTDashboards
    {
        public const string dashboardBase = "api/dashboard";

        public static class DashboardHandlers
        {
            /// <summary>
            /// Builds a new configurator on each call; GetService returns null for a storage type
            /// that is not registered, and that null is passed on as is.
            /// </summary>
            internal static DashboardConfigurator DashboardConfiguratorFactory(IServiceProvider serviceProvider)
            {
                var fix = new DashboardConfigurator();
                fix.AllowExecutingCustomSql = true;

                fix.SetDashboardStorage(
                    serviceProvider.GetService<DashboardStorage>());

                fix.SetConnectionStringsProvider(serviceProvider.GetService<ConnectionStringsStorage>());
                return fix;
            }

            internal static void DashboardRouteMapper(IEndpointRouteBuilder endpoints)
            {
                endpoints.MapDashboardRoute(dashboardBase, "WTDashboard");
            }

            /// <summary>
            /// True only when the request is not a GET and Auth.IsAdminOrAuthorized also accepts
            /// the context.
            /// </summary>
            internal static bool IsMutatingRequest(HttpContext ctx)
            {
                return Auth.IsAdminOrAuthorized(ctx) && !ctx.Request.Method.Equals("GET", StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>
            /// Keeps the path from the first "/_content" on, so "/api/dashboard/_content/x.js"
            /// redirects temporarily to "/_content/x.js".
            /// </summary>
            internal static IResult RedirectContentRequests(HttpContext ctx)
            {
                string path = ctx.Request.Path.ToString();
                int part = path.IndexOf("/_content");
                return Results.Redirect(path.Substring(part), permanent: false, preserveMethod: false);
            }

            internal static bool IsGetRequest(HttpContext ctx)
            {
                return ctx.Request.Method.Equals("GET", StringComparison.OrdinalIgnoreCase);
            }

            internal static void DashboardRouteRegistrar(IEndpointRouteBuilder endpoints)
            {
                endpoints.MapDashboardRoute(dashboardBase, "WTDashboard");
            }

            /// <summary>
            /// Sends with the default cancellation token and passes the pending task to FromResult,
            /// which maps the Ok or ResponseError result using i18n.
            /// </summary>
            internal static Task<IResult> CopyDashboardEndpoint(string id, string name, IMediator mediator, Fun.Blazor.I18n.I18n i18n)
            {
                var request = new CopyWTDashboard(id, name);
                Task<FSharpResult<string, ControllerExtensions.ResponseError<string>>> result =
                    mediator.Send<FSharpResult<string, ControllerExtensions.ResponseError<string>>>(request, default(CancellationToken));
                return ControllerExtensions.Results.FromResult<string>(result, i18n);
            }
        }
    }
}

namespace StateMachines
{
    internal static class DashboardCopyHelpers
    {
        /// <summary>
        /// A match evaluator inserts the escaped name literally, so "$1" in a name is not read as a
        /// group reference; every Title Text value is replaced, and "A&amp;B" becomes
        /// "A&amp;amp;B".
        /// </summary>
        internal static void ReplaceDashboardTitle(string newName, string targetFile, string sourceFile)
        {
            string pattern = "<Title\\s+Text=\"([^\"]+)\"";
            string replacement = "<Title Text=\"" + System.Security.SecurityElement.Escape(newName) + "\"";
            string content = System.IO.File.ReadAllText(sourceFile);
            System.IO.File.WriteAllText(targetFile, System.Text.RegularExpressions.Regex.Replace(content, pattern, match => replacement));
        }

        /// <summary>
        /// Always completes with Ok; for the name "Sales" the value is "USER-Sales".
        /// </summary>
        internal static Task<FSharpResult<string, LanriNor.Server.ControllerExtensions.ResponseError<string>>> CopyDashboardName(CopyWTDashboard request, Microsoft.FSharp.Core.Unit unitVar)
        {
            string uniqueId = "USER-" + request.name;
            return Task.FromResult(FSharpResult<string, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk(uniqueId));
        }
    }
}
