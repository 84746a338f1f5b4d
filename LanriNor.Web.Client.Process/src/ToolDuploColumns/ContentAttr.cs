/*
 * Writes one stored content value into a render tree as a single content frame, ignoring the
 * component argument, and returns the next free sequence number.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class ContentAttr
        {
            public object Content;

            public ContentAttr(object content)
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
