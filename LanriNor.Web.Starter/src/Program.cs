using System;
using Blazored.LocalStorage;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Serilog;
using Spectre.Console;

namespace LanriNor.Server.Starter
{
  /// <summary>
  /// The starter's start: a Blazor Server web host serving the settings page at "/", the docs
  /// under "/docs" and the home-page logo; the listen URL comes from --urls (else port 20250).
  /// </summary>
  public class Program
  {
    public static void Main(string[] args)
    {
      Log.Logger = new LoggerConfiguration()
        .WriteTo.Console()
        .WriteTo.File(SystemPaths.starterLogFile, rollingInterval: RollingInterval.Day)
        .CreateLogger();

      WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
      builder.Host.UseSerilog();
      // MudBlazor's and the client share's files (/_content) and blazor.server.js, as the build lists them.
      builder.WebHost.UseStaticWebAssets();
      if (string.IsNullOrEmpty(builder.Configuration["urls"]))
      {
        builder.WebHost.UseUrls("http://localhost:20250");
      }
      Startup.url = builder.Configuration["urls"] ?? "http://localhost:20250";
      Startup.Banner = new FigletText("LanriNor.Web Starter");

      IServiceCollection services = builder.Services;
      services.AddFunBlazorServer();
      services.AddMudServices();
      services.AddBlazoredLocalStorage(Startup.LocalStorageConfigurator.Invoke);
      services.AddHttpContextAccessor();
      services.AddScoped<Notification>();
      services.AddScoped<AppHttpClientExtensions.IHttpClientHelper>(Startup.HttpClientHelperFactory.Invoke);
      services.AddHttpClient<AppHttpClientExtensions.AppHttpClient>()
        .ConfigurePrimaryHttpMessageHandler(() => new System.Net.Http.HttpClientHandler { ServerCertificateCustomValidationCallback = Startup.CertificateValidator.Invoke });

      WebApplication app = builder.Build();
      app.UseStaticFiles();
      app.MapBlazorHub();
      app.MapFunBlazor("/", Startup.IndexRoute.Instance);
      // The header's docs link and the IIS help: the docs pages route their content under the client's docs route.
      app.MapGet("/docs/{**path}", DocsEndpoints.Open);
      app.MapFunBlazor("/" + SYS.DocsRouteSegment + "/{**path}", Startup.IndexDocsRoute.Instance);
      app.MapGet("/api/v1/system/logo", Startup.LogoEndpoint.Invoke);
      app.MapGet("/api/v1/Docs", DocsEndpoints.Tree);
      app.MapGet("/api/v1/Docs/File", DocsEndpoints.File);

      AnsiConsole.Write(Startup.Banner);
      AnsiConsole.WriteLine(Startup.url);
      Startup.openBrowser(Startup.url.Replace("*", "localhost"));
      app.Run();
    }
  }
}
