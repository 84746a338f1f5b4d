/*
 * Builds the static HTML shell of a page as Blazor render-tree instructions. LayoutRenderer wraps
 * a supplied body fragment. It writes the doctype and the root element, then a head with two
 * stylesheet links, then a body holding the MudBlazor theme provider, the body content and two
 * script tags. Each piece is an Invoke(comp, builder, index) step that starts at the given
 * sequence number and returns the next free one. The steps must therefore be chained in order,
 * each return value feeding the next call.
 */
namespace StateMachines
{
    using Microsoft.FSharp.Core;
    using System;
    using System.Diagnostics;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Fun.Blazor;
    using MudBlazor;

    internal static class PageLayouts
    {
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StylesheetLink
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Href;

            public StylesheetLink(string x) => this.Href = x;

            /// <summary>
            /// Emits one link element with rel="stylesheet", using sequence numbers index to
            /// index+2, and returns index+3 for the next step.
            /// </summary>
            internal int Invoke(
              IComponent comp,
              RenderTreeBuilder builder,
              int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.link).Name);
                builder.AddAttribute(index + 1, "rel", (object)"stylesheet");
                builder.AddAttribute(index + 2, "href", (object)this.Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StylesheetLinkCopy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Href;

            public StylesheetLinkCopy(string x) => this.Href = x;

            internal int Invoke(
              IComponent comp,
              RenderTreeBuilder builder,
              int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.link).Name);
                builder.AddAttribute(index + 1, "rel", (object)"stylesheet");
                builder.AddAttribute(index + 2, "href", (object)this.Href);
                builder.CloseElement();
                return index + 3;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class MudThemeProviderRenderer
        {
            /// <summary>
            /// Adds a MudThemeProvider with the application theme and IsDarkMode set to false,
            /// using index to index+2 and returning index+3.
            /// </summary>
            internal static int Invoke(
              IComponent comp,
              RenderTreeBuilder builder,
              int index)
            {
                builder.OpenComponent<MudThemeProvider>(index);
                builder.AddAttribute(index + 1, "Theme", (object)LanriNor.Client.Share.Theme.lanriNorTheme);
                builder.AddAttribute(index + 2, "IsDarkMode", false);
                builder.CloseComponent();
                return index + 3;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class MudBlazorScriptRenderer
        {
            internal static int Invoke(
              IComponent comp,
              RenderTreeBuilder builder,
              int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.script).Name);
                // The app-version value is appended as a query string, so the script URL changes
                // whenever that value changes and browsers request the file again instead of
                // reusing a cached copy.
                builder.AddAttribute(index + 1, "src", (object)("/_content/MudBlazor/MudBlazor.min.js?" + SYS.cacheByAppVersion));
                builder.CloseElement();
                return index + 2;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class HtmxScriptRenderer
        {
            internal static int Invoke(
              IComponent comp,
              RenderTreeBuilder builder,
              int index)
            {
                // Fixed path into the shared client package's static content; this step uses two
                // sequence numbers and returns index+2.
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.script).Name);
                builder.AddAttribute(index + 1, "src", (object)("/_content/" + "LanriNor.Web" + ".Client.Share/" + "htmx.org@1.9.9.js"));
                builder.CloseElement();
                return index + 2;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LayoutRenderer
        {
            /// <summary>
            /// Fragment placed inside the body between the theme provider and the scripts; like the
            /// other steps, it must return the next free sequence number.
            /// </summary>
            public NodeRenderFragment bodyContent;

            public LayoutRenderer(NodeRenderFragment bodyContent) => this.bodyContent = bodyContent;

            /// <summary>
            /// A whole static page: the stylesheets in the head, the theme provider, the body content
            /// and the MudBlazor and htmx scripts in the body.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddMarkupContent(index, "<!DOCTYPE html>\n");
                builder.OpenElement(index + 1, ((IElementBuilder)DslElements_generated.__nc3d87aa16b886aeb689d65c5).Name);
                builder.OpenElement(index + 2, ((IElementBuilder)DslElements_generated.head).Name);
                // Worked example with index 0: doctype 0, root 1, head 2, first link 3 to 5,
                // second link 6 to 8, so next is 9 when the head closes.
                int next = new StylesheetLink("/_content/MudBlazor/MudBlazor.min.css").Invoke(comp, builder, index + 3);
                next = new StylesheetLinkCopy("/_content/" + "LanriNor.Web" + ".Client.Share/index.css").Invoke(comp, builder, next);
                builder.CloseElement();
                // The body takes next (9 in the example), and the theme provider starts one after
                // it at 10, returning 13 as the start for the body content.
                builder.OpenElement(next, ((IElementBuilder)DslElements_generated.body).Name);
                next = MudThemeProviderRenderer.Invoke(comp, builder, next + 1);
                next = this.bodyContent.Invoke(comp, builder, next);
                next = MudBlazorScriptRenderer.Invoke(comp, builder, next);
                next = HtmxScriptRenderer.Invoke(comp, builder, next);
                // Closes the body and then the root element; the head was closed earlier, so
                // elements close in reverse order of opening.
                builder.CloseElement();
                builder.CloseElement();
                // Returns the value from the last script step, because closing elements consumes
                // no sequence numbers.
                return next;
            }
        }
    }
}
