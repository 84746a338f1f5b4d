using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace LanriNor.Tests.Server;

/// The server started over the SQLite stand-in, in a fresh folder, with a known security key.
static class SqliteServer
{
   public const string SecurityKey = "the-key-of-the-tests-0123456789abcdef";

   public static WebApplicationFactory<LanriNor.Server.Program> Start()
   {
      var dir = Directory.CreateTempSubdirectory("wt-server-").FullName;
      return new WebApplicationFactory<LanriNor.Server.Program>().WithWebHostBuilder(b => b
         .UseSetting("Database:Provider", "Sqlite")
         .UseSetting("ConnectionStrings:WTData", $"Data Source={Path.Combine(dir, "wtdata.db")}")
         .UseSetting("ConnectionStrings:WTWeb", $"Data Source={Path.Combine(dir, "wtweb.db")}")
         .UseSetting("AppSettings:SecurityKey", SecurityKey));
   }

   /// As the starter and then the client do: system init (the seed), then the login form; the
   /// client keeps the cookie.
   public static async Task<HttpClient> LoggedIn(WebApplicationFactory<LanriNor.Server.Program> factory, string user = "admin", string password = "admin")
   {
      var client = factory.CreateClient();
      var init = new HttpRequestMessage(HttpMethod.Put, "/api/system/SystemInit");
      init.Headers.Add("SystemInit", SecurityKey);
      (await client.SendAsync(init)).EnsureSuccessStatusCode();
      client.DefaultRequestHeaders.Add("client-mode", "wasm");
      var login = await client.PostAsync("/api/login?wasm=true",
         new FormUrlEncodedContent(new Dictionary<string, string> { ["Username"] = user, ["Password"] = password }));
      login.EnsureSuccessStatusCode();
      return client;
   }
}

/// One server over SQLite, signed in as admin, shared by the tests of a class that only read or add.
public sealed class SignedInServer : IAsyncLifetime
{
   public WebApplicationFactory<LanriNor.Server.Program> Factory { get; } = SqliteServer.Start();

   public HttpClient Client { get; private set; }

   public async Task InitializeAsync() => Client = await SqliteServer.LoggedIn(Factory);

   public Task DisposeAsync()
   {
      Client.Dispose();
      Factory.Dispose();
      return Task.CompletedTask;
   }
}
