/*
 * Builds Blazor render trees and URL routes for a server-rendered page out of small closure
 * objects. Each fragment's Invoke takes a builder and a starting sequence number, writes its
 * frames, and returns the next free number, so callers can chain fragments one after another.
 * Route objects map a URL to an optional NodeRenderFragment, and PrefixRoute passes the rest of
 * the URL to child routes through RouteInvoker. DIComponentFragment hosts a node inside a
 * DIComponent whose render function, HookRenderFactory, wraps the node in a CascadingValue that
 * carries a service provider. HtmlDocumentFragment writes the full html shell, placing head links
 * around a root node and body scripts after it.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Docs;
using LanriNor.Client.Share;
using Route = Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpOption<Fun.Blazor.NodeRenderFragment>>;
using RouteResult = Microsoft.FSharp.Core.FSharpOption<Fun.Blazor.NodeRenderFragment>;

namespace StarterShell
{
    internal static class PageFragments
    {
        internal static class ThemeProviderFragment
        {
            /// <summary>
            /// Uses two sequence numbers: the component at index and its Theme attribute at index +
            /// 1. For index 5 it writes frames 5 and 6 and returns 7.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudThemeProvider>(index);
                builder.AddAttribute(index + 1, "Theme", (object)Theme.lanriNorTheme);
                builder.CloseComponent();
                return index + 2;
            }
        }

        internal static class DialogProviderFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The div takes index and the dialog provider inside it takes index + 1, so the
                // next free number is index + 2.
                builder.OpenElement(index, "div");
                builder.OpenComponent<MudDialogProvider>(index + 1);
                builder.CloseComponent();
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class SnackbarProviderFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // An empty provider component takes a single sequence number.
                builder.OpenComponent<MudSnackbarProvider>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        // SSR-pages
        internal sealed class MainPageRoute : Route
        {
            /// <summary>
            /// Shared instance; Invoke ignores the URL and always returns Some, so in a route list
            /// this route matches every URL that reaches it.
            /// </summary>
            internal static readonly MainPageRoute Instance = new MainPageRoute();

            internal MainPageRoute()
            {
            }

            public override RouteResult Invoke(string url)
            {
                return RouteResult.Some(Main.mainPage);
            }
        }

        internal sealed class RouteInvoker : FSharpFunc<Route, RouteResult>
        {
            /// <summary>
            /// The remaining URL, which each candidate route receives when TryPick applies this
            /// invoker.
            /// </summary>
            public string url;

            internal RouteInvoker(string url)
            {
                this.url = url;
            }

            public override RouteResult Invoke(Route router)
            {
                return router.Invoke(url);
            }
        }

        internal sealed class PrefixRoute : Route
        {
            public string pattern;
            public FSharpList<Route> routes;

            internal PrefixRoute(string pattern, FSharpList<Route> routes)
            {
                this.pattern = pattern;
                this.routes = routes;
            }

            public override RouteResult Invoke(string url)
            {
                // The prefix test runs on the URL-decoded string and ignores case, but the
                // remainder is cut from the URL as passed in, by the pattern's length. With
                // pattern "/docs" and URL "/Docs/intro", rest is "/intro".
                if (WebUtility.UrlDecode(url).StartsWith(pattern, StringComparison.OrdinalIgnoreCase))
                {
                    string rest = url.Substring(pattern.Length);
                    // TryPick tries the child routes in list order and returns the first Some, or
                    // None if none of them match.
                    return SeqModule.TryPick<Route, NodeRenderFragment>(new RouteInvoker(rest), routes);
                }
                // A null FSharpOption is F#'s None, which means this route does not match.
                return null;
            }
        }

        internal sealed class ContentFragment
        {
            public object Content;

            public ContentFragment(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // AddContent writes the value as text in one frame, so it uses a single sequence
                // number.
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        internal sealed class ViewRoute : Route
        {
            public NodeRenderFragment view;

            internal ViewRoute(NodeRenderFragment view)
            {
                this.view = view;
            }

            public override RouteResult Invoke(string url)
            {
                // The URL is ignored, so this route matches unconditionally and returns its fixed
                // view.
                return RouteResult.Some(view);
            }
        }

        internal sealed class KeyFragment
        {
            public string Key;

            public KeyFragment(string key)
            {
                this.Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // SetKey applies to the element or component frame that is currently open and adds
                // no frame of its own, so the index comes back unchanged.
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
        {
            public FSharpValueOption<IServiceScope> scope;

            internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }

            public override Unit Invoke(Unit arg)
            {
                if (scope.IsSome)
                {
                    scope.Item.Dispose();
                }
                // A null Unit is F#'s unit value.
                return null;
            }
        }

        internal sealed class ScopedServicesFragment
        {
            public IServiceProvider ServiceProvider;

            public ScopedServicesFragment(IServiceProvider serviceProvider)
            {
                this.ServiceProvider = serviceProvider;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes three attributes onto a CascadingValue that the caller has already
                // opened. IsFixed set to true tells Blazor the value never changes, so receivers
                // are not tracked for updates. Uses index through index + 2 and returns index + 3.
                builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
                builder.AddAttribute(index + 1, "IsFixed", true);
                builder.AddAttribute(index + 2, "Value", (object)ServiceProvider);
                return index + 3;
            }
        }

        internal sealed class NodeInvoker
        {
            public NodeRenderFragment node;
            public IComponent comp;

            public NodeInvoker(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content renders into its own frame sequence, so numbering restarts at 0
                // here.
                node.Invoke(comp, tb, 0);
            }
        }

        internal sealed class CascadingServicesFragment
        {
            public NodeRenderFragment node;
            public AttrRenderFragment servicesAttribute;

            public CascadingServicesFragment(NodeRenderFragment node, AttrRenderFragment servicesAttribute)
            {
                this.node = node;
                this.servicesAttribute = servicesAttribute;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes index and servicesAttribute writes from index + 1.
                // ChildContent goes at the number it returns. With ScopedServicesFragment at index
                // 0, the attributes use 1 to 3 and ChildContent uses 4, so the method returns 5.
                builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
                int next = servicesAttribute.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeInvoker(node, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class HookRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public NodeRenderFragment node;

            internal HookRenderFactory(NodeRenderFragment node)
            {
                this.node = node;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.ValueNone;
                // Ties disposal of the scope to the hook's OnDispose, so a scope, when present,
                // ends with the component.
                CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));
                // Takes the scope's provider when a scope is present and the hook's own provider
                // otherwise.
                IServiceProvider services = scope.IsSome ? scope.Item.ServiceProvider : hook.ServiceProvider;
                AttrRenderFragment servicesAttribute = new AttrRenderFragment(new ScopedServicesFragment(services).Invoke);
                // The fragment is already built, so Task.FromResult returns a completed task
                // without running any asynchronous work.
                return Task.FromResult(new NodeRenderFragment(new CascadingServicesFragment(node, servicesAttribute).Invoke));
            }
        }

        internal sealed class DIComponentFragment
        {
            public NodeRenderFragment node;

            public DIComponentFragment(NodeRenderFragment node)
            {
                this.node = node;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes index. KeyFragment uses no sequence number, so next is index
                // + 1. RenderFn and IsStatic then use index + 1 and index + 2, and the method
                // returns index + 3.
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new GUID is made on every invocation, so each render of the parent gives the
                // component a different key, and Blazor's diffing treats that as a different
                // component instance.
                string key = string.Concat("DIComponent-", Guid.NewGuid().ToString());
                AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeyFragment(key).Invoke);
                int next = keyAttribute.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", (object)new HookRenderFactory(node));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }

        internal sealed class MarkupFragment
        {
            public string result;

            public MarkupFragment(string result)
            {
                this.result = result;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // AddMarkupContent inserts the string as raw HTML without encoding, unlike
                // AddContent in ContentFragment.
                builder.AddMarkupContent(index, result);
                return index + 1;
            }
        }

        internal sealed class StylesheetLinkFragment
        {
            public string Href;

            public StylesheetLinkFragment(string href)
            {
                this.Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The link element and its two attributes use index through index + 2.
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        internal sealed class FontStylesheetFragment
        {
            public string Href;

            public FontStylesheetFragment(string href)
            {
                this.Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Same frame layout as StylesheetLinkFragment: three sequence numbers for the link
                // and its rel and href attributes.
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        internal sealed class HtmlDocumentFragment
        {
            public NodeRenderFragment rootComp;

            public HtmlDocumentFragment(NodeRenderFragment rootComp)
            {
                this.rootComp = rootComp;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the inner frames their own numbering starting at 0, and the
                // whole region uses only the caller's one sequence number, which is why the method
                // returns sequence + 1.
                builder.OpenRegion(sequence);
                builder.AddMarkupContent(0, "<!DOCTYPE ");
                builder.AddMarkupContent(1, "html");
                builder.AddMarkupContent(2, ">\n");
                // The doctype pieces used 0 to 2. From here seq is the next free number, advanced
                // by seq++ or by the returned value of each chained fragment.
                int seq = 3;
                builder.OpenElement(seq++, "html");

                builder.OpenElement(seq++, "head");
                seq = DslElementBuilder_extensions.chartsetUTF8.Invoke(comp, builder, seq);
                builder.OpenElement(seq++, "meta");
                builder.AddAttribute(seq++, "name", "viewport");
                builder.AddAttribute(seq++, "content", "width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no");
                builder.CloseElement();
                builder.OpenElement(seq++, "title");
                // The page title includes the server version.
                builder.AddContent(seq++, $"LanriNor.Web Docs {LanriNor.Server.StarterUtils.ServerUtils.version}");
                builder.CloseElement();
                builder.OpenElement(seq++, "base");
                // The base href of "/" resolves the relative asset and script paths below from the
                // site root.
                builder.AddAttribute(seq++, "href", "/");
                builder.CloseElement();
                // Each asset URL carries SYS.cacheByAppVersion as its query string, so the URL
                // changes whenever that value changes and browser caches keyed by URL fetch it
                // again.
                NodeRenderFragment shareCss = new NodeRenderFragment(new StylesheetLinkFragment($"_content/LanriNor.Web.Client.Share/index.css?{SYS.cacheByAppVersion}").Invoke);
                seq = shareCss.Invoke(comp, builder, seq);
                NodeRenderFragment fontsCss = new NodeRenderFragment(new FontStylesheetFragment($"_content/LanriNor.Web.Client.Share/fonts/fonts.css?{SYS.cacheByAppVersion}").Invoke);
                seq = fontsCss.Invoke(comp, builder, seq);
                builder.OpenElement(seq++, "link");
                builder.AddAttribute(seq++, "rel", "stylesheet");
                builder.AddAttribute(seq++, "href", $"_content/MudBlazor/MudBlazor.min.css?{SYS.cacheByAppVersion}");
                builder.CloseElement();
                // Closes head, so the body that follows is a sibling of it inside html.
                builder.CloseElement();

                builder.OpenElement(seq++, "body");
                // The root component is written first in the body, before the interop fragment and
                // the scripts.
                seq = rootComp.Invoke(comp, builder, seq);
                // share js interop
                seq = JsInterop.sharedJsInterop.Invoke(comp, builder, seq);
                // Scripts are placed at the end of the body, after the rendered content, with
                // MudBlazor's script before the Blazor server script.
                builder.OpenElement(seq++, "script");
                builder.AddAttribute(seq++, "src", $"_content/MudBlazor/MudBlazor.min.js?{SYS.cacheByAppVersion}");
                builder.CloseElement();
                builder.OpenElement(seq++, "script");
                builder.AddAttribute(seq++, "src", "_framework/blazor.server.js");
                builder.CloseElement();
                builder.CloseElement();

                // Closes html, after which the region opened at the start is closed.
                builder.CloseElement();
                builder.CloseRegion();
                return sequence + 1;
            }
        }
    }
}
