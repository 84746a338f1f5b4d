// Stand-in for DevExpress.DashboardAspNetCore's MapDashboardRoute (DevExpress dashboard, not
// served here). It maps a small dashboard endpoint under the given prefix that works through the
// DashboardConfigurator registered in the services and its dashboard storage:
//   GET  {prefix}/dashboards        the available dashboard ids (JSON array)
//   GET  {prefix}/dashboards/{id}   the dashboard XML
//   POST {prefix}/dashboards        body: dashboard XML; stored under a new id, which is returned
//   PUT  {prefix}/dashboards/{id}   body: dashboard XML; stored under the id
// The controller name is kept as the endpoints' tag.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using DevExpress.DashboardWeb;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace DevExpress.DashboardAspNetCore
{
    public static class DashboardRouteExtensions
    {
        public static IEndpointConventionBuilder MapDashboardRoute(this IEndpointRouteBuilder endpoints, string prefix, string controllerName)
        {
            var group = endpoints.MapGroup(prefix.StartsWith("/") ? prefix : "/" + prefix);
            group.WithTags(controllerName);

            group.MapGet("/dashboards", (HttpContext ctx) =>
                Results.Ok(Storage(ctx).GetAvailableDashboardsID().ToArray()));

            group.MapGet("/dashboards/{id}", (HttpContext ctx, string id) => Run(() =>
            {
                var doc = Storage(ctx).LoadDashboard(id);
                return doc.Root == null
                    ? Results.NotFound()
                    : Results.Content(doc.ToString(), "application/xml");
            }));

            group.MapPost("/dashboards", async (HttpContext ctx) =>
            {
                var doc = await ReadXml(ctx);
                if (doc == null) return Results.BadRequest();
                var storage = Storage(ctx);
                var id = storage.GenerateID();
                return Run(() =>
                {
                    storage.SaveDashboard(id, doc, true);
                    return Results.Created(ctx.Request.Path + "/" + id, id);
                });
            });

            group.MapPut("/dashboards/{id}", async (HttpContext ctx, string id) =>
            {
                var doc = await ReadXml(ctx);
                if (doc == null) return Results.BadRequest();
                return Run(() =>
                {
                    Storage(ctx).SaveDashboard(id, doc, false);
                    return Results.NoContent();
                });
            });

            return group;
        }

        static DashboardStorageBase Storage(HttpContext ctx) =>
            ctx.RequestServices.GetRequiredService<DashboardConfigurator>().DashboardStorage
            ?? throw new InvalidOperationException("No dashboard storage is set on the DashboardConfigurator");

        static async Task<XDocument> ReadXml(HttpContext ctx)
        {
            using var reader = new StreamReader(ctx.Request.Body);
            var text = await reader.ReadToEndAsync();
            try
            {
                return XDocument.Parse(text);
            }
            catch (XmlException)
            {
                return null;
            }
        }

        // A dashboard file that is not there answers 404, an id the storage refuses answers 400.
        static IResult Run(Func<IResult> action)
        {
            try
            {
                return action();
            }
            catch (FileNotFoundException)
            {
                return Results.NotFound();
            }
            catch (DirectoryNotFoundException)
            {
                return Results.NotFound();
            }
            catch (ArgumentException e)
            {
                return Results.BadRequest(e.Message);
            }
        }
    }
}
