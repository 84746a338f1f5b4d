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

}
