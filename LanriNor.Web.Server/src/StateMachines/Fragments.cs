/*
 * Builds the Blazor render tree of a whole HTML page out of small fragment objects. Each fragment
 * has an Invoke that takes the owning component, a RenderTreeBuilder and a starting sequence
 * number, writes its frames, and returns the first sequence number it did not use. Callers chain
 * these calls, passing each return value to the next, so for a fixed structure the numbers are
 * increasing and identical on every render, which Blazor's diff relies on to match frames.
 * HtmlDocument sits on top: it wraps everything in a region, writes the doctype and the html
 * element, then runs a caller-supplied head fragment and body fragment. PageModel writes head
 * content and DocumentParts writes a body element. Classes with fields hold the values their
 * fragment needs, and the static classes write fixed meta, link and script tags.
 */
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using MudBlazor;

namespace StateMachines
{
    /// <summary>
    /// The nested classes share no state; each keeps only what its constructor was given and reads
    /// it again on every Invoke.
    /// </summary>
    internal static class Fragments
    {
        /// <summary>
        /// Writes an empty a element carrying only an href, using two sequence numbers: index for
        /// the element and index + 1 for the attribute.
        /// </summary>
        internal sealed class AnchorElement
        {
            public string Href;

            public AnchorElement(string href)
            {
                Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "a");
                builder.AddAttribute(index + 1, "href", Href);
                builder.CloseElement();
                return index + 2;
            }
        }

        /// <summary>
        /// Writes the same frames as AnchorElement: an a element with an href and no content, using
        /// two sequence numbers.
        /// </summary>
        internal sealed class NavAnchor
        {
            public string Href;

            public NavAnchor(string href)
            {
                Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "a");
                builder.AddAttribute(index + 1, "href", Href);
                builder.CloseElement();
                return index + 2;
            }
        }

        /// <summary>
        /// Inserts Result as a single markup frame, so it is written without HTML encoding and any
        /// tags in it become real elements. It uses one sequence number.
        /// </summary>
        internal sealed class RawMarkup
        {
            public string Result;

            public RawMarkup(string result)
            {
                Result = result;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddMarkupContent(index, Result);
                return index + 1;
            }
        }

        internal sealed class ColoredBlankLink
        {
            public string Href;

            public ColoredBlankLink(string href)
            {
                Href = href;
            }

            /// <summary>
            /// Adds attributes only and opens no element, so it must run while a component or
            /// element is already open, as MudLinkComponent's Attributes fragment does. Color takes
            /// MudBlazor's Color.Primary, and target _blank makes the browser open the link in a
            /// new browsing context. It uses index to index + 2 and returns index + 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute(index + 1, "target", "_blank");
                builder.AddAttribute(index + 2, "href", Href);
                return index + 3;
            }
        }

        /// <summary>
        /// Writes Text as a text frame, which Blazor HTML-encodes, so characters such as &lt;
        /// appear literally, unlike RawMarkup.
        /// </summary>
        internal sealed class TextContent
        {
            public string Text;

            public TextContent(string text)
            {
                Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment, which needs a component and a starting sequence, into the
        /// builder-only shape of a RenderFragment by capturing the component.
        /// </summary>
        internal sealed class ComponentRenderer
        {
            public NodeRenderFragment Node;
            public IComponent Component;

            public ComponentRenderer(NodeRenderFragment node, IComponent component)
            {
                Node = node;
                Component = component;
            }

            /// <summary>
            /// Starts at 0 because the fragment runs as child content inside the receiving
            /// component's own render tree, where numbering starts afresh. The returned next number
            /// has no use there and is dropped.
            /// </summary>
            internal void Invoke(RenderTreeBuilder builder)
            {
                Node.Invoke(Component, builder, 0);
            }
        }

        internal sealed class MudLinkComponent
        {
            public AttrRenderFragment Attributes;
            public NodeRenderFragment Content;

            public MudLinkComponent(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                Attributes = attributes;
                Content = content;
            }

            /// <summary>
            /// Opens a MudLink at index and lets Attributes write its parameters from index + 1.
            /// Attributes reports the next free number, which then goes to ChildContent, so every
            /// parameter is written before the child content. Example: at index 10, an attribute
            /// fragment writing three attributes, as ColoredBlankLink does, uses 11, 12 and 13,
            /// ChildContent takes 14, and the call returns 15.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudLink>(index);
                int next = Attributes.Invoke(comp, builder, index + 1);
                // Content is not rendered here; it runs later, when MudLink renders its child
                // content, using the comp captured now.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentRenderer(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class ConfigTitleElement
        {
            public IConfiguration Config;

            public ConfigTitleElement(IConfiguration config)
            {
                Config = config;
            }

            /// <summary>
            /// Reads AppSettings:Title each time Invoke runs, and writes it in a p element using
            /// two sequence numbers. When the key is absent, the default equals the fixed text
            /// TitleElement writes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "p");
                string title = Config.GetValue<string>("AppSettings:Title", "LanriNor WebApp");
                builder.AddContent(index + 1, title);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal sealed class PageModel
        {
            public Fun.Blazor.I18n.I18n Localizer;
            public IConfiguration Config;
            public bool IsDocs;

            public PageModel(Fun.Blazor.I18n.I18n localizer, IConfiguration config, bool isDocs)
            {
                Localizer = localizer;
                Config = config;
                IsDocs = isDocs;
            }

            /// <summary>
            /// The head's content: meta, title, the stylesheets of MudBlazor, Client.Share, Monaco and
            /// the dashboard, and the import map the client's modules read.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Writes no head element of its own, only its children, so the caller must open
                // and close one around it. The nine stylesheet links use three numbers each, and
                // the charset meta, viewport meta, title and import map use 2, 3, 2 and 3. From
                // index i it therefore returns i + 37.
                index = CharsetMeta.Invoke(comp, builder, index);
                index = ViewportMeta.Invoke(comp, builder, index);
                index = TitleElement.Invoke(comp, builder, index);
                index = new StylesheetLink("/_content/MudBlazor/MudBlazor.min.css").Invoke(comp, builder, index);
                index = new CustomStylesheetLink("/_content/" + "LanriNor.Web" + ".Client.Share/fonts/fonts.css").Invoke(comp, builder, index);
                index = new HrefStylesheetLink("/_content/" + "LanriNor.Web" + ".Client.Share/index.css").Invoke(comp, builder, index);
                index = MonacoStylesheet.Invoke(comp, builder, index);
                index = DevExpressLightStylesheet.Invoke(comp, builder, index);
                index = DevExpressAnalyticsCommonStylesheet.Invoke(comp, builder, index);
                index = DevExpressAnalyticsLightStylesheet.Invoke(comp, builder, index);
                index = DevExpressQueryBuilderStylesheet.Invoke(comp, builder, index);
                index = DevExpressDashboardLightStylesheet.Invoke(comp, builder, index);
                // The import map comes last in the head, so it is in place before any module
                // script in the body resolves the bare specifier three.
                return ImportMapScript.Invoke(comp, builder, index);
            }
        }

        internal static class BlazorServerScript
        {
            /// <summary>
            /// Root-relative src, so it resolves to the site root whatever the page's path.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                builder.AddAttribute(index + 1, "src", "/_framework/blazor.server.js");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class BlazorWebAssemblyScript
        {
            /// <summary>
            /// This src is relative, so it resolves against the document's base URL (the page URL
            /// unless a base element sets another), unlike the root-relative path in
            /// BlazorServerScript.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                builder.AddAttribute(index + 1, "src", "_framework/blazor.webassembly.js");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal sealed class NodeList
        {
            public IEnumerable<NodeRenderFragment> Nodes;

            public NodeList(IEnumerable<NodeRenderFragment> nodes)
            {
                Nodes = nodes;
            }

            /// <summary>
            /// Threads the sequence number through the nodes in enumeration order, each node
            /// starting where the previous one stopped. With no nodes it returns index unchanged.
            /// Nodes is enumerated again on every call.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                foreach (var node in Nodes)
                    index = node.Invoke(comp, builder, index);
                return index;
            }
        }

        internal static class TitleElement
        {
            /// <summary>
            /// Fixed title text; it matches ConfigTitleElement's default but reads no
            /// configuration.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "title");
                builder.AddContent(index + 1, "LanriNor WebApp");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class CharsetMeta
        {
            /// <summary>
            /// PageModel writes this first in the head, since the HTML standard requires the
            /// charset declaration within the first 1024 bytes of the document.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "meta");
                builder.AddAttribute(index + 1, "charset", "utf-8");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class ViewportMeta
        {
            /// <summary>
            /// maximum-scale=1.0 and user-scalable=no block pinch zoom in mobile browsers that
            /// honour them. The two attributes make this tag use three sequence numbers instead of
            /// two.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "meta");
                builder.AddAttribute(index + 1, "name", "viewport");
                builder.AddAttribute(index + 2, "content", "width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=no");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal sealed class StylesheetLink
        {
            public string Href;

            public StylesheetLink(string href)
            {
                Href = href;
            }

            /// <summary>
            /// Writes a link rel=stylesheet for Href using three sequence numbers: element, rel and
            /// href.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        /// <summary>
        /// Writes the same frames as StylesheetLink.
        /// </summary>
        internal sealed class CustomStylesheetLink
        {
            public string Href;

            public CustomStylesheetLink(string href)
            {
                Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class MonacoStylesheet
        {
            /// <summary>
            /// Fixed path of the editor stylesheet in BlazorMonaco's static assets. It sits under
            /// the same vs folder that MonacoRequireConfigScript maps.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/BlazorMonaco/lib/monaco-editor/min/vs/editor/editor.main.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class DevExpressLightStylesheet
        {
            /// <summary>
            /// The five DevExpress stylesheets share this shape. PageModel adds them in the order
            /// light, analytics common, analytics light, query builder, dashboard light, and when
            /// rules of equal specificity conflict, the later sheet wins.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/DevExpress.Blazor.Dashboard/dx.light.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class DevExpressAnalyticsCommonStylesheet
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/DevExpress.Blazor.Dashboard/dx-analytics.common.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class DevExpressAnalyticsLightStylesheet
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/DevExpress.Blazor.Dashboard/dx-analytics.light.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class DevExpressQueryBuilderStylesheet
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/DevExpress.Blazor.Dashboard/dx-querybuilder.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class DevExpressDashboardLightStylesheet
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", "/_content/DevExpress.Blazor.Dashboard/dx-dashboard.light.min.css");
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class ImportMapScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                // The JSON maps the bare module specifier three to the copy served from the
                // Client.Share package; the surrounding whitespace and line breaks do not affect
                // JSON parsing.
                string importMap = "\r\n                   {\r\n                       \"imports\": {\r\n                           \"three\": \"/_content/" + "LanriNor.Web" + ".Client.Share/three.module.js\"\r\n                       }\r\n                   }\r\n                   ";
                // type=importmap makes the browser parse the content as an import map instead of
                // running it as script.
                builder.AddAttribute(index + 1, "type", "importmap");
                // Added as markup rather than text, so the quotes reach the browser as written. As
                // text, the prerendered HTML would encode them, and the JSON inside the script
                // would no longer parse.
                builder.AddMarkupContent(index + 2, importMap);
                builder.CloseElement();
                return index + 3;
            }
        }

        internal sealed class ChildItemList
        {
            public IEnumerable<NodeRenderFragment> ChildItems;

            public ChildItemList(IEnumerable<NodeRenderFragment> childItems)
            {
                ChildItems = childItems;
            }

            /// <summary>
            /// Gives the same result as a NodeList over ChildItems, building a new NodeList on each
            /// call.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => new NodeList(ChildItems).Invoke(comp, builder, index);
        }

        /// <summary>
        /// Writes the same frames as StylesheetLink.
        /// </summary>
        internal sealed class HrefStylesheetLink
        {
            public string Href;

            public HrefStylesheetLink(string href)
            {
                Href = href;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "link");
                builder.AddAttribute(index + 1, "rel", "stylesheet");
                builder.AddAttribute(index + 2, "href", Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        internal static class MudBlazorScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                // The query string comes from SYS.cacheByAppVersion. Changing that
                // value changes the URL, so browsers fetch the script again instead of using a
                // cached copy.
                string src = "/_content/MudBlazor/MudBlazor.min.js?" + SYS.cacheByAppVersion;
                builder.AddAttribute(index + 1, "src", src);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class MonacoLoaderScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // loader.js defines the global require that MonacoRequireConfigScript calls, so it
                // has to run first.
                builder.OpenElement(index, "script");
                builder.AddAttribute(index + 1, "src", "/_content/BlazorMonaco/lib/monaco-editor/min/vs/loader.js");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class MonacoRequireConfigScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                // Maps the AMD module prefix vs to the editor's folder so later module loads
                // resolve there. It is written as markup so the quotes are not encoded.
                builder.AddMarkupContent(index + 1, "require.config({ paths: { 'vs': '/_content/BlazorMonaco/lib/monaco-editor/min/vs' } });");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class MonacoEditorScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // editor.main.js loads its modules through the AMD loader, so it follows the
                // loader and its configuration.
                builder.OpenElement(index, "script");
                builder.AddAttribute(index + 1, "src", "/_content/BlazorMonaco/lib/monaco-editor/min/vs/editor/editor.main.js");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class MonacoInteropScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                builder.AddAttribute(index + 1, "src", "/_content/BlazorMonaco/jsInterop.js");
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class DevExpressScripts
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                // Served from the Client.Components package folder; the d3 scripts after it use
                // the same folder.
                string src = "/_content/" + "LanriNor.Web" + ".Client.Components/devexpress/scripts.js";
                builder.AddAttribute(index + 1, "src", src);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class D3FunnelLibraryScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The D3 library goes just before d3-funnel, which builds on it.
                builder.OpenElement(index, "script");
                string src = "/_content/" + "LanriNor.Web" + ".Client.Components/devexpress/d3-funnel/d3.v4.min.js";
                builder.AddAttribute(index + 1, "src", src);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal static class D3FunnelScript
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "script");
                // This path and the other two scripts spell the content folder "Client.Components", as the
                // package id (the assembly name) does. Static web asset paths may be matched
                // case-sensitively on some hosts, so keep these spellings consistent with the
                // deployed folder names.
                string src = "/_content/" + "LanriNor.Web" + ".Client.Components/devexpress/d3-funnel/d3-funnel.min.js";
                builder.AddAttribute(index + 1, "src", src);
                builder.CloseElement();
                return index + 2;
            }
        }

        internal sealed class DocumentParts
        {
            public NodeRenderFragment Root;
            public NodeRenderFragment BlazorJs;

            public DocumentParts(NodeRenderFragment root, NodeRenderFragment blazorJs)
            {
                Root = root;
                BlazorJs = blazorJs;
            }

            /// <summary>
            /// The body: the client's root, the client share's scripts (before Monaco's AMD loader, so
            /// chart.js sets window.Chart instead of calling define), the scripts of MudBlazor, Monaco
            /// (in their order) and the dashboard, then the Blazor script that starts the root.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Opens body at index, and Root starts at index + 1. Each of the eight fixed
                // scripts after it adds two numbers, so, besides whatever Root, sharedJsInterop
                // and BlazorJs use, the body adds 1 + 16. The close takes no number, so the result
                // is the first number after BlazorJs.
                builder.OpenElement(index, "body");
                int next = Root.Invoke(comp, builder, index + 1);
                // the client share's scripts (moveOrResize, html5-qrcode, chart.js...), as the starter's page has them
                next = LanriNor.Client.Share.JsInterop.sharedJsInterop.Invoke(comp, builder, next);
                // Scripts without async or defer run one at a time in document order, so every
                // later script can rely on those above it having run.
                next = MudBlazorScript.Invoke(comp, builder, next);
                next = MonacoLoaderScript.Invoke(comp, builder, next);
                next = MonacoRequireConfigScript.Invoke(comp, builder, next);
                next = MonacoEditorScript.Invoke(comp, builder, next);
                next = MonacoInteropScript.Invoke(comp, builder, next);
                next = DevExpressScripts.Invoke(comp, builder, next);
                next = D3FunnelLibraryScript.Invoke(comp, builder, next);
                next = D3FunnelScript.Invoke(comp, builder, next);
                // BlazorJs runs after every library script above and after Root's elements are
                // already in the body.
                next = BlazorJs.Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed class HtmlDocument
        {
            public NodeRenderFragment Head;
            public NodeRenderFragment Body;

            public HtmlDocument(NodeRenderFragment head, NodeRenderFragment body)
            {
                Head = head;
                Body = body;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the frames inside it their own sequence space, which is why the
                // literal numbers 0 to 5 cannot clash with the caller's. The whole region counts
                // as one number outside, hence the return of sequence + 1.
                builder.OpenRegion(sequence);
                // These three markup frames together form the doctype declaration followed by a
                // newline, ahead of the html element.
                builder.AddMarkupContent(0, "<!DOCTYPE ");
                builder.AddMarkupContent(1, "html");
                builder.AddMarkupContent(2, ">\n");
                builder.OpenElement(3, "html");
                builder.AddAttribute(4, "lang", "en");
                // The html element fills the viewport and hides overflow, so the document itself
                // never scrolls; any scrolling must happen in inner elements.
                builder.AddAttribute(5, "style", "height: 100%; width: 100%; overflow: hidden; ");
                // Head starts after the six fixed frames, and Body continues from Head's result.
                // Body's result is dropped because nothing after it inside the region needs a
                // number.
                int next = Head.Invoke(comp, builder, 6);
                Body.Invoke(comp, builder, next);
                builder.CloseElement();
                builder.CloseRegion();
                return sequence + 1;
            }
        }
    }
}
