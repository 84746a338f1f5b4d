/*
 * Wraps a node fragment so that it can be used as a Blazor RenderFragment, which receives only a
 * builder. The fragment and an optional component are captured in advance, and Invoke runs the
 * fragment from sequence 0.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static LanriNor.Client.Share.BasicControls;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class RowContent {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment fragment;
            /// <summary>
            /// When this is None, DefaultArg turns it into a null component for the fragment. When
            /// it is Some, the contained component is passed through.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpOption<IComponent> comp;

            // Constructors
            public RowContent(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            // Methods
            internal void Invoke(RenderTreeBuilder tb = null)
            {
                // The delegate owns its frame block, so numbering restarts at 0. Because nothing
                // is written after the fragment, the next index it returns is dropped.
                int nextIndex = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
