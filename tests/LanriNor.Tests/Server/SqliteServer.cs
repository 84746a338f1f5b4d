using System;
using System.IO;
using Microsoft.AspNetCore.Mvc.Testing;

namespace LanriNor.Tests.Server;

/// The server started over the SQLite stand-in, in a fresh folder, with a known security key.
static class SqliteServer
{
   public const string SecurityKey = "the-key";

   public static WebApplicationFactory<LanriNor.Server.Program> Start()
   {
      var dir = Directory.CreateTempSubdirectory("wt-server-").FullName;
      return new WebApplicationFactory<LanriNor.Server.Program>().WithWebHostBuilder(b => b
         .UseSetting("Database:Provider", "Sqlite")
         .UseSetting("ConnectionStrings:WTData", $"Data Source={Path.Combine(dir, "wtdata.db")}")
         .UseSetting("ConnectionStrings:WTWeb", $"Data Source={Path.Combine(dir, "wtweb.db")}")
         .UseSetting("AppSettings:SecurityKey", SecurityKey));
   }
}
