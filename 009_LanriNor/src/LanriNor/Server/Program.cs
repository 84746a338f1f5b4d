using System;
using Microsoft.AspNetCore.Builder;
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
   /// SQL Server as the product has it; "Database:Provider" = "Sqlite" selects the SQLite stand-in.
   /// </summary>
   internal static void UseDatabase(IConfiguration config, DbContextOptionsBuilder options, string connectionString)
   {
      if (string.Equals(config["Database:Provider"], "Sqlite", StringComparison.OrdinalIgnoreCase))
         options.UseSqlite(connectionString);
      else
         options.UseSqlServer(connectionString);
   }

   /// <summary>
   /// The product's services (Program.Start.cs), registered once the parts they come from compile.
   /// </summary>
   static partial void AddServices(WebApplicationBuilder builder);

   static partial void UsePipeline(WebApplication app);

   static partial void MapEndpoints(WebApplication app);

   public static void Main(string[] args)
   {
      var builder = WebApplication.CreateBuilder(args);
      var config = builder.Configuration;
      var wtData = config.GetConnectionString("WTData");
      builder.Services.AddKeyedSingleton<string>("WTData", wtData);
      builder.Services.AddDbContext<WTDataContext>((sp, options) =>
      {
         UseDatabase(config, options, wtData);
         DI.ContextLoggingOptions.Invoke(sp, options);
      });

      AddServices(builder);

      var app = builder.Build();
      UsePipeline(app);
      app.MapGet("/healthz", () => Results.Ok("Healthy"));
      app.MapPut("/api/system/SystemInit", SystemInitEndpoint.Invoke);
      MapEndpoints(app);
      app.Run();
   }
}
