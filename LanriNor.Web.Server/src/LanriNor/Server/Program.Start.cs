using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.FSharp.Core;
using Serilog;
using LanriNor.Server.Account;
using LanriNor.Server.Dashboard;
using LanriNor.Server.Domain;
using LanriNor.Server.Setup;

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
      // The server's log file (server<date>.log in the log folder) is the one the starter's log view reads.
      builder.Host.UseSerilog((ctx, log) => log.ReadFrom.Configuration(ctx.Configuration).WriteTo.Console()
         .WriteTo.File(SystemPaths.serverLogFile, rollingInterval: RollingInterval.Day, shared: true));

      services.AddMediatR(Startup.MediatRConfigurer.Invoke);
      services.AddControllers(Startup.MvcInputFormatterConfigurer.Invoke)
         .AddJsonOptions(Startup.JsonOptionsConfigurer.Invoke)
         .AddOData(Startup.ODataConfigurer.Invoke);

      // "Mixed" forwards to cookies (browsers), Bearer (Authorization header or other clients)
      // or Negotiate (Windows sign-in). Negotiate is never required: it is registered when the
      // settings turn Windows sign-in on ("AppSettings:WindowsLogin"), since its handler runs on
      // every request and needs a server with connection items (Kestrel, HttpSys).
      // The starter writes the security key into the settings; a server started without one signs
      // its tokens with a key of its own for this run.
      if (string.IsNullOrEmpty(config["AppSettings:SecurityKey"]))
         config["AppSettings:SecurityKey"] = Guid.NewGuid().ToString();
      var (authentication, cookie, jwt, forward) = Auth.JwtDefines;
      var auth = services.AddAuthentication(authentication)
         .AddPolicyScheme(Auth.AuthenPolicy, Auth.AuthenPolicy, o => o.ForwardDefaultSelector = forward)
         .AddCookie(cookie)
         .AddJwtBearer(jwt(config));
      if (config.GetValue<bool>("AppSettings:WindowsLogin"))
         auth.AddNegotiate().AddNegotiate("Windows", _ => { });
      services.AddAuthorization();

      services.AddMemoryCache();
      services.AddHttpContextAccessor();
      services.AddResponseCompression(Startup.ResponseCompressionConfigurer.Invoke);
      services.AddSignalR(Startup.SignalRHubConfigurer.Invoke);
      services.AddServerSideBlazor();
      services.AddSwaggerGen(o => o.OperationFilter<Microsoft.Extensions.DependencyInjection.OpenApiOperationIgnoreFilter>());

      services.AddSingleton(Fun.Blazor.I18n.I18n.Empty);
      services.AddScoped<IIntegrationFactory, SetupIntegration.IntegrationFactory>();
      services.AddScoped<DataPathsService>();
      services.AddScoped<DashboardService>();
      services.AddScoped<PermissionService>();
      services.AddScoped<Logistics.LogisticsAnalysisService>();
      services.AddScoped<CNC.CNCPermissionService>();
      services.AddHostedService<FileCleaningBackgroundService>();
      AddPartServices(builder);
   }

   /// The services of the parts that come later (Program.Parts.cs).
   static partial void AddPartServices(WebApplicationBuilder builder);

   static partial void MapPartEndpoints(WebApplication app);

   static partial void UsePipeline(WebApplication app)
   {
      app.UseResponseCompression();
      app.UseSwagger();
      app.UseSwaggerUI(Startup.SwaggerUIConfigurer.Invoke);
      // The WebAssembly client's files under /client, the Client.Share assets under /_content.
      // The light page's base is /light/, so the JS initializers the hub lists ("client/_framework/...")
      // are asked for under /light/client: they are sent to the same files under /client.
      app.UseRewriter(new RewriteOptions().AddRedirect("^light/client/(.*)", "/client/$1"));
      app.UseBlazorFrameworkFiles("/client");
      app.UseStaticFiles();
      // The public folder the server writes into (report outputs under /temp-reports, the logo).
      Directory.CreateDirectory(SystemPaths.publicFolder);
      app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(SystemPaths.publicFolder) });
      app.UseRouting();
      app.UseAuthentication();
      app.UseAuthorization();
   }

   static partial void MapEndpoints(WebApplication app)
   {
      app.MapControllers();
      app.MapBlazorHub("/light/_blazor");
      MapPartEndpoints(app);
   }
}
