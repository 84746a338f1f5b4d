/*
 * Maps a job id to an adaptive fragment that shows the id in a span, through JobIdSpanRender. The
 * shared Instance means no new function object has to be allocated for each use.
 */
using Microsoft.FSharp.Core;
using Fun.Blazor;
using FSharp.Data.Adaptive;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable]
        internal sealed class JobIdRenderFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>> {
            // Constructors
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal JobIdRenderFactory()
            {
            }

            // Methods
            [global::System.Runtime.CompilerServices.CompilerGenerated]
            public override IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(int jobId)
            {
                // AVal.constant never changes, so no adaptive dependency is tracked. A new span
                // renderer that holds this id is built on every call.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new JobIdSpanRender(jobId).Invoke));
            }

            internal static readonly JobIdRenderFactory Instance = new JobIdRenderFactory();
        }
    }
}
