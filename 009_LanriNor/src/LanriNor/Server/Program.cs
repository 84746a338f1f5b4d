using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using LanriNor.Data;
using LanriNor.Server.Db;

namespace LanriNor.Server;

/// <summary>
/// The server's start: builds the web host and runs it on Kestrel at the URL given on the command
/// line (--urls) or in settings.
/// </summary>
public class Program
{
   public static void Main(string[] args)
   {
      var builder = WebApplication.CreateBuilder(args);
      DI.AddDatabases(builder.Services, builder.Configuration);

      var app = builder.Build();
      DI.EnsureDatabases(app.Services);
      app.MapGet("/healthz", () => Results.Ok("Healthy"));
      app.Run();
   }
}
