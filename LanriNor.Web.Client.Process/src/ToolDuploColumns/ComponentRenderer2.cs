/*
 * Adapts a node fragment into a plain render callback: Invoke unwraps the stored optional
 * component, null when absent, and renders the node starting at sequence number zero.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class ComponentRenderer2
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public ComponentRenderer2(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The returned next sequence number is discarded, since nothing follows the node.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
