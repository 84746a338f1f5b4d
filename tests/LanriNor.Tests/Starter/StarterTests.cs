/*
 * Covers the starter's settings: saving and loading them, turning a typed database password into
 * the server's connection string, and checking and initialising a running Sqlite-backed server
 * with a right or wrong security key.
 */
using System.Linq;
using System.Threading.Tasks;
using LanriNor.Server.Starter.UI;
using LanriNor.Server.StarterUtils;
using LanriNor.Tests.Server;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Starter;

public class StarterTests
{
   [Fact]
   public void Settings_are_saved_and_read_back()
   {
      var defaults = Setting.DefaultValue;
      var settings = new Setting(defaults.SecurityKey, defaults.StrictSecurity, "de-DE",
         HostSetting.NewIISHost(new IISHostSetting("LanriNor", "svc", "pw")), new HttpSetting("http", "127.0.0.1", 5080),
         new DatabaseSetting("db-host", "Web", null, DbAuthSettings.NewSqlServerAuth(new SqlServerAuthSetting("sa", "secret"))),
         null, null, null, null, null, null, null);
      Hooks.SaveSettings(settings);
      // The settings read back must equal the saved ones by Equals, so every field set above has
      // to round-trip.
      Assert.Equal(settings, Hooks.LoadSettings());
   }

   [Fact]
   public void Server_gets_the_database_password_typed_on_the_settings_page()
   {
      var settings = Setting.DefaultValue;
      var sql = new SqlServerAuthSetting("sa", "");
      var db = new DatabaseSetting("db-host", "Web", null, DbAuthSettings.NewSqlServerAuth(sql));
      // The handler builds the changed database setting and passes it to the callback, which
      // writes it into settings before the environment is built.
      new Db.PasswordChangedHandler(FuncConvert.FromAction<DatabaseSetting>(x => settings.databaseSetting = x), db, sql).Invoke("secret");
      var env = Hooks.ServerEnvironment(settings, "http://127.0.0.1:5080");
      Assert.Contains("User Id=sa;Password=secret;", env.Single(x => x.Item1 == "ConnectionStrings__WTWeb").Item2);
   }

   [Theory]
   [InlineData(SqliteServer.SecurityKey, true)]
   [InlineData("another-key", false)]
   public async Task Running_server_is_checked_and_initialised_with_the_security_key(string key, bool accepted)
   {
      using var factory = SqliteServer.Start();
      factory.UseKestrel(0);
      factory.StartServer();
      // The base address ends with a slash, which is trimmed before the URL is passed on.
      var url = factory.ClientOptions.BaseAddress.ToString().TrimEnd('/');
      Assert.True((await ServerUtils.checkSystemInitStatus(url)).IsOk);
      Assert.Equal(accepted, (await ServerUtils.initSystemServer(url, key)).IsOk);
   }
}
