using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RenderFragments
{
    /// <summary>
    /// Renders fragments one after another, each from the index the one before returned (the body
    /// of the many lost fragment-list closures).
    /// </summary>
    internal static class FragmentLoop
    {
        internal static int Render(IEnumerable<NodeRenderFragment> nodes, IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = index;
            foreach (NodeRenderFragment node in nodes) next = node.Invoke(comp, builder, next);
            return next;
        }
    }
}
