// Stand-in for Fun.Blazor (html module): inject, fragment and route.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    public static class html
    {
        /// <summary>Renders the fragment that `render` makes from T, resolved as DIComponent resolves it.</summary>
        public static NodeRenderFragment inject<T>(FSharpFunc<T, NodeRenderFragment> render)
        {
            var renderFn = FuncConvert.FromFunc<T, Task<NodeRenderFragment>>(x => Task.FromResult(render.Invoke(x)));
            return (comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<T>>(index);
                builder.AddAttribute(index + 1, "RenderFn", (object)renderFn);
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                return index + 3;
            };
        }

        /// <summary>Renders the fragments one after another.</summary>
        public static NodeRenderFragment fragment(IEnumerable<NodeRenderFragment> nodes)
        {
            return (comp, builder, index) =>
            {
                foreach (var node in nodes) index = node.Invoke(comp, builder, index);
                return index;
            };
        }

        /// <summary>
        /// Renders the first route that answers the current path (base-relative, with a leading "/"),
        /// or notFound when none does; follows navigation.
        /// </summary>
        public static NodeRenderFragment route(IEnumerable<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> routes, NodeRenderFragment notFound)
        {
            return (comp, builder, index) =>
            {
                builder.OpenComponent<RouteView>(index);
                builder.AddAttribute(index + 1, "Routes", routes);
                builder.AddAttribute(index + 2, "NotFound", (object)notFound);
                builder.CloseComponent();
                return index + 3;
            };
        }
    }

    internal sealed class RouteView : ComponentBase, IDisposable
    {
        [Inject] public NavigationManager Navigation { get; set; }
        [Inject] public INavigationInterception NavigationInterception { get; set; }
        [Parameter] public IEnumerable<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> Routes { get; set; }
        [Parameter] public NodeRenderFragment NotFound { get; set; }

        protected override void OnInitialized()
        {
            Navigation.LocationChanged += OnLocationChanged;
        }

        /// <summary>As Blazor's own router: after the first render, link clicks inside the base
        /// address become in-app navigations (LocationChanged) instead of page loads.</summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return firstRender ? NavigationInterception.EnableNavigationInterceptionAsync() : Task.CompletedTask;
        }

        private void OnLocationChanged(object sender, LocationChangedEventArgs e)
        {
            InvokeAsync(StateHasChanged);
        }

        internal static NodeRenderFragment Pick(IEnumerable<FSharpFunc<string, FSharpOption<NodeRenderFragment>>> routes, NodeRenderFragment notFound, string url)
        {
            foreach (var r in routes)
            {
                var hit = r.Invoke(url);
                if (hit != null) return hit.Value;
            }
            return notFound;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var url = "/" + Navigation.ToBaseRelativePath(Navigation.Uri);
            Pick(Routes, NotFound, url)?.Invoke(this, builder, 0);
        }

        public void Dispose()
        {
            Navigation.LocationChanged -= OnLocationChanged;
        }
    }
}
