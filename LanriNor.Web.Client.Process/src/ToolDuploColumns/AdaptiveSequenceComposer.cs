/*
 * Builds, for a given leading fragment render1, an adaptive fragment that follows valueSource.
 * Each time valueSource changes, its current fragment render2 is joined behind render1 by
 * RenderFragmentComposer, so render1's output always comes first in the render tree.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable]
        internal sealed class AdaptiveSequenceComposer : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>> {
            /// <summary>
            /// The adaptive source is captured once at construction, so one instance can pair the
            /// same source with any number of leading fragments.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public IAdaptiveValue<NodeRenderFragment> valueSource;

            // Constructors
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AdaptiveSequenceComposer(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> valueSource)
            {
                this.valueSource = valueSource;
            }

            // Methods
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1 = null)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderFragmentComposer(render1), valueSource);
            }
        }
    }
}
