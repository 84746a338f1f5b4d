/*
 * Builds the documentation client's top-level render fragments and its url routing. `main` starts
 * loading the doc tree and re-renders `mainView` whenever the shared i18n value changes. `routes`
 * reads the doc tree's loading state and shows a loader while docs are loading. Once loaded, it
 * strips a "/client/docs" or "/docs" prefix and tries, in order, the swagger page, a Guid id
 * lookup and a `path`/`lang` query lookup, ending with a not-found alert. Each fragment writes
 * Blazor frames from the index it is given and returns the next free index.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using DocRoute = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpOption<Fun.Blazor.NodeRenderFragment>>;
namespace LanriNor.Client.Docs;

public static partial class Main
{
    internal static FSharpOption<NodeRenderFragment> routeDoc(FSharpList<DocTreeNode> docs, string url)
    {
        // `docLang` stays None when the query has no `lang` key. A missing `path` becomes "",
        // which sends the lookup to the fallback below.
        var docLang = QueryHelpers.ParseQuery(url).TryGetValue("lang", out var lang) ? FSharpOption<string>.Some(lang.ToString()) : null;
        var docPath = QueryHelpers.ParseQuery(url).TryGetValue("path", out var path) ? path.ToString() : "";
        // When no doc matches the path, the fallback takes the first file of the first category
        // that has any index title (the tuple's Item2) containing "Release". For example, a
        // category titled "Release notes" yields its head file. A matching category with no files
        // gives None.
        var doc = Utils.findDocByPath(docPath, docs)
                    ?? SeqModule.TryPick(FuncConvert.FromFunc<DocTreeNode, FSharpOption<DocBrief>>(node =>
                           node is DocTreeNode.Category category
                           && SeqModule.Exists(
                               FuncConvert.FromFunc<string, bool>(x => x.Contains("Release")),
                               SeqModule.Map(FuncConvert.FromFunc<Tuple<string, string>, string>(tupledArg => tupledArg.Item2), MapModule.ToSeq(category.index.titles))
                            )
                            ? SeqModule.TryHead(category.files)
                            : null), docs);

        // Returning None lets the outer route table move on to its not-found entry.
        if (doc is null)
            return null;
        return FSharpOption<NodeRenderFragment>.Some(DocPage.docPage(docLang, doc.Value));
    }

    /// <summary>
    /// This fragment writes a padded div holding a warning `MudAlert`. It uses five sequence
    /// numbers, so it returns index + 5.
    /// </summary>
    internal static NodeRenderFragment notfoundPage = new NodeRenderFragment((comp, builder, index) =>
    {
        builder.OpenElement(index, "div");
        builder.AddAttribute(index + 1, "style", "padding: 20px; ");
        builder.OpenComponent<MudAlert>(index + 2);
        builder.AddAttribute(index + 3, "Severity", Severity.Warning);
        builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, "Page is not found!")));
        builder.CloseComponent();
        builder.CloseElement();
        return index + 5;
    });

    public static NodeRenderFragment routes = new NodeRenderFragment((comp, builder, index) =>
    {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // A fresh Guid key on each render makes Blazor treat the component as new rather than
        // reuse the previous instance.
        builder.SetKey("DIComponent-" + Guid.NewGuid().ToString());
        builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
        {
            var docTree = Hooks.useDocTree(hook, null);
            // Reduces the loading state to (docs, isLoading). `Loaded` gives its list and false,
            // and `Reloading` gives its list and true. Any other state gives an empty list with
            // its own `IsLoading` flag.
            var docsState = AValModule.map(
                FuncConvert.FromFunc<LoadingState<FSharpList<DocTreeNode>>, Tuple<FSharpList<DocTreeNode>, bool>>(state => state switch
                {
                    LoadingState<FSharpList<DocTreeNode>>.Loaded loaded => Tuple.Create(loaded.Item, false),
                    LoadingState<FSharpList<DocTreeNode>>.Reloading reloading => Tuple.Create(reloading.Item, true),
                    _ => Tuple.Create(FSharpList<DocTreeNode>.Empty, state.IsLoading)
                }),
                (IAdaptiveValue<LoadingState<FSharpList<DocTreeNode>>>)docTree);

            var view = AValModule.bind(
                FuncConvert.FromFunc<Tuple<FSharpList<DocTreeNode>, bool>, IAdaptiveValue<NodeRenderFragment>>(tupledArg =>
                {
                    var dis = tupledArg.Item1;
                    // While loading, only the loader is shown. The route table below is rebuilt
                    // for each new docs value.
                    if (tupledArg.Item2)
                        return AValModule.constant(Loader.linearLoader);

                    var docRoutes = new DocRoute[]
                    {
                        FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(url =>
                        {
                            // The main path is url-decoded and compared ignoring case. For
                            // example, "/Swagger" matches, and any other path falls through to the
                            // next route.
                            var loc = WebUtility.UrlDecode(Fun.Blazor.Router.GiraffeDsl.Internal.getUrlMainPath(url));
                            return loc.Equals("/swagger", StringComparison.OrdinalIgnoreCase)
                                ? FSharpOption<NodeRenderFragment>.Some(SwaggerPage.swaggerPage)
                                : null;
                        }),
                        FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(url =>
                        {
                            var loc = WebUtility.UrlDecode(Fun.Blazor.Router.GiraffeDsl.Internal.getUrlMainPath(url));
                            // The Guid must follow the leading slash. StartsWith mode allows
                            // further segments after it, such as "/{guid}/more".
                            var id = Fun.Blazor.Router.Giraffe.FormatExpressions.tryMatchInput<Guid>(
                                "/%O",
                                new Fun.Blazor.Router.Giraffe.FormatExpressions.MatchOptions(true, Fun.Blazor.Router.Giraffe.FormatExpressions.MatchMode.StartsWith),
                                loc);
                            if (id is null)
                                return null;
                            var doc = Utils.findDocById(id.Value, dis);
                            // A well-formed id with no matching doc ends routing here with the
                            // not-found page. In that case the path-query route is never tried.
                            return FSharpOption<NodeRenderFragment>.Some(doc is null ? notfoundPage : DocPage.docPage(null, doc.Value));
                        }),
                        FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(url => routeDoc(dis, url))
                    };

                    var prefix = "/" + "client/docs";
                    return AValModule.constant(html.route(new DocRoute[]
                    {
                        FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(url =>
                        {
                            // The prefix test runs on the decoded url, but the slice below cuts
                            // the raw url, so the two only line up when the prefix itself carries
                            // no escapes. The client's routes see the url from its base (/client/),
                            // where the docs are "/docs"; the starter's see it from the site's root.
                            var decoded = WebUtility.UrlDecode(url);
                            // Picks which prefix length to cut from the raw url. For example,
                            // "/docs?path=a" gives a subUrl of "?path=a". A url with neither
                            // prefix gives None.
                            var at = decoded.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? prefix
                                : decoded.StartsWith("/docs", StringComparison.OrdinalIgnoreCase) ? "/docs" : null;
                            if (at == null)
                                return null;
                            var subUrl = url.Substring(at.Length);
                            // The first doc route returning Some wins, so the array order of
                            // swagger, id, then path query sets the priority.
                            return SeqModule.TryPick(FuncConvert.FromFunc<DocRoute, FSharpOption<NodeRenderFragment>>(router => router.Invoke(subUrl)), docRoutes);
                        }),
                        FuncConvert.FromFunc<string, FSharpOption<NodeRenderFragment>>(_ => FSharpOption<NodeRenderFragment>.Some(notfoundPage))
                    }, null));
                }),
                docsState);

            return Task.FromResult(DslAdaptive.adapt.Run(view));
        }));
        builder.AddAttribute(index + 2, "IsStatic", false);
        builder.CloseComponent();
        return index + 3;
    });

    public static NodeRenderFragment main = new NodeRenderFragment((comp, builder, index) =>
    {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        // Unlike `routes`, this component has a fixed key, so it keeps its instance across
        // renders.
        builder.SetKey("docs-main");
        builder.AddAttribute(index + 1, "RenderFn", FuncConvert.FromFunc<IComponentHook, Task<NodeRenderFragment>>(hook =>
        {
            // The doc-tree load is started here, before the view is bound to the shared store's
            // i18n value.
            Hooks.loadDocTree(hook);
            return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(
                FuncConvert.FromFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>(i18n => mainView(hook, i18n)),
                (IAdaptiveValue<Fun.Blazor.I18n.I18n>)ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)))));
        }));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
    });

    /// <summary>
    /// `mainPage` is the same fragment instance as `main`.
    /// </summary>
    public static NodeRenderFragment mainPage = main;
}
