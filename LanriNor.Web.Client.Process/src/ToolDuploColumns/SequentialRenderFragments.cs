/*
 * Renders two node fragments one after another, into the same builder and for the same component,
 * so that they appear as siblings. The sequence number is passed along: render1 starts at the
 * caller's index and render2 starts where render1 stopped.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class SequentialRenderFragments {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public readonly global::Fun.Blazor.NodeRenderFragment render1;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public readonly global::Fun.Blazor.NodeRenderFragment render2;

            // Constructors
            public SequentialRenderFragments(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            // Methods
            internal int Invoke(IComponent comp = null, RenderTreeBuilder builder = null, int index = 0)
            {
                // render1 has to run first because its return value is render2's start. For
                // example, with index 2, render1 uses 2 and 3 and returns 4, then render2 uses 4
                // and returns 5 to the caller.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }
    }
}
