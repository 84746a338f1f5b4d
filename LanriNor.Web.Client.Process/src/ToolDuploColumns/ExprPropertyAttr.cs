/*
 * Stores a string selector over duplo location rows and writes it as the Property attribute of the
 * currently open component.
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
        internal sealed class ExprPropertyAttr
        {
            public Expression<Func<LocationPlaceDuplo, string>> Selector;

            public ExprPropertyAttr(Expression<Func<LocationPlaceDuplo, string>> selector)
            {
                this.Selector = selector;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The attribute must land while its column is still open; the call takes one
                // sequence number and returns the next.
                builder.AddAttribute(index, "Property", Selector);
                return index + 1;
            }
        }
    }
}
