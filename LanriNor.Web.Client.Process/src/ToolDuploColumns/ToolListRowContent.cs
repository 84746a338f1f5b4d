/*
 * Lets a Fun.Blazor node fragment serve as a Blazor RenderFragment. It stores the fragment and an
 * optional component so that Invoke, given only a builder, can run the fragment from sequence 0.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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
        internal sealed class ToolListRowContent {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment fragment;
            /// <summary>
            /// DefaultArg maps None to null, so the fragment is then invoked with no component.
            /// Some passes along the component it holds.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpOption<IComponent> comp;

            // Constructors
            public ToolListRowContent(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            // Methods
            internal void Invoke(RenderTreeBuilder tb = null)
            {
                // Numbering begins at 0 because this delegate writes its own frames. The fragment
                // is the last thing written, so its returned index is ignored.
                int nextIndex = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
