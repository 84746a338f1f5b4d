using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Permission
{
    // The lost body of SitePermission's node list (the loading bar over the role's site lists).
    public static partial class SitePermission
    {
        internal sealed partial class RenderNodeList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(nodes).Invoke(comp, builder, index);
        }
    }
}
