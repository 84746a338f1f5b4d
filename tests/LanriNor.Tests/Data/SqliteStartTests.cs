/*
 * Starts the server on SQLite and, in one service scope, checks that both data contexts hold their
 * seed. It expects an admin user whose stored hash matches one derived from its id, name and
 * password, and one dashboard with one category.
 */
using System.Linq;
using LanriNor.Data;
using LanriNor.Data.Web;
using LanriNor.Server.Domain;
using LanriNor.Tests.Server;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Data;

public class SqliteStartTests
{
   [Fact]
   public void Server_start_on_sqlite_creates_and_seeds_both_databases_with_a_login_ready_admin()
   {
      using var factory = SqliteServer.Start();
      using var scope = factory.Services.CreateScope();
      var admin = scope.ServiceProvider.GetRequiredService<WTDataContext>().AppUsers.Single(u => u.Name == "admin");
      // The expected hash is recomputed from the admin's own id, so the check holds whatever id
      // the seed gave the user.
      Assert.Equal(AccountUtils.GenerateWTPassword(admin.AppUserId.ToString(), "admin", "admin"), admin.Phash);
      var dashboard = scope.ServiceProvider.GetRequiredService<WTWebDbContext>().Dashboards.Include(d => d.Categories).Single();
      Assert.Contains("PageMode", dashboard.Configuration);
      Assert.Single(dashboard.Categories);
   }
}
