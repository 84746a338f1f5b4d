/*
 * Lays out a step line of the first smart booker page as a MudBlazor grid row with two items.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace LanriNor.Client.Logistics.SmartBooker;

public static partial class SmartBooker_Page1
{
    /// <summary>A step line: the select button beside the step's input.</summary>
    internal sealed partial class GridRowChildren
    {
        /// <summary>
        /// Widths 3 and 9 fill the twelve-column grid. Each item uses its start sequence number
        /// plus the next two (0 to 2 and 4 to 6), so the starts 0 and 4 never overlap.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            Item(tb, 0, 3, node1);
            Item(tb, 4, 9, node2);
        }

        void Item(RenderTreeBuilder tb, int seq, int xs, NodeRenderFragment node)
        {
            tb.OpenComponent<MudItem>(seq);
            tb.AddAttribute(seq + 1, "xs", xs);
            // The child fragment starts again at index 0 because it renders into its own builder.
            tb.AddAttribute(seq + 2, "ChildContent", (RenderFragment)(b => node.Invoke(comp, b, 0)));
            tb.CloseComponent();
        }
    }
}
