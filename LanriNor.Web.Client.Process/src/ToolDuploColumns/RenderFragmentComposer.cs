/*
 * Joins two fragments in curried form. It is built with a first fragment and, given a second,
 * returns a new fragment that renders the first and then the second. AdaptiveSequenceComposer uses
 * it as the mapping function over an adaptive source.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable]
        internal sealed class RenderFragmentComposer : FSharpFunc<NodeRenderFragment, NodeRenderFragment> {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment render1;

            // Constructors
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RenderFragmentComposer(global::Fun.Blazor.NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            // Methods
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2 = null)
            {
                // A new SequentialRenderFragments is allocated on each call, while render1 is
                // shared by every result.
                return new NodeRenderFragment(new SequentialRenderFragments(render1, render2).Invoke);
            }
        }
    }
}
