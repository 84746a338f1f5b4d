using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components.Site
{
	/// <summary>The site selector (RenderFragments.SiteSelectorFragments) and the user's sites it lists.</summary>
	public static class SiteSelector
	{
		/// <summary>The selector on its paper; it restores the user's last site and picks a user's only site.</summary>
		public static readonly NodeRenderFragment siteSelector = RenderFragments.SiteSelectorFragments.SiteSelectorDi.Invoke;

		/// <summary>
		/// The sites linked to the signed-in user's roles, loaded once into "UserSites" (the cell the
		/// selector and the site restore read), through Hooks.ToRoleLoadingState and MapRoleStateToSites.
		/// </summary>
		public static ChangeableValue<LoadingState<FSharpList<SiteBrief>>> UserSitesHook(IComponentHook hook)
		{
			var roles = Stores.GetCurrentUser(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Roles.Select(r => "UserRoleId eq " + r.UserRoleId).DefaultIfEmpty("false");
			var queries = ListModule.OfSeq(new[] { Query.NewFilter(string.Join(" or ", roles)), Query.NewExpandEx(ListModule.OfSeq(new[] {
				System.Tuple.Create("SiteUserRoleLinks", ListModule.OfSeq(new[] { Query.NewExpandEx(ListModule.OfSeq(new[] { System.Tuple.Create("SiteNrNavigation", FSharpList<Query>.Empty) })) })) })) });
			return LanriNor.Client.Share.Hooks.UseLocalData(hook, "UserSites", false, FuncConvert.FromFunc(async (AccountApi api) =>
				Components.Hooks.MapRoleStateToSites(Components.Hooks.ToRoleLoadingState(await api.GetRoles<AppUserRoleBrief>(FSharpOption<FSharpList<Query>>.Some(queries), FSharpOption<bool>.Some(true), null)))));
		}
	}
}
