/*
 * Renders a full-height flex-column div that clips its overflow, and places the PredictNewDuplos
 * table inside it. Blazor sequence numbers run from the caller's index through the div, its style
 * and the table.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static class DivLayoutHelpers
    {
        internal static class FlexColumnDiv
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);

                int v = index + 1;
                // The StringBuilder comes from a shared pool. The finally block returns it even if
                // adding the attribute throws, and ToString has already produced the style string
                // before it goes back.
                System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(v, "style",
                        style.Append("height")
                             .Append(": ").Append("100%")
                             .Append("; ").Append("display")
                             .Append(": ").Append("flex")
                             .Append("; ").Append("flex-direction")
                             .Append(": ").Append("column")
                             .Append("; ").Append("align-items")
                             .Append(": ").Append("stretch")
                             .Append("; ").Append("overflow")
                             .Append(": ").Append("hidden")
                             .Append("; ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                // With index 5, the div takes 5 and the style takes 6, and the table starts at 7.
                // The table's returned next-free number is passed back to the caller after the div
                // is closed.
                int v_1 = v + 1;
                int res = LanriNor.Client.Process.PredictNewDuplos.Table.Create(null).Invoke(comp, builder, v_1);
                builder.CloseElement();
                return res;
            }
        }
    }
}
