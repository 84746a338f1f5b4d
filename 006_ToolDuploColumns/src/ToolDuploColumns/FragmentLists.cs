using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    // The fragment lists whose render bodies the first commit lost: each renders its fragments one
    // after the other (written like JobColumns.RenderAll).
    internal static partial class LocationDetailComponents
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(fragments, comp, builder, index);
        }
    }
    internal static partial class LocationTreeBuilder
    {
        internal sealed partial class NodesHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(nodes, comp, builder, index);
        }
    }
    internal static partial class PredictNewDuplosRenderers
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => JobColumns.RenderAll(fragments, comp, builder, index);
        }
    }
}
