using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ArchiveComparison;

// The body NodeAttrWrapper lost: the node inside the cascading value its attributes describe
// (CNCComponent hands the component's scoped services down as "fun-blazor-scoped-services").
internal static partial class CNCComponentClosures
{
    internal sealed partial class NodeAttrWrapper
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(tb => node.Invoke(comp, tb, 0)));
            builder.CloseComponent();
            return next + 1;
        }
    }
}
