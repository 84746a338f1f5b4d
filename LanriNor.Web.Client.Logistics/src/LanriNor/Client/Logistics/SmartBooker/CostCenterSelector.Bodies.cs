/*
 * Builds the cost-centre selector's grid pieces. Each column virtualises its items with one view
 * function inside a full-height extra-small column. The node lists render in order through
 * LoadingFragments.Sequence. The setter constructors bind a changeable string value.
 */
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

// The cost-centre selector's lost pieces: a column of the grid (a third of the width, scrolling on
// its own, rows virtualised), the fragment sequences and the filter setter's constructors.
public static partial class CostCenterSelector
{
    /// <summary>
    /// The same viewFn renders every item. The wrapper only supplies the column attributes around
    /// the virtualised list.
    /// </summary>
    internal static NodeRenderFragment column<T>(T[] items, FSharpFunc<T, NodeRenderFragment> viewFn) =>
        new NodeRenderFragment(new ItemWrapper(
            new NodeRenderFragment(new VirtualizedList<T>(items, viewFn).Invoke),
            new AttrRenderFragment(new ExtraSmallColumn(new AttrRenderFragment(FullHeightColumnStyle.Invoke)).Invoke)).Invoke);

    internal sealed partial class NodesRenderer
    {
        /// <summary>
        /// Returns whatever index Sequence hands back, so callers continue from there.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
    }

    internal sealed partial class NodesContainer
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
    }

    internal sealed partial class SetValueAction
    {
        /// <summary>
        /// Binds the changeable string together with the value to write into it.
        /// </summary>
        internal SetValueAction(ChangeableValue<string> @this, string value)
        {
            this.@this = @this;
            Value = value;
        }
    }

    internal sealed partial class ValueSetter
    {
        internal ValueSetter(ChangeableValue<string> @this)
        {
            this.@this = @this;
        }
    }
}
