/*
 * Renders a combined date and time picker as a two-column MudGrid, and supplies two helpers. One
 * is a fragment list that runs fragments in turn, threading the sequence number through them. The
 * other is an equality comparer for pairs of unsigned 64-bit values. The date picker's attributes
 * are built as a chain of attribute renderers, each receiving the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Share
{
    // The parts of Fields the first commit lacks: the date-time picker's render body, the fragment
    // list it lays its two columns out with, and the pair comparer the mirror module touches.
    public static partial class Fields
    {
        internal sealed partial class DateTimePickerArgs
        {
            /// <summary>The date picker (8 of 12 columns) and the time picker (4 of 12) side by side.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The layers go in order: base field attributes, then the minimum date (its date
                // part only, or null when absent), then the change handler, then the margin.
                AttrRenderFragment dateAttrs = new DateFieldRenderer(isDisabled, fieldLabel, dateTime).Invoke;
                dateAttrs = new MinDateRenderer(dateAttrs, minDateTime == null ? null : minDateTime.Value.Date).Invoke;
                dateAttrs = new DateChangedRenderer(setDateTime, dateTime, dateAttrs).Invoke;
                dateAttrs = new MarginRenderer(Margin, dateAttrs).Invoke;
                AttrRenderFragment variantAttrs = dateAttrs;
                NodeRenderFragment datePicker = (c, b, i) =>
                {
                    b.OpenComponent<MudDatePicker>(i);
                    int next = variantAttrs.Invoke(c, b, i + 1);
                    // Variant is written at the number the chain returned, after however many
                    // attributes it produced.
                    b.AddAttribute(next, "Variant", Variant);
                    b.CloseComponent();
                    return next + 1;
                };
                // With grid spacing set to 0 below, the right padding here and the left padding on
                // the time column make the gap between them.
                NodeRenderFragment dateItem = new WrappedMudItemRenderer(datePicker, new Column8Renderer(PaddingRightStyleRenderer.Invoke).Invoke).Invoke;
                NodeRenderFragment timeItem = new MudItemRenderer(new DIComponentRenderer(minDateTime, setDateTime, dateTime, isDisabled, Margin, Variant).Invoke, new Column4Renderer(PaddingLeftStyleRenderer.Invoke).Invoke).Invoke;
                NodeRenderFragment items = new FragmentList(new[] { dateItem, timeItem }).Invoke;
                builder.OpenComponent<MudGrid>(index);
                builder.AddAttribute(index + 1, "Spacing", 0);
                builder.AddAttribute(index + 2, "ChildContent", new RenderFragment(new FragmentInvoker(items, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                return index + 3;
            }
        }

        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Each fragment starts where the previous one ended. An empty list returns index
                // unchanged.
                int next = index;
                foreach (var render in renders)
                    next = render.Invoke(comp, builder, next);
                return next;
            }
        }

        /// <summary>Equality of two 64-bit pairs by their values.</summary>
        internal sealed class ShallowUInt64PairEquality : IEqualityComparer<Tuple<ulong, ulong>>
        {
            internal static readonly ShallowUInt64PairEquality Instance = new ShallowUInt64PairEquality();

            /// <summary>
            /// The same reference, including two nulls, is equal, and null against non-null is not.
            /// Otherwise both items must match.
            /// </summary>
            public bool Equals(Tuple<ulong, ulong> x, Tuple<ulong, ulong> y) =>
                ReferenceEquals(x, y) || (x != null && y != null && x.Item1 == y.Item1 && x.Item2 == y.Item2);

            public int GetHashCode(Tuple<ulong, ulong> x) => HashCode.Combine(x.Item1, x.Item2);
        }
    }
}
