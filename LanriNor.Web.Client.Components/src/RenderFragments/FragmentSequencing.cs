using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Rendering;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace RenderFragments
{
    /// <summary>
    /// The body the lost "fragments in a row" closures share (F#'s html.fragment over a list):
    /// each fragment renders after the previous one, numbering on from where it stopped.
    /// </summary>
    internal static class FragmentSequencing
    {
        internal static int RenderAll(IEnumerable<NodeRenderFragment> fragments, IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = index;
            foreach (NodeRenderFragment fragment in fragments)
                next = fragment.Invoke(comp, builder, next);
            return next;
        }
    }
}
