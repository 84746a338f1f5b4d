/*
 * Turns account API results into LoadingState values and shares them through the hook's share
 * store, where each keyed value is a changeable value set inside a transaction so that readers are
 * updated. Results that fail map to NotStartYet, and the HttpError is dropped. Role data is
 * flattened into a sorted list of unique sites, or into a unique list of rights. A refresher
 * function can be registered under a shared key, and it is cleared again when its hook is
 * disposed.
 */
using System;
using static AppHttpClientExtensions;
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using LanriNor.Share;
using LanriNor.Share.Account;
namespace LanriNor.Client.Components;

public static partial class Hooks
{
    /// <summary>
    /// The error is dropped, so callers cannot tell a failed request from one that never started.
    /// </summary>
    internal static LoadingState<ODataResult<AppUserRoleBrief>> ToRoleLoadingState(FSharpResult<ODataResult<AppUserRoleBrief>,HttpError> x) => 
      ((x.IsError) ? (LoadingState<ODataResult<AppUserRoleBrief>>.NotStartYet) : (LoadingState<ODataResult<AppUserRoleBrief>>.NewLoaded(x.ResultValue)));
    
    internal static LoadingState<FSharpList<SiteBrief>> MapRoleStateToSites(LoadingState<ODataResult<AppUserRoleBrief>> state)
    {
      // Tags 1, 2 and 3 are handled. Tag 0 and any other tag fall through to NotStartYet at the
      // end.
      switch (state.Tag)
      {
        case 0:
          break;
        case 1:
          return LoadingState<FSharpList<SiteBrief>>.Loading;
        case 2:
          
          var unpackMe = (LoadingState<ODataResult<AppUserRoleBrief>>.Loaded)state;
          var data = unpackMe.Item;

          
          // Each role's site links are mapped to SiteBrief, then concatenated, deduplicated by
          // SiteId (the first one wins), and sorted by Name. For example, links [B(3), A(1)] and
          // [A(1)] become [B3, A1, A1], then [B3, A1], then [A1, B3].
          var sites1 = ListModule.Map(
            FuncConvert.FromFunc<AppUserRoleBrief, FSharpList<SiteBrief>>((roleLink) =>
            {
              return ListModule.Map(SiteNavigationReader.Instance, roleLink.SiteUserRoleLinks);
            }), data.Value);
          return LoadingState<FSharpList<SiteBrief>>.NewLoaded(
            ListModule.SortBy(FuncConvert.FromFunc<SiteBrief, string>(_ => _.Name),
              ListModule.DistinctBy(FuncConvert.FromFunc<SiteBrief, int>(_ => _.SiteId),
                ListModule.Concat(sites1))
            )
          );
        case 3:
          
          var unpackMe3 = (LoadingState<ODataResult<AppUserRoleBrief>>.Reloading)state;
          data = unpackMe3.Item;
          // Same pipeline as the Loaded case, but links are mapped with
          // SiteNavigationLookup.Instance, and the result keeps the Reloading state.
          var sites = ListModule.Map(
            FuncConvert.FromFunc<AppUserRoleBrief, FSharpList<SiteBrief>>((roleLink) =>
            {
              return ListModule.Map(SiteNavigationLookup.Instance, roleLink.SiteUserRoleLinks);
            }), data.Value);
          return LoadingState<FSharpList<SiteBrief>>.NewReloading(
            ListModule.SortBy(FuncConvert.FromFunc<SiteBrief, string>(_ => _.Name),
              ListModule.DistinctBy(FuncConvert.FromFunc<SiteBrief, int>(_ => _.SiteId),
                ListModule.Concat(sites))
            )
          );
      }
      
      return LoadingState<FSharpList<SiteBrief>>.NotStartYet;
    }

    internal static void StoreRoles(Fun.Blazor.IShareStore shareStore, ODataResult<Role> data)
    {
      // Stored under the "Roles" key with an empty list as its first value. The transaction below
      // is needed because adaptive values may only be set inside one.
      var TRoles = shareStore.CreateCVal("Roles", ListModule.Empty<Role>());
      var mval50 = data.Value;
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
        {
          TRoles.Value = mval50;
          return (null);
        }
      }));
    }
    
    /// <summary>
    /// The roles of the server, loaded once per share store (reload loads them again); each load
    /// is kept by StoreRoles under "Roles", where every role view (the permission manager, the
    /// booking rules per role) reads them.
    /// </summary>
    public static ChangeableValue<LoadingState<FSharpList<Role>>> RolesHook(IComponentHook hook, bool reload) =>
      LanriNor.Client.Share.Hooks.UseLocalData(hook, "Roles-loading", reload, FuncConvert.FromFunc(async (AccountApi api) =>
      {
        // Roles are stored only on success. A failure leaves the shared "Roles" value as it was
        // and reports NotStartYet.
        var result = await api.GetRoles<Role>(null, FSharpOption<bool>.Some(true), null);
        if (result.IsOk) StoreRoles(LanriNor.Client.Share.Hooks.GetShareStore(hook), result.ResultValue);
        return result.IsOk ? LoadingState<FSharpList<Role>>.NewLoaded(result.ResultValue.Value) : LoadingState<FSharpList<Role>>.NotStartYet;
      }));

    internal static void StoreCurrentUserRights(Fun.Blazor.IShareStore shareStore, ODataResult<RoleWithRights> data)
    {
      
      // Rights from all roles are flattened, and duplicates are removed in first-seen order. For
      // example, roles [r1, r2] and [r2, r3] give [r1, r2, r3].
      var rights =
        ListModule.Map(FuncConvert.FromFunc<RoleWithRights, FSharpList<AppUserRights>>((r) => ListModule.Map(FuncConvert.FromFunc<AppRoleRightLinks, AppUserRights>((x) => x.AppRight), r.AppRoleRightLinks)), data.Value);
      
      var x = ListModule.Distinct(ListModule.Concat(rights));

      var TRoles = shareStore.CreateCVal("CurrentUserSystemRights", ListModule.Empty<AppUserRights>());
      var mval50 = x;
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>((unitVar0) =>
      {
        {
          TRoles.Value = mval50;
          return (null);
        }
      }));
    }

    internal static LoadingState<AccountResp> ToAccountLoadingState(FSharpResult<AccountResp,HttpError> x) => 
      ((x.IsError) ? (LoadingState<AccountResp>.NotStartYet) : (LoadingState<AccountResp>.NewLoaded(x.ResultValue)));
    
    public static void RegisterFocusedWidgetRefresher(IComponentHook hook, FSharpFunc<Unit, Unit> fn)
    {
      // Shared under one key, so a later registration replaces the refresher set before it.
      var fnStore = LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<FSharpOption<FSharpFunc<Unit, Unit>>>("FocusedWidgetRefresher", null);
      var x = FSharpOption<FSharpFunc<Unit,Unit>>.Some(fn);
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>((unitVar0) =>
      {
        {
          fnStore.Value = x;
          
          return (null);
        }
      }));
      // On hook disposal, the slot is set back to None (null), so no refresher stays registered
      // after its component is gone.
      CommonExtensions.AddToObservable((IObservable<Unit>)hook.OnDispose, FuncConvert.FromFunc<Unit, Unit>(_arg1 => {FSharpOption<FSharpFunc<Unit, Unit>> x1 = null;return TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(unitVar0 => {
      {
          fnStore.Value = x1;
          
          return (null);
      }}));}));
      return;
    }
  }
