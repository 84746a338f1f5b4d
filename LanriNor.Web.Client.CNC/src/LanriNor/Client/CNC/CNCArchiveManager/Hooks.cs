/*
 * Holds the CNC archive view's folder and file state in the share store and derives filtered views
 * of it for code that passes an IComponentHook. The Create* accessors address store entries by
 * uniqueKey plus a fixed suffix. The function objects further down reach the same entries by
 * calling those accessors again with the hook they captured, so they depend on being given the
 * same hook as the caller. An HTTP result becomes a LoadingState through ToDetailState or
 * ToFolderFilesState and then FilterFolderFiles; the setter objects write that state inside an
 * adaptive transaction. CreateFilteredFiles narrows the selected folder's files by the short codes
 * held in the file filter form, while the URL query carries the selected folder and local storage
 * carries the brief-view flag.
 */
namespace LanriNor.Client.CNC.CNCArchiveManager;

using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// Prefix of every share-store key built in this class. Each accessor appends its own suffix,
    /// so changing this value moves all of these entries to new keys at once.
    /// </summary>
    internal static string uniqueKey { [DebuggerNonUserCode] get => "6db4e7b7-b174-4bd0-b979-389455be653f"; }
    /// <summary>
    /// Key under which LoadFolderFilter reads the saved folder filter from the user configuration.
    /// It is a separate key space from the share-store keys built from uniqueKey.
    /// </summary>
    internal static string ncFoldersFilterKey { [DebuggerNonUserCode] get => "cnc-archive-ncfolders-filter"; }

    /// <summary>
    /// Folder filter form under uniqueKey + "NCFolderFilter", passing NCFolderFilter.DefaultValue
    /// as the initial value handed to CreateCVal.
    /// </summary>
    public static ChangeableValue<AdaptiveForm<NCFolderFilter, string>> CreateFolderFilterForm(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<AdaptiveForm<NCFolderFilter, string>>(uniqueKey + "NCFolderFilter", new AdaptiveForm<NCFolderFilter, string>(NCFolderFilter.DefaultValue));
    }

    /// <summary>
    /// File filter form under uniqueKey + "NCFileFilter", starting from an NCFileFilter built on an
    /// empty list of short codes. When the code list that reaches LoadedFilesFilter is empty, no
    /// file is dropped.
    /// </summary>
    public static ChangeableValue<AdaptiveForm<NCFileFilter, string>> CreateFileFilterForm(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<AdaptiveForm<NCFileFilter, string>>(uniqueKey + "NCFileFilter", new AdaptiveForm<NCFileFilter, string>(new NCFileFilter(Microsoft.FSharp.Collections.FSharpList<short>.Empty)));
    }

    /// <summary>
    /// Page of folder briefs under uniqueKey + "NCFolders", starting as NotStartYet.
    /// FolderPageLoader writes a Loaded page into this entry.
    /// </summary>
    public static ChangeableValue<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>> CreateFolderList(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>>(uniqueKey + "NCFolders", LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.NotStartYet);
    }

    /// <summary>
    /// Detail of the selected folder under uniqueKey + "SelectedNCFolderDetail", starting as
    /// NotStartYet. ResetFolderState sets it to Loading.
    /// </summary>
    public static ChangeableValue<LoadingState<NCFolderDetail>> CreateSelectedFolderDetail(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<LoadingState<NCFolderDetail>>(uniqueKey + "SelectedNCFolderDetail", LoadingState<NCFolderDetail>.NotStartYet);
    }

    /// <summary>
    /// Files of the selected folder, starting as NotStartYet. FilterFolderFilesByReversion maps
    /// over this entry, so each write here flows on into the value built by CreateFilteredFiles.
    /// </summary>
    public static ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> CreateSelectedFolderFiles(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>(uniqueKey + "SelectedNCFoldersFiles", LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NotStartYet);
    }
    
    /// <summary>
    /// List of file objects under uniqueKey + "SelectedNCFiles", starting empty. ResetFolderState
    /// clears it back to the empty list.
    /// </summary>
    public static ChangeableValue<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> CreateSelectedFiles(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>(uniqueKey + "SelectedNCFiles", Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>.Empty);
    }

    /// <summary>
    /// List of int values under uniqueKey + "CopiedNCFiles", starting empty. Unlike the entry
    /// above, it holds plain ints rather than NCFolderObjectFile objects.
    /// </summary>
    public static ChangeableValue<Microsoft.FSharp.Collections.FSharpList<int>> CreateCopiedFiles(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<Microsoft.FSharp.Collections.FSharpList<int>>(uniqueKey + "CopiedNCFiles", Microsoft.FSharp.Collections.FSharpList<int>.Empty);
    }

    /// <summary>
    /// Brief-view flag, false at start. SetupPersistence attaches SaveBriefViewSetting to this
    /// entry and queues LoadBriefViewTask for it.
    /// </summary>
    public static ChangeableValue<bool> CreateIsBriefView(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(uniqueKey + "IsBriefView", false);
    }

    /// <summary>
    /// Boolean flag under its own key, false at start.
    /// </summary>
    public static ChangeableValue<bool> CreatePreviewEverything(IComponentHook hook)
    {
        return LanriNor.Client.Share.Hooks.GetShareStore(hook).CreateCVal<bool>(uniqueKey + "PreviewEverything", false);
    }

    /// <summary>
    /// Linear membership test over an F# list. TailOrNull is null only on the empty list, so the
    /// loop visits each element once and compares its head with currentV. Example: currentV 2
    /// against [1; 2] returns true on the second step, and an empty list returns false at once. The
    /// context argument takes no part in the result.
    /// </summary>
    internal static bool ContainsVersion<T>(short currentV, T context, Microsoft.FSharp.Collections.FSharpList<short> versions)
    {
        while (versions.TailOrNull != null)
        {
            if (currentV == versions.HeadOrDefault)
            {
                return true;
            }

            versions = versions.TailOrNull;
        }

        return false;
    }

    /// <summary>
    /// The same walk as ContainsVersion, used by VersionMatchFilterChecked for Reloading states.
    /// Loaded and Reloading lists are matched by these two copies, so changing the rule in only one
    /// of them makes the two states disagree.
    /// </summary>
    internal static bool ContainsVersionChecked<T>(short currentV, T context, Microsoft.FSharp.Collections.FSharpList<short> versions)
    {
        while (versions.TailOrNull != null)
        {
            if (currentV == versions.HeadOrDefault)
            {
                return true;
            }

            versions = versions.TailOrNull;
        }

        return false;
    }
    
    /// <summary>
    /// Binds over the file filter form. Each time the form changes, FileFilterBinder builds a new
    /// inner value from the form's code list. That inner value maps the selected folder's files
    /// through LoadedFilesFilter. The result is Loading, a Loaded or Reloading list narrowed by
    /// code, or NotStartYet.
    /// </summary>
    public static IAdaptiveValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> CreateFilteredFiles(IComponentHook hook)
    {
        return AValModule.bind<AdaptiveForm<NCFileFilter, string>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>(new Hooks.FileFilterBinder(hook), CreateFileFilterForm(hook));
    }

    /// <summary>
    /// Loads the saved folder filter from user config under ncFoldersFilterKey. reload falls back
    /// to false and onFinished to IgnoreFinished, so both are always passed on as Some; the last
    /// argument is passed as null.
    /// </summary>
    public static IAdaptiveValue<LoadingState<NCFolderFilter>> LoadFolderFilter(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload, [OptionalArgument] FSharpOption<FSharpFunc<FSharpOption<NCFolderFilter>, Unit>> onFinished)
    {
        return LanriNor.Client.Components.Hooks_Config.UseUserConfig<NCFolderFilter>(hook, ncFoldersFilterKey, FSharpOption<bool>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<bool>(reload, false)), FSharpOption<FSharpFunc<FSharpOption<NCFolderFilter>, Unit>>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<FSharpFunc<FSharpOption<NCFolderFilter>, Unit>>(onFinished, Hooks.IgnoreFinished.Instance)), null);
    }

    /// <summary>
    /// Maps a folder-detail request outcome to a state. An Error becomes NotStartYet, so the
    /// HttpError itself does not reach the state; Ok becomes Loaded with the detail. A failed load
    /// therefore looks the same as one that never started.
    /// </summary>
    internal static LoadingState<NCFolderDetail> ToDetailState(Microsoft.FSharp.Core.FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError> x)
    {
        if (x.IsError)
        {
            return LoadingState<NCFolderDetail>.NotStartYet;
        }

        return LoadingState<NCFolderDetail>.NewLoaded(x.ResultValue);
    }

    /// <summary>
    /// Same mapping for a page of folder files: Error becomes NotStartYet and Ok becomes Loaded
    /// with the OData page. FolderFilesStateMapper passes this result straight into
    /// FilterFolderFiles.
    /// </summary>
    internal static LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>> ToFolderFilesState(Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError> x)
    {
        if (x.IsError)
        {
            return LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>>.NotStartYet;
        }

        return LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>>.NewLoaded(x.ResultValue);
    }

    /// <summary>
    /// Turns a state carrying an OData page into a state carrying a plain list. Only files that the
    /// four read flags allow are kept, and the list is sorted by file name. Loading stays Loading,
    /// and every state other than Loaded or Reloading ends as NotStartYet.
    /// </summary>
    internal static LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> FilterFolderFiles(bool canReadEditFile, bool canReadReleaseFile, bool canReadLockFile, bool canReadArchieveFile, LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>> state)
    {
        if (state.IsLoading)
        {
            return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Loading;
        }

        // Loaded: filter first, then sort. F# compares strings ordinally and SortBy is stable, so
        // "B.nc" sorts before "a.nc", and equal names keep the server's order.
        if (state is LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>>.Loaded loaded)
        {
            var result = loaded.Item;
            return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewLoaded(Microsoft.FSharp.Collections.ListModule.SortBy<NCFolderObjectFile, string>(Hooks.FileNameSelector.Instance, Microsoft.FSharp.Collections.ListModule.Filter<NCFolderObjectFile>(new Hooks.ReadableFileFilter(canReadEditFile, canReadReleaseFile, canReadLockFile, canReadArchieveFile), result.Value)));
        }

        // Reloading keeps showing its earlier page while the new one loads, so it gets the same
        // rule through the Alt copies and stays Reloading instead of turning into Loaded.
        if (state is LoadingState<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>>.Reloading reloading)
        {
            var result = reloading.Item;
            return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewReloading(Microsoft.FSharp.Collections.ListModule.SortBy<NCFolderObjectFile, string>(Hooks.FileNameSortKey.Instance, Microsoft.FSharp.Collections.ListModule.Filter<NCFolderObjectFile>(new Hooks.ReadableFileFilterAlt(canReadEditFile, canReadReleaseFile, canReadLockFile, canReadArchieveFile), result.Value)));
        }

        return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NotStartYet;
    }

    /// <summary>
    /// Reads the selected folder number from the query parameter "selectedNCFolder" of the current
    /// absolute URI. A missing parameter or a value that is not an int gives None.
    /// </summary>
    public static QueryValue<Microsoft.FSharp.Core.FSharpOption<int>> ReadSelectedFolderQuery(IComponentHook hook)
    {
        var navigationManager = hook.ServiceProvider.GetService<NavigationManager>();
        Microsoft.Extensions.Primitives.StringValues text;
        text = default(Microsoft.Extensions.Primitives.StringValues);
        Microsoft.FSharp.Core.FSharpOption<int> selectedFolder = null;
        // ParseQuery yields StringValues. With a repeated parameter, ToString joins the values
        // with commas, for example "3,4", which int.TryParse rejects, so the result falls back to
        // None.
        if (QueryHelpers.ParseQuery(navigationManager.ToAbsoluteUri(navigationManager.Uri).Query).TryGetValue("selectedNCFolder", out text))
        {
            if (int.TryParse(text.ToString(), out var folderNr))
            {
                selectedFolder = Microsoft.FSharp.Core.FSharpOption<int>.Some(folderNr);
            }
        }

        // Wraps the result in a QueryValue: Some with the folder number, or None when none was
        // found.
        return new QueryValue<Microsoft.FSharp.Core.FSharpOption<int>>(selectedFolder);
    }

    /// <summary>
    /// Navigates to the current URI with "selectedNCFolder" set to the given number, which
    /// ReadSelectedFolderQuery then reads back. GetUriWithQueryParameters keeps the other query
    /// parameters and replaces an existing value for this one.
    /// </summary>
    public static void NavigateToFolder(IComponentHook hook, int selectedNCFolderNr)
    {
        var navigationManager = hook.ServiceProvider.GetService<NavigationManager>();
        // forceLoad false and replace false: Blazor navigates on the client without reloading the
        // page and adds a new history entry.
        navigationManager.NavigateTo(navigationManager.GetUriWithQueryParameters(Microsoft.FSharp.Core.ExtraTopLevelOperators.CreateReadOnlyDictionary<string, object>(Microsoft.FSharp.Collections.FSharpList<Tuple<string, object>>.Cons(new System.Tuple<string, object>("selectedNCFolder", (object)selectedNCFolderNr), Microsoft.FSharp.Collections.FSharpList<Tuple<string, object>>.Empty))), false, false);
    }

    /// <summary>
    /// Links the brief-view flag to browser local storage. A save callback is attached to the flag,
    /// and a load task is queued for after the first render.
    /// </summary>
    public static void SetupPersistence(IComponentHook hook)
    {
        var localStorage = Fun.Blazor.DIComponentExtensions.GetMultipleServices<Blazored.LocalStorage.ILocalStorageService>(hook.ServiceProvider);
        // AddLazyCallback registers SaveBriefViewSetting on the brief-view entry. Handing the
        // returned disposable to hook.AddDispose ends the subscription together with the hook.
        hook.AddDispose(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<bool>(CreateIsBriefView(hook), new Hooks.SaveBriefViewSetting(localStorage)));
        // LoadBriefViewTask is queued to run once after the component's first render, holding the
        // same hook and local storage service.
        hook.AddFirstAfterRenderTask(new Hooks.LoadBriefViewTask(hook, localStorage));
    }
    /// <summary>
    /// Predicate used on Loaded lists. It derives one short state code per file and keeps the file
    /// only when that code is in ReversionCodes.
    /// </summary>
    internal sealed class VersionMatchFilter: FSharpFunc<NCFolderObjectFile, bool>
    {
        public FSharpList<short> ReversionCodes;
        [DebuggerNonUserCode]
        internal VersionMatchFilter (FSharpList<short> reversionCodes)
        {
            this.ReversionCodes = reversionCodes;
        }
        public override bool Invoke(NCFolderObjectFile x)
        {
            // The object type's EnableRctool flag only matters when the file has no records in
            // RcncobjectsFiles.
            bool isEditing = x.NcobjectsFilesNrNavigation.NcobjectTypeNrNavigation.EnableRctool;
            var reversions = x.NcobjectsFilesNrNavigation.RcncobjectsFiles;
            short state;
            // With records, the head record's changeToState decides the code, and 0 is used when
            // it is null. Example: head changeToState 3 and codes [3] keep the file; a null
            // changeToState keeps it only if 0 is in the list.
            if (reversions.TailOrNull != null)
            {
                var changeToState = reversions.HeadOrDefault.changeToState;
                state = changeToState != null ? changeToState.Value : (short)0;
            }
            else
            {
                // Without records, the code is 1 when EnableRctool is set and 0 otherwise. Example
                // with codes [1]: a tool-enabled file without records is kept, and any other file
                // without records is dropped. ReadableFileFilter treats a file with no records
                // differently, by the edit-read flag alone.
                state = isEditing ? (short)1 : (short)0;
            }

            return Hooks.ContainsVersion<short>(state, state, ReversionCodes);
        }
    }
    /// <summary>
    /// Same derivation as VersionMatchFilter, applied to Reloading lists through
    /// ContainsVersionChecked.
    /// </summary>
    internal sealed class VersionMatchFilterChecked: FSharpFunc<NCFolderObjectFile, bool>
    {
        public FSharpList<short> ReversionCodes;
        [DebuggerNonUserCode]
        internal VersionMatchFilterChecked (FSharpList<short> reversionCodes)
        {
            this.ReversionCodes = reversionCodes;
        }
        public override bool Invoke(NCFolderObjectFile x)
        {
            bool isEditing = x.NcobjectsFilesNrNavigation.NcobjectTypeNrNavigation.EnableRctool;
            var reversions = x.NcobjectsFilesNrNavigation.RcncobjectsFiles;
            short state;
            if (reversions.TailOrNull != null)
            {
                var changeToState = reversions.HeadOrDefault.changeToState;
                state = changeToState != null ? changeToState.Value : (short)0;
            }
            else
            {
                state = isEditing ? (short)1 : (short)0;
            }

            return Hooks.ContainsVersionChecked<short>(state, state, ReversionCodes);
        }
    }
    /// <summary>
    /// Maps the selected folder's file state by ReversionCodes. Loading stays Loading, and any
    /// state other than Loaded or Reloading becomes NotStartYet.
    /// </summary>
    internal sealed class LoadedFilesFilter: FSharpFunc<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>
    {
        public FSharpList<short> ReversionCodes;
        [DebuggerNonUserCode]
        internal LoadedFilesFilter (FSharpList<short> reversionCodes)
        {
            this.ReversionCodes = reversionCodes;
        }
        public override LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> Invoke(LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> state)
        {
            if (state.IsLoading)
            {
                return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Loading;
            }

            if (state is LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Loaded loaded)
            {
                var files = loaded.Item;

                Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile> filtered;
                // An empty code list keeps every file unchanged. Without this check,
                // ContainsVersion would return false for each file and an empty filter would hide
                // the whole folder.
                if (ReversionCodes.TailOrNull == null)
                {
                    filtered = files;
                } else
                {
                    filtered = Microsoft.FSharp.Collections.ListModule.Filter<NCFolderObjectFile>(new Hooks.VersionMatchFilter(ReversionCodes), files);
                }

                return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewLoaded(filtered);
            }

            // Reloading applies the same code rule through the Checked copy and stays Reloading,
            // so the earlier list remains visible while loading.
            if (state is LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Reloading reloading)
            {
                var files = reloading.Item;

                Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile> filtered;
                if (ReversionCodes.TailOrNull == null)
                {
                    filtered = files;
                } else
                {
                    filtered = Microsoft.FSharp.Collections.ListModule.Filter<NCFolderObjectFile>(new Hooks.VersionMatchFilterChecked(ReversionCodes), files);
                }

                return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewReloading(filtered);
            }

            return LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NotStartYet;
        }
    }
    /// <summary>
    /// Inner function of the bind in FileFilterBinder. Each new code list yields a fresh map over
    /// the selected folder's files using that list.
    /// </summary>
    internal sealed class FilterFolderFilesByReversion: FSharpFunc<Microsoft.FSharp.Collections.FSharpList<short>, IAdaptiveValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>>
    {
        public IComponentHook hook;
        [DebuggerNonUserCode]
        internal FilterFolderFilesByReversion (IComponentHook hook)
        {
            this.hook = hook;
        }
        public override IAdaptiveValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> Invoke(Microsoft.FSharp.Collections.FSharpList<short> reversionCodes)
        {
            // Reaches the selected-files entry again through its accessor with the captured hook,
            // rather than holding a reference to it.
            var folderFiles = Hooks.CreateSelectedFolderFiles(hook);
            return AValModule.map<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>(new Hooks.LoadedFilesFilter(reversionCodes), folderFiles);
        }
    }
    /// <summary>
    /// Bind function over the file filter form, holding the hook so the inner value can reach the
    /// share store.
    /// </summary>
    internal sealed class FileFilterBinder: FSharpFunc<AdaptiveForm<NCFileFilter, string>, IAdaptiveValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>>
    {
        public IComponentHook hook;
        [DebuggerNonUserCode]
        internal FileFilterBinder (IComponentHook hook)
        {
            this.hook = hook;
        }
        public override IAdaptiveValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> Invoke(AdaptiveForm<NCFileFilter, string> filter)
        {
            // UseFieldValue turns one list field of the form, chosen by the serialized quotation,
            // into an adaptive value. The bind hands each new value of that field to
            // FilterFolderFilesByReversion. The quotation must keep naming a FSharpList<short>
            // field of NCFileFilter, because the cast expects that type.
            return AValModule.bind<Microsoft.FSharp.Collections.FSharpList<short>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>(new Hooks.FilterFolderFilesByReversion(hook), filter.UseFieldValue<Microsoft.FSharp.Collections.FSharpList<short>>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<NCFileFilter, Microsoft.FSharp.Collections.FSharpList<short>>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<NCFileFilter, Microsoft.FSharp.Collections.FSharpList<short>>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(Hooks), new Type[] { typeof(NCFileFilter), typeof(Func<,>), typeof(FSharpList<>), typeof(short), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 7, 82, 67, 83, 116, 97, 116, 101, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 1, 55, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 78, 67, 92, 67, 78, 67, 65, 114, 99, 104, 105, 118, 101, 77, 97, 110, 97, 103, 101, 114, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 9, 1, 1, 1, 2, 8, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 12, 12, 1, 1, 2, 8, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 39, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 10, 1, 0, 0, 0, 1, 0, 20, 59, 1, 1, 2, 10, 1, 0, 0, 0, 0, 0, 0 })))));
        }
    }
    /// <summary>
    /// Default onFinished for LoadFolderFilter: it ignores the loaded filter and returns unit, with
    /// the shared Instance used for every call.
    /// </summary>
    internal sealed class IgnoreFinished: FSharpFunc<FSharpOption<NCFolderFilter>, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerNonUserCode]
        internal IgnoreFinished ()
        {
        }
        public override Microsoft.FSharp.Core.Unit Invoke(FSharpOption<NCFolderFilter> filter)
        {
            return null;
        }
        internal static readonly Hooks.IgnoreFinished Instance = new Hooks.IgnoreFinished();
    }
    internal sealed class ResetFolderBriefState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>> @this;
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            var target = this.@this;
            var current = target.Value;
            LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> next;
            if (current is LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Loaded loaded)
            {
                next = LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.NewReloading(loaded.Item);
            }
            else if (current is LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Reloading reloading)
            {
                next = LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.NewReloading(reloading.Item);
            }
            else
            {
                next = LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.Loading;
            }

            // The new state is written in a single assignment, after the next state has been
            // worked out from the current one.
            target.Value = next;
            return null;
        }
    }
    /// <summary>
    /// Identity on optional strings: returns its argument unchanged, None included, through a
    /// shared Instance.
    /// </summary>
    internal sealed class IdentityOptionString: FSharpFunc<FSharpOption<string>, FSharpOption<string>>
    {
        [DebuggerNonUserCode]
        internal IdentityOptionString ()
        {
        }
        public override FSharpOption<string> Invoke(FSharpOption<string> x)
        {
            return x;
        }
        internal static readonly Hooks.IdentityOptionString Instance = new Hooks.IdentityOptionString();
    }
    /// <summary>
    /// Forwards an int to Inner and returns Inner's string unchanged.
    /// </summary>
    internal sealed class IntToStringFunction: FSharpFunc<int, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<int, string> Inner;
        [DebuggerNonUserCode]
        internal IntToStringFunction (FSharpFunc<int, string> inner)
        {
            this.Inner = inner;
        }
        public override string Invoke(int value)
        {
            return this.Inner.Invoke(value);
        }
    }
    /// <summary>
    /// Last link of the curried string chain: forwards the final string to Inner and returns the
    /// result.
    /// </summary>
    internal sealed class StringFunction1: FSharpFunc<string, string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, string> Inner;
        [DebuggerNonUserCode]
        internal StringFunction1 (FSharpFunc<string, string> inner)
        {
            this.Inner = inner;
        }
        public override string Invoke(string value)
        {
            return this.Inner.Invoke(value);
        }
    }
    /// <summary>
    /// Curried wrapper over two string arguments. It applies the first string to Inner and wraps
    /// the partial function in StringFunction1, so the next call also passes through a wrapper.
    /// StringFunction3 to StringFunction8 repeat this one level higher each. Example:
    /// StringFunction3(f).Invoke("a").Invoke("b").Invoke("c") equals f("a")("b")("c").
    /// </summary>
    internal sealed class StringFunction2: FSharpFunc<string, FSharpFunc<string, string>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, string>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction2 (FSharpFunc<string, FSharpFunc<string, string>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, string> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction1(next);
        }
    }
    internal sealed class StringFunction3: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction3 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction2(next);
        }
    }
    internal sealed class StringFunction4: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction4 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction3(next);
        }
    }
    internal sealed class StringFunction5: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction5 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction4(next);
        }
    }
    internal sealed class StringFunction6: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction6 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction5(next);
        }
    }
    internal sealed class StringFunction7: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction7 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction6(next);
        }
    }
    /// <summary>
    /// Top of the chain: takes eight strings one at a time, and each Invoke peels one level, down
    /// to StringFunction1 for the last string.
    /// </summary>
    internal sealed class StringFunction8: FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>>> Inner;
        [DebuggerNonUserCode]
        internal StringFunction8 (FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>>> inner)
        {
            this.Inner = inner;
        }
        public override FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>>>>> Invoke(string value)
        {
            var next = this.Inner.Invoke(value);
            return new Hooks.StringFunction7(next);
        }
    }
    /// <summary>
    /// Applies a fetched page of folder briefs. It stores the page in the list entry, records the
    /// page number in the filter form, and can start loading the page's first folder.
    /// </summary>
    internal sealed class FolderPageLoader: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;
        public bool selectFirstOne;
        public AdaptiveForm<NCFolderFilter, string> filterForm;
        public int page;
        public AppHttpClientExtensions.ODataResult<NCFolderBrief> BriefPage;
        [DebuggerNonUserCode]
        internal FolderPageLoader (IComponentHook hook, bool selectFirstOne, AdaptiveForm<NCFolderFilter, string> filterForm, int page, AppHttpClientExtensions.ODataResult<NCFolderBrief> briefPage)
        {
            this.hook = hook;
            this.selectFirstOne = selectFirstOne;
            this.filterForm = filterForm;
            this.page = page;
            this.BriefPage = briefPage;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Writes the page as Loaded, replacing whatever Loading or Reloading state the list
            // entry held.
            Hooks.CreateFolderList(hook).Value = LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.NewLoaded(BriefPage);
            // UseFieldSetter returns a setter for one int field of the form, chosen by the
            // serialized quotation, and invoking it with page stores the page number. The
            // quotation must keep naming an int field of NCFolderFilter.
            filterForm.UseFieldSetter<int>(Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<NCFolderFilter, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<NCFolderFilter, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(Hooks), new Type[] { typeof(NCFolderFilter), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 4, 80, 97, 103, 101, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 78, 67, 92, 67, 78, 67, 65, 114, 99, 104, 105, 118, 101, 77, 97, 110, 97, 103, 101, 114, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 128, 156, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 46, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128, 156, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 63, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0 })))).Invoke(page);
            // Only when selectFirstOne is true and the page is not empty does the first folder's
            // Nr go to LoadFolder. On an empty page, or when the flag is false, the selection is
            // left as it was.
            if (selectFirstOne)
            {
                var folders = BriefPage.Value;
                if (folders.TailOrNull != null)
                {
                    var firstFolder = folders.HeadOrDefault;
                    // The value returned by LoadFolder is held only in a local variable, and
                    // Invoke returns without waiting for it.
                    var loadTask = Hooks.LoadFolder(hook, firstFolder.Nr);
                    return null;
                }

                return null;
            } else
            {
                return null;
            }
        }
    }
    internal sealed class AssignBriefState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>> @this;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>> State;
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.@this.Value = this.State;
            return null;
        }
    }
    /// <summary>
    /// Clears the per-folder state in three writes: detail becomes Loading, files become Loaded
    /// with an empty list, and the file selection becomes empty.
    /// </summary>
    internal sealed class ResetFolderState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public IComponentHook hook;
        [DebuggerNonUserCode]
        internal ResetFolderState (IComponentHook hook)
        {
            this.hook = hook;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            Hooks.CreateSelectedFolderDetail(hook).Value = LoadingState<NCFolderDetail>.Loading;
            // The files entry is set to Loaded empty rather than Loading, so LoadedFilesFilter
            // gives an empty Loaded list and the filtered view shows no files instead of a loading
            // state.
            Hooks.CreateSelectedFolderFiles(hook).Value = LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewLoaded(Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>.Empty);
            Hooks.CreateSelectedFiles(hook).Value = Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>.Empty;
            return null;
        }
    }
    /// <summary>
    /// Transaction body that assigns NewState to the captured detail value; FolderDetailSetter runs
    /// it inside transact.
    /// </summary>
    internal sealed class AssignFolderDetailState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<NCFolderDetail>> objectArg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public LoadingState<NCFolderDetail> NewState;
        [DebuggerNonUserCode]
        internal AssignFolderDetailState (ChangeableValue<LoadingState<NCFolderDetail>> objectArg, LoadingState<NCFolderDetail> newState)
        {
            this.objectArg = objectArg;
            this.NewState = newState;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.objectArg.Value = this.NewState;
            return null;
        }
    }
    /// <summary>
    /// Writes a detail state through TransactionModule.transact, so adaptive values that depend on
    /// the entry see the write as one change.
    /// </summary>
    internal sealed class FolderDetailSetter: FSharpFunc<LoadingState<NCFolderDetail>, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<NCFolderDetail>> objectArg;
        [DebuggerNonUserCode]
        internal FolderDetailSetter (ChangeableValue<LoadingState<NCFolderDetail>> objectArg)
        {
            this.objectArg = objectArg;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(LoadingState<NCFolderDetail> newState)
        {
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new Hooks.AssignFolderDetailState(objectArg, newState));
        }
    }
    /// <summary>
    /// Composes ToDetailState with a setter: a request outcome becomes NotStartYet or Loaded, and
    /// the result goes to func2, which returns unit.
    /// </summary>
    internal sealed class FolderDetailResultHandler: FSharpFunc<Microsoft.FSharp.Core.FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError>, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<LoadingState<NCFolderDetail>, Microsoft.FSharp.Core.Unit> func2;
        [DebuggerNonUserCode]
        internal FolderDetailResultHandler (FSharpFunc<LoadingState<NCFolderDetail>, Microsoft.FSharp.Core.Unit> func2)
        {
            this.func2 = func2;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError> x)
        {
            return this.func2.Invoke(Hooks.ToDetailState(x));
        }
    }
    /// <summary>
    /// Same Reloading rule as ResetFolderBriefState, for the selected folder's files: Loaded and
    /// Reloading keep their list as Reloading, and anything else becomes Loading.
    /// </summary>
    internal sealed class ResetFolderFilesState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> @this;
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            var target = this.@this;
            var current = target.Value;
            LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> next;
            if (current is LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Loaded loaded)
            {
                next = LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewReloading(loaded.Item);
            }
            else if (current is LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Reloading reloading)
            {
                next = LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.NewReloading(reloading.Item);
            }
            else
            {
                next = LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>.Loading;
            }

            target.Value = next;
            return null;
        }
    }
    /// <summary>
    /// Builds one OData equality condition between a file property and FolderNumber, appending it
    /// to a StringBuilder passed in.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FolderNumberFilterBuilder
    {
        public int FolderNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ODataAndFilterBuilder<NCFolderObjectFile> FilterBuilder;
        public FolderNumberFilterBuilder(int folderNumber, ODataAndFilterBuilder<NCFolderObjectFile> filterBuilder)
        {
            this.FolderNumber = folderNumber;
            this.FilterBuilder = filterBuilder;
        }
        internal StringBuilder Invoke(StringBuilder sb)
        {
            // The deserialized quotation selects an int property of NCFolderObjectFile. It is
            // converted to a LINQ expression only so that getExpressionName can read the property
            // name used in the query text.
            var folderNumberExpression = Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<NCFolderObjectFile, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Cast<Func<NCFolderObjectFile, int>>(Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(Hooks), new Type[] { typeof(NCFolderObjectFile), typeof(Func<,>), typeof(int), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>) }, Array.Empty<Type>(), Array.Empty<Microsoft.FSharp.Quotations.FSharpExpr>(), new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 120, 1, 10, 78, 99, 102, 111, 108, 100, 101, 114, 78, 114, 1, 1, 51, 1, 1, 52, 1, 1, 53, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 90, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 67, 78, 67, 92, 67, 78, 67, 65, 114, 99, 104, 105, 118, 101, 77, 97, 110, 97, 103, 101, 114, 92, 72, 111, 111, 107, 115, 46, 102, 115, 0, 128, 211, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 2, 4, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 5, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 0, 1, 0, 12, 9, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 7, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 7, 1, 0, 0, 0, 1, 0, 20, 128, 213, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 31, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 128, 213, 1, 1, 2, 3, 1, 0, 0, 0, 1, 0, 20, 54, 1, 1, 2, 3, 1, 0, 0, 0, 0, 0, 0 })));
            var folderNumber = (object)this.FolderNumber;
            // EQ with emptyFilterCombinator builds the condition comparing that property with the
            // boxed FolderNumber. Invoking the result on sb appends the condition, and the same
            // StringBuilder is returned.
            return this.FilterBuilder.EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, Fun.OData.Query.Internal.Utils.getExpressionName(folderNumberExpression), folderNumber).Invoke(sb);
        }
    }
    /// <summary>
    /// Sort key for Loaded lists in FilterFolderFiles: the file name from the file's navigation
    /// record.
    /// </summary>
    internal sealed class FileNameSelector: FSharpFunc<NCFolderObjectFile, string>
    {
        [DebuggerNonUserCode]
        internal FileNameSelector ()
        {
        }
        public override string Invoke(NCFolderObjectFile x)
        {
            return x.NcobjectsFilesNrNavigation.FileName;
        }
        internal static readonly Hooks.FileNameSelector Instance = new Hooks.FileNameSelector();
    }
    /// <summary>
    /// Read-rights predicate. The head record's changeToState picks one of the four flags: 1 edit,
    /// 2 release, 3 lock, 4 archive. Example: head code 2 with canReadReleaseFile false hides the
    /// file.
    /// </summary>
    internal sealed class ReadableFileFilter: FSharpFunc<NCFolderObjectFile, bool>
    {
        public bool canReadEditFile;
        public bool canReadReleaseFile;
        public bool canReadLockFile;
        public bool canReadArchieveFile;
        [DebuggerNonUserCode]
        internal ReadableFileFilter (bool canReadEditFile, bool canReadReleaseFile, bool canReadLockFile, bool canReadArchieveFile)
        {
            this.canReadEditFile = canReadEditFile;
            this.canReadReleaseFile = canReadReleaseFile;
            this.canReadLockFile = canReadLockFile;
            this.canReadArchieveFile = canReadArchieveFile;
        }
        public override bool Invoke(NCFolderObjectFile file)
        {
            var reversions = file.NcobjectsFilesNrNavigation.RcncobjectsFiles;
            // No records at all: the file counts as an edit file, so only canReadEditFile decides.
            if (reversions.TailOrNull == null)
            {
                return canReadEditFile;
            }

            var changeToState = reversions.HeadOrDefault.changeToState;

            if (changeToState != null)
            {
                switch (changeToState.Value)
                {
                    case 1:
                        return canReadEditFile;

                    case 2:
                        return canReadReleaseFile;

                    case 3:
                        return canReadLockFile;

                    case 4:
                        return canReadArchieveFile;
                }
            }

            // A null changeToState, or a code outside 1 to 4, always hides the file, whatever the
            // flags are.
            return false;
        }
    }
    /// <summary>
    /// Sort key for Reloading lists; it returns the same file name as FileNameSelector, so both
    /// states sort alike.
    /// </summary>
    internal sealed class FileNameSortKey: FSharpFunc<NCFolderObjectFile, string>
    {
        [DebuggerNonUserCode]
        internal FileNameSortKey ()
        {
        }
        public override string Invoke(NCFolderObjectFile x)
        {
            return x.NcobjectsFilesNrNavigation.FileName;
        }
        internal static readonly Hooks.FileNameSortKey Instance = new Hooks.FileNameSortKey();
    }
    /// <summary>
    /// Copy of ReadableFileFilter used for Reloading lists. Any rule change has to be made in both
    /// classes, or Loaded and Reloading lists will show different files.
    /// </summary>
    internal sealed class ReadableFileFilterAlt: FSharpFunc<NCFolderObjectFile, bool>
    {
        public bool canReadEditFile;
        public bool canReadReleaseFile;
        public bool canReadLockFile;
        public bool canReadArchieveFile;
        [DebuggerNonUserCode]
        internal ReadableFileFilterAlt (bool canReadEditFile, bool canReadReleaseFile, bool canReadLockFile, bool canReadArchieveFile)
        {
            this.canReadEditFile = canReadEditFile;
            this.canReadReleaseFile = canReadReleaseFile;
            this.canReadLockFile = canReadLockFile;
            this.canReadArchieveFile = canReadArchieveFile;
        }
        public override bool Invoke(NCFolderObjectFile file)
        {
            var reversions = file.NcobjectsFilesNrNavigation.RcncobjectsFiles;
            if (reversions.TailOrNull == null)
            {
                return canReadEditFile;
            }

            var changeToState = reversions.HeadOrDefault.changeToState;

            if (changeToState != null)
            {
                switch (changeToState.Value)
                {
                    case 1:
                        return canReadEditFile;

                    case 2:
                        return canReadReleaseFile;

                    case 3:
                        return canReadLockFile;

                    case 4:
                        return canReadArchieveFile;
                }
            }

            return false;
        }
    }
    /// <summary>
    /// Captures the four read flags and turns a folder-files request outcome into a filtered,
    /// sorted list state. An Error result passes through as NotStartYet.
    /// </summary>
    internal sealed class FolderFilesStateMapper: FSharpFunc<Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>>
    {
        public bool canReadEditFile;
        public bool canReadReleaseFile;
        public bool canReadLockFile;
        public bool canReadArchieveFile;
        [DebuggerNonUserCode]
        internal FolderFilesStateMapper (bool canReadEditFile, bool canReadReleaseFile, bool canReadLockFile, bool canReadArchieveFile)
        {
            this.canReadEditFile = canReadEditFile;
            this.canReadReleaseFile = canReadReleaseFile;
            this.canReadLockFile = canReadLockFile;
            this.canReadArchieveFile = canReadArchieveFile;
        }
        public override LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> Invoke(Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError> x)
        {
            // Order matters here: ToFolderFilesState first turns the Result into a state, and only
            // then can FilterFolderFiles filter and sort it.
            return Hooks.FilterFolderFiles(canReadEditFile, canReadReleaseFile, canReadLockFile, canReadArchieveFile, Hooks.ToFolderFilesState(x));
        }
    }
    /// <summary>
    /// Transaction body that assigns NewState to the captured file-list value.
    /// </summary>
    internal sealed class AssignFolderFilesState: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> objectArg;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> NewState;
        [DebuggerNonUserCode]
        internal AssignFolderFilesState (ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> objectArg, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> newState)
        {
            this.objectArg = objectArg;
            this.NewState = newState;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.objectArg.Value = this.NewState;
            return null;
        }
    }
    /// <summary>
    /// Writes a file-list state inside TransactionModule.transact, so dependents such as the value
    /// from CreateFilteredFiles update once per write.
    /// </summary>
    internal sealed class FolderFilesSetter: FSharpFunc<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> objectArg;
        [DebuggerNonUserCode]
        internal FolderFilesSetter (ChangeableValue<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> objectArg)
        {
            this.objectArg = objectArg;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>> newState)
        {
            return TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new Hooks.AssignFolderFilesState(objectArg, newState));
        }
    }
    /// <summary>
    /// Pipeline for a folder-files request outcome: func1 maps the result to a list state, and
    /// func2 stores that state.
    /// </summary>
    internal sealed class FolderFilesResultHandler: FSharpFunc<Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError>, Microsoft.FSharp.Core.Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> func1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>, Microsoft.FSharp.Core.Unit> func2;
        [DebuggerNonUserCode]
        internal FolderFilesResultHandler (FSharpFunc<Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError>, LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>> func1, FSharpFunc<LoadingState<Microsoft.FSharp.Collections.FSharpList<NCFolderObjectFile>>, Microsoft.FSharp.Core.Unit> func2)
        {
            this.func1 = func1;
            this.func2 = func2;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.FSharpResult<AppHttpClientExtensions.ODataResult<NCFolderObjectFile>, AppHttpClientExtensions.HttpError> x)
        {
            return this.func2.Invoke(this.func1.Invoke(x));
        }
    }
    /// <summary>
    /// Stores the brief-view flag in local storage under "NCFolderBriefView". The returned
    /// ValueTask is only held in a local variable, so Invoke returns unit without waiting for the
    /// write.
    /// </summary>
    internal sealed class SaveBriefViewSetting: FSharpFunc<bool, Microsoft.FSharp.Core.Unit>
    {
        public Blazored.LocalStorage.ILocalStorageService localStorage;
        [DebuggerNonUserCode]
        internal SaveBriefViewSetting (Blazored.LocalStorage.ILocalStorageService localStorage)
        {
            this.localStorage = localStorage;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(bool isBriefView)
        {
            System.Threading.Tasks.ValueTask saveTask = this.localStorage.SetItemAsync<bool>("NCFolderBriefView", isBriefView, default(CancellationToken));
            return null;
        }
    }
    internal sealed class AssignBriefValue: FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public bool Value;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ChangeableValue<bool> @this;
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.@this.Value = this.Value;
            return null;
        }
    }
    internal sealed partial class LoadBriefViewTask: FSharpFunc<Microsoft.FSharp.Core.Unit, Task>
    {
        /// <summary>
        /// Hook and local storage service captured for the after-render task that SetupPersistence
        /// queues.
        /// </summary>
        public IComponentHook hook;
        public Blazored.LocalStorage.ILocalStorageService localStorage;
        [DebuggerNonUserCode]
        internal LoadBriefViewTask (IComponentHook hook, Blazored.LocalStorage.ILocalStorageService localStorage)
        {
            this.hook = hook;
            this.localStorage = localStorage;
        }
    }
}
