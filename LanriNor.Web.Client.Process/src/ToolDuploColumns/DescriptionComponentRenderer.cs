/*
 * Turns the description content node into a plain render callback: Invoke unwraps the stored
 * optional component, null when absent, and renders the node from sequence number zero.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DescriptionComponentRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public DescriptionComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The returned next sequence number is dropped because nothing else is emitted.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
