namespace LanriNor.Client.CNC.CNCArchiveManager;

using System;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share;
using LanriNor.Share.CNC;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

// The CNC archive's loads that Hooks lost (written from their callers and the closures beside
// them): the folder page of the filter, a folder's detail and its files, and their reloads.
public static partial class Hooks
{
    static CNCApi cncApi(IComponentHook hook) => hook.ServiceProvider.GetRequiredService<CNCApi>();

    static FSharpList<Query> queries(params Query[] items) => ListModule.OfSeq(items);

    static Query expand(params string[] names) =>
        Query.NewExpandEx(ListModule.OfSeq(names.Select(n => Tuple.Create(n, FSharpList<Query>.Empty))));

    static string quote(string text) => "'" + text.Replace("'", "''") + "'";

    /// <summary>The OData filter of the folder filter's fields (the server's GetNCFolderReq takes RC state, jobs and file name).</summary>
    internal static string FolderFilterText(NCFolderFilter filter)
    {
        var parts = new System.Collections.Generic.List<string>();
        if (filter.NCClassification != null) parts.Add($"NcfolderStatusNr eq {filter.NCClassification.Value}");
        if (filter.Machine != null) parts.Add($"NcmachineNr eq {filter.Machine.Value}");
        if (filter.GeneralSearch != null && !string.IsNullOrWhiteSpace(filter.GeneralSearch.Value))
        {
            string s = quote(filter.GeneralSearch.Value.Trim());
            parts.Add($"(contains(Name,{s}) or contains(Descript1,{s}) or contains(Descript2,{s}) or contains(Descript3,{s}) or contains(Rem,{s}))");
        }
        FSharpOption<string> text = ArchiveComparison.ArchiveComparers.FilterText(filter.Specify);
        if (text != null && !string.IsNullOrWhiteSpace(text.Value))
        {
            string field = filter.Specify switch
            {
                NCFolderSpecifyFilter.PartNumber => "DrawingIdx",
                NCFolderSpecifyFilter.NCFolderId => "Name",
                NCFolderSpecifyFilter.Info1 => "Info1",
                NCFolderSpecifyFilter.Info2 => "Info2",
                NCFolderSpecifyFilter.Info3 => "Info3",
                NCFolderSpecifyFilter.Info4 => "Info4",
                _ => null,
            };
            if (field != null) parts.Add($"contains({field},{quote(text.Value.Trim())})");
        }
        if (!filter.NCFolderNrs.IsEmpty) parts.Add($"Nr in ({string.Join(",", filter.NCFolderNrs)})");
        return string.Join(" and ", parts);
    }

    internal static GetNCFolderReq FolderReq(NCFolderFilter filter)
    {
        FSharpOption<string> text = ArchiveComparison.ArchiveComparers.FilterText(filter.Specify);
        string fileName = filter.Specify is NCFolderSpecifyFilter.FileName && text != null && !string.IsNullOrWhiteSpace(text.Value) ? text.Value.Trim() : null;
        return new GetNCFolderReq(filter.RCState != null ? filter.RCState.Value : null, filter.JobIds.IsEmpty ? null : filter.JobIds.ToArray(), fileName);
    }

    /// <summary>
    /// Loads the page of folders the filter form asks for. selectFirstOne opens the page's first
    /// folder when it arrives.
    /// </summary>
    public static async Task<Unit> SearchPage(IComponentHook hook, [OptionalArgument] FSharpOption<bool> selectFirstOne, [OptionalArgument] FSharpOption<bool> reload, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
    {
        var list = CreateFolderList(hook);
        TransactionModule.transact(new ResetFolderBriefState { @this = list });
        AdaptiveForm<NCFolderFilter, string> form = CreateFolderFilterForm(hook).Value;
        NCFolderFilter filter = form.GetValue();
        int page = Math.Max(1, filter.Page);
        int size = Math.Max(1, filter.PageSize);
        string text = FolderFilterText(filter);
        var items = new System.Collections.Generic.List<Query> { Query.NewOrderBy("Name"), Query.NewSkip((page - 1) * size), Query.NewTake(size) };
        if (text.Length > 0) items.Add(Query.NewFilter(text));
        var result = await cncApi(hook).GetNCFolders<NCFolderBrief>(FolderReq(filter), FSharpOption<FSharpList<Query>>.Some(ListModule.OfSeq(items)), null, null);
        if (result.IsOk)
            TransactionModule.transact(new FolderPageLoader(hook, Operators.DefaultArg(selectFirstOne, false), form, page, result.ResultValue));
        else
            TransactionModule.transact(new AssignBriefState { @this = list, State = LoadingState<AppHttpClientExtensions.ODataResult<NCFolderBrief>>.NotStartYet });
        if (onFinished != null) onFinished.Value.Invoke(null);
        return null;
    }

    /// <summary>
    /// Saves the folder filter as the user's config and searches again from the first page.
    /// </summary>
    public static Task<Unit> SetFilter(IComponentHook hook, [OptionalArgument] FSharpOption<bool> selectFirstOne, [OptionalArgument] FSharpOption<bool> reload, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
    {
        var form = CreateFolderFilterForm(hook).Value;
        NCFolderFilter filter = form.GetValue();
        if (filter.Page != 1)
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => form.UseFieldSetter<int>(x => x.Page).Invoke(1)));
        _ = Hooks_Config.PutConfig(hook, ncFoldersFilterKey, form.GetValue(), null, FSharpOption<bool>.Some(true), null);
        return SearchPage(hook, selectFirstOne, reload, onFinished);
    }

    /// <summary>The folder list again, then the folder the address names (the folder filter is already loaded).</summary>
    public static async Task<Unit> RefreshFolderFiles(IComponentHook hook, [OptionalArgument] FSharpOption<bool> selectFirstOne, [OptionalArgument] FSharpOption<bool> reload, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
    {
        bool hasSelected = ReadSelectedFolderQuery(hook).Value != null;
        await SearchPage(hook, FSharpOption<bool>.Some(Operators.DefaultArg(selectFirstOne, false) && !hasSelected), reload, onFinished);
        return await LoadSelectedFolderDetail(hook, reload, null, null);
    }

    /// <summary>Loads the folder the address names (?selectedNCFolder=N); without one nothing is loaded.</summary>
    public static async Task<Unit> LoadSelectedFolderDetail(IComponentHook hook, [OptionalArgument] FSharpOption<bool> reload, [OptionalArgument] FSharpOption<bool> loadFiles, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
    {
        FSharpOption<int> nr = ReadSelectedFolderQuery(hook).Value;
        if (nr != null)
            await LoadFolder(hook, nr.Value);
        if (onFinished != null) onFinished.Value.Invoke(null);
        return null;
    }

    /// <summary>A new folder: its old detail and files are cleared, then its detail and files load.</summary>
    public static async Task<Unit> LoadFolder(IComponentHook hook, int nr)
    {
        TransactionModule.transact(new ResetFolderState(hook));
        await ReloadNCFolder(hook, nr);
        return await aty(hook, nr);
    }

    /// <summary>The folder's detail with its machine, RC state changes (newest first) and jobs.</summary>
    public static async Task<Unit> ReloadNCFolder(IComponentHook hook, int nr)
    {
        var result = await cncApi(hook).GetNCFolders<NCFolderDetail>(new GetNCFolderReq(), FSharpOption<FSharpList<Query>>.Some(queries(
            Query.NewFilter($"Nr eq {nr}"),
            Query.NewExpandEx(ListModule.OfSeq(new[] {
                Tuple.Create("NcmachineNrNavigation", FSharpList<Query>.Empty),
                Tuple.Create("Rcncfolders", queries(Query.NewOrderBy("Id desc"))),
                Tuple.Create("Jobs", FSharpList<Query>.Empty) })))), null, null);
        FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError> detail = result.IsError
            ? FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError>.NewError(result.ErrorValue)
            : result.ResultValue.Value.IsEmpty
                ? FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError>.NewError(AppHttpClientExtensions.HttpError.NotFound)
                : FSharpResult<NCFolderDetail, AppHttpClientExtensions.HttpError>.NewOk(result.ResultValue.Value.Head);
        return new FolderDetailResultHandler(new FolderDetailSetter(CreateSelectedFolderDetail(hook))).Invoke(detail);
    }

    /// <summary>
    /// The folder's files again (their type, tool list, RC state changes newest first and the
    /// folder a file stands for), filtered by the user's read rights and sorted by name.
    /// </summary>
    public static async Task<Unit> aty(IComponentHook hook, int nr)
    {
        var files = CreateSelectedFolderFiles(hook);
        TransactionModule.transact(new ResetFolderFilesState { @this = files });
        string filter = new OdataAndQuery<NCFolderObjectFile>().Run(new Fun.OData.Query.DslCE.Internal.FilterCombinator(new FolderNumberFilterBuilder(nr, new ODataAndFilterBuilder<NCFolderObjectFile>()).Invoke));
        var result = await cncApi(hook).GetNCFolderObjectFiles<NCFolderObjectFile>(FSharpOption<FSharpList<Query>>.Some(queries(
            Query.NewFilter(filter),
            Query.NewExpandEx(ListModule.OfSeq(new[] {
                Tuple.Create("NcobjectsFilesNrNavigation", queries(Query.NewExpandEx(ListModule.OfSeq(new[] {
                    Tuple.Create("NcobjectTypeNrNavigation", FSharpList<Query>.Empty),
                    Tuple.Create("ToolListNrNavigation", FSharpList<Query>.Empty),
                    Tuple.Create("NcfolderAsObjectNavigation", FSharpList<Query>.Empty),
                    Tuple.Create("RcncobjectsFiles", queries(Query.NewOrderBy("Id desc"))) })))) })))), FSharpOption<bool>.Some(true), null);
        // The server keeps no read right per RC state (it has already left out the object types
        // the user's roles do not reach), so files in every state are readable.
        return new FolderFilesResultHandler(new FolderFilesStateMapper(true, true, true, true), new FolderFilesSetter(files)).Invoke(result);
    }

    internal sealed partial class LoadBriefViewTask
    {
        public override Task Invoke(Unit unitVar0) => load();

        async Task load()
        {
            bool isBriefView = await localStorage.GetItemAsync<bool>("NCFolderBriefView", default);
            TransactionModule.transact(new AssignBriefValue { Value = isBriefView, @this = CreateIsBriefView(hook) });
        }
    }
}
