using System.IO;
using System.Linq;
using LanriNor.Data;
using LanriNor.Data.Web;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Data;

public class SqliteStartTests
{
   [Fact]
   public void Server_start_on_sqlite_creates_both_databases()
   {
      var dir = Directory.CreateTempSubdirectory("lanrinor-data-").FullName;
      using var factory = new WebApplicationFactory<LanriNor.Server.Program>().WithWebHostBuilder(b => b
         .UseSetting("Database:Provider", "Sqlite")
         .UseSetting("ConnectionStrings:WTData", $"Data Source={dir}/wtdata.db")
         .UseSetting("ConnectionStrings:WTWeb", $"Data Source={dir}/wtweb.db"));
      using var scope = factory.Services.CreateScope();
      Assert.Equal(0, scope.ServiceProvider.GetRequiredService<WTDataContext>().Tools.Count());
      Assert.Equal(0, scope.ServiceProvider.GetRequiredService<WTWebDbContext>().Dashboards.Count());
   }
}
