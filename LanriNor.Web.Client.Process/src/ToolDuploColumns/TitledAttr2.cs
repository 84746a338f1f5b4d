/*
 * Decorates an attribute fragment with a Title attribute: the wrapped fragment runs first, then
 * the title is added at the number it returned.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class TitledAttr2
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledAttr2(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                // For an inner fragment that used 1 and returned 2, Title takes 2 and 3 is
                // returned.
                return next + 1;
            }
        }
    }
}
