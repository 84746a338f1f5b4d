using LanriNor.Data;
using LanriNor.Tests.Client;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace LanriNor.Tests.Process;

/// <summary>
/// Renders the process part's pages with the client's services over a signed-in client of the
/// real server (SQLite, seeded); Db reads and changes the server's tool database.
/// </summary>
public abstract class LocationServerContext : SignedInClient
{
   protected WebApplicationFactory<LanriNor.Server.Program> Server => Factory;

   protected T Db<T>(System.Func<WTDataContext, T> read)
   {
      using var scope = Server.Services.CreateScope();
      var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
      T result = read(db);
      db.SaveChanges();
      return result;
   }
}
