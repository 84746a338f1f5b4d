/*
 * Adds the Selector expression as the column's Property attribute at the given sequence number and
 * returns the next number.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class DescriptionPropertyAttr
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
    }
}
