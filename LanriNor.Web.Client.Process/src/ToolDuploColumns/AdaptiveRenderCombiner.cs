/*
 * Turns a render fragment into an adaptive fragment: it maps the AdaptiveValue source through a
 * FragmentComposer built from render1, so the result is recomputed whenever that source changes.
 */
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    internal static partial class FragmentFactory {
        internal sealed partial class AdaptiveRenderCombiner : FSharpFunc<global::Fun.Blazor.NodeRenderFragment, IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
            // Methods
            public override IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1 = null)
            {
                return AValModule.map<global::Fun.Blazor.NodeRenderFragment, NodeRenderFragment>(new FragmentComposer(render1), AdaptiveValue);
            }
        }
    }
}
