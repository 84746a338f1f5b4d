using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Data;
using LanriNor.Server.Db;
using LanriNor.Server.Setup;

namespace LanriNor.Server;

/// <summary>
/// The server's start: builds the web host and runs it on Kestrel at the URL given on the command
/// line (--urls) or in settings.
/// </summary>
public partial class Program
{
   /// <summary>
   /// The product's services (Program.Start.cs), registered once the parts they come from compile.
   /// </summary>
   static partial void AddServices(WebApplicationBuilder builder);

   static partial void UsePipeline(WebApplication app);

   static partial void MapEndpoints(WebApplication app);

   public static void Main(string[] args)
   {
      var builder = WebApplication.CreateBuilder(args);
      // The client's and the libraries' files (/client/_framework, /_content, /_framework) as the
      // build lists them, in every environment; a published server has them in wwwroot instead.
      builder.WebHost.UseStaticWebAssets();
      DI.AddDatabases(builder.Services, builder.Configuration);

      AddServices(builder);

      var app = builder.Build();
      DI.EnsureDatabases(app.Services);
      UsePipeline(app);
      app.MapGet("/healthz", () => Results.Ok("Healthy"));
      app.MapPut("/api/system/SystemInit", SystemInitEndpoint.Invoke);
      MapEndpoints(app);
      app.Run();
   }
}
