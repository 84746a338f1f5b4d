using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace LanriNor.Client.Logistics
{
    /// <summary>
    /// What the logistics lists show for a loading state (a thin progress bar while loading or
    /// reloading, nothing otherwise), and the plain sequence of child fragments their holders render.
    /// </summary>
    internal static class LoadingFragments
    {
        internal static readonly NodeRenderFragment Progress = new NodeRenderFragment(RenderProgress);

        internal static readonly NodeRenderFragment Empty = new NodeRenderFragment((comp, builder, index) => index);

        internal static IAdaptiveValue<NodeRenderFragment> ForState<T>(LoadingState<T> state) =>
            AValModule.constant(state.IsLoading || state.IsReloading ? Progress : Empty);

        static int RenderProgress(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudProgressLinear>(index);
            builder.AddAttribute(index + 1, "Indeterminate", true);
            builder.AddAttribute(index + 2, "Color", Color.Primary);
            builder.CloseComponent();
            return index + 3;
        }

        /// <summary>
        /// The node in one block of the widget's size, scrolling inside it (the dashboard card lays
        /// its content in a row).
        /// </summary>
        internal static NodeRenderFragment CardBlock(NodeRenderFragment node) => new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "height: 100%; width: 100%; overflow: auto; ");
            int next = node.Invoke(comp, builder, index + 2);
            builder.CloseElement();
            return next;
        });

        /// <summary>Renders the fragments one after another, each starting where the last ended.</summary>
        internal static int Sequence(IEnumerable<NodeRenderFragment> nodes, IComponent comp, RenderTreeBuilder builder, int index)
        {
            foreach (NodeRenderFragment node in nodes)
                index = node.Invoke(comp, builder, index);
            return index;
        }
    }
}
