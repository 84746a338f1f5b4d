/*
 * Builds the per-row cell fragment for the design column: each cell context's tool design value is
 * wrapped as a content node and returned as a render callback that emits it.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DesignCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public DesignCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                object content = ctx.Item.ToolDuploOrDefault.toolNrNavigation.Design;
                NodeRenderFragment node = new NodeRenderFragment(new DesignContentAttr(content).Invoke);
                // The unwrapped component, null included, is rewrapped as Some so the renderer
                // gets the same reference back.
                IComponent current = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new DesignComponentRenderer(node, FSharpOption<IComponent>.Some(current)).Invoke);
            }
        }
    }
}
