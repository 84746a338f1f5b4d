/*
 * Writes the stored description value into the render tree as one content frame at the given
 * sequence number and returns the number after it; the component argument is ignored.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DescriptionContentAttr
        {
            public object Content;

            public DescriptionContentAttr(object content)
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
