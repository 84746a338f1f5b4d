/*
 * Renders a MudGrid component whose parameters come from an attribute fragment and whose
 * ChildContent is a stored node fragment. Invoke follows the Fun.Blazor fragment contract: it
 * takes a starting sequence number, writes its frames and returns the next free number for the
 * following sibling.
 */
using System;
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
        internal sealed class GridWithChildContent {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public AttrRenderFragment attributes;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] public NodeRenderFragment childContent;

            // Constructors
            public GridWithChildContent(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            // Methods
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp = null, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder = null, int index = 0)
            {
                builder.OpenComponent<MudGrid>(index);
                // Attributes must be added after OpenComponent and before anything else. The
                // attribute fragment reports where it stopped; for example, with the grid opened
                // at 5 it starts at 6 and may return 8.
                int childContentIndex = attributes.Invoke(comp, builder, index + 1);
                // The child content is not written here. It is wrapped as a RenderFragment that
                // MudGrid invokes later with its own builder.
                builder.AddAttribute(childContentIndex, "ChildContent", (MulticastDelegate)new RenderFragment(new ComponentFragmentInvoker(childContent, comp).Invoke));
                builder.CloseComponent();
                // Continuing the example, ChildContent takes 8 and 9 is returned.
                return childContentIndex + 1;
            }
        }
    }
}
