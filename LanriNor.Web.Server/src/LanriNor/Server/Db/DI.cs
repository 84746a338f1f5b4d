#pragma warning disable IDE0130 // Namespace does not match folder structure
namespace LanriNor.Server.Db;
#pragma warning restore IDE0130 // Namespace does not match folder structure
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using LanriNor.Data;
using LanriNor.Data.Web;

public static class DI {
  internal static class ContextLoggingOptions {
    /// <summary>
    /// Matches the (IServiceProvider, DbContextOptionsBuilder) shape that AddDbContext accepts, so
    /// it runs whenever context options are built.
    /// </summary>
    internal static void Invoke(IServiceProvider sp, DbContextOptionsBuilder options) {
      // Resolving the factory from the application container makes EF Core logs go through the
      // same shared providers and filters as the rest of the app.
      options.UseLoggerFactory(ServiceProviderServiceExtensions.GetService<ILoggerFactory>(sp));
    }
  }

  internal static class ContextLoggingSetup {
    internal static void Invoke(IServiceProvider sp, DbContextOptionsBuilder options) {
      options.UseLoggerFactory(ServiceProviderServiceExtensions.GetService<ILoggerFactory>(sp));
    }
  }

  /// <summary>
  /// SQL Server as the product has it; "Database:Provider" = "Sqlite" selects the SQLite stand-in.
  /// </summary>
  internal static bool UsesSqlite(IConfiguration config) =>
    string.Equals(config["Database:Provider"], "Sqlite", StringComparison.OrdinalIgnoreCase);

  internal static void UseDatabase(IConfiguration config, DbContextOptionsBuilder options, string connectionString) {
    if (UsesSqlite(config))
      options.UseSqlite(connectionString);
    else
      options.UseSqlServer(connectionString);
  }

  /// <summary>
  /// Registers the tool database (connection string "WTData", also given as the keyed string
  /// "WTData") and the web app's database (connection string "WTWeb"). The settings are read
  /// when the options are built, so settings added after this call still count.
  /// </summary>
  public static void AddDatabases(IServiceCollection services, IConfiguration config) {
    services.AddKeyedSingleton<string>("WTData", (sp, _) => config.GetConnectionString("WTData"));
    services.AddDbContext<WTDataContext>((sp, options) => {
      UseDatabase(config, options, config.GetConnectionString("WTData"));
      ContextLoggingOptions.Invoke(sp, options);
    });
    services.AddDbContext<WTWebDbContext>((sp, options) => {
      UseDatabase(config, options, config.GetConnectionString("WTWeb"));
      ContextLoggingSetup.Invoke(sp, options);
    });
  }

  /// <summary>The seeded admin's password on the SQLite stand-in (user "admin").</summary>
  internal const string SeedAdminPassword = "admin";

  /// <summary>
  /// On the SQLite stand-in, creates both schemas when they are missing and seeds an empty tool
  /// database once, with the admin's password hashed as the login checks it. The SQL Server
  /// databases are the product's own and are left as they are.
  /// </summary>
  public static void EnsureDatabases(IServiceProvider services) {
    if (!UsesSqlite(services.GetRequiredService<IConfiguration>()))
      return;
    using var scope = services.CreateScope();
    var wtData = scope.ServiceProvider.GetRequiredService<WTDataContext>();
    var wtWeb = scope.ServiceProvider.GetRequiredService<WTWebDbContext>();
    wtData.Database.EnsureCreated();
    wtWeb.Database.EnsureCreated();
    var adminRoleId = WTDataSeed.Seed(wtData, LanriNor.Server.Domain.AccountUtils.GenerateWTPassword, SeedAdminPassword);
    if (adminRoleId.HasValue)
      WTWebDbSeed.Seed(wtWeb, adminRoleId.Value, LanriNor.Server.Setup.SetupDatabase.defaultDashboardConfig);
  }

}
