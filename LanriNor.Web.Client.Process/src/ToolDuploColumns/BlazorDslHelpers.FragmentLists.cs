using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using RenderFragments;

namespace ToolDuploColumns
{
    // The duplo dialog's fragment lists whose render bodies the first commit lost: each renders its
    // fragments one after the other (moved here from FragmentLists.cs so they build with the dialog).
    internal static partial class BlazorDslHelpers
    {
        internal sealed partial class ChildContentHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(childItems, comp, builder, index);
        }
        internal sealed partial class FragmentSequence
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }
        internal sealed partial class RenderFragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(renders, comp, builder, index);
        }
    }
}
