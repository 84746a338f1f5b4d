/*
 * Adapts a node fragment to Blazor's RenderFragment shape, a method that takes only a
 * RenderTreeBuilder. It does this by storing the fragment and an optional owning component
 * beforehand. Invoke starts the fragment at sequence 0 and discards the next index that it
 * returns.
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
        internal sealed class MachineRowContent {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment fragment;
            /// <summary>
            /// The owner is optional. When it is None, DefaultArg passes null as the component, so
            /// a fragment that reads its component receives null.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public FSharpOption<IComponent> comp;

            // Constructors
            public MachineRowContent(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            // Methods
            internal void Invoke(RenderTreeBuilder tb = null)
            {
                // No sibling follows inside this delegate, so the returned index is not needed.
                int nextIndex = fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }
    }
}
