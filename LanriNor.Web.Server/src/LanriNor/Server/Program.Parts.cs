using DevExpress.DashboardWeb;
using Fun.Blazor;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Server.Pages;
using LanriNor.Server.Setup;
using LanriNor.Server.WTDashboard;

namespace LanriNor.Server;

/// <summary>
/// The services and routes of the CNC, logistics and dashboard parts and the host pages.
/// </summary>
public partial class Program
{
   static partial void AddPartServices(WebApplicationBuilder builder)
   {
      var services = builder.Services;
      services.AddFunBlazorServer();
      services.AddScoped<DashboardStorage>();
      services.AddScoped<ConnectionStringsStorage>();
      services.AddScoped<DashboardConfigurator>(SetupWTDashboards.DashboardHandlers.DashboardConfiguratorFactory);
      services.AddScoped(SetupClient.SetupHttpClientHelperFactory.Invoke);
      // The light client's circuit takes the client's own services; its API calls carry the
      // signed-in user's cookie from the helper, so the HttpClient keeps no cookies of its own.
      LanriNor.Client.Program.AddClientServices(services);
      services.AddScoped(_ => new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { UseCookies = false }));
   }

   static partial void MapPartEndpoints(WebApplication app)
   {
      SetupWTDashboards.DashboardHandlers.DashboardRouteMapper(app);
      app.MapGet("/api/wt-dashboards", (DashboardStorage storage) => storage.DashboardInfos()).RequireAuthorization();
      app.MapPost("/api/wt-dashboards/{id}/copying/{name}", SetupWTDashboards.DashboardHandlers.CopyDashboardEndpoint).RequireAuthorization();
      // Host pages: /client runs the WebAssembly client, /light the same client in Blazor Server
      // mode; `/` lands on /client.
      app.MapFunBlazor("/client/{**path}", new SetupClient.ClientPageRouteHandler1(ClientPageMode.NewWASM(false)));
      app.MapFunBlazor("/light/{**path}", new SetupClient.ClientPageRouteHandler2(ClientPageMode.SERVER));
      app.MapGet("/", SetupClient.RedirectToClient.Invoke);
   }
}
