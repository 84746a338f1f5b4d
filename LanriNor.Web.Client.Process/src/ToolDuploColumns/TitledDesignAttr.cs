/*
 * Chains a wrapped attribute fragment with a Title attribute; in the design column the wrapped
 * part is the Property selector fragment.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class TitledDesignAttr
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledDesignAttr(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Inner frames are emitted before Title, and the title's number plus one is
                // returned to the column.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }
    }
}
