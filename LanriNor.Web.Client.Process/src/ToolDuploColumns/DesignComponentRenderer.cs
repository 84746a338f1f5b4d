/*
 * Wraps the design content node as a plain render callback; Invoke unwraps the optional component,
 * giving null when absent, and renders the node from sequence zero.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DesignComponentRenderer
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public DesignComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Its returned sequence number is ignored since the node is the whole fragment.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
