using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;

namespace LanriNor.Client.Docs
{
  /// <summary>
  /// The docs Hooks module (missing from the first commit; written from its callers in Main,
  /// Navmenu, DocPage and the widget docs): the store the docs pages share, the doc tree state and
  /// its load, and the url docs files are fetched from.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Hooks
  {
    /// <summary>The url (under the server's api) the docs tree and its files are served from.</summary>
    internal const string docsApi = "/api/v1/Docs";

    /// <summary>The store the docs pages of one scope share (the preferred language, the tree).</summary>
    public static IShareStore LocalStore(IComponentHook hook) =>
      hook.ServiceProvider.GetRequiredService<IShareStore>();

    /// <summary>
    /// The loading state of a T kept in the local store, one per type; the second argument only
    /// names the type (callers pass null).
    /// </summary>
    public static ChangeableValue<LoadingState<T>> useAdaptiveState<T>(IComponentHook hook, T typeWitness) =>
      LocalStore(hook).CreateCVal("docs-state-" + typeof(T).FullName, LoadingState<T>.NotStartYet);

    /// <summary>The doc tree as loadDocTree left it.</summary>
    public static ChangeableValue<LoadingState<FSharpList<DocTreeNode>>> useDocTree(IComponentHook hook, FSharpList<DocTreeNode> typeWitness) =>
      useAdaptiveState(hook, typeWitness);

    /// <summary>The url of a docs file: the files url followed by sub (callers add "?path=").</summary>
    public static string downloadFile(IComponentHook hook, FSharpOption<string> sub) =>
      docsApi + "/File" + (sub == null ? "" : sub.Value);

    /// <summary>
    /// Loads the doc tree from the server into useDocTree's state; the old tree stays visible as
    /// Reloading meanwhile. A failed load leaves an empty tree.
    /// </summary>
    public static void loadDocTree(IComponentHook hook)
    {
      var state = useDocTree(hook, null);
      var http = hook.ServiceProvider.GetRequiredService<AppHttpClientExtensions.AppHttpClient>();
      var old = state.Value;
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
        state.Value = old is LoadingState<FSharpList<DocTreeNode>>.WithItem withItem
          ? LoadingState<FSharpList<DocTreeNode>>.NewReloading(withItem.Item)
          : LoadingState<FSharpList<DocTreeNode>>.Loading;
        return null;
      }));
      _ = loadInto(state, http.Get<FSharpList<DocTreeNode>>(docsApi, FSharpOption<bool>.Some(true), null),
        result => result.IsOk ? result.ResultValue : FSharpList<DocTreeNode>.Empty);
    }

    /// <summary>Awaits the request and stores what pick makes of its result as Loaded.</summary>
    internal static async Task loadInto<T, TResult>(ChangeableValue<LoadingState<T>> state, Task<TResult> request, Func<TResult, T> pick)
    {
      var result = await request;
      TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
      {
        state.Value = LoadingState<T>.NewLoaded(pick(result));
        return null;
      }));
    }
  }
}
