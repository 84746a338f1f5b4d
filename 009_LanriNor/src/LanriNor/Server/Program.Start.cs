using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Serilog;
using LanriNor.Server.CNC;
using LanriNor.Server.Dashboard;
using LanriNor.Server.Domain;
using LanriNor.Server.Pages;
using LanriNor.Server.Setup;
using LanriNor.Server.WTDashboard;

namespace LanriNor.Server;

/// <summary>
/// The product's services, pipeline and routes, from the configurers of Startup.Service.cs,
/// Auth.JwtDefines and Setup/*. Kestrel serves here; HttpSys (Windows sign-in) and IIS stay the
/// product's Windows paths, taken when the setting "Hosting:UseHttpSys" asks for them on Windows.
/// </summary>
public partial class Program
{
   static partial void AddServices(WebApplicationBuilder builder)
   {
      var services = builder.Services;
      var config = builder.Configuration;

      if (OperatingSystem.IsWindows() && config.GetValue<bool>("Hosting:UseHttpSys"))
         builder.WebHost.UseHttpSys(Startup.HttpSysConfigurer.Invoke);
      services.Configure<IISServerOptions>(Startup.IisServerConfigurer.Invoke);
      builder.Host.UseSerilog((ctx, log) => log.ReadFrom.Configuration(ctx.Configuration).WriteTo.Console());

      services.AddMediatR(Startup.MediatRConfigurer.Invoke);
      services.AddControllers(Startup.MvcInputFormatterConfigurer.Invoke)
         .AddJsonOptions(Startup.JsonOptionsConfigurer.Invoke)
         .AddOData(Startup.ODataConfigurer.Invoke);

      // "Mixed" forwards to cookies (browsers), Bearer (Authorization header or other clients)
      // or Negotiate (Windows sign-in, registered but never required).
      var (authentication, cookie, jwt, forward) = Auth.JwtDefines;
      services.AddAuthentication(authentication)
         .AddPolicyScheme(Auth.AuthenPolicy, Auth.AuthenPolicy, o => o.ForwardDefaultSelector = forward)
         .AddCookie(cookie)
         .AddJwtBearer(jwt(config))
         .AddNegotiate()
         .AddNegotiate("Windows", _ => { });
      services.AddAuthorization();

      services.AddMemoryCache();
      services.AddHttpContextAccessor();
      services.AddResponseCompression(Startup.ResponseCompressionConfigurer.Invoke);
      services.AddSignalR(Startup.SignalRHubConfigurer.Invoke);
      services.AddServerSideBlazor();
      services.AddSwaggerGen(o => o.OperationFilter<Microsoft.Extensions.DependencyInjection.OpenApiOperationIgnoreFilter>());

      services.AddScoped<IIntegrationFactory, SetupIntegration.IntegrationFactory>();
      services.AddScoped<CNCPermissionService>();
      services.AddScoped<DataPathsService>();
      services.AddScoped<DashboardService>();
      services.AddScoped<PermissionService>();
      services.AddScoped<LogisticsAnalysisService>();
      services.AddScoped<DashboardStorage>();
      services.AddScoped<ConnectionStringsStorage>();
      services.AddScoped(SetupClient.SetupHttpClientHelperFactory.Invoke);
      services.AddHostedService<FileCleaningBackgroundService>();
   }

   static partial void UsePipeline(WebApplication app)
   {
      app.UseResponseCompression();
      app.UseSwagger();
      app.UseSwaggerUI(Startup.SwaggerUIConfigurer.Invoke);
      // The WebAssembly client's files under /client, the Client.Share assets under /_content.
      app.UseBlazorFrameworkFiles("/client");
      app.UseStaticFiles();
      app.UseRouting();
      app.UseAuthentication();
      app.UseAuthorization();
   }

   static partial void MapEndpoints(WebApplication app)
   {
      app.MapControllers();
      app.MapBlazorHub("/light/_blazor");
      SetupWTDashboards.DashboardHandlers.DashboardRouteMapper(app);
      // Host pages: /client runs the WebAssembly client, /light the same client in Blazor Server
      // mode; any other page request lands on /client.
      app.MapGet("/client/{**path}", new SetupClient.ClientPageRouteHandler1(ClientPageMode.NewWASM(false)).Invoke);
      app.MapGet("/light/{**path}", new SetupClient.ClientPageRouteHandler2(ClientPageMode.SERVER).Invoke);
      app.MapGet("/", SetupClient.RedirectToClient.Invoke);
   }
}
