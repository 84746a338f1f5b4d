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
      services.AddScoped<DashboardStorage>();
      services.AddScoped<ConnectionStringsStorage>();
      services.AddScoped(SetupClient.SetupHttpClientHelperFactory.Invoke);
   }

   static partial void MapPartEndpoints(WebApplication app)
   {
      SetupWTDashboards.DashboardHandlers.DashboardRouteMapper(app);
      // Host pages: /client runs the WebAssembly client, /light the same client in Blazor Server
      // mode; any other page request lands on /client.
      app.MapGet("/client/{**path}", new SetupClient.ClientPageRouteHandler1(ClientPageMode.NewWASM(false)).Invoke);
      app.MapGet("/light/{**path}", new SetupClient.ClientPageRouteHandler2(ClientPageMode.SERVER).Invoke);
      app.MapGet("/", SetupClient.RedirectToClient.Invoke);
   }
}
