/*
 * Renders a MudSelect whose values are optional ints, with one MudSelectItem for each loaded
 * folder status. FragmentPair opens the select, applies its attribute chain and sets the child
 * content from the node it holds. ItemsHolder walks the loaded statuses and hands each one to
 * ItemHolder. ItemHolder gives the item the value Some(item.Nr) and shows the status description
 * as primary-coloured text. Every Invoke takes the next free sequence number and returns the next
 * one after what it used, so the callers chain these numbers.
 */
using Fun.Blazor;
using Fun.Result;
using LanriNor.Share.CNC;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC;

// The bodies the status selector's closures lost (written from the closures beside them): the
// select over the folder statuses, one item per status.
public static partial class NCFolderStatusSelector
{
    internal sealed partial class ItemHolder
    {
        /// <summary>
        /// The item opens at index and its value attribute at index + 1. ChildContent goes at
        /// whatever number the value attribute returns. For example, if the value attribute returns
        /// 7, ChildContent is written at 7 and the method returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelectItem<FSharpOption<int>>>(index);
            int next = new ValueOnlyAttribute(FSharpOption<int>.Some(item.Nr)).Invoke(comp, builder, index + 1);
            var text = new NodeRenderFragment((c, b, i) =>
            {
                b.OpenComponent<MudText>(i);
                int n = new ColorAttribute(Color.Primary).Invoke(c, b, i + 1);
                b.AddAttribute(n, "ChildContent", new RenderFragment(new ComponentRenderer(c, new NodeRenderFragment(new ContentFragment(item.Descript).Invoke)).Invoke));
                b.CloseComponent();
                return n + 1;
            });
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentBlockRenderer(comp, text).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed partial class ItemsHolder
    {
        /// <summary>The statuses once loaded (kept while reloading); none while loading.</summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Only the WithItem state renders items. Any other state writes nothing and hands
            // index back unchanged, so the caller's numbering does not move.
            if (items is LoadingState<FSharpList<NcfolderStati>>.WithItem withItem)
            {
                foreach (var item in withItem.Item)
                {
                    // Each item starts at the number the previous item returned, so the sequence
                    // numbers keep rising across the list.
                    index = new ItemHolder(item).Invoke(comp, builder, index);
                }
            }
            return index;
        }
    }

    internal sealed partial class FragmentPair
    {
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudSelect<FSharpOption<int>>>(index);
            int next = attrs.Invoke(comp, builder, index + 1);
            // The select's child content is the held node, rendered against the same component,
            // which supplies the items produced above.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ReversedComponentRenderer(node, comp).Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }
}
