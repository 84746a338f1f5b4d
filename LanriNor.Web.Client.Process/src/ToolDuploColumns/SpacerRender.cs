/*
 * An attribute fragment that sets a component's Spacing parameter to 0. It uses one sequence
 * number and returns the next.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal static class SpacerRender {
            internal static int Invoke(IComponent comp = null, RenderTreeBuilder tb = null, int index = 0)
            {
                // This must run while a component is open and before any child frames. For
                // example, index 6 sets Spacing at 6 and returns 7.
                tb.AddAttribute(index, "Spacing", 0);
                return index + 1;
            }
        }
    }
}
