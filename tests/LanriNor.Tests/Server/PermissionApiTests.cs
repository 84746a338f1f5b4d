using System.Linq;
using System.Net;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using LanriNor.Share.Permission;
using LanriNor.Tests.Components;
using Xunit;

namespace LanriNor.Tests.Server;

/// The dashboard and category rights of the roles (the permission manager's dashboard tab): read
/// as the client's login reads them, written one role and target at a time.
public class PermissionApiTests
{
   [Fact]
   public async Task A_roles_category_and_dashboard_rights_are_written_and_read_back()
   {
      using var factory = SqliteServer.Start();
      using var admin = await SqliteServer.LoggedIn(factory);
      var http = new AppHttpClientExtensions.AppHttpClient(admin, new NoInspectHelper());
      async Task<FSharpList<Permission>> Read() => (await http.Get<FSharpList<Permission>>("/api/Permissions", null, null)).ResultValue;
      Assert.Contains(await Read(), p => p.Target.Equals(PermissionTarget.ModifyPermission));

      async Task Put(int right, PermissionTarget target) =>
         Assert.True((await http.Put<Permission, Microsoft.FSharp.Core.Unit>("/api/Permissions", new Permission(right, 7, target), null, null)).IsOk);
      await Put(Right.Read.Priority, PermissionTarget.NewCategory(3));
      await Put(Right.Read.Priority, PermissionTarget.NewDashboard(3));
      await Put(Right.Delete.Priority, PermissionTarget.NewCategory(3));
      Assert.Equal(new[] { new Permission(Right.Delete.Priority, 7, PermissionTarget.NewCategory(3)), new Permission(Right.Read.Priority, 7, PermissionTarget.NewDashboard(3)) },
         (await Read()).Where(p => p.RoleId == 7).OrderBy(p => p.Target));
   }
}
