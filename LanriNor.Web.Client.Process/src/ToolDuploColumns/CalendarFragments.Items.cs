using System;
using System.Globalization;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    // The week and day entries of the prediction timeline, whose render bodies the first commit
    // lost; written from the closures beside them (the clickable paper, the count and label
    // renderers, the column style and the chip attributes).
    internal static partial class CalendarFragments
    {
        internal sealed partial class WeekItemHolder
        {
            /// <summary>A clickable paper with the number of bundles; a click opens the day view.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var attrs = new AttrRenderFragment((c, b, i) =>
                {
                    int next = ClickableCellStyle.Invoke(c, b, i);
                    b.AddAttribute(next, "onclick", EventCallback.Factory.Create<MouseEventArgs>(c, _ => new ViewModeSetter(viewMode).Invoke(CalendarView.Day)));
                    return next + 1;
                });
                return new PaperWithChildren(attrs, new NodeRenderFragment(new WeekItemCountRenderer(item).Invoke)).Invoke(comp, builder, index);
            }
        }

        internal sealed partial class DayItemState
        {
            /// <summary>
            /// The machine location's name over one chip per tool number with its count of new
            /// copies, in tool number order.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                var pairs = ListModule.SortWith<Tuple<int, int>>(
                    FuncConvert.FromFunc<Tuple<int, int>, Tuple<int, int>, int>((a, b) => TupleFirstSelector.Instance.Invoke(a).CompareTo(TupleFirstSelector.Instance.Invoke(b))),
                    MapModule.ToList(item.dayBundles));
                var children = new NodeRenderFragment((c, b, i) =>
                {
                    b.OpenElement(i, "div");
                    int next = ColumnGapStyleWrapper.Invoke(c, b, i + 1);
                    b.OpenComponent<MudText>(next);
                    b.AddAttribute(next + 1, "ChildContent", (RenderFragment)new DayItemLabelRenderer(item).Invoke);
                    b.CloseComponent();
                    next += 2;
                    foreach (Tuple<int, int> pair in pairs)
                    {
                        b.OpenComponent<MudChip<string>>(next);
                        int after = SizeColorAttributes.Invoke(c, b, next + 1);
                        var text = new NodeRenderFragment(new TextContentRenderer(pair.Item1.ToString(CultureInfo.InvariantCulture) + " x ").Invoke);
                        var count = new NodeRenderFragment(new IntContentRenderer(pair.Item2).Invoke);
                        b.AddAttribute(after, "ChildContent", (RenderFragment)(tb => count.Invoke(c, tb, text.Invoke(c, tb, 0))));
                        b.CloseComponent();
                        next = after + 1;
                    }
                    b.CloseElement();
                    return next;
                });
                return new PaperWithChildrenHost(new AttrRenderFragment(ClickableStyleAttribute.Invoke), children).Invoke(comp, builder, index);
            }
        }
    }
}
