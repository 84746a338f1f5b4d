/*
 * Builds Blazor hooks that fetch shared reference lists, such as users, settings, sites, machines,
 * cost centres, locations, tool types, dashboards and NC data, and expose each one as a
 * LoadingState value. Most hooks turn the optional reload flag into a bool and pass it, with a
 * fixed string key and a fetch function taking a typed API client, to ShareHooks.UseLocalData.
 * Inside the fetch function, getODataValue (or a dedicated converter) turns the API result into a
 * LoadingState list. Some hooks then reshape the loaded list: sites are sorted, dashboards are
 * grouped and sorted, and site user links are flattened into users. AppSettingValueHook,
 * AppSettingFlagHook and NcFolderHook do not fetch anything themselves; they map an adaptive value
 * over another hook's output. The small internal classes at the top mirror the nested shape of the
 * site users response that SiteUsersHook walks through.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Share.Account;
using LanriNor.Share.Tool;
using LanriNor.Client.Share;
using LanriNor.Share;
using LanriNor.Share.Machine;
using static LanriNor.Share.WTDashboard;
using LanriNor.Share.CNC;
using LanriNor.Share.Logistics;
using LanriNor.Share.Process;
using static LanriNor.Share.Reports;
using static AppHttpClientExtensions;
using Query = Fun.OData.Query.Query;
using ShareHooks = LanriNor.Client.Share.Hooks;

/// <summary>
/// Top level of the nested site users response. Each site holds role links, and SiteUsersHook
/// flattens them into AppUser values.
/// </summary>
internal sealed class SiteWithUserRoles
{
    /// <summary>
    /// Every entry here is followed through UserRole to its user links.
    /// </summary>
    public FSharpList<UserRoleLinkEntry> SiteUserRoleLinks { get; set; }
}

/// <summary>
/// Link from a site to one user role.
/// </summary>
internal sealed class UserRoleLinkEntry
{
    public UserRoleDetail UserRole { get; set; }
}

/// <summary>
/// A role together with the users linked to it.
/// </summary>
internal sealed class UserRoleDetail
{
    public FSharpList<AppUserLinkEntry> AppUserRoleLinks { get; set; }
}

/// <summary>
/// Innermost link, which carries the actual AppUser.
/// </summary>
internal sealed class AppUserLinkEntry
{
    public AppUser AppUser { get; set; }
}

namespace LanriNor.Client.Components
{
    [AutoOpen]
    public static partial class Hooks_AppBasic
    {
        /// <summary>
        /// On success the whole ODataResult is wrapped as Loaded, not only its value list.
        /// </summary>
        internal static LoadingState<ODataResult<T>> ToLoadedResult<T, TError>(FSharpResult<ODataResult<T>, TError> x)
        {
            // Any error is turned into NotStartYet and the error value is dropped. Callers only
            // see that nothing was loaded.
            if (x.IsError)
                return LoadingState<ODataResult<T>>.NotStartYet;
            return LoadingState<ODataResult<T>>.NewLoaded(x.ResultValue);
        }

        /// <summary>
        /// Loaded and Reloading unwrap the OData value list. Any state other than Loading falls
        /// back to NotStartYet.
        /// </summary>
        internal static LoadingState<FSharpList<T>> ToLoadingListState<T>(LoadingState<ODataResult<T>> state)
        {
            // The Loaded and Reloading cases are matched before the IsLoading guard. The final
            // discard catches NotStartYet and any other remaining case. Only the Value list of
            // each ODataResult is carried into the new state.
            return state switch
            {
                LoadingState<ODataResult<T>>.Loaded a => LoadingState<FSharpList<T>>.NewLoaded(a.Item.Value),
                LoadingState<ODataResult<T>>.Reloading a => LoadingState<FSharpList<T>>.NewReloading(a.Item.Value),
                _ when state.IsLoading => LoadingState<FSharpList<T>>.Loading,
                _ => LoadingState<FSharpList<T>>.NotStartYet
            };
        }

        /// <summary>
        /// Converts a settings fetch result into an option. A success becomes Some, and the
        /// HttpError of a failure is discarded.
        /// </summary>
        internal static FSharpOption<SystemSettings> ToOptionalSettings(FSharpResult<SystemSettings, HttpError> x)
        {
            if (x.IsError)
                return FSharpOption<SystemSettings>.None;
            return FSharpOption<SystemSettings>.Some(x.ResultValue);
        }

        /// <summary>
        /// Fetches the single SystemSettings record under the key "SystemSettings". The fetch
        /// function is async because the API result must be awaited and converted before it is
        /// returned.
        /// </summary>
        public static ChangeableValue<LoadingState<SystemSettings>> SystemSettingsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            // A missing reload option counts as false, so cached data is reused unless the caller
            // explicitly asks for a reload.
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "SystemSettings", shouldReload, FuncConvert.FromFunc(async (SystemApi api) =>
            {
                // GetSystemSettings yields a Result of SystemSettings or HttpError, which
                // ToOptionalSettings turns into an option on the next line.
                var x = await api.GetSystemSettings<SystemSettings>();
                var a = ToOptionalSettings(x);
                // ToOptionalSettings returns None, never null, for an error result, so this null
                // check does not catch failures. A failed fetch reaches a.Value and throws instead
                // of producing NotStartYet.
                return a == null ? LoadingState<SystemSettings>.NotStartYet : LoadingState<SystemSettings>.NewLoaded(a.Value);
            }));
        }

        /// <summary>
        /// Loads the user list under the key "Users". No sorting or filtering is applied in this
        /// hook.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<AppUser>>> AppUsersHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // The limit 10000 / 2 is a constant expression equal to 5000. The same value is passed
            // by several hooks below.
            return ShareHooks.UseLocalData(hook, "Users", shouldReload, FuncConvert.FromFunc((AccountApi api) =>
                getODataValue<AppUser, HttpError>(api.GetUsers<AppUser>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads rights under the key "SystemRights" through AccountApi.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<AppUserRights>>> AppUserRightsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // Only the query argument is passed, as null, unlike the three-argument calls in most
            // other hooks.
            return ShareHooks.UseLocalData(hook, "SystemRights", shouldReload, FuncConvert.FromFunc((AccountApi api) =>
                getODataValue<AppUserRights, HttpError>(api.GetRights<AppUserRights>(null))));
        }

        /// <summary>
        /// Loads the AppSettings list that AppSettingValueHook and AppSettingFlagHook both read
        /// from.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<AppSetting>>> AppSettingsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // Passes a limit of 500 here, where several other list hooks pass 5000.
            return ShareHooks.UseLocalData(hook, "AppSettings", shouldReload, FuncConvert.FromFunc((SystemApi api) =>
                getODataValue<AppSetting, HttpError>(api.GetWTSettings<AppSetting>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(500)))));
        }

        public static IAdaptiveValue<FSharpOption<string>> AppSettingValueHook(IComponentHook hook, string key)
        {
            // This builds on the cached AppSettings list, so reading several keys still costs only
            // one fetch. The lookup is re-run whenever that list changes.
            return AValModule.map(FuncConvert.FromFunc((LoadingState<FSharpList<AppSetting>> data) =>
            {
                // Loading and NotStartYet become an empty list. While settings are still loading,
                // the lookup therefore returns None, just as it does for a missing key.
                var settings = data switch
                {
                    LoadingState<FSharpList<AppSetting>>.Loaded a => a.Item,
                    LoadingState<FSharpList<AppSetting>>.Reloading ds => ds.Item,
                    _ => FSharpList<AppSetting>.Empty
                };
                // Keys are compared ordinally and case-sensitively. The first entry with a
                // matching Setting wins, so duplicates after it are ignored.
                var found = SeqModule.TryFind(FuncConvert.FromFunc((AppSetting x) => string.Equals(x.Setting, key)), settings);
                // When the matching setting exists but its ValC is None, the result is None, the
                // same as a missing key. Callers cannot tell an unset value from an absent
                // setting.
                return found == null ? FSharpOption<string>.None : found.Value.ValC;
            }), AppSettingsHook(hook, null));
        }

        /// <summary>
        /// Unlike AppSettingValueHook, this hook keeps the loading state in its result, so callers
        /// can tell a flag that is still loading from one that is absent.
        /// </summary>
        public static IAdaptiveValue<LoadingState<FSharpOption<bool>>> AppSettingFlagHook(IComponentHook hook, string key)
        {
            return AValModule.map(FuncConvert.FromFunc((LoadingState<FSharpList<AppSetting>> data) =>
            {
                // Uses the same ordinal, first-match lookup as AppSettingValueHook, then hands the
                // optional setting to ToSettingFlag.
                Func<FSharpList<AppSetting>, FSharpOption<bool>> toFlag = settings =>
                    ToSettingFlag(SeqModule.TryFind(FuncConvert.FromFunc((AppSetting x) => string.Equals(x.Setting, key)), settings));
                // Loaded and Reloading keep their variant and carry the converted flag. Loading
                // passes through, and every other state becomes NotStartYet.
                return data switch
                {
                    LoadingState<FSharpList<AppSetting>>.Loaded a => LoadingState<FSharpOption<bool>>.NewLoaded(toFlag(a.Item)),
                    LoadingState<FSharpList<AppSetting>>.Reloading ds => LoadingState<FSharpOption<bool>>.NewReloading(toFlag(ds.Item)),
                    _ when data.IsLoading => LoadingState<FSharpOption<bool>>.Loading,
                    _ => LoadingState<FSharpOption<bool>>.NotStartYet
                };
            }), AppSettingsHook(hook, null));
        }

        /// <summary>
        /// Loads RC states under the key "RCStates".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<Rcstate>>> RCStatesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // The third argument is null here, so no explicit limit is passed.
            return ShareHooks.UseLocalData(hook, "RCStates", shouldReload, FuncConvert.FromFunc((RCStateApi api) =>
                getODataValue<Rcstate, HttpError>(api.GetRCStates<Rcstate>(null, FSharpOption<bool>.Some(true), null))));
        }

        /// <summary>
        /// Loads sites under the key "Sites" and sorts them by name before they are stored.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<SiteBrief>>> SitesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "Sites", shouldReload, FuncConvert.FromFunc(async (SiteApi api) =>
            {
                // getODataValue already returns a LoadingState list, so the match below only has
                // to reorder the items.
                var x = await getODataValue<SiteBrief, HttpError>(api.GetSites<SiteBrief>(null, FSharpOption<bool>.Some(true), null));
                // Names are compared ordinally, so uppercase letters sort before lowercase ones
                // and no culture rules are applied.
                Func<FSharpList<SiteBrief>, FSharpList<SiteBrief>> sortByName = sites => ListModule.OfSeq(sites.OrderBy(s => s.Name, StringComparer.Ordinal));
                // Sorting is applied only to Loaded and Reloading. For example, the names "Bravo",
                // "alpha" and "Alpha" come out as Alpha, Bravo, alpha.
                return x switch
                {
                    LoadingState<FSharpList<SiteBrief>>.Loaded a => LoadingState<FSharpList<SiteBrief>>.NewLoaded(sortByName(a.Item)),
                    LoadingState<FSharpList<SiteBrief>>.Reloading ds => LoadingState<FSharpList<SiteBrief>>.NewReloading(sortByName(ds.Item)),
                    _ when x.IsLoading => LoadingState<FSharpList<SiteBrief>>.Loading,
                    _ => LoadingState<FSharpList<SiteBrief>>.NotStartYet
                };
            }));
        }

        /// <summary>
        /// Loads the users linked to one site, through its role links, under a key made from
        /// siteNr.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<AppUser>>> SiteUsersHook(IComponentHook hook, int siteNr, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // The cache key includes the site number so that each site keeps its own cached user
            // list. With a fixed key, every site would share the first result.
            var key = $"SiteUsers-{siteNr}";
            // The fetch function captures siteNr, so each key is fetched with its own site number.
            return ShareHooks.UseLocalData(hook, key, shouldReload, FuncConvert.FromFunc(async (SiteApi api) =>
            {
                // Unlike the other list hooks, this one passes false as the third argument to
                // GetSiteUsers.
                var x = await getODataValue<SiteWithUserRoles, HttpError>(api.GetSiteUsers<SiteWithUserRoles>(siteNr, null, FSharpOption<bool>.Some(false), null));
                // Walks from site to role links, then to the user role, then to its user links,
                // and finally to the user. DistinctBy keeps the first occurrence of each
                // AppUserId. A user linked through two roles appears once, and duplicates are
                // removed before sorting.
                Func<FSharpList<SiteWithUserRoles>, FSharpList<AppUser>> toAppUsers = sites =>
                    ListModule.OfSeq(sites
                        .SelectMany(s => s.SiteUserRoleLinks)
                        .SelectMany(l => l.UserRole.AppUserRoleLinks)
                        .Select(l => l.AppUser)
                        .DistinctBy(u => u.AppUserId)
                        .OrderBy(u => u.Name, StringComparer.Ordinal));
                // Loading passes through, and any state other than Loaded or Reloading becomes
                // NotStartYet.
                return x switch
                {
                    LoadingState<FSharpList<SiteWithUserRoles>>.Loaded a => LoadingState<FSharpList<AppUser>>.NewLoaded(toAppUsers(a.Item)),
                    LoadingState<FSharpList<SiteWithUserRoles>>.Reloading ds => LoadingState<FSharpList<AppUser>>.NewReloading(toAppUsers(ds.Item)),
                    _ when x.IsLoading => LoadingState<FSharpList<AppUser>>.Loading,
                    _ => LoadingState<FSharpList<AppUser>>.NotStartYet
                };
            }));
        }

        /// <summary>
        /// Loads machines under the key "Machines" with the 5000 limit.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<MachineBrief>>> MachinesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "Machines", shouldReload, FuncConvert.FromFunc((MachineApi api) =>
                getODataValue<MachineBrief, HttpError>(api.GetMachines<MachineBrief>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads the tool class hierarchy under the key "ToolTypes".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<ClassGroups1Cuo>>> ToolTypesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            // The expand query fetches the three-level class hierarchy in one request. Each
            // ClassGroups1 entry carries its ClassGroups2 entries, and each of those carries its
            // Classes. The selects are limited to the fields of the Cuo types.
            var query = ListModule.OfSeq(new[]
            {
                Query.NewExpandEx(ListModule.OfSeq(new[]
                {
                    Tuple.Create("ClassGroups2", ListModule.OfSeq(new[]
                    {
                        Query.NewSelectType(typeof(ClassGroups2Cuo)),
                        Query.NewExpandEx(ListModule.OfSeq(new[]
                        {
                            Tuple.Create("Classes", ListModule.OfSeq(new[] { Query.NewSelectType(typeof(ClassGroups3Cuo)) }))
                        }))
                    }))
                }))
            });
            var shouldReload = reload != null && reload.Value;
            // The query is built on each call to this hook and captured by the fetch function. The
            // limit passed is 500.
            return ShareHooks.UseLocalData(hook, "ToolTypes", shouldReload, FuncConvert.FromFunc((ToolApi api) =>
                getODataValue<ClassGroups1Cuo, HttpError>(api.GetClassGroups1s<ClassGroups1Cuo>(FSharpOption<FSharpList<Query>>.Some(query), FSharpOption<bool>.Some(true), FSharpOption<int>.Some(500)))));
        }

        /// <summary>
        /// Loads cost centres under the key "CostCenters" through LogisticsApi.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<CostCenter>>> CostCentersHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "CostCenters", shouldReload, FuncConvert.FromFunc((LogisticsApi api) =>
                getODataValue<CostCenter, HttpError>(api.GetCostCenters<CostCenter>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads cost centre types under the key "CostCenterTypes".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<CostCenterType>>> CostCenterTypesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "CostCenterTypes", shouldReload, FuncConvert.FromFunc((LogisticsApi api) =>
                getODataValue<CostCenterType, HttpError>(api.GetCostCenterTypes<CostCenterType>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads TransactionWithCostCenter rows under the key "Transactions" by calling
        /// GetRoleActionAccounts.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<TransactionWithCostCenter>>> TransactionsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // Each expand tuple pairs a navigation name with an empty query list, so both
            // navigations are expanded with no nested select or expand.
            return ShareHooks.UseLocalData(hook, "Transactions", shouldReload, FuncConvert.FromFunc((LogisticsApi api) =>
                getODataValue<TransactionWithCostCenter, HttpError>(api.GetRoleActionAccounts<TransactionWithCostCenter>(
                    // the rule's cost centres are navigations: the server sends them only expanded
                    FSharpOption<FSharpList<Query>>.Some(ListModule.OfArray(new[] { Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("AccountNrToNavigation", FSharpList<Query>.Empty), Tuple.Create("AccountNrFromNavigation", FSharpList<Query>.Empty) })) })),
                    FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads transaction types by calling GetActionTypes, under the key "TransactionTypes".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<TransactionType>>> TransactionTypesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "TransactionTypes", shouldReload, FuncConvert.FromFunc((LogisticsApi api) =>
                getODataValue<TransactionType, HttpError>(api.GetActionTypes<TransactionType>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads suppliers with a limit of 1000 under the key "Suppliers".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<SupplierCuo>>> SuppliersHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "Suppliers", shouldReload, FuncConvert.FromFunc((LogisticsApi api) =>
                getODataValue<SupplierCuo, HttpError>(api.GetSuppliers<SupplierCuo>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(1000)))));
        }

        /// <summary>
        /// Loads locations under the key "Locations", with a limit of 1000.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<MlocationDetail>>> LocationsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // The expand lists are empty here too, so LocationType and JobMaster come back whole.
            return ShareHooks.UseLocalData(hook, "Locations", shouldReload, FuncConvert.FromFunc((ProcessApi api) =>
                getODataValue<MlocationDetail, HttpError>(api.GetLocations<MlocationDetail>(
                    // the record's type and job master are navigations: the server sends them only expanded
                    FSharpOption<FSharpList<Query>>.Some(ListModule.OfArray(new[] { Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("LocationType", FSharpList<Query>.Empty), Tuple.Create("JobMaster", FSharpList<Query>.Empty) })) })),
                    FSharpOption<bool>.Some(true), FSharpOption<int>.Some(1000)))));
        }

        /// <summary>
        /// Loads location types under the key "LocationTypes" with the 5000 limit.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<LocationType>>> LocationTypesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "LocationTypes", shouldReload, FuncConvert.FromFunc((ProcessApi api) =>
                getODataValue<LocationType, HttpError>(api.GetLocationTypes<LocationType>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads tool presettings as plain strings under the key "ToolPresettings".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<string>>> ToolPresettingsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // Calls getODataValues, the plural form, and passes only the named selectAdd argument,
            // "Position".
            return ShareHooks.UseLocalData(hook, "ToolPresettings", shouldReload, FuncConvert.FromFunc((ToolApi api) =>
                getODataValues(api.GetToolPresets<string>(selectAdd: FSharpOption<string>.Some("Position")))));
        }

        /// <summary>
        /// Loads tool list presettings as strings under the key "ToolListPresettings".
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<string>>> ToolListPresettingsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            // Passes "Name" as selectAdd, in the same way ToolPresettingsHook passes "Position".
            return ShareHooks.UseLocalData(hook, "ToolListPresettings", shouldReload, FuncConvert.FromFunc((ToolApi api) =>
                getODataValues(api.GetToolListPresettings<string>(selectAdd: FSharpOption<string>.Some("Name")))));
        }

        internal static LoadingState<FSharpList<WTDashboardInfo>> ToDashboardResult(FSharpResult<FSharpList<WTDashboardInfo>, HttpError> x)
        {
            // An HTTP error is mapped to NotStartYet rather than to an error state, so the UI
            // shows a failed load the same way as one that has not been attempted.
            if (x.IsError)
                return LoadingState<FSharpList<WTDashboardInfo>>.NotStartYet;
            // The list is wrapped unchanged. Sorting is done separately in
            // ToDashboardLoadingState.
            return LoadingState<FSharpList<WTDashboardInfo>>.NewLoaded(x.ResultValue);
        }

        /// <summary>
        /// Reorders a dashboard list inside its loading state and leaves the state variant
        /// unchanged.
        /// </summary>
        internal static LoadingState<FSharpList<WTDashboardInfo>> ToDashboardLoadingState(LoadingState<FSharpList<WTDashboardInfo>> state)
        {
            // The name sortere is kept as it stands. StartsWith here is a case-sensitive prefix
            // check, so an id such as "system-x" falls into the second group.
            Func<FSharpList<WTDashboardInfo>, FSharpList<WTDashboardInfo>> sortere = dashboards =>
            {
                // Dashboards whose Id starts with "SYSTEM-" are listed first, then all the others.
                // Each group is sorted by name on its own. For example, ids SYSTEM-b "Zeta", u1
                // "Alpha" and SYSTEM-a "Beta" give the order Beta, Zeta, Alpha.
                var (a, b) = ListModule.Partition(FuncConvert.FromFunc((WTDashboardInfo x) => x.Id.StartsWith("SYSTEM-")), dashboards);
                // ListModule.Partition returns the matching dashboards first and the rest second.
                // OrderBy is stable, so dashboards with equal names keep their list order within
                // each group.
                return ListModule.OfSeq(a.OrderBy(x => x.Name, StringComparer.Ordinal)
                    .Concat(b.OrderBy(x => x.Name, StringComparer.Ordinal)));
            };
            // Loading passes through, and any other unmatched state becomes NotStartYet.
            return state switch
            {
                LoadingState<FSharpList<WTDashboardInfo>>.Loaded x => LoadingState<FSharpList<WTDashboardInfo>>.NewLoaded(sortere(x.Item)),
                LoadingState<FSharpList<WTDashboardInfo>>.Reloading ds => LoadingState<FSharpList<WTDashboardInfo>>.NewReloading(sortere(ds.Item)),
                _ when state.IsLoading => LoadingState<FSharpList<WTDashboardInfo>>.Loading,
                _ => LoadingState<FSharpList<WTDashboardInfo>>.NotStartYet
            };
        }

        /// <summary>
        /// Loads dashboards under the key "WTDashboards". Unlike the OData hooks, this one uses its
        /// own result conversion and sorting.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<WTDashboardInfo>>> DashboardsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "WTDashboards", shouldReload, FuncConvert.FromFunc(async (WTDashboardApi api) =>
            {
                // GetDashboards takes no query arguments and returns a Result of a plain list
                // rather than an OData wrapper.
                var x = await api.GetDashboards();
                // ToDashboardResult yields only Loaded or NotStartYet. The second step therefore
                // either sorts a Loaded list or passes NotStartYet through.
                return ToDashboardLoadingState(ToDashboardResult(x));
            }));
        }

        /// <summary>
        /// Loads NC machines under the key "NCMachines" with the 5000 limit.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<NCMachineBrief>>> NCMachinesHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "NCMachines", shouldReload, FuncConvert.FromFunc((CNCApi api) =>
                getODataValue<NCMachineBrief, HttpError>(api.GetNCMachines<NCMachineBrief>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Loads NC folder classifications under the key "NCClassifications". NcFolderHook reads
        /// from this list.
        /// </summary>
        public static ChangeableValue<LoadingState<FSharpList<NcfolderStati>>> NcFolderClassificationsHook(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload)
        {
            var shouldReload = reload != null && reload.Value;
            return ShareHooks.UseLocalData(hook, "NCClassifications", shouldReload, FuncConvert.FromFunc((CNCApi api) =>
                getODataValue<NcfolderStati, HttpError>(api.GetNCClassifications<NcfolderStati>(null, FSharpOption<bool>.Some(true), FSharpOption<int>.Some(10000 / 2)))));
        }

        /// <summary>
        /// Picks the single classification whose Nr equals nr, re-evaluating whenever the
        /// classification list changes.
        /// </summary>
        public static IAdaptiveValue<FSharpOption<NcfolderStati>> NcFolderHook(IComponentHook hook, int nr)
        {
            // reload is null, so this reads the list through UseLocalData without forcing a
            // refetch.
            var classifications = NcFolderClassificationsHook(hook, null);
            // The first entry whose Nr matches wins. Loading and NotStartYet give None, so callers
            // cannot tell a classification that is still loading from one that is missing.
            return AValModule.map(FuncConvert.FromFunc((LoadingState<FSharpList<NcfolderStati>> x) =>
                x switch
                {
                    LoadingState<FSharpList<NcfolderStati>>.Loaded a => SeqModule.TryFind(FuncConvert.FromFunc((NcfolderStati s) => s.Nr == nr), a.Item),
                    LoadingState<FSharpList<NcfolderStati>>.Reloading a => SeqModule.TryFind(FuncConvert.FromFunc((NcfolderStati s) => s.Nr == nr), a.Item),
                    _ => FSharpOption<NcfolderStati>.None
                }), classifications);
        }
    }
}
