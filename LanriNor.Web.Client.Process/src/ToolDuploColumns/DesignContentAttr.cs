/*
 * Emits the stored design value as a single content frame at the given sequence number, ignores
 * the component argument, and returns that number plus one.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DesignContentAttr
        {
            public object Content;

            public DesignContentAttr(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }
    }
}
