/*
 * Client-side state and actions for linking sites to user roles and for deleting sites. A
 * selected-role option, a saving flag and a cached role list are kept in the share store under
 * keys that start with "logistics-storage-client-". LoadRolesFunc fills the role list by
 * requesting roles with their SiteUserRoleLinks expanded and mapping the HTTP result into a
 * LoadingState. Each Confirm method opens a dialog whose callback is a handler. The handler raises
 * the saving flag in one transaction and sends one HTTP request. A continuation then runs in a
 * second transaction: on success it edits the cached list directly instead of reloading it, and in
 * every case it lowers the flag.
 */
using static AppHttpClientExtensions;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Share;
using static LanriNor.Client.Components.Hooks_AppBasic;

namespace LanriNor.Client.Logistics.StorageClient;

[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// Gets the selected role option from the share store, keyed
    /// "logistics-storage-client-SelectedRoleId"; it starts as None (null) until something sets it.
    /// </summary>
    public static ChangeableValue<FSharpOption<int>> GetSelectedRoleId(IComponentHook a) => ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<FSharpOption<int>>(string.Concat("logistics-storage-client-", "SelectedRoleId"), (FSharpOption<int>)null);

    /// <summary>
    /// Gets the saving flag, keyed "logistics-storage-client-IsSaving" with default false. The
    /// continuations below build a value with this same key and default to lower the flag after
    /// each request.
    /// </summary>
    public static ChangeableValue<bool> GetIsSaving(IComponentHook a) => ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(a)).CreateCVal<bool>(string.Concat("logistics-storage-client-", "IsSaving"), false);

    /// <summary>
    /// Converts the HTTP result to a loading state. Tag 1 of an F# Result is Error, so any Ok
    /// becomes Loaded. An error becomes NotStartYet, and the HttpError itself is dropped.
    /// </summary>
    internal static LoadingState<ODataResult<RoleWithSites>> ToLoadingState(FSharpResult<ODataResult<RoleWithSites>, HttpError> x)
    {
        // Ok branch: ResultValue is read only here, where the tag guarantees it exists.
        if (x.Tag != 1)
            return LoadingState<ODataResult<RoleWithSites>>.NewLoaded(x.ResultValue);

        // Error branch: the page sees the same state as one that has not started loading, with no
        // error detail.
        return LoadingState<ODataResult<RoleWithSites>>.NotStartYet;
    }

    /// <summary>
    /// Unwraps the OData envelope while keeping the loading stage. The tags are 0 NotStartYet, 1
    /// Loading, 2 Loaded, and anything else is Reloading. Only the two cases that carry data read
    /// ODataResult.Value.
    /// </summary>
    internal static LoadingState<FSharpList<RoleWithSites>> ToRoleListState(LoadingState<ODataResult<RoleWithSites>> state)
    {
        switch (state.Tag)
        {
            case 0:
                return LoadingState<FSharpList<RoleWithSites>>.NotStartYet;
            case 1:
                return LoadingState<FSharpList<RoleWithSites>>.Loading;
            case 2:
                // The cast is valid only because tag 2 was matched; the list is taken from the
                // envelope's Value.
                LoadingState<ODataResult<RoleWithSites>>.Loaded loaded = (LoadingState<ODataResult<RoleWithSites>>.Loaded)state;
                ODataResult<RoleWithSites> loadedResult = loaded.Item;
                return LoadingState<FSharpList<RoleWithSites>>.NewLoaded(loadedResult.Value);
            default:
                // Every tag other than 0, 1 and 2 is treated as Reloading, so the cast would fail
                // if LoadingState ever gained another case.
                LoadingState<ODataResult<RoleWithSites>>.Reloading reloading = (LoadingState<ODataResult<RoleWithSites>>.Reloading)state;
                ODataResult<RoleWithSites> reloadedResult = reloading.Item;
                return LoadingState<FSharpList<RoleWithSites>>.NewReloading(reloadedResult.Value);
        }
    }

    /// <summary>
    /// Returns the cached role list for this hook. An omitted reload option becomes false through
    /// DefaultArg. The shared LoadRolesFunc instance is passed as the loader for UseLocalData.
    /// </summary>
    public static ChangeableValue<LoadingState<FSharpList<RoleWithSites>>> GetOrLoadRoleWithSites(IComponentHook hook, [Optional] FSharpOption<bool> reload)
    {
        // The key "logistics-storage-client-GetOrLoadRoleWithSites" ties the continuations to this
        // same list, because they call this method to read and replace it.
        return LanriNor.Client.Share.Hooks.UseLocalData<FSharpList<RoleWithSites>, AccountApi>(hook, string.Concat("logistics-storage-client-", "GetOrLoadRoleWithSites"), Microsoft.FSharp.Core.Operators.DefaultArg(reload, false), (FSharpFunc<AccountApi, Task<LoadingState<FSharpList<RoleWithSites>>>>)LoadRolesFunc.Instance);
    }

    /// <summary>
    /// Opens the delete dialog for site nr, with the translated "Common.ConfirmDelete" text. No
    /// request is sent here; it is sent only when the dialog invokes DeleteSiteHandler.
    /// </summary>
    public static void ConfirmDeleteSite(IComponentHook hook, int nr)
    {
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The handler captures hook and nr, so the later delete and cache update act on the same
        // site and store.
        LanriNor.Client.Logistics.ConfirmDialogs.DeleteDlg(hook, i18n.tran("Common.ConfirmDelete", System.Array.Empty<object>()), (FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>)new DeleteSiteHandler(hook, nr));
    }

    /// <summary>
    /// Opens the same delete dialog, this time for removing one site-role link. RemoveSiteHandler
    /// carries both numbers and unlinks the site only from roleNr.
    /// </summary>
    public static void ConfirmRemoveSiteFromRole(IComponentHook hook, int siteNr, int roleNr)
    {
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // Both ids are passed to the handler in the order siteNr, then roleNr, which is the order
        // its URL and continuation expect.
        LanriNor.Client.Logistics.ConfirmDialogs.DeleteDlg(hook, i18n.tran("Common.ConfirmDelete", System.Array.Empty<object>()), (FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>)new RemoveSiteHandler(hook, siteNr, roleNr));
    }

    /// <summary>
    /// Asks before linking the site to the role (same yes/no box as the removals, with the role
    /// named); yes runs AddSiteHandler.
    /// </summary>
    public static void ConfirmAddSiteToRole(IComponentHook hook, int siteNr, int roleNr, string roleName)
    {
        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The dialog service is taken from the hook's service provider; GetRequiredService throws
        // if it is not registered.
        MudBlazor.IDialogService dialogService = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<MudBlazor.IDialogService>(hook.ServiceProvider);
        // roleName is the box title and the translated "WTT.SiteForm.SiteForm" text is the
        // message. The returned value is discarded, so all linking work happens in AddSiteHandler.
        _ = LanriNor.Client.Share.Dialogs.ShowMessageBox(dialogService, roleName, i18n.tran("WTT.SiteForm.SiteForm", System.Array.Empty<object>()),
            i18n.tran("Common.BtnOk", System.Array.Empty<object>()), i18n.tran("Common.BtnCancel", System.Array.Empty<object>()),
            new AddSiteHandler(hook, siteNr, roleNr, roleName), null, null);
    }

    /// <summary>
    /// Immutable role record with its site links. It has structural equality, hashing and ordering
    /// over all three fields, so lists of roles and links can be compared and made distinct.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RoleWithSites : IEquatable<RoleWithSites>, System.Collections.IStructuralEquatable, IComparable<RoleWithSites>, IComparable, System.Collections.IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int userRoleId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string userRole;

        /// <summary>
        /// Links as delivered by the expanded query; AddLinkToRole and RemoveSiteFromRole replace
        /// the whole list instead of changing it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<SiteUserRoleLink> siteUserRoleLinks;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int UserRoleId => userRoleId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string UserRole => userRole;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpList<SiteUserRoleLink> SiteUserRoleLinks => siteUserRoleLinks;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RoleWithSites))]
        public RoleWithSites(int userRoleId, string userRole, FSharpList<SiteUserRoleLink> siteUserRoleLinks)
        {
            this.userRoleId = userRoleId;
            this.userRole = userRole;
            this.siteUserRoleLinks = siteUserRoleLinks;
        }

        /// <summary>
        /// Formats the record with F#'s "%+A" printer, which includes the field names.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<RoleWithSites, string>>((PrintfFormat<FSharpFunc<RoleWithSites, string>, Microsoft.FSharp.Core.Unit, string, string>)new PrintfFormat<FSharpFunc<RoleWithSites, string>, Microsoft.FSharp.Core.Unit, string, string, RoleWithSites>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by userRoleId, then by ordinal role name, then by comparing the link lists
        /// element by element. A non-null record sorts after null.
        /// </summary>
        public int CompareTo(RoleWithSites obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    System.Collections.IComparer compObj = LanguagePrimitives.GenericComparer;
                    // Produces -1, 0 or 1 without subtracting the ids, so extreme values cannot
                    // overflow. For example, ids 3 and 7 give 0 - 1 = -1.
                    int num = ((userRoleId > obj.userRoleId) ? 1 : 0) - ((userRoleId < obj.userRoleId) ? 1 : 0);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    compObj = LanguagePrimitives.GenericComparer;
                    // Ordinal comparison, so letter case and culture do not affect the order: "B"
                    // sorts before "a".
                    num = string.CompareOrdinal(userRole, obj.userRole);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    compObj = LanguagePrimitives.GenericComparer;
                    // Only reached when ids and names tie; the link lists decide the order, using
                    // the generic comparer.
                    return ((System.Collections.IStructuralComparable)siteUserRoleLinks).CompareTo(obj.siteUserRoleLinks, compObj);
                }

                return 1;
            }

            if (obj != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for other types; a null argument casts to null and
        /// yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((RoleWithSites)obj);
        }

        /// <summary>
        /// Same order as CompareTo(RoleWithSites), except that the caller's comparer is passed on
        /// to the link-list comparison.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            RoleWithSites roleWithSites = (RoleWithSites)obj;
            if (this != null)
            {
                if ((RoleWithSites)obj != null)
                {
                    int num = ((userRoleId > roleWithSites.userRoleId) ? 1 : 0) - ((userRoleId < roleWithSites.userRoleId) ? 1 : 0);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    num = string.CompareOrdinal(userRole, roleWithSites.userRole);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    return ((System.Collections.IStructuralComparable)siteUserRoleLinks).CompareTo(roleWithSites.siteUserRoleLinks, comp);
                }

                return 1;
            }

            if ((RoleWithSites)obj != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// Combines the three fields in reverse order: links, then name, then id. Each step adds
        /// -1640531527 plus the field hash plus num shifted left by 6 and right by 2, with int
        /// arithmetic wrapping.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (((System.Collections.IStructuralEquatable)siteUserRoleLinks).GetHashCode(comp) + ((num << 6) + (num >> 2)));
                // The name is hashed with string.GetHashCode and not with comp; a null name counts
                // as 0.
                num = -1640531527 + ((userRole == null ? 0 : userRole.GetHashCode()) + ((num << 6) + (num >> 2)));
                return -1640531527 + (userRoleId + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so records that are Equal hash the same.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when the ids match, the names are equal ordinally (two nulls are equal), and
        /// the link lists are structurally equal under comp.
        /// </summary>
        public bool Equals(RoleWithSites obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (userRoleId == obj.userRoleId)
                    {
                        if (string.Equals(userRole, obj.userRole))
                            return ((System.Collections.IStructuralEquatable)siteUserRoleLinks).Equals(obj.siteUserRoleLinks, comp);

                        return false;
                    }

                    return false;
                }

                return false;
            }

            // Only reached when this is null: equal only to another null.
            return obj == null;
        }

        /// <summary>
        /// Anything that is not a RoleWithSites, including null, is never equal.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            RoleWithSites obj2 = this;
            RoleWithSites? roleWithSites = obj as RoleWithSites;
            if (roleWithSites != null)
                return obj2.Equals(roleWithSites, comp);

            return false;
        }

        public bool Equals(RoleWithSites obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (userRoleId == obj.userRoleId)
                    {
                        if (string.Equals(userRole, obj.userRole))
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<SiteUserRoleLink>>(siteUserRoleLinks, obj.siteUserRoleLinks);

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Equality with objects of other types or with null is false, which matches GetHashCode.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            RoleWithSites? roleWithSites = obj as RoleWithSites;
            if (roleWithSites != null)
                return Equals(roleWithSites);

            return false;
        }
    }

    /// <summary>
    /// One site-role link made of two ints. Value equality on both fields is what lets
    /// ListModule.Distinct in AddLinkToRole drop a repeated link.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SiteUserRoleLink : IEquatable<SiteUserRoleLink>, System.Collections.IStructuralEquatable, IComparable<SiteUserRoleLink>, IComparable, System.Collections.IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int userRoleId;

        /// <summary>
        /// Stored as siteNr2 but exposed as SiteNr. SiteLinkFilter reads the field directly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int siteNr2;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int UserRoleId => userRoleId;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int SiteNr => siteNr2;

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SiteUserRoleLink))]
        public SiteUserRoleLink(int userRoleId, int siteNr)
        {
            this.userRoleId = userRoleId;
            siteNr2 = siteNr;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SiteUserRoleLink, string>>((PrintfFormat<FSharpFunc<SiteUserRoleLink, string>, Microsoft.FSharp.Core.Unit, string, string>)new PrintfFormat<FSharpFunc<SiteUserRoleLink, string>, Microsoft.FSharp.Core.Unit, string, string, SiteUserRoleLink>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by userRoleId and then by site number, each step giving -1, 0 or 1 with no
        /// subtraction. For example, (2,5) against (2,9) gives 0, then -1.
        /// </summary>
        public int CompareTo(SiteUserRoleLink obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    System.Collections.IComparer compObj = LanguagePrimitives.GenericComparer;
                    int num = ((userRoleId > obj.userRoleId) ? 1 : 0) - ((userRoleId < obj.userRoleId) ? 1 : 0);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    compObj = LanguagePrimitives.GenericComparer;
                    // The site number decides only when the role ids tie.
                    return ((siteNr2 > obj.siteNr2) ? 1 : 0) - ((siteNr2 < obj.siteNr2) ? 1 : 0);
                }

                return 1;
            }

            if (obj != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// A null argument casts to null and returns 1; a value of another type throws on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((SiteUserRoleLink)obj);
        }

        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            SiteUserRoleLink siteUserRoleLink = (SiteUserRoleLink)obj;
            if (this != null)
            {
                if ((SiteUserRoleLink)obj != null)
                {
                    int num = ((userRoleId > siteUserRoleLink.userRoleId) ? 1 : 0) - ((userRoleId < siteUserRoleLink.userRoleId) ? 1 : 0);
                    if (num < 0)
                        return num;

                    if (num > 0)
                        return num;

                    return ((siteNr2 > siteUserRoleLink.siteNr2) ? 1 : 0) - ((siteNr2 < siteUserRoleLink.siteNr2) ? 1 : 0);
                }

                return 1;
            }

            if ((SiteUserRoleLink)obj != null)
                return -1;

            return 0;
        }

        /// <summary>
        /// Ignores comp and mixes the site number first, then the role id. For example, (userRoleId
        /// 2, site 5) gives num = -1640531522 after the first step, and 329500586 after the wrapped
        /// shifts and the final add.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (siteNr2 + ((num << 6) + (num >> 2)));
                return -1640531527 + (userRoleId + ((num << 6) + (num >> 2)));
            }

            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only when both the role id and the site number match; null equals only null.
        /// </summary>
        public bool Equals(SiteUserRoleLink obj, System.Collections.IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (userRoleId == obj.userRoleId)
                        return siteNr2 == obj.siteNr2;

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Other types and null are never equal.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
            SiteUserRoleLink obj2 = this;
            SiteUserRoleLink? siteUserRoleLink = obj as SiteUserRoleLink;
            if (siteUserRoleLink != null)
                return obj2.Equals(siteUserRoleLink, comp);

            return false;
        }

        public bool Equals(SiteUserRoleLink obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (userRoleId == obj.userRoleId)
                        return siteNr2 == obj.siteNr2;

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Same rule as the typed Equals, for objects.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SiteUserRoleLink? siteUserRoleLink = obj as SiteUserRoleLink;
            if (siteUserRoleLink != null)
                return Equals(siteUserRoleLink);

            return false;
        }
    }

    /// <summary>
    /// The function LoadRolesFunc applies to the raw response. Because ToLoadingState yields only
    /// Loaded or NotStartYet, the result is either Loaded with the role list or NotStartYet on an
    /// HTTP error.
    /// </summary>
    [Serializable]
    internal sealed class RoleLoadingMapper : FSharpFunc<FSharpResult<ODataResult<RoleWithSites>, HttpError>, LoadingState<FSharpList<RoleWithSites>>>
    {
        [DebuggerNonUserCode]
        internal RoleLoadingMapper()
        {
        }

        /// <summary>
        /// The envelope is stripped by ToRoleListState after the success/error split made by
        /// ToLoadingState.
        /// </summary>
        public override LoadingState<FSharpList<RoleWithSites>> Invoke(FSharpResult<ODataResult<RoleWithSites>, HttpError> x)
        {
            return ToRoleListState(ToLoadingState(x));
        }

        /// <summary>
        /// One shared, stateless instance.
        /// </summary>
        internal static readonly RoleLoadingMapper Instance = new RoleLoadingMapper();
    }

    [Serializable]
    internal sealed partial class LoadRolesFunc : FSharpFunc<AccountApi, Task<LoadingState<FSharpList<RoleWithSites>>>>
    {
        [DebuggerNonUserCode]
        internal LoadRolesFunc()
        {
        }

        /// <summary>
        /// Every role with its site links: the links come in one request through the expanded
        /// SiteUserRoleLinks, and all pages are fetched.
        /// </summary>
        public override async Task<LoadingState<FSharpList<RoleWithSites>>> Invoke(AccountApi api)
        {
            // A single query: $expand of SiteUserRoleLinks with no nested options. This is what
            // fills RoleWithSites.SiteUserRoleLinks.
            FSharpList<Fun.OData.Query.Query> queries = FSharpList<Fun.OData.Query.Query>.Cons(
                Fun.OData.Query.Query.NewExpandEx(FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Cons(Tuple.Create("SiteUserRoleLinks", FSharpList<Fun.OData.Query.Query>.Empty), FSharpList<Tuple<string, FSharpList<Fun.OData.Query.Query>>>.Empty)),
                FSharpList<Fun.OData.Query.Query>.Empty);
            // The queries go in wrapped in Some, with Some(true) as the second option and null
            // (None) as the third.
            FSharpResult<ODataResult<RoleWithSites>, HttpError> result = await api.GetRoles<RoleWithSites>(FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(queries), FSharpOption<bool>.Some(true), null);
            // Failed requests come back as NotStartYet, not as an error state.
            return RoleLoadingMapper.Instance.Invoke(result);
        }

        internal static readonly LoadRolesFunc Instance = new LoadRolesFunc();
    }

    /// <summary>
    /// Sets the given flag to true. DeleteSiteHandler runs it inside transact so the change is made
    /// in a transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetFlagTrue : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<bool> @this;

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            @this.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Keeps every site except the one whose Nr equals nr.
    /// </summary>
    [Serializable]
    internal sealed class OtherSiteFilter : FSharpFunc<SiteBrief, bool>
    {
        public int nr;

        [DebuggerNonUserCode]
        internal OtherSiteFilter(int nr)
        {
            this.nr = nr;
        }

        /// <summary>
        /// Sites with other numbers stay, so a number absent from the list leaves the list
        /// unchanged.
        /// </summary>
        public override bool Invoke(SiteBrief x)
        {
            return x.Nr != nr;
        }
    }

    /// <summary>
    /// Runs after the site delete request, inside transact. On success it removes the site from the
    /// cached site list; in both cases it lowers the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class SiteRemovedContinuation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;

        public int nr;

        public FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result;

        [DebuggerNonUserCode]
        internal SiteRemovedContinuation(IComponentHook hook, int nr, FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result)
        {
            this.hook = hook;
            this.nr = nr;
            this.result = result;
        }

        /// <summary>
        /// The flag is lowered after the if block even when the request failed, so the saving state
        /// never stays on because of an HTTP error.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg1)
        {
            // Tag 1 of the result is Error; the cached list is changed only on Ok.
            if (result.Tag != 1)
            {
                // SitesHook is called twice: once for the value to write and once for its current
                // state.
                ChangeableValue<LoadingState<FSharpList<LanriNor.Share.SiteBrief>>> changeableValue = SitesHook(hook, null);
                OtherSiteFilter arg = new OtherSiteFilter(nr);
                LoadingState<FSharpList<LanriNor.Share.SiteBrief>> state = SitesHook(hook, null).Value;
                // Only Loaded (tag 2) and Reloading carry a list; NotStartYet and Loading give
                // None.
                FSharpOption<FSharpList<LanriNor.Share.SiteBrief>> fSharpOption = state.Tag switch
                {
                    0 => null,
                    1 => null,
                    2 => FSharpOption<FSharpList<LanriNor.Share.SiteBrief>>.Some(((LoadingState<FSharpList<LanriNor.Share.SiteBrief>>.Loaded)state).Item),
                    _ => FSharpOption<FSharpList<LanriNor.Share.SiteBrief>>.Some(((LoadingState<FSharpList<LanriNor.Share.SiteBrief>>.Reloading)state).Item),
                };
                // Without a loaded list the filter runs on an empty list, so the cache becomes
                // Loaded with no sites rather than staying unloaded.
                FSharpList<LanriNor.Share.SiteBrief> empty = FSharpList<LanriNor.Share.SiteBrief>.Empty;
                FSharpList<LanriNor.Share.SiteBrief> siteList;
                if (fSharpOption != null)
                {
                    siteList = fSharpOption.Value;
                }
                else
                {
                    siteList = empty;
                }

                // The new list is set as Loaded, which also ends any Reloading state. For example,
                // sites 1, 2, 3 after deleting 2 become Loaded [1; 3].
                changeableValue.Value = LoadingState<FSharpList<LanriNor.Share.SiteBrief>>.NewLoaded(ListModule.Filter(arg, siteList));
            }

            ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("logistics-storage-client-", "IsSaving"), false).Value = false;
            return null;
        }
    }

    [Serializable]
    internal sealed partial class DeleteSiteHandler : FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// The hook and site number kept from ConfirmDeleteSite until the dialog calls Invoke.
        /// </summary>
        public IComponentHook hook;

        public int nr;

        [DebuggerNonUserCode]
        internal DeleteSiteHandler(IComponentHook hook, int nr)
        {
            this.hook = hook;
            this.nr = nr;
        }

        /// <summary>
        /// Deletes the site on the server while the saving flag is up; on success the site leaves
        /// the cached site list (SiteRemovedContinuation), and the flag is cleared either way.
        /// </summary>
        public override async Task<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg)
        {
            // The flag goes up in its own transaction before the request, so it is already set
            // while the request is pending.
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new SetFlagTrue { @this = GetIsSaving(hook) });
            // AppHttpClient is resolved from the hook's service provider at call time.
            AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClient>(hook.ServiceProvider);
            // For example, nr 42 sends DELETE "/api/v1/Sites/42"; the outcome comes back as an F#
            // Result and not as an exception.
            FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result = await http.Delete($"/api/v1/Sites/{nr}", null, null);
            // The cache update and the flag reset share one transaction, so both changes are
            // applied together.
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new SiteRemovedContinuation(hook, nr, result));
        }
    }

    /// <summary>
    /// Same body as SetFlagTrue; AddSiteHandler uses it to raise the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class SetFlagTrueOnce : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<bool> @this;

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            @this.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Matches the role whose id equals roleNr; AddRoleContinuation uses it to decide between
    /// appending a link and adding a new role.
    /// </summary>
    [Serializable]
    internal sealed class RoleNumberFilter : FSharpFunc<RoleWithSites, bool>
    {
        public int roleNr;

        [DebuggerNonUserCode]
        internal RoleNumberFilter(int roleNr)
        {
            this.roleNr = roleNr;
        }

        public override bool Invoke(RoleWithSites x)
        {
            return x.userRoleId == roleNr;
        }
    }

    /// <summary>
    /// Adds newLink to the role whose id is roleNr and returns every other role unchanged.
    /// </summary>
    [Serializable]
    internal sealed class AddLinkToRole : FSharpFunc<RoleWithSites, RoleWithSites>
    {
        public int roleNr;

        public SiteUserRoleLink newLink;

        [DebuggerNonUserCode]
        internal AddLinkToRole(int roleNr, SiteUserRoleLink newLink)
        {
            this.roleNr = roleNr;
            this.newLink = newLink;
        }

        public override RoleWithSites Invoke(RoleWithSites item)
        {
            // Appends the link and then removes duplicates, so re-adding an existing link has no
            // effect. For example, [(3,10)] plus (3,10) stays [(3,10)], and [(3,10)] plus (3,11)
            // becomes [(3,10); (3,11)].
            if (item.userRoleId == roleNr)
                return new RoleWithSites(item.userRoleId, item.userRole, ListModule.Distinct(Microsoft.FSharp.Core.Operators.op_Append(item.siteUserRoleLinks, FSharpList<SiteUserRoleLink>.Cons(newLink, FSharpList<SiteUserRoleLink>.Empty))));

            return item;
        }
    }

    /// <summary>
    /// Runs after the link request, inside transact. On success it adds the link to the cached role
    /// list; in both cases it lowers the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class AddRoleContinuation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;

        public int siteNr;

        public int roleNr;

        public string roleName;

        public FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result;

        [DebuggerNonUserCode]
        internal AddRoleContinuation(IComponentHook hook, int siteNr, int roleNr, string roleName, FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result)
        {
            this.hook = hook;
            this.siteNr = siteNr;
            this.roleNr = roleNr;
            this.roleName = roleName;
            this.result = result;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg2)
        {
            // Only an Ok result (tag not 1) changes the cache.
            if (result.Tag != 1)
            {
                // GetOrLoadRoleWithSites is called without the reload option, so the reload flag
                // is false when it reads this cache.
                ChangeableValue<LoadingState<FSharpList<RoleWithSites>>> changeableValue = GetOrLoadRoleWithSites(hook);
                SiteUserRoleLink newLink = new SiteUserRoleLink(roleNr, siteNr);
                FSharpList<RoleWithSites> items;
                // If the list was not loaded yet, the state gives None and the code below works on
                // an empty list.
                LoadingState<FSharpList<RoleWithSites>> state = GetOrLoadRoleWithSites(hook).Value;
                FSharpOption<FSharpList<RoleWithSites>> fSharpOption = state.Tag switch
                {
                    0 => null,
                    1 => null,
                    2 => FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Loaded)state).Item),
                    _ => FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Reloading)state).Item),
                };
                FSharpList<RoleWithSites> empty = FSharpList<RoleWithSites>.Empty;
                if (fSharpOption != null)
                {
                    items = fSharpOption.Value;
                }
                else
                {
                    items = empty;
                }

                FSharpList<RoleWithSites> value;
                // If the role is already listed, the link is added to it. Otherwise a new role is
                // added at the front with roleName and this one link. On an empty cache that
                // produces a list with just this role.
                if (ListModule.Exists(new RoleNumberFilter(roleNr), items))
                    value = ListModule.Map(new AddLinkToRole(roleNr, newLink), items);
                else
                    value = FSharpList<RoleWithSites>.Cons(new RoleWithSites(roleNr, roleName, FSharpList<SiteUserRoleLink>.Cons(newLink, FSharpList<SiteUserRoleLink>.Empty)), items);

                // Writes the result as Loaded, replacing any Loading or Reloading state.
                changeableValue.Value = LoadingState<FSharpList<RoleWithSites>>.NewLoaded(value);
            }

            ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("logistics-storage-client-", "IsSaving"), false).Value = false;
            return null;
        }
    }

    /// <summary>
    /// Same body as SetFlagTrue; RemoveSiteHandler uses it to raise the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class SetFlagTrueLater : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<bool> @this;

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            @this.Value = true;
            return null;
        }
    }

    /// <summary>
    /// Keeps the links whose site number differs from siteNr.
    /// </summary>
    [Serializable]
    internal sealed class SiteLinkFilter : FSharpFunc<SiteUserRoleLink, bool>
    {
        public int siteNr;

        [DebuggerNonUserCode]
        internal SiteLinkFilter(int siteNr)
        {
            this.siteNr = siteNr;
        }

        /// <summary>
        /// Reads the siteNr2 field that backs SiteNr.
        /// </summary>
        public override bool Invoke(SiteUserRoleLink x)
        {
            return x.siteNr2 != siteNr;
        }
    }

    /// <summary>
    /// Removes the site's links only from the role whose id is roleNr; other roles keep their links
    /// to that site.
    /// </summary>
    [Serializable]
    internal sealed class RemoveSiteFromRole : FSharpFunc<RoleWithSites, RoleWithSites>
    {
        public int siteNr;

        public int roleNr;

        [DebuggerNonUserCode]
        internal RemoveSiteFromRole(int siteNr, int roleNr)
        {
            this.siteNr = siteNr;
            this.roleNr = roleNr;
        }

        /// <summary>
        /// The role itself stays in the list even when its last link is removed. For example, role
        /// 3 with sites [10; 11], after removing 10, becomes role 3 with [11].
        /// </summary>
        public override RoleWithSites Invoke(RoleWithSites item)
        {
            if (item.userRoleId == roleNr)
                return new RoleWithSites(item.userRoleId, item.userRole, ListModule.Filter(new SiteLinkFilter(siteNr), item.siteUserRoleLinks));

            return item;
        }
    }

    /// <summary>
    /// Runs after the unlink request, inside transact. On success it removes the link from the
    /// cached role list; in both cases it lowers the saving flag.
    /// </summary>
    [Serializable]
    internal sealed class RemoveSiteContinuation : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;

        public int siteNr;

        public int roleNr;

        public FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result;

        [DebuggerNonUserCode]
        internal RemoveSiteContinuation(IComponentHook hook, int siteNr, int roleNr, FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result)
        {
            this.hook = hook;
            this.siteNr = siteNr;
            this.roleNr = roleNr;
            this.result = result;
        }

        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit _arg3)
        {
            // Tag 1 is Error; a failed request leaves the cached roles as they were.
            if (result.Tag != 1)
            {
                ChangeableValue<LoadingState<FSharpList<RoleWithSites>>> changeableValue = GetOrLoadRoleWithSites(hook);
                RemoveSiteFromRole mapping = new RemoveSiteFromRole(siteNr, roleNr);
                LoadingState<FSharpList<RoleWithSites>> state = GetOrLoadRoleWithSites(hook).Value;
                FSharpOption<FSharpList<RoleWithSites>> fSharpOption = state.Tag switch
                {
                    0 => null,
                    1 => null,
                    2 => FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Loaded)state).Item),
                    _ => FSharpOption<FSharpList<RoleWithSites>>.Some(((LoadingState<FSharpList<RoleWithSites>>.Reloading)state).Item),
                };
                FSharpList<RoleWithSites> empty = FSharpList<RoleWithSites>.Empty;
                FSharpList<RoleWithSites> items;
                if (fSharpOption != null)
                {
                    items = fSharpOption.Value;
                }
                else
                {
                    items = empty;
                }

                // Stores the mapped list as Loaded. With no list loaded, this is an empty Loaded
                // list.
                changeableValue.Value = LoadingState<FSharpList<RoleWithSites>>.NewLoaded(ListModule.Map(mapping, items));
            }

            ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(string.Concat("logistics-storage-client-", "IsSaving"), false).Value = false;
            return null;
        }
    }

    [Serializable]
    internal sealed partial class RemoveSiteHandler : FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>
    {
        /// <summary>
        /// The hook and both ids kept from ConfirmRemoveSiteFromRole until the dialog calls Invoke.
        /// </summary>
        public IComponentHook hook;

        public int siteNr;

        public int roleNr;

        [DebuggerNonUserCode]
        internal RemoveSiteHandler(IComponentHook hook, int siteNr, int roleNr)
        {
            this.hook = hook;
            this.siteNr = siteNr;
            this.roleNr = roleNr;
        }

        /// <summary>Unlinks the site from the role on the server, then from the cached role list.</summary>
        public override async Task<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg)
        {
            // The flag is raised before the request, in its own transaction.
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new SetFlagTrueLater { @this = GetIsSaving(hook) });
            AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClient>(hook.ServiceProvider);
            // For example, siteNr 10 and roleNr 3 send DELETE "/api/v1/Sites/10/Role/3".
            FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result = await http.Delete($"/api/v1/Sites/{siteNr}/Role/{roleNr}", null, null);
            // The continuation receives the same ids as the URL, so the cache edit matches the
            // server call.
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new RemoveSiteContinuation(hook, siteNr, roleNr, result));
        }
    }

    /// <summary>
    /// Dialog callback for ConfirmAddSiteToRole. roleName is kept so the continuation can add a
    /// role the cache does not contain yet.
    /// </summary>
    [Serializable]
    internal sealed class AddSiteHandler : FSharpFunc<Microsoft.FSharp.Core.Unit, Task<Microsoft.FSharp.Core.Unit>>
    {
        public IComponentHook hook;

        public int siteNr;

        public int roleNr;

        public string roleName;

        internal AddSiteHandler(IComponentHook hook, int siteNr, int roleNr, string roleName)
        {
            this.hook = hook;
            this.siteNr = siteNr;
            this.roleNr = roleNr;
            this.roleName = roleName;
        }

        /// <summary>Links the site to the role on the server, then in the cached role list.</summary>
        public override async Task<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg)
        {
            // The flag is raised before the request, in its own transaction.
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new SetFlagTrueOnce { @this = GetIsSaving(hook) });
            AppHttpClient http = DIComponentExtensions.GetMultipleServices<AppHttpClient>(hook.ServiceProvider);
            // POST to the same path as the unlink request; the action passed for the request
            // message does nothing, so the request is sent as the client builds it.
            FSharpResult<Microsoft.FSharp.Core.Unit, HttpError> result = await http.Post($"/api/v1/Sites/{siteNr}/Role/{roleNr}", FuncConvert.FromAction<System.Net.Http.HttpRequestMessage>(_ => { }), null, null);
            // Passing roleName lets the continuation create the role entry when it is missing from
            // the cached list.
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AddRoleContinuation(hook, siteNr, roleNr, roleName, result));
        }
    }
}
