/*
 * Builds the per-row cell fragment for the description column: for each cell context it reads the
 * row's tool description, wraps it as a content node, and returns a render callback that emits it.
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
        internal sealed class DescriptionCellTemplate
        {
            public FSharpOption<IComponent> comp;

            public DescriptionCellTemplate(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }

            internal RenderFragment Invoke(CellContext<LocationPlaceDuplo> ctx)
            {
                // The navigation chain is read without checks, so every link must be set for the
                // row.
                object content = ctx.Item.ToolDuploOrDefault.toolNrNavigation.Descript;
                NodeRenderFragment node = new NodeRenderFragment(new DescriptionContentAttr(content).Invoke);
                IComponent current = Operators.DefaultArg<IComponent>(comp, null);
                return new RenderFragment(new DescriptionComponentRenderer(node, FSharpOption<IComponent>.Some(current)).Invoke);
            }
        }
    }
}
