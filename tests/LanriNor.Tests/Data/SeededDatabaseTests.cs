/*
 * Each database gets its own in-memory SQLite connection, which stays open for the life of the
 * instance, because such a database only exists while its connection is open. The tool seed
 * returns the admin role's id and the web seed needs it, so the two seeds must run in that order.
 * The change trackers are cleared after seeding, so each test loads from the database and not from
 * entities still tracked.
 */
using System;
using System.Linq;
using LanriNor.Data;
using LanriNor.Data.Web;
using LanriNor.Share;
using LanriNor.Share.Account;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace LanriNor.Tests.Data;

/// <summary>
/// The tool and web databases built by EnsureCreated on in-memory SQLite and filled by the
/// seed, read back through the navigations the jobs rest on.
/// </summary>
public sealed class SeededDatabaseTests : IDisposable
{
   readonly SqliteConnection wtConnection = new("Data Source=:memory:");
   readonly SqliteConnection webConnection = new("Data Source=:memory:");
   readonly WTDataContext db;
   readonly WTWebDbContext web;
   /// <summary>
   /// The admin role's id from the tool seed; it is passed to the web seed and used to filter
   /// permissions.
   /// </summary>
   readonly int? adminRoleId;

   public SeededDatabaseTests()
   {
      wtConnection.Open();
      webConnection.Open();
      db = new WTDataContext(new DbContextOptionsBuilder<WTDataContext>().UseSqlite(wtConnection).Options);
      web = new WTWebDbContext(new DbContextOptionsBuilder<WTWebDbContext>().UseSqlite(webConnection).Options);
      db.Database.EnsureCreated();
      web.Database.EnsureCreated();
      // The hash function joins id, name and password with bars, so a test can see the hash was
      // built with the user's id.
      adminRoleId = WTDataSeed.Seed(db, (id, name, pwd) => id + "|" + name + "|" + pwd, "secret");
      WTWebDbSeed.Seed(web, adminRoleId.Value, "{}");
      db.ChangeTracker.Clear();
      web.ChangeTracker.Clear();
   }

   public void Dispose()
   {
      db.Dispose();
      web.Dispose();
      wtConnection.Dispose();
      webConnection.Dispose();
   }

   [Theory]
   [InlineData(false)]
   [InlineData(true)]
   public void Model_has_no_shadow_keys_or_join_tables_and_a_blank_trigger_per_table(bool sqlServer)
   {
      // In the SQL Server case the context only supplies a model and a create script; its
      // connection string is not opened for that.
      using var model = sqlServer
         ? new WTDataContext(new DbContextOptionsBuilder<WTDataContext>().UseSqlServer("Server=.;Database=WTData").Options)
         : db;
      Assert.Contains("CREATE TABLE", model.Database.GenerateCreateScript());
      var entityTypes = model.Model.GetEntityTypes().ToList();
      // The model must hold exactly 111 entity types; adding or removing an entity changes this
      // count.
      Assert.Equal(111, entityTypes.Count);
      // Shadow properties are listed as Type.Name, so a failure names each one.
      Assert.Empty(entityTypes.SelectMany(e => e.GetProperties()).Where(p => p.IsShadowProperty()).Select(p => p.DeclaringType.Name + "." + p.Name));
      // Each entity has exactly one trigger, named after its table with _Trigger added.
      Assert.All(entityTypes, e => Assert.Equal(e.GetTableName() + "_Trigger", Assert.Single(e.GetDeclaredTriggers()).ModelName));
   }

   [Fact]
   public void Seeding_twice_adds_nothing()
   {
      // A second seed on a filled database returns null and leaves the single user alone.
      Assert.Null(WTDataSeed.Seed(db, (id, name, pwd) => "", "x"));
      Assert.Equal(1, db.AppUsers.Count());
   }

   [Fact]
   public void Admin_holds_every_right_once_through_its_role_and_a_hash_made_with_its_id()
   {
      var admin = db.AppUsers
         .Include(u => u.AppUserRoleLinks).ThenInclude(l => l.UserRole).ThenInclude(r => r.AppRoleRightLinks).ThenInclude(l => l.AppRight)
         .Include(u => u.AppUserRoleLinks).ThenInclude(l => l.UserRole).ThenInclude(r => r.SiteUserRoleLinks).ThenInclude(l => l.SiteNrNavigation)
         .Single(u => u.Name == WTDataSeed.AdminName);
      // Example: with the constructor's hash function, admin id 1 gives the hash 1|admin|secret.
      Assert.Equal(admin.AppUserId + "|admin|secret", admin.Phash);
      var role = Assert.Single(admin.AppUserRoleLinks).UserRole;
      var held = role.AppRoleRightLinks.Select(l => l.AppRight.Name).ToList();
      // No right is linked to the role twice.
      Assert.Equal(held.Count, held.Distinct().Count());
      // Every SystemRight value is held under its stored name.
      Assert.All(Enum.GetValues<SystemRight>(), r => Assert.Contains(RightsUtil.storedName(r), held));
      Assert.Equal("Main site", Assert.Single(role.SiteUserRoleLinks).SiteNrNavigation.Name);
   }

   [Fact]
   public void Tool_list_reads_its_tools_and_their_parts()
   {
      var list = db.ToolLists
         .Include(t => t.ToolList).ThenInclude(x => x.ToolNrNavigation).ThenInclude(t => t.ToolParts).ThenInclude(p => p.Part)
         .Include(t => t.ToolList).ThenInclude(x => x.ToolNrNavigation).ThenInclude(t => t.ClassNrNavigation).ThenInclude(c => c.ClassGroup2NrNavigation).ThenInclude(g => g.ClassGroup1NrNavigation)
         .Single();
      // Ordered by Pos, the list holds tool 1001 and then tool 1002.
      var tools = list.ToolList.OrderBy(x => x.Pos).Select(x => x.ToolNrNavigation).ToList();
      Assert.Equal(new[] { 1001, 1002 }, tools.Select(t => t.Nr));
      Assert.Equal(new[] { "Shrink chuck HSK63 D10", "End mill D10 Z4" }, tools[0].ToolParts.OrderBy(p => p.Pos).Select(p => p.Part.Descript));
      Assert.Equal("Milling", tools[0].ClassNrNavigation.ClassGroup2NrNavigation.ClassGroup1NrNavigation.Name);
   }

   [Fact]
   public void Location_reads_its_places_and_the_duplos_on_them()
   {
      var crib = db.Locations
         .Include(l => l.LocationPlaces).ThenInclude(p => p.ToolDuplosCurPlaceNavigation).ThenInclude(d => d.ToolNrNavigation)
         .Single(l => l.Name == "Tool crib");
      Assert.Equal(1, crib.LocationTypeId);
      Assert.Equal(4, crib.LocationPlaces.Count);
      // Four places in the crib; the duplos on them belong to tools 1001 and 1002.
      Assert.Equal(new[] { 1001, 1002 }, crib.LocationPlaces.SelectMany(p => p.ToolDuplosCurPlaceNavigation).Select(d => d.ToolNrNavigation.Nr).OrderBy(n => n));
   }

   [Fact]
   public void Job_reads_its_master_steps_and_duplos()
   {
      var job = db.Jobs
         .Include(j => j.StatusNavigation)
         .Include(j => j.Mlocation).ThenInclude(l => l.JobMaster).ThenInclude(m => m.JobSteps)
         .Include(j => j.ToolCart).ThenInclude(c => c.AccountNrNavigation)
         .Include(j => j.JobDuplos).ThenInclude(d => d.Duplo).ThenInclude(d => d.CurLocNavigation)
         .Include(j => j.JobDuplos).ThenInclude(d => d.ToolListToolNavigation)
         .Single();
      Assert.Equal("S00", job.StatusNavigation.Caption);
      Assert.Equal(9, job.Mlocation.JobMaster.JobSteps.Count);
      Assert.Equal((6, 3, 2), (job.Mlocation.LocationTypeId, job.ToolCart.LocationTypeId, job.ToolCart.AccountNrNavigation.AccountTypeNr));
      Assert.All(job.JobDuplos, d => Assert.Equal("Tool crib", d.Duplo.CurLocNavigation.Name));
      // Each job duplo's tool matches the tool of the list entry it is linked to.
      Assert.Equal(job.JobDuplos.Select(d => d.Duplo.ToolNr), job.JobDuplos.Select(d => (int?)d.ToolListToolNavigation.ToolNr));
   }

   [Fact]
   public void Site_reads_its_cost_centres_stock_and_role_account()
   {
      var site = db.Sites
         .Include(s => s.Accounts).ThenInclude(a => a.AccountTypeNrNavigation)
         .Include(s => s.SiteParts).ThenInclude(p => p.Part)
         .Single();
      // Accounts in order of their type number carry these captions.
      Assert.Equal(new[] { "Stock", "Availability", "Orders", "Inflow", "Outflow" }, site.Accounts.OrderBy(a => a.AccountTypeNr).Select(a => a.AccountTypeNrNavigation.Caption));
      Assert.Equal(3, site.SiteParts.Count);
      var rule = db.RoleActionAccounts.Include(r => r.AccountNrFromNavigation).Include(r => r.AccountNrToNavigation).Single();
      Assert.Equal(("Stock", "Availability"), (rule.AccountNrFromNavigation.Caption, rule.AccountNrToNavigation.Caption));
   }

   [Fact]
   public void Dashboard_category_reads_its_dashboard_and_the_role_rights()
   {
      var category = web.DashboardCategories.Include(c => c.Dashboards).Single();
      var dashboard = Assert.Single(category.Dashboards);
      // DashboardsJson holds the ids of the category's dashboards as a JSON array.
      Assert.Equal("[" + dashboard.Id + "]", category.DashboardsJson);
      // The web seed gives the admin role exactly these three permission targets.
      Assert.Equal(new[] { "Category", "Dashboard", "ModifyPermission" }, web.Permissions.Where(p => p.RoleId == adminRoleId).Select(p => p.Target).OrderBy(t => t));
   }
}
