/*
 * Holds an optional component reference in a mutable field so fragment closures in this group can
 * share it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    internal static partial class ColumnFragments
    {
        internal sealed partial class ComponentHolder
        {
            public FSharpOption<IComponent> comp;

            public ComponentHolder(FSharpOption<IComponent> comp)
            {
                this.comp = comp;
            }
        }
    }
}
