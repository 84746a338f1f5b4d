/*
 * Renders a MudDivider with the inline style "margin: 12px 0px; ", which gives vertical spacing
 * and no horizontal margin. It takes the caller's sequence number and returns the next free one.
 * It keeps no state, so one static method serves every use.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using MudBlazor;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal static class SectionDivider {
            internal static int Invoke(IComponent comp = null, RenderTreeBuilder tb = null, int index = 0)
            {
                tb.OpenComponent<MudDivider>(index);
                int styleIndex = index + 1;
                // The StringBuilder is borrowed from Fun.Blazor's pool. The finally block gives it
                // back even if AddAttribute throws, and ToString has already produced the style
                // text before that happens.
                StringBuilder stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    tb.AddAttribute(styleIndex, "style", stringBuilder.Append("margin: ").Append(12).Append("px ").Append(0).Append("px; ").ToString());
                } finally {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }
                // For example, starting at 7, the divider takes 7, the style takes 8 and 9 is
                // returned.
                int result = styleIndex + 1;
                tb.CloseComponent();
                return result;
            }
        }
    }
}
