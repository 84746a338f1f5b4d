using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Components.Part;

public static partial class Config
{
    internal sealed partial class ChildrenRenderer
    {
        // The children render one after another, each starting at the index the previous returned.
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            foreach (NodeRenderFragment child in this.childItems)
                index = child.Invoke(comp, builder, index);
            return index;
        }
    }
}
