// Stand-in for Fun.Blazor.Server: renders NodeRenderFragment pages as whole HTML documents for a
// request, and components (static, Server or WebAssembly render mode) into such pages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using RenderMode = Microsoft.AspNetCore.Mvc.Rendering.RenderMode;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    public static class FunBlazorServerExtensions
    {
        /// <summary>
        /// The markup of a component for this request: its prerendered HTML and, for the Server and
        /// WebAssembly modes, the markers by which blazor.server.js / blazor.webassembly.js start it.
        /// </summary>
        public static async Task<string> RenderFragment(this HttpContext ctx, Type componentType, FSharpOption<RenderMode> renderMode, FSharpOption<IDictionary<string, object>> parameters)
        {
            var services = ctx.RequestServices;
            var helper = services.GetRequiredService<IHtmlHelper>();
            var actionContext = new ActionContext(ctx, ctx.GetRouteData() ?? new Microsoft.AspNetCore.Routing.RouteData(), new ActionDescriptor());
            var viewContext = new ViewContext(
                actionContext,
                NoView.Instance,
                new ViewDataDictionary(new EmptyModelMetadataProvider(), new ModelStateDictionary()),
                new TempDataDictionary(ctx, services.GetRequiredService<ITempDataProvider>()),
                TextWriter.Null,
                new HtmlHelperOptions());
            ((IViewContextAware)helper).Contextualize(viewContext);
            object args = parameters == null ? null : new Dictionary<string, object>(parameters.Value);
            var content = await helper.RenderComponentAsync(componentType, renderMode == null ? RenderMode.Static : renderMode.Value, args);
            using var writer = new StringWriter();
            // The prerendered content must be written on its renderer's dispatcher, which the async form does.
            if (content is Microsoft.AspNetCore.Html.IHtmlAsyncContent asyncContent) await asyncContent.WriteToAsync(writer);
            else content.WriteTo(writer, HtmlEncoder.Default);
            return writer.ToString();
        }

        /// <summary>Renders a fragment (a whole document) statically and writes it as the response.</summary>
        public static async Task WriteFunBlazorPage(this HttpContext ctx, NodeRenderFragment page)
        {
            var services = ctx.RequestServices;
            await using var renderer = new HtmlRenderer(services, services.GetRequiredService<ILoggerFactory>());
            var html = await renderer.Dispatcher.InvokeAsync(async () =>
            {
                var output = await renderer.RenderComponentAsync<FragmentHost>(ParameterView.FromDictionary(new Dictionary<string, object> { ["Fragment"] = page }));
                return output.ToHtmlString();
            });
            ctx.Response.ContentType = "text/html; charset=utf-8";
            await ctx.Response.WriteAsync(html);
        }

        /// <summary>Serves the page that `page` makes for each request to pattern.</summary>
        public static IEndpointConventionBuilder MapFunBlazor(this IEndpointRouteBuilder endpoints, string pattern, FSharpFunc<HttpContext, NodeRenderFragment> page)
        {
            return endpoints.MapGet(pattern, (HttpContext ctx) => ctx.WriteFunBlazorPage(page.Invoke(ctx)));
        }

        /// <summary>The stores plus what server pages need: Blazor Server circuits and component prerendering.</summary>
        public static IServiceCollection AddFunBlazorServer(this IServiceCollection services)
        {
            services.AddFunBlazorWasm();
            services.AddServerSideBlazor();
            services.AddMvcCore().AddViews();
            return services;
        }
    }

    internal sealed class FragmentHost : ComponentBase
    {
        [Parameter] public NodeRenderFragment Fragment { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            Fragment?.Invoke(this, builder, 0);
        }
    }

    internal sealed class NoView : IView
    {
        public static readonly NoView Instance = new NoView();

        public string Path => string.Empty;

        public Task RenderAsync(ViewContext context) => Task.CompletedTask;
    }
}
