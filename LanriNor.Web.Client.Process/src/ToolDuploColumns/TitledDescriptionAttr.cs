/*
 * Runs a wrapped attribute fragment and then adds the stored title as a Title attribute at the
 * sequence number it returned.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class TitledDescriptionAttr
        {
            public AttrRenderFragment render;
            public string Title;

            public TitledDescriptionAttr(AttrRenderFragment render, string title)
            {
                this.render = render;
                this.Title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Keeping the inner fragment first means its frames come before Title; the result
                // is one past the title's number.
                builder.AddAttribute(next, "Title", (object)Title);
                return next + 1;
            }
        }
    }
}
