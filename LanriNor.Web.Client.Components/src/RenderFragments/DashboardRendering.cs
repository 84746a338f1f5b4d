/*
 * Passes an optional DashboardContext down the component tree through a Blazor CascadingValue
 * named "dashboard-context", and opens DashboardContextCascade with a view function.
 * CascadingContextRenderer opens the CascadingValue, lets an attribute fragment such as
 * DashboardContextParameter write its Name and Value, and renders the child view as ChildContent
 * through ChildViewRenderer. Every Invoke takes the next free sequence number and returns the one
 * after its last frame, so fragments can be chained.
 */
using System;
using Fun.Blazor;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace RenderFragments
{
    /// <summary>
    /// Closures of DashboardContextCascade: provide hands the context down as a cascading value named
    /// "dashboard-context"; consume opens a DashboardContextCascade that picks it up.
    /// </summary>
    internal static class DashboardRendering
    {
        internal sealed class DashboardContextParameter
        {
            public FSharpOption<DashboardContext> context;

            public DashboardContextParameter(FSharpOption<DashboardContext> context)
            {
                this.context = context;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Consumers match the cascade by this name, so any other string leaves them
                // without the value.
                builder.AddAttribute(index, "Name", "dashboard-context");
                // The option itself is the value, so consumers receive None as well as Some.
                builder.AddAttribute(index + 1, "Value", context);
                return index + 2;
            }
        }

        internal sealed class ChildViewRenderer
        {
            public NodeRenderFragment childView;
            public IComponent comp;

            public ChildViewRenderer(NodeRenderFragment childView, IComponent comp)
            {
                this.childView = childView;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                childView.Invoke(comp, tb, 0);
            }
        }

        internal sealed class CascadingContextRenderer
        {
            public NodeRenderFragment childView;
            public AttrRenderFragment contextAttr;

            public CascadingContextRenderer(NodeRenderFragment childView, AttrRenderFragment contextAttr)
            {
                this.childView = childView;
                this.contextAttr = contextAttr;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The type argument must be FSharpOption<DashboardContext>, the type
                // DashboardContextParameter writes. With that writer and index 0: component at 0,
                // Name at 1, Value at 2, ChildContent at 3, and 4 is returned.
                builder.OpenComponent<CascadingValue<FSharpOption<DashboardContext>>>(index);
                int next = contextAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildViewRenderer(childView, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class DashboardCascadeRenderer
        {
            public FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment> view;

            public DashboardCascadeRenderer(FSharpFunc<FSharpOption<DashboardContext>, NodeRenderFragment> view)
            {
                this.view = view;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DashboardContextCascade>(index);
                // DashboardContextCascade receives the function from context to view, so the view
                // is built from whatever context the cascade picks up. Index 0 uses 0 and 1 and
                // returns 2.
                builder.AddAttribute(index + 1, "ContentView", (object)view);
                builder.CloseComponent();
                return index + 2;
            }
        }
    }
}
