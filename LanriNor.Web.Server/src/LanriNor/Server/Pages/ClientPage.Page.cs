/*
 * Builds the full HTML document that hosts the client for one request. In SERVER mode it
 * prerenders ClientPage itself and embeds that markup with the Blazor server script. Otherwise it
 * emits an empty #app element with the WebAssembly script. The head holds a base href matching the
 * mode, followed by the page model's fragments, which are built from the request's I18n and
 * IConfiguration services.
 */
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using StateMachines;
using RenderMode = Microsoft.AspNetCore.Mvc.Rendering.RenderMode;

namespace LanriNor.Server.Pages
{
    /// <summary>
    /// The host page of the client: WASM mounts the WebAssembly client on #app (its files under
    /// /client/_framework); SERVER prerenders this component and keeps it live over the Blazor
    /// hub (/light).
    /// </summary>
    public partial class ClientPage
    {
        /// <summary>The client's root view (the same as the WebAssembly client's ClientRoot).</summary>
        public override NodeRenderFragment Render() => LanriNor.Client.App.RootView;

        public static NodeRenderFragment page(ClientPageMode pageType, HttpContext ctx)
        {
            var model = new Fragments.PageModel(
                ctx.RequestServices.GetRequiredService<Fun.Blazor.I18n.I18n>(),
                ctx.RequestServices.GetRequiredService<IConfiguration>(),
                pageType is ClientPageMode.WASM wasm && wasm.isDocs);
            NodeRenderFragment root;
            NodeRenderFragment blazorJs;
            if (pageType.IsSERVER)
            {
                // .Result blocks until the prerendered markup string is ready; the null option is
                // F# None, so no parameters are passed to the component.
                string markup = ctx.RenderFragment(typeof(ClientPage),
                    FSharpOption<RenderMode>.Some(RenderMode.ServerPrerendered),
                    (FSharpOption<IDictionary<string, object>>)null).Result;
                root = new Fragments.RawMarkup(markup).Invoke;
                blazorJs = Fragments.BlazorServerScript.Invoke;
            }
            else
            {
                root = new Fragments.RawMarkup("<div id=\"app\"></div>").Invoke;
                blazorJs = Fragments.BlazorWebAssemblyScript.Invoke;
            }
            string baseHref = pageType.IsSERVER ? "/light/" : "/client/";
            // The head fragment uses sequence numbers index to index+2 for head, base and href. It
            // hands index+3 to the model and returns the model's next free number, so the document
            // keeps numbering after the head without overlap.
            NodeRenderFragment head = (comp, builder, index) =>
            {
                builder.OpenElement(index, "head");
                builder.OpenElement(index + 1, "base");
                builder.AddAttribute(index + 2, "href", baseHref);
                builder.CloseElement();
                int next = model.Invoke(comp, builder, index + 3);
                builder.CloseElement();
                return next;
            };
            return new Fragments.HtmlDocument(
                head,
                new Fragments.DocumentParts(root, blazorJs).Invoke).Invoke;
        }
    }
}
