/*
 * Adapts a Fun.Blazor node fragment to Blazor's RenderFragment shape, which takes only a
 * RenderTreeBuilder. It stores the fragment and its owning component beforehand and supplies both
 * on each call. GridWithChildContent wraps Invoke in a RenderFragment and passes it as a grid's
 * ChildContent.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Fun.Blazor;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns {
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    internal static partial class FragmentFactory {
        [global::System.Runtime.CompilerServices.CompilerGenerated, global::System.Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        internal sealed class ComponentFragmentInvoker {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment childContent;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public IComponent comp;

            // Constructors
            public ComponentFragmentInvoker(NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }

            // Methods
            internal void Invoke(RenderTreeBuilder tb = null)
            {
                // Sequence numbers start at 0 because this delegate writes its own block of
                // frames. Nothing follows the fragment here, so the index it returns is not used.
                int nextIndex = childContent.Invoke(comp, tb, 0);
            }
        }
    }
}
