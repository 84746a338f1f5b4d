/*
 * Renders the docs menu. The doc tree's loading state is turned into a list and a loading flag,
 * and the result is bound to the preferred language kept in the local store. The menu is rebuilt
 * whenever either of these changes. RenderNode works recursively: a doc becomes a link, and a
 * category becomes an expanded nav group whose index doc, files and child nodes appear inside it.
 * DocTitle and DocLink pick the text and the route for every link.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Docs;

// The docs menu body the first commit lacks (written from its caller navmenu and the helpers
// beside it): the logo, the doc tree as nav groups and links in the preferred language, the APIs.
public static partial class Navmenu
{
    /// <summary>
    /// Picks the title in lang, else the title of the map's first entry, which F# maps keep in key
    /// order, else "". Example: with titles {de: "A", en: "B"} and lang "fr", the result is "A".
    /// </summary>
    internal static string DocTitle(DocBrief doc, string lang)
    {
        var title = MapModule.TryFind(lang, doc.titles);
        if (title != null) return title.Value;
        var first = SeqModule.TryHead(MapModule.ToSeq(doc.titles));
        return first == null ? "" : first.Value.Item2;
    }

    /// <summary>A doc's page under the docs route: by its id, else by the path of its first file.</summary>
    internal static string DocLink(DocBrief doc)
    {
        // A doc with an id links by that id. Otherwise it links to the escaped path of its first
        // file in key order, and a doc with no files gives "/client/docs?path=".
        if (doc.id != null) return "/client/docs/" + doc.id.Value.ToString();
        var first = SeqModule.TryHead(MapModule.ToSeq(doc.files));
        return "/client/docs?path=" + (first == null ? "" : Uri.EscapeDataString(first.Value.Item2));
    }

    static int NavLink(string href, NodeRenderFragment content, IComponent comp, RenderTreeBuilder builder, int index)
    {
        builder.OpenComponent<MudNavLink>(index);
        // Href writes from index + 1 and returns the next free number, which ChildContent then
        // uses, so the link returns next + 1.
        int next = Href(href).Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", ToChildContent(content, comp));
        builder.CloseComponent();
        return next + 1;
    }

    static int RenderNode(DocTreeNode node, string lang, IComponent comp, RenderTreeBuilder builder, int index)
    {
        if (node is DocTreeNode.Doc docNode)
        {
            return NavLink(DocLink(docNode._doc), Text(DocTitle(docNode._doc, lang)), comp, builder, index);
        }
        // Every node that is not a Doc is cast to Category.
        var category = (DocTreeNode.Category)node;
        builder.OpenComponent<MudNavGroup>(index);
        int next = Title(DocTitle(category._index, lang)).Invoke(comp, builder, index + 1);
        // Groups start expanded, so the whole tree is visible at once.
        builder.AddAttribute(next, "Expanded", true);
        builder.AddAttribute(next + 1, "ChildContent", (RenderFragment)(tb =>
        {
            // The category's index doc comes first inside the group, followed by its files in
            // order.
            int i = NavLink(DocLink(category._index), Text(DocTitle(category._index, lang)), comp, tb, 0);
            foreach (var file in category._files)
            {
                i = NavLink(DocLink(file), Text(DocTitle(file, lang)), comp, tb, i);
            }
            foreach (var child in category._childNodes)
            {
                // Each child is wrapped in its own region so its numbering restarts at 0 no matter
                // how many frames its siblings used; i++ keeps the region numbers distinct.
                tb.OpenRegion(i++);
                RenderNode(child, lang, comp, tb, 0);
                tb.CloseRegion();
            }
        }));
        builder.CloseComponent();
        // The group uses index, then the numbers the title used, then next and next + 1.
        return next + 2;
    }

    internal static int RenderMenu(IComponentHook hook, IComponent comp, RenderTreeBuilder builder, int index)
    {
        // ToLoadedTuple, with an empty list as the default, gives the list to render and the flag
        // that shows the linear loader.
        var tree = AValModule.map(
            FuncConvert.FromFunc<LoadingState<FSharpList<DocTreeNode>>, Tuple<FSharpList<DocTreeNode>, bool>>(state => ToLoadedTuple(FSharpList<DocTreeNode>.Empty, state)),
            (IAdaptiveValue<LoadingState<FSharpList<DocTreeNode>>>)Hooks.useDocTree(hook, null));
        // The preferred language defaults to "en" when the local store holds none.
        var preferLang = (IAdaptiveValue<string>)((IStoreManager)Hooks.LocalStore(hook)).CreateCVal("PreferLang", "en");
        // Binding on the language and mapping on the tree rebuilds the fragment when either one
        // changes.
        var view = AValModule.bind(FuncConvert.FromFunc<string, IAdaptiveValue<NodeRenderFragment>>(lang => AValModule.map(
            FuncConvert.FromFunc<Tuple<FSharpList<DocTreeNode>, bool>, NodeRenderFragment>(docs =>
                new NodeRenderFragment((c, b, i) =>
                {
                    i = Logo(c, b, i);
                    b.OpenComponent<MudNavMenu>(i);
                    b.AddAttribute(i + 1, "ChildContent", (RenderFragment)(tb =>
                    {
                        int n = Divider(c, tb, 0);
                        // The loader sits in a region that is always opened, so the nodes after it
                        // keep the same numbers whether the loader is shown or not.
                        tb.OpenRegion(n++);
                        if (docs.Item2) Loader.linearLoader.Invoke(c, tb, 0);
                        tb.CloseRegion();
                        foreach (var node in docs.Item1)
                        {
                            tb.OpenRegion(n++);
                            RenderNode(node, lang, c, tb, 0);
                            tb.CloseRegion();
                        }
                        n = Divider(c, tb, n);
                        // The return value of the API link is dropped because nothing follows it.
                        NavLink("/client/docs/swagger", ApiText, c, tb, n);
                    }));
                    b.CloseComponent();
                    // Numbering goes on after the logo: the menu takes i and ChildContent takes i
                    // + 1.
                    return i + 2;
                })),
            tree)), preferLang);
        // adapt.Run renders the current fragment and renders it again when the view changes.
        return DslAdaptive.adapt.Run(view).Invoke(comp, builder, index);
    }
}
