/*
 * Carries a selector from a duplo location row to a string and, when invoked, adds it as the
 * column's Property attribute.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed class DesignPropertyAttr
        {
            public Expression<Func<LocationPlaceDuplo, string>> Selector;

            public DesignPropertyAttr(Expression<Func<LocationPlaceDuplo, string>> selector)
            {
                this.Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // One attribute frame is used, so an index of 1 comes back as 2 for the next
                // attribute.
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
    }
}
