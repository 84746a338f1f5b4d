using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    // The planner dialogs' fragment lists whose render bodies the first commit lost: each renders
    // its fragments one after the other (the part library's FragmentSequencing.RenderAll).
    internal static partial class AllocationColumns2
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }
    }
    internal static partial class AllocationFragments
    {
        internal sealed partial class FragmentSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }
    }
    internal static partial class RenderFragments
    {
        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }
    }
}
