using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RenderFragments
{
    // The tool type selector's node lists whose bodies were lost from the first commit: the
    // dialog's actions, the button's content and the spinner beside the button, each in a row.
    internal static partial class ToolTypeDialogRenderers
    {
        internal sealed partial class FragmentListHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }

        internal sealed partial class NodesHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }

        internal sealed partial class ClassOptionsHolder
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => FragmentSequencing.RenderAll(nodes, comp, builder, index);
        }
    }
}
