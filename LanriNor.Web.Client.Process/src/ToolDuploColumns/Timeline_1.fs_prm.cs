/*
 * Renders predicted bundles as a MudCalendar inside a MudDialog that is opened from an icon
 * button. It is built from Fun.Blazor fragments, each of which takes a component, a
 * RenderTreeBuilder and a sequence number and returns the next free number. IconButtonHost mounts
 * a keyed DIComponent whose IconButtonFactory builds the button with a TimelineDialogOpener as its
 * action, and the opener shows a dialog whose TimelineDialogRenderer adds a title or a bare close
 * button plus TimelineContainerRenderer. TimelineDIComponent runs TimelineRenderTask, which
 * creates one ChangeableValue<CalendarView> starting at Week and binds it to
 * CalendarAdaptiveRenderer, so each view change regroups the bundles and rebuilds the
 * MudCalendarRenderer fragment. That same view-mode object is written by the calendar's
 * ViewChanged callback through ViewModeSetter's transaction, and it is read by the month, week and
 * day templates, which route every item through CalendarItemFragment and color it with
 * CalendarItemColor.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Heron.MudCalendar;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using static Fun.Blazor.DslAdaptive;
using static Fun.Blazor.DslElements_generated;

namespace ToolDuploColumns
{
    internal static partial class CalendarFragments
    {
        /// <summary>
        /// Picks the background color of a calendar entry from where it sits relative to the
        /// current local time. Month cells compare calendar dates only. The other views also
        /// compare time of day.
        /// </summary>
        internal static string CalendarItemColor(ChangeableValue<CalendarView> viewMode, CalendarItem item)
        {
            // The view is read from the shared adaptive value at render time, not captured, so a
            // template rendered after a view switch already sees the new mode.
            switch (viewMode.Value)
            {
                // Month view: an entry starting today is primary, an earlier start date is error,
                // and a later start date is info. End times are ignored here.
                case CalendarView.Month:
                    // Only the date parts are compared, so an entry from 08:00 to 09:00 today
                    // stays primary even at 17:00.
                    if (object.Equals(item.Start.Date, DateTime.Now.Date))
                    {
                        // The result is a CSS var() reference into the MudBlazor palette, not a
                        // literal color, so the actual color comes from whatever theme variables
                        // are active in the browser when the style is applied.
                        return "var(--mud-palette-primary)";
                    }

                    // Only reached when the start date is not today. A negative compare means an
                    // earlier calendar day, so an entry that started two days ago at 23:59 is
                    // error regardless of its end.
                    if (DateTime.Compare(item.Start.Date, DateTime.Now.Date) < 0)
                    {
                        // Error here means the entry began on a past day. The month view never
                        // looks at whether it is still running.
                        return "var(--mud-palette-error)";
                    }

                    // Only later days remain after the two tests above. For example, an entry
                    // starting tomorrow at 00:00 is info.
                    return "var(--mud-palette-info)";
                // Week and day views: an entry without an End is always primary. Entries built by
                // WeekItemFactory and DayItemFactory always set End, so this branch only serves
                // other item types.
                default:
                    CalendarItem calendarItem = item;
                    // End is a nullable DateTime, so this tests HasValue. Every End.Value read
                    // below sits inside this branch, because Value on an empty nullable throws
                    // InvalidOperationException.
                    if (calendarItem.End != null)
                    {
                        CalendarItem calendarItem2 = item;
                        // An entry whose End is already past is error, whatever its start.
                        if (!(DateTime.Compare(calendarItem2.End.Value, DateTime.Now) >= 0))
                        {
                            // For example, 08:00 to 09:00 today, seen at 10:00, is error even
                            // though it started today. The end test runs before the start tests,
                            // so a past End decides the color first.
                            return "var(--mud-palette-error)";
                        }

                        CalendarItem calendarItem3 = item;
                        // An entry that began on an earlier calendar day is error even while it is
                        // still running. For example, 23:00 yesterday to 11:00 today, seen at
                        // 10:00, is error, not primary.
                        if (DateTime.Compare(calendarItem3.Start.Date, DateTime.Now.Date) < 0)
                        {
                            return "var(--mud-palette-error)";
                        }

                        // Only an entry that started earlier today and ends after now counts as
                        // running. For example, 09:00 to 11:00 today, seen at 10:00, is primary.
                        if (DateTime.Compare(item.Start, DateTime.Now) < 0)
                        {
                            CalendarItem calendarItem4 = item;
                            if (DateTime.Compare(calendarItem4.End.Value, DateTime.Now) > 0)
                            {
                                // Both tests must hold: the start is before now and the end is
                                // after now. A start earlier today with an end equal to now fails
                                // the second test and falls through to info.
                                return "var(--mud-palette-primary)";
                            }
                        }

                        // What is left starts in the future, or starts exactly now, and is info.
                        // An entry ending exactly now also lands here, because End >= now passed
                        // above and End > now fails.
                        return "var(--mud-palette-info)";
                    }

                    // Reached only by items whose End has no value. They are treated as current
                    // whatever their Start is, unlike the month branch, which would color a past
                    // start as error.
                    return "var(--mud-palette-primary)";
            }
        }

        /// <summary>
        /// Chooses the renderer by the runtime subtype of the item: week items, day items, then a
        /// plain text box for anything else. Week is tested before day, so an item of both kinds
        /// would render as a week item.
        /// </summary>
        internal static NodeRenderFragment CalendarItemFragment(ChangeableValue<CalendarView> viewMode, CalendarItem item)
        {
            CalendarItem item2 = item;
            // The type pattern both tests and binds the typed item. A null item matches neither
            // pattern and goes on to CalendarItemRenderer.
            if (item2 is LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem calendarItem)
            {
                // The holder keeps the shared viewMode and the typed item. Its Invoke becomes the
                // node fragment, which the template hosts call later with a component and a
                // builder starting at sequence 0.
                return new NodeRenderFragment(new WeekItemHolder(viewMode, calendarItem).Invoke);
            }

            CalendarItem item3 = item;
            if (item3 is LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem calendarItem2)
            {
                // Same wiring as the week branch, with the day item and the same shared viewMode
                // object.
                return new NodeRenderFragment(new DayItemState(viewMode, calendarItem2).Invoke);
            }

            // The fallback keeps the item as the base CalendarItem type. It renders item.Text in a
            // colored panel.
            return new NodeRenderFragment(new CalendarItemRenderer(viewMode, item).Invoke);
        }

        /// <summary>
        /// Default icon markup for the timeline button. The unit argument only makes this callable
        /// as a parameterless function value.
        /// </summary>
        internal static FSharpOption<string> CalendarGridIcon(Unit unit)
        {
            // The markup is wrapped in Some so it fills the optional icon slot directly.
            // IconButtonFactory calls this only when its own icon option is None.
            return FSharpOption<string>.Some("\u003cg\u003e\u003crect fill=\"none\" height=\"24\" width=\"24\"/\u003e\u003c/g\u003e\u003cg\u003e\u003cpath d=\"M19,4h-1V2h-2v2H8V2H6v2H5C3.89,4,3.01,4.9,3.01,6L3,20c0,1.1,0.89,2,2,2h14c1.1,0,2-0.9,2-2V6C21,4.9,20.1,4,19,4z M19,20 H5V10h14V20z M9,14H7v-2h2V14z M13,14h-2v-2h2V14z M17,14h-2v-2h2V14z M9,18H7v-2h2V18z M13,18h-2v-2h2V18z M17,18h-2v-2h2V18z\"/\u003e\u003c/g\u003e");
        }

        /// <summary>
        /// Inline style for a filled panel: full size, scrolling overflow, background set to the
        /// given color value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColoredScrollStyle
        {
            /// <summary>
            /// A CSS color expression that is inserted without escaping as the background-color
            /// value, for example a var(--mud-palette-...) reference.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string color;

            public ColoredScrollStyle(string color)
            {
                this.color = color;
            }

            /// <summary>
            /// Appends to the caller's builder and returns it. Later combiners append after this,
            /// so their declarations come later in the style string.
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                // Each declaration is written as "name: value; " with a trailing space, so further
                // declarations can be appended directly. With color var(--mud-palette-info) the
                // result is "height: 100%; width: 100%; overflow: auto; background-color:
                // var(--mud-palette-info); ".
                return sb.Append("height").Append(": ").Append("100%").Append("; ")
                    .Append("width")
                    .Append(": ")
                    .Append("100%")
                    .Append("; ")
                    .Append("overflow")
                    .Append(": ")
                    .Append("auto")
                    .Append("; ")
                    .Append("background-color")
                    .Append(": ")
                    .Append(color)
                    .Append("; ");
            }
        }

        /// <summary>
        /// Each of the following style combiners wraps an earlier CombineKeyValue and appends one
        /// declaration after it. Nesting order decides declaration order.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WhiteTextStyle
        {
            /// <summary>
            /// The inner combiner is invoked first on the same builder, so its declarations come
            /// before the one this class appends.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public WhiteTextStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // For example, wrapping a combiner that wrote "display: flex; " yields "display:
                // flex; color: white; " in the same StringBuilder.
                return comb.Invoke(sb).Append("color").Append(": ").Append("white")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "display: flex; " after whatever the wrapped combiner wrote.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FlexDisplayStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public FlexDisplayStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // The builder returned by the inner combiner is the one appended to, so the whole
                // chain shares a single StringBuilder.
                return comb.Invoke(sb).Append("display").Append(": ").Append("flex")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "align-items: center; " after the wrapped combiner's declarations.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AlignItemsCenterStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public AlignItemsCenterStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("align-items").Append(": ").Append("center")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "justify-content: center; " after the wrapped combiner's declarations.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JustifyCenterStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public JustifyCenterStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("justify-content").Append(": ").Append("center")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Renders the number of bundles in a week item inside a div.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WeekItemCountRenderer
        {
            /// <summary>
            /// The item is fixed at construction. Because weekBundles is read at render time, the
            /// count shown is that list's length at render.
            /// </summary>
            public LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item;

            public WeekItemCountRenderer(LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item)
            {
                this.item = item;
            }

            /// <summary>
            /// The int-returning Invoke methods follow one contract: write frames starting at the
            /// given sequence number and return the next free one, so callers can chain them.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The div takes the caller's index, its content takes index + 1, and the method
                // returns index + 2. For example, starting at 4, the div is 4, the count is 5 and
                // 6 is returned.
                builder.OpenElement(index, ((IElementBuilder)div).Name);
                int num = index + 1;
                // This is a list length, so an item with no bundles shows 0.
                int length = item.weekBundles.Length;
                // The int goes through the object overload of AddContent, which writes it as text
                // content.
                builder.AddContent(num, length);
                num++;
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// Style attribute for a padded vertical flex column with a 4px gap.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColumnGapStyle
        {
            /// <summary>
            /// Writes one style attribute at the given index and returns index + 1. It opens no
            /// element, so the caller must call it right after opening an element or component.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The pooled builder is turned into a string before the finally block returns it
                // to the pool. Keep any use of the builder inside the try.
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The resulting string is "padding: 8px; display: flex; flex-direction:
                    // column; gap: 4px; ". The gap value is formatted with the invariant culture,
                    // and padding comes from StringBuilder.Append of an int.
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding").Append(": ").Append(8)
                        .Append("px; ")
                        .Append("display")
                        .Append(": ")
                        .Append("flex")
                        .Append("; ")
                        .Append("flex-direction")
                        .Append(": ")
                        .Append("column")
                        .Append("; ")
                        .Append("gap")
                        .Append(": ")
                        .Append(4.ToString((string)null, CultureInfo.InvariantCulture) + "px")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    // The finally block runs on every path, including when AddAttribute throws, so
                    // the pooled builder is handed back each time.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                // One attribute uses one sequence number, so the caller continues at index + 1.
                index++;
                return index;
            }
        }

        /// <summary>
        /// Key for grouping bundles by tool id.
        /// </summary>
        [Serializable]
        internal sealed class BundleKeySelector : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
            int>
        {
            [DebuggerNonUserCode]
            internal BundleKeySelector()
            {
            }

            /// <summary>
            /// The grouping key is toolNr from the bundle's toolBrief. BundleIdSelector and
            /// BundleGroupKeySelector read exactly the same value.
            /// </summary>
            public override int Invoke(LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                return x.toolBrief.toolNr;
            }

            /// <summary>
            /// The selector holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly BundleKeySelector Instance = new BundleKeySelector();
        }

        /// <summary>
        /// Holds the view mode and week item together for week rendering code.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WeekItemBinding
        {
            /// <summary>
            /// The same adaptive view-mode object that the calendar's ViewChanged callback writes.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// The week item these fields are bound to. Its weekBundles list is set by
            /// WeekItemFactory.
            /// </summary>
            public LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item;

            public WeekItemBinding(ChangeableValue<CalendarView> viewMode, LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item)
            {
                this.viewMode = viewMode;
                this.item = item;
            }
        }

        /// <summary>
        /// Wraps a node fragment as a Blazor RenderFragment. Child content starts its own sequence
        /// numbering at 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ContentFragmentHost
        {
            /// <summary>
            /// The node fragment that becomes the MudPaper's ChildContent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            /// <summary>
            /// The component captured at render time and passed on to the children when Blazor
            /// renders the child content.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ContentFragmentHost(NodeRenderFragment children, IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content is a RenderFragment that returns nothing, so the next sequence
                // number returned by the children is dropped.
                int num = children.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudPaper. The given attributes come first, then ChildContent at the next
        /// sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PaperWithChildren
        {
            /// <summary>
            /// Writes the paper's own attributes, starting at index + 1, and returns the next free
            /// number.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public PaperWithChildren(AttrRenderFragment attributes, NodeRenderFragment children)
            {
                this.attributes = attributes;
                this.children = children;
            }

            /// <summary>
            /// Numbering example: at index 10, the component is 10. If the attributes write 11 and
            /// 12 and return 13, ChildContent is 13 and 14 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                int num = attributes.Invoke(comp, builder, index + 1);
                // The delegate captures comp, so the children render with the outer component even
                // though Blazor invokes ChildContent later.
                builder.AddAttribute(num, "ChildContent", (RenderFragment)new ContentFragmentHost(children, comp).Invoke);
                builder.CloseComponent();
                // One sequence number past ChildContent, because CloseComponent uses none.
                return num + 1;
            }
        }

        /// <summary>
        /// Style for a clickable, centered, transparent cell.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ClickableCellStyle
        {
            /// <summary>
            /// Writes one style attribute and returns index + 1, like ColumnGapStyle.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The resulting string is "background-color: transparent; cursor: pointer;
                    // padding: 4px; width: 100%; display: flex; align-items: center;
                    // justify-content: center; ".
                    builder.AddAttribute(index, "style", stringBuilder.Append("background-color").Append(": ").Append("transparent")
                        .Append("; ")
                        .Append("cursor")
                        .Append(": ")
                        .Append("pointer")
                        .Append("; ")
                        .Append("padding")
                        .Append(": ")
                        .Append(4)
                        .Append("px; ")
                        .Append("width")
                        .Append(": ")
                        .Append("100%")
                        .Append("; ")
                        .Append("display")
                        .Append(": ")
                        .Append("flex")
                        .Append("; ")
                        .Append("align-items")
                        .Append(": ")
                        .Append("center")
                        .Append("; ")
                        .Append("justify-content")
                        .Append(": ")
                        .Append("center")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                index++;
                return index;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class WeekItemHolder
        {
            /// <summary>
            /// Shared view mode passed in by CalendarItemFragment, the same object that is given to
            /// every template factory.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// The typed week item matched in CalendarItemFragment, so it carries the weekBundles
            /// list built by WeekItemFactory.
            /// </summary>
            public LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item;

            public WeekItemHolder(ChangeableValue<CalendarView> viewMode, LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem item)
            {
                this.viewMode = viewMode;
                this.item = item;
            }
        }

        /// <summary>
        /// Same declarations as ColoredScrollStyle, in the same order.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColoredPanelStyle
        {
            /// <summary>
            /// A CSS color expression placed as the background-color value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string color;

            public ColoredPanelStyle(string color)
            {
                this.color = color;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // Example with var(--mud-palette-primary): "height: 100%; width: 100%; overflow:
                // auto; background-color: var(--mud-palette-primary); ".
                return sb.Append("height").Append(": ").Append("100%").Append("; ")
                    .Append("width")
                    .Append(": ")
                    .Append("100%")
                    .Append("; ")
                    .Append("overflow")
                    .Append(": ")
                    .Append("auto")
                    .Append("; ")
                    .Append("background-color")
                    .Append(": ")
                    .Append(color)
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "color: white; " after the wrapped combiner, like WhiteTextStyle and
        /// WhiteTextCombiner.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WhiteColorStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public WhiteColorStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("color").Append(": ").Append("white")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "padding: 4px; " after the wrapped combiner.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PaddingStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public PaddingStyle(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                StringBuilder stringBuilder = comb.Invoke(sb);
                // Example: if the inner combiner wrote "display: flex; ", the builder then holds
                // "display: flex; padding: 4px; ".
                return stringBuilder.Append("padding").Append(": ").Append(4)
                    .Append("px; ");
            }
        }

        /// <summary>
        /// Appends "display: flex; " after the wrapped combiner, like FlexDisplayStyle.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FlexDisplayWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public FlexDisplayWrapper(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("display").Append(": ").Append("flex")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "align-items: center; " after the wrapped combiner.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AlignItemsCenterWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public AlignItemsCenterWrapper(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("align-items").Append(": ").Append("center")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "justify-content: center; " after the wrapped combiner.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class JustifyCenterWrapper
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public JustifyCenterWrapper(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("justify-content").Append(": ").Append("center")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Small size with the default color for a MudBlazor component.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SizeColorAttributes
        {
            /// <summary>
            /// Size takes index and Color takes index + 1. The method returns index + 2, so a
            /// caller starting at 3 continues at 5.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", Size.Small);
                int num = index + 1;
                builder.AddAttribute(num, "Color", Color.Default);
                return num + 1;
            }
        }

        /// <summary>
        /// Writes an integer as text content and takes one sequence number.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IntContentRenderer
        {
            /// <summary>
            /// The integer written as text content when the fragment renders.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Number;

            public IntContentRenderer(int number)
            {
                this.Number = number;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The int goes through the object overload of AddContent and becomes a single text
                // frame.
                builder.AddContent(index, Number);
                index++;
                return index;
            }
        }

        /// <summary>
        /// Same behavior as ContentFragmentHost, with the constructor arguments in the opposite
        /// order.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentHost
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public ComponentFragmentHost(IComponent comp, NodeRenderFragment children)
            {
                this.comp = comp;
                this.children = children;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The children start at 0 because a RenderFragment gets its own sequence space.
                // Their returned next number is not needed here.
                int num = children.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Writes the location name of a day item as the only frame of a child fragment, at
        /// sequence 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DayItemLabelRenderer
        {
            /// <summary>
            /// The day item whose location name is shown.
            /// </summary>
            public LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item;

            public DayItemLabelRenderer(LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item)
            {
                this.item = item;
            }

            /// <summary>
            /// Runs as a RenderFragment, so its single text frame uses sequence 0 within that
            /// fragment.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = 0;
                // This dereferences dayLocation, so a day item built without a location fails
                // here. DayItemFactory always sets it from the bundle's job location.
                string locationName = item.dayLocation.nameText;
                tb.AddContent(num, locationName);
                num = 1;
            }
        }

        /// <summary>
        /// Carries only the typed day item, with no view mode.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DayItemHolder
        {
            public LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item;

            public DayItemHolder(LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Same style string as ColumnGapStyle.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColumnGapStyleWrapper
        {
            /// <summary>
            /// Produces the same "padding: 8px; display: flex; flex-direction: column; gap: 4px; "
            /// string as ColumnGapStyle, at index, and returns index + 1.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("padding").Append(": ").Append(8)
                        .Append("px; ")
                        .Append("display")
                        .Append(": ")
                        .Append("flex")
                        .Append("; ")
                        .Append("flex-direction")
                        .Append(": ")
                        .Append("column")
                        .Append("; ")
                        .Append("gap")
                        .Append(": ")
                        .Append(4.ToString((string)null, CultureInfo.InvariantCulture) + "px")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                index++;
                return index;
            }
        }

        /// <summary>
        /// Selects the first element of an (int, int) pair, such as a tool id taken from a count
        /// pair.
        /// </summary>
        [Serializable]
        internal sealed class TupleFirstSelector :
            FSharpFunc<Tuple<int, int>, int>
        {
            [DebuggerNonUserCode]
            internal TupleFirstSelector()
            {
            }

            /// <summary>
            /// Returns Item1 unchanged. For (7, 3) the result is 7.
            /// </summary>
            public override int Invoke(Tuple<int, int> pair)
            {
                return pair.Item1;
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly TupleFirstSelector Instance = new TupleFirstSelector();
        }

        /// <summary>
        /// Sets the MudBlazor Color parameter to Primary.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ColorAttribute
        {
            /// <summary>
            /// Writes a single Color attribute with MudBlazor's Color.Primary enum value and
            /// returns index + 1.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                index++;
                return index;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer
        {
            /// <summary>
            /// The text written as content. The string overload of AddContent writes it as text, so
            /// markup characters in it are encoded.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string Text;

            public TextContentRenderer(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Takes one sequence number. For example, at index 2 it writes frame 2 and returns
                // 3.
                builder.AddContent(index, Text);
                index++;
                return index;
            }
        }

        /// <summary>
        /// Same behavior as ContentFragmentHost: the children render with the stored component from
        /// sequence 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentFragmentBinder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent Component;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public ComponentFragmentBinder(IComponent component, NodeRenderFragment children)
            {
                this.Component = component;
                this.children = children;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = children.Invoke(Component, tb, 0);
            }
        }

        /// <summary>
        /// Carries only the typed day item.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DayItemBinding
        {
            public LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item;

            public DayItemBinding(LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Child content host for PaperWithChildrenHost. It renders from sequence 0.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeFragmentHost
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeFragmentHost(NodeRenderFragment children, IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The children's next sequence number is not needed, because the region belongs to
                // the child content.
                int num = children.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Same numbering as PaperWithChildren: the component at index, the attributes from index +
        /// 1, then ChildContent at the number they return.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PaperWithChildrenHost
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public PaperWithChildrenHost(AttrRenderFragment attributes, NodeRenderFragment children)
            {
                this.attributes = attributes;
                this.children = children;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                int num = attributes.Invoke(comp, builder, index + 1);
                // NodeFragmentHost captures comp so the children render against the outer
                // component.
                builder.AddAttribute(num, "ChildContent", (RenderFragment)new NodeFragmentHost(children, comp).Invoke);
                builder.CloseComponent();
                return num + 1;
            }
        }

        /// <summary>
        /// Transparent background and pointer cursor only, with no layout declarations.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ClickableStyleAttribute
        {
            /// <summary>
            /// Writes "background-color: transparent; cursor: pointer; " at index and returns index
            /// + 1.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", stringBuilder.Append("background-color").Append(": ").Append("transparent")
                        .Append("; ")
                        .Append("cursor")
                        .Append(": ")
                        .Append("pointer")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                index++;
                return index;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class DayItemState
        {
            /// <summary>
            /// Shared view mode passed in by CalendarItemFragment.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// The typed day item, carrying dayLocation and the dayBundles map set by
            /// DayItemFactory.
            /// </summary>
            public LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item;

            public DayItemState(ChangeableValue<CalendarView> viewMode, LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem item)
            {
                this.viewMode = viewMode;
                this.item = item;
            }
        }

        /// <summary>
        /// Panel style with 4px padding in front of the full-size, scrolling, colored panel
        /// declarations.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PaddedPanelStyle
        {
            /// <summary>
            /// The color chosen by CalendarItemColor when it is used from CalendarItemRenderer.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string color;

            public PaddedPanelStyle(string color)
            {
                this.color = color;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                // Padding comes first, so any later padding declaration in the chain would
                // override it. With the error color the prefix is "padding: 4px; height: 100%;
                // width: 100%; overflow: auto; background-color: var(--mud-palette-error); ".
                return sb.Append("padding").Append(": ").Append(4)
                    .Append("px; ")
                    .Append("height")
                    .Append(": ")
                    .Append("100%")
                    .Append("; ")
                    .Append("width")
                    .Append(": ")
                    .Append("100%")
                    .Append("; ")
                    .Append("overflow")
                    .Append(": ")
                    .Append("auto")
                    .Append("; ")
                    .Append("background-color")
                    .Append(": ")
                    .Append(color)
                    .Append("; ");
            }
        }

        /// <summary>
        /// Appends "color: white; " after the wrapped combiner. CalendarItemRenderer wraps
        /// PaddedPanelStyle with it.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WhiteTextCombiner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Css.Internal.CombineKeyValue comb;

            public WhiteTextCombiner(Fun.Css.Internal.CombineKeyValue comb)
            {
                this.comb = comb;
            }

            internal StringBuilder Invoke(StringBuilder sb)
            {
                return comb.Invoke(sb).Append("color").Append(": ").Append("white")
                    .Append("; ");
            }
        }

        /// <summary>
        /// Fallback rendering for items that are neither week nor day items: a bordered, white-text
        /// panel showing item.Text.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CalendarItemRenderer
        {
            /// <summary>
            /// The shared view mode, read only through CalendarItemColor when the style is built.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// Kept as the base type, so only Start, End and Text are used.
            /// </summary>
            public CalendarItem item;

            public CalendarItemRenderer(ChangeableValue<CalendarView> viewMode, CalendarItem item)
            {
                this.viewMode = viewMode;
                this.item = item;
            }

            /// <summary>
            /// Numbering example: at index 0, the div is 0, the style is 1, the text is 2, and 3 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)div).Name);
                int num = index + 1;
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The color is evaluated on every render, so an item's color shifts from info
                    // to primary to error as time passes, but only when this fragment is rendered
                    // again.
                    string text = CalendarFragments.CalendarItemColor(viewMode, item);
                    // Declaration order: padding, size, overflow, background, then color white,
                    // then border. Later duplicates would override earlier ones.
                    Fun.Css.Internal.CombineKeyValue panelStyle = new Fun.Css.Internal.CombineKeyValue(new PaddedPanelStyle(text).Invoke);
                    Fun.Css.Internal.CombineKeyValue combineKeyValue = new Fun.Css.Internal.CombineKeyValue(new WhiteTextCombiner(panelStyle).Invoke);
                    // With an error color the full string is "padding: 4px; height: 100%; width:
                    // 100%; overflow: auto; background-color: var(--mud-palette-error); color:
                    // white; border: 1px solid white; ".
                    builder.AddAttribute(num, "style", combineKeyValue.Invoke(stringBuilder).Append("border").Append(": ")
                        .Append("1px solid white")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                // The style attribute took sequence num, so the text content takes the next
                // number.
                int num2 = num + 1;
                // Text goes through the string overload of AddContent, so it shows as plain text
                // and is not parsed as markup.
                string text2 = item.Text;
                builder.AddContent(num2, text2);
                num = num2 + 1;
                // The div closes after its attribute and its content, and the number after the
                // content is returned.
                builder.CloseElement();
                return num;
            }
        }

        [Serializable]
        internal sealed partial class DateGroupItemMapper : FSharpFunc<Tuple<int,
            IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>, CalendarItem>
        {
            /// <summary>
            /// The calendar day of the group, with its time at 00:00. DayGroupMapper passes the
            /// same value to every tool group of that day.
            /// </summary>
            public DateTime Date;

            [DebuggerNonUserCode]
            internal DateGroupItemMapper(DateTime date)
            {
                this.Date = date;
            }
        }

        /// <summary>
        /// Tool id key used in month view to split a day's bundles by tool.
        /// </summary>
        [Serializable]
        internal sealed class BundleIdSelector : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
            int>
        {
            [DebuggerNonUserCode]
            internal BundleIdSelector()
            {
            }

            /// <summary>
            /// The month view splits one day's bundles by this tool number. Two bundles with the
            /// same toolNr on the same day end up in the same item.
            /// </summary>
            public override int Invoke(LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                return x.toolBrief.toolNr;
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly BundleIdSelector Instance = new BundleIdSelector();
        }

        /// <summary>
        /// Month view step: for one start date, groups that day's bundles by tool id and turns each
        /// group into one calendar item. The result is one item per date and tool.
        /// </summary>
        [Serializable]
        internal sealed class DayGroupMapper : FSharpFunc<
            Tuple<DateTime, IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
            IEnumerable<CalendarItem>>
        {
            [DebuggerNonUserCode]
            internal DayGroupMapper()
            {
            }

            public override IEnumerable<CalendarItem> Invoke(
                Tuple<DateTime, IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>
                    group)
            {
                // Item1 is the key from BundleStartDateSelector, a date at 00:00. Item2 holds the
                // bundles that share it.
                DateTime item = group.Item1;
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> item2 =
                    group.Item2;
                // GroupBy keeps the order in which keys first appear, so items within a day follow
                // the order of the input bundles.
                return SeqModule.Map<Tuple<int,
                        IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>, CalendarItem>(
                    new DateGroupItemMapper(item),
                    SeqModule.GroupBy<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>(
                        BundleIdSelector.Instance, item2));
            }

            /// <summary>
            /// The mapper holds no state, so one shared instance is used by
            /// CalendarAdaptiveRenderer.
            /// </summary>
            internal static readonly DayGroupMapper Instance = new DayGroupMapper();
        }

        /// <summary>
        /// Strips the time from the job start, so all jobs starting on the same local calendar day
        /// share one month cell.
        /// </summary>
        [Serializable]
        internal sealed class BundleStartDateSelector : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
            DateTime>
        {
            [DebuggerNonUserCode]
            internal BundleStartDateSelector()
            {
            }

            public override DateTime Invoke(LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                // DateTime.Date keeps the Kind and sets the time to 00:00. For example, prep times
                // of 07:15 and 14:30 on the same day both give that day at 00:00 as the key.
                return x.jobBrief.prepDateTime.Date;
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly BundleStartDateSelector Instance = new BundleStartDateSelector();
        }

        /// <summary>
        /// Week view: builds one WeekCalendarItem per distinct (start, end) pair of job times.
        /// </summary>
        [Serializable]
        internal sealed class
            WeekItemFactory : FSharpFunc<
                Tuple<Tuple<DateTime, DateTime>, IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
                CalendarItem>
        {
            [DebuggerNonUserCode]
            internal WeekItemFactory()
            {
            }

            public override CalendarItem Invoke(
                Tuple<Tuple<DateTime, DateTime>,
                    IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>> group)
            {
                // Item1 is the (prep, end) key from BundleDateRangeSelector, and Item2 holds the
                // bundles with exactly that pair.
                Tuple<DateTime, DateTime> item = group.Item1;
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> item2 =
                    group.Item2;
                // The start of the week item is the job's prepDateTime.
                DateTime item3 = item.Item1;
                // The end of the week item is the job's endDateTime, so End is always set for week
                // items.
                DateTime item4 = item.Item2;
                // Materialized once as a list, so Text and weekBundles always agree. For example,
                // three bundles with the same start and end give Text "3" and a list of length 3.
                FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> fSharpList =
                    SeqModule.ToList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>(item2);
                LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem weekCalendarItem =
                    new LanriNor.Client.Process.PredictNewDuplos.WeekCalendarItem();
                // These Start and End values are what CalendarItemColor compares against the
                // current time in week view.
                weekCalendarItem.Start = item3;
                weekCalendarItem.End = new DateTime?(item4);
                // The invariant culture keeps the count free of culture-specific digits.
                weekCalendarItem.Text = fSharpList.Length.ToString((string)null, CultureInfo.InvariantCulture);
                // The same list whose length went into Text, so WeekItemCountRenderer shows the
                // same number.
                weekCalendarItem.weekBundles = fSharpList;
                return weekCalendarItem;
            }

            /// <summary>
            /// The factory holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly WeekItemFactory Instance = new WeekItemFactory();
        }

        /// <summary>
        /// Week grouping key. Tuple equality compares both exact DateTime values, so jobs that
        /// differ by one tick in start or end become separate entries.
        /// </summary>
        [Serializable]
        internal sealed class BundleDateRangeSelector
            : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, Tuple<DateTime, DateTime>>
        {
            [DebuggerNonUserCode]
            internal BundleDateRangeSelector()
            {
            }

            public override Tuple<DateTime, DateTime> Invoke(
                LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                // Start and end are both taken directly from the job brief; nothing is computed
                // from a duration.
                return new Tuple<DateTime, DateTime>(x.jobBrief.prepDateTime, x.jobBrief.endDateTime);
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly BundleDateRangeSelector Instance = new BundleDateRangeSelector();
        }

        [Serializable]
        internal sealed partial class GroupCountMapper : FSharpFunc<Tuple<int,
            IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>, Tuple<int, int>>
        {
            /// <summary>
            /// Turns one (toolNr, bundles) group into the (int, int) pair that DayItemFactory feeds
            /// into MapModule.OfSeq as a key and value.
            /// </summary>
            [DebuggerNonUserCode]
            internal GroupCountMapper()
            {
            }

            /// <summary>
            /// One shared instance, used by DayItemFactory.
            /// </summary>
            internal static readonly GroupCountMapper Instance = new GroupCountMapper();
        }

        [Serializable]
        internal sealed class BundleGroupKeySelector : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
            int>
        {
            [DebuggerNonUserCode]
            internal BundleGroupKeySelector()
            {
            }

            public override int Invoke(LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                // The same toolNr key as BundleIdSelector, used here to build each day item's
                // per-tool map.
                return x.toolBrief.toolNr;
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly BundleGroupKeySelector Instance = new BundleGroupKeySelector();
        }

        /// <summary>
        /// Day view: builds one DayCalendarItem per distinct (start, end, location), with
        /// dayBundles keyed by tool id.
        /// </summary>
        [Serializable]
        internal sealed class DayItemFactory : FSharpFunc<
            Tuple<Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>,
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>, CalendarItem>
        {
            [DebuggerNonUserCode]
            internal DayItemFactory()
            {
            }

            public override CalendarItem Invoke(
                Tuple<Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>,
                        IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>
                    group)
            {
                // Item1 is the (prep, end, location) key from BundleLocationRangeSelector, and
                // Item2 holds the bundles with that exact key.
                Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation> item =
                    group.Item1;
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> item2 =
                    group.Item2;
                DateTime item3 = item.Item1;
                // Item3 is the location and Item2 is the end. They are read in a different order
                // from the tuple, but each goes to its matching field below.
                LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation item4 = item.Item3;
                DateTime item5 = item.Item2;
                // After GroupBy each tool id appears once, so building the map never has to
                // resolve duplicate keys.
                FSharpMap<int, int> fSharpMap = MapModule.OfSeq<int, int>(SeqModule.Map<
                        Tuple<int, IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
                        Tuple<int, int>>(
                    GroupCountMapper.Instance,
                    SeqModule.GroupBy<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle, int>(
                        BundleGroupKeySelector.Instance, item2)));
                // The built map is an F# Map, ordered by key, so iterating dayBundles goes by
                // ascending tool number whatever the input order was.
                LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem dayCalendarItem =
                    new LanriNor.Client.Process.PredictNewDuplos.DayCalendarItem();
                dayCalendarItem.Start = item3;
                dayCalendarItem.End = new DateTime?(item5);
                // The location is stored as given. DayItemLabelRenderer later reads nameText from
                // it.
                dayCalendarItem.dayLocation = item4;
                dayCalendarItem.dayBundles = fSharpMap;
                return (CalendarItem)dayCalendarItem;
            }

            /// <summary>
            /// The factory holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly DayItemFactory Instance = new DayItemFactory();
        }

        /// <summary>
        /// Day grouping key. Location takes part through the equality of MlocationNavigation, so
        /// two jobs with the same times but different locations become separate day entries.
        /// </summary>
        [Serializable]
        internal sealed class BundleLocationRangeSelector : FSharpFunc<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
            Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>>
        {
            [DebuggerNonUserCode]
            internal BundleLocationRangeSelector()
            {
            }

            public override Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>
                Invoke(LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle x)
            {
                // Tuple equality compares elements with their default equality, and two null
                // locations count as equal. Jobs without a location therefore group by their times
                // alone.
                return new Tuple<DateTime, DateTime, LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>(
                    x.jobBrief.prepDateTime, x.jobBrief.endDateTime, x.jobBrief.locationNavigation);
            }

            /// <summary>
            /// The selector holds no state, so one shared instance is reused.
            /// </summary>
            internal static readonly BundleLocationRangeSelector Instance = new BundleLocationRangeSelector();
        }

        /// <summary>
        /// Adapts the calendar's ViewChanged callback to the F# setter, so a view change clicked in
        /// the calendar goes back into the adaptive view mode.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ViewChangedHandler
        {
            /// <summary>
            /// The setter built as a ViewModeSetter in TimelineRenderTask. It reaches this class
            /// through the (view, setter) tuple, CalendarAdaptiveRenderer, MudCalendarRenderer and
            /// CalendarAttributes.
            /// </summary>
            public FSharpFunc<CalendarView, Unit> setV;

            public ViewChangedHandler(FSharpFunc<CalendarView, Unit> setV)
            {
                this.setV = setV;
            }

            internal void Invoke(CalendarView view)
            {
                // The setter's Unit result is discarded, because the callback signature returns
                // void.
                setV.Invoke(view);
            }
        }

        /// <summary>
        /// Core MudCalendar parameters: View, its ViewChanged callback, the Today button, the theme
        /// color and the items.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CalendarAttributes
        {
            /// <summary>
            /// The calendar's color, taken from the color option or Primary when none was given.
            /// </summary>
            public Color ThemeColor;

            /// <summary>
            /// A snapshot of the view at the moment the items were built. It matches Items because
            /// both come from the same CalendarAdaptiveRenderer call.
            /// </summary>
            public CalendarView View;

            public FSharpFunc<CalendarView, Unit> setV;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<CalendarItem> Items;

            public CalendarAttributes(Color themeColor, CalendarView view, FSharpFunc<CalendarView, Unit> setV, IEnumerable<CalendarItem> items)
            {
                ThemeColor = themeColor;
                this.View = view;
                this.setV = setV;
                this.Items = items;
            }

            /// <summary>
            /// Numbering example: at index 1, View is 1, ViewChanged 2, ShowTodayButton 3, Color 4,
            /// Items 5, and 6 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "View", View);
                // View and ViewChanged form the two-way binding pair. The callback is created
                // against comp so the event is dispatched to that component.
                builder.AddAttribute<CalendarView>(index + 1, "View" + "Changed",
                    EventCallback.Factory.Create<CalendarView>(comp, new Action<CalendarView>(new ViewChangedHandler(setV).Invoke)));
                int num3;
                int num2;
                int num = index + 2;
                builder.AddAttribute(num, "ShowTodayButton", true);
                num2 = num + 1;
                builder.AddAttribute(num2, "Color", ThemeColor);
                num3 = num2 + 1;
                // Items holds the list from CalendarAdaptiveRenderer typed as IEnumerable, so the
                // calendar receives an already built list.
                builder.AddAttribute(num3, "Items", Items);
                return num3 + 1;
            }
        }

        /// <summary>
        /// Invokes a node fragment with the optional component, falling back to null when none is
        /// given.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentRenderer
        {
            /// <summary>
            /// The fragment from CalendarItemFragment for one calendar item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // If comp were None, DefaultArg would pass null as the component. The children
                // start at 0 inside their own RenderFragment.
                int num = render.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        /// <summary>
        /// Builds the per-item fragment used for MonthTemplate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CalendarItemFragmentFactory
        {
            /// <summary>
            /// Passed on to CalendarItemFragment for each item, so every rendered entry reads the
            /// same view mode.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public CalendarItemFragmentFactory(ChangeableValue<CalendarView> viewMode, FSharpOption<IComponent> comp)
            {
                this.viewMode = viewMode;
                this.comp = comp;
            }

            /// <summary>
            /// Matches RenderFragment&lt;CalendarItem&gt;: it takes one item and returns that
            /// item's fragment. Each call builds a new renderer for the item.
            /// </summary>
            internal RenderFragment Invoke(CalendarItem x)
            {
                NodeRenderFragment render = CalendarFragments.CalendarItemFragment(viewMode, x);
                // The component is taken out of the option and wrapped again, so
                // OptionalComponentRenderer always receives Some, possibly holding null.
                IComponent comp = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                FSharpOption<IComponent> fSharpOption = FSharpOption<IComponent>.Some(comp);
                return new RenderFragment(new OptionalComponentRenderer(render, fSharpOption).Invoke);
            }
        }

        /// <summary>
        /// Adds MonthTemplate after whatever attributes the wrapped fragment writes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MonthTemplateAttribute
        {
            /// <summary>
            /// Passed on to CalendarItemFragmentFactory and from there to every month entry.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public MonthTemplateAttribute(ChangeableValue<CalendarView> viewMode, AttrRenderFragment render)
            {
                this.viewMode = viewMode;
                this.render = render;
            }

            /// <summary>
            /// The inner attributes are written first. For example, if they return 6, MonthTemplate
            /// takes 6 and 7 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                // The live component is put into Some so the factory can hold it until the
                // calendar invokes the template.
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(
                    num,
                    "MonthTemplate",
                    (RenderFragment<CalendarItem>)new CalendarItemFragmentFactory(viewMode, comp2).Invoke
                );
                return num + 1;
            }
        }

        /// <summary>
        /// Same as OptionalComponentRenderer, used for week entries.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentHost
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentHost(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = render.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        /// <summary>
        /// Week template builder. It dispatches through CalendarItemFragment just like the month
        /// template.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WeekItemFragmentFactory
        {
            /// <summary>
            /// The view mode handed to CalendarItemFragment for week entries.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public WeekItemFragmentFactory(ChangeableValue<CalendarView> viewMode, FSharpOption<IComponent> comp)
            {
                this.viewMode = viewMode;
                this.comp = comp;
            }

            /// <summary>
            /// Builds a fresh fragment per item through the same subtype dispatch that the month
            /// and day templates use.
            /// </summary>
            internal RenderFragment Invoke(CalendarItem x)
            {
                NodeRenderFragment render = CalendarFragments.CalendarItemFragment(viewMode, x);
                IComponent comp = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                FSharpOption<IComponent> fSharpOption = FSharpOption<IComponent>.Some(comp);
                return new RenderFragment(new OptionalComponentHost(render, fSharpOption).Invoke);
            }
        }

        /// <summary>
        /// Wraps the month-template fragment, so WeekTemplate comes right after MonthTemplate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WeekTemplateAttribute
        {
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public WeekTemplateAttribute(ChangeableValue<CalendarView> viewMode, AttrRenderFragment render)
            {
                this.viewMode = viewMode;
                this.render = render;
            }

            /// <summary>
            /// For example, if the inner chain returns 7, WeekTemplate takes 7 and 8 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(
                    num,
                    "WeekTemplate",
                    (RenderFragment<CalendarItem>)new WeekItemFragmentFactory(viewMode, comp2).Invoke
                );
                return num + 1;
            }
        }

        /// <summary>
        /// Same as OptionalComponentRenderer, used for day entries.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class OptionalComponentBinder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public OptionalComponentBinder(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = render.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        /// <summary>
        /// Day template builder, using the same dispatch as the other templates.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DayItemFragmentFactory
        {
            /// <summary>
            /// The view mode handed to CalendarItemFragment for day entries.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DayItemFragmentFactory(ChangeableValue<CalendarView> viewMode, FSharpOption<IComponent> comp)
            {
                this.viewMode = viewMode;
                this.comp = comp;
            }

            internal RenderFragment Invoke(CalendarItem x)
            {
                NodeRenderFragment render = CalendarFragments.CalendarItemFragment(viewMode, x);
                IComponent comp = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, null);
                FSharpOption<IComponent> fSharpOption = FSharpOption<IComponent>.Some(comp);
                return new RenderFragment(new OptionalComponentBinder(render, fSharpOption).Invoke);
            }
        }

        /// <summary>
        /// Wraps the week-template fragment, so DayTemplate is the last template attribute.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DayTemplateAttribute
        {
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public DayTemplateAttribute(ChangeableValue<CalendarView> viewMode, AttrRenderFragment render)
            {
                this.viewMode = viewMode;
                this.render = render;
            }

            /// <summary>
            /// For example, if the inner chain returns 8, DayTemplate takes 8 and 9 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(
                    num,
                    "DayTemplate",
                    (RenderFragment<CalendarItem>)new DayItemFragmentFactory(viewMode, comp2).Invoke
                );
                return num + 1;
            }
        }

        /// <summary>
        /// Renders the MudCalendar with the items for one view.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudCalendarRenderer
        {
            /// <summary>
            /// Passed on to CalendarAttributes as the calendar's Color parameter.
            /// </summary>
            public Color ThemeColor;

            /// <summary>
            /// Passed to all three template attributes for per-item coloring and dispatch.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// The view the items in this renderer were grouped for.
            /// </summary>
            public CalendarView View;

            public FSharpFunc<CalendarView, Unit> setV;

            /// <summary>
            /// Items grouped for View, built once in CalendarAdaptiveRenderer.
            /// </summary>
            public FSharpList<CalendarItem> items;

            public MudCalendarRenderer(Color themeColor, ChangeableValue<CalendarView> viewMode, CalendarView view, FSharpFunc<CalendarView, Unit> setV, FSharpList<CalendarItem> items)
            {
                ThemeColor = themeColor;
                this.viewMode = viewMode;
                this.View = view;
                this.setV = setV;
                this.items = items;
            }

            /// <summary>
            /// Numbering example: at index 0, the calendar is 0, the core parameters 1 to 5, the
            /// templates 6 to 8, the style 9, and 10 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<Heron.MudCalendar.MudCalendar>(index);
                int num = index + 1;
                IEnumerable<CalendarItem> calendarItems = items;
                // The innermost fragment of the chain, starting at index + 1.
                AttrRenderFragment calendarAttributes = new AttrRenderFragment(new CalendarAttributes(ThemeColor, View, setV, calendarItems).Invoke);
                // The templates are nested, so the final order of attributes is: core parameters,
                // MonthTemplate, WeekTemplate, DayTemplate, then style. Each wrapper calls its
                // inner fragment first and takes the next sequence number after it.
                AttrRenderFragment monthTemplate = new AttrRenderFragment(new MonthTemplateAttribute(viewMode, calendarAttributes).Invoke);
                AttrRenderFragment weekTemplate = new AttrRenderFragment(new WeekTemplateAttribute(viewMode, monthTemplate).Invoke);
                AttrRenderFragment dayTemplate = new AttrRenderFragment(new DayTemplateAttribute(viewMode, weekTemplate).Invoke);
                // Invoking the outermost fragment runs the whole chain, and the returned number is
                // the first one free for the style.
                int sequence = dayTemplate.Invoke(comp, builder, num);
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The negative top margin pulls the calendar up by 20px, and height 100% fills
                    // the flex container around it.
                    builder.AddAttribute(sequence, "style", stringBuilder.Append("height").Append(": ").Append("100%")
                        .Append("; ")
                        .Append("margin-top")
                        .Append(": ")
                        .Append(-20)
                        .Append("px; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                // The style used one number, so the next free number comes after it.
                sequence++;
                // The component closes only after every attribute has been written.
                builder.CloseComponent();
                return sequence;
            }
        }

        /// <summary>
        /// Recomputes the calendar items whenever the view mode changes. Each view groups the same
        /// bundles differently.
        /// </summary>
        [Serializable]
        internal sealed class CalendarAdaptiveRenderer : FSharpFunc<Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>,
            IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Enumerated again on each Invoke, that is once per view change, so a lazy source
            /// sequence is re-read every time.
            /// </summary>
            public IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles;

            /// <summary>
            /// Handed to MudCalendarRenderer unchanged.
            /// </summary>
            public Color ThemeColor;

            /// <summary>
            /// The same object whose changes trigger this function through bind. It is also handed
            /// on to the templates.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerNonUserCode]
            internal CalendarAdaptiveRenderer(IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles,
                Color themeColor, ChangeableValue<CalendarView> viewMode)
            {
                this.bundles = bundles;
                ThemeColor = themeColor;
                this.viewMode = viewMode;
            }

            public override
                IAdaptiveValue<NodeRenderFragment>
                Invoke(
                    Tuple<CalendarView, FSharpFunc<CalendarView, Unit>> viewState)
            {
                // The view that is now current, delivered by the mapped adaptive value.
                CalendarView item = viewState.Item1;
                // The setter that writes the view mode, passed through to the calendar's
                // ViewChanged callback.
                FSharpFunc<CalendarView, Unit> item2 = viewState.Item2;
                // The list is built eagerly from lazy sequences, so grouping runs once per view
                // change and not on every render.
                FSharpList<CalendarItem> fSharpList;
                // A default ListCollector starts empty. If AddMany receives no items, Close
                // returns an empty list.
                ListCollector<CalendarItem> listCollector = default(ListCollector<CalendarItem>);
                // Only Month and Week have their own cases, so any other CalendarView value takes
                // the day grouping.
                switch (item)
                {
                    // Month: one item per start date and tool id. A bundle set with no bundles
                    // produces no groups and an empty calendar.
                    case CalendarView.Month:
                        // GroupBy date, then DayGroupMapper per date, then Concat to flatten. For
                        // example, tools 3 and 5 on one day plus tool 3 on the next day give three
                        // items.
                        listCollector.AddMany(SeqModule.Concat<IEnumerable<CalendarItem>, CalendarItem>(
                            SeqModule.Map<
                                Tuple<DateTime,
                                    IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
                                IEnumerable<CalendarItem>>(DayGroupMapper.Instance,
                                SeqModule.GroupBy<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
                                    DateTime>(BundleStartDateSelector.Instance, bundles))));
                        break;
                    // Week: one item per exact job time span, showing its bundle count.
                    case CalendarView.Week:
                        // For example, two bundles at 08:00 to 12:00 and one at 08:00 to 13:00
                        // give two items, with Text "2" and "1".
                        listCollector.AddMany(SeqModule.Map<
                            Tuple<Tuple<DateTime, DateTime>,
                                IEnumerable<
                                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
                            CalendarItem>(WeekItemFactory.Instance,
                            SeqModule.GroupBy<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
                                Tuple<DateTime, DateTime>>(
                                BundleDateRangeSelector.Instance, bundles)));
                        break;
                    // Day and any other view: one item per time span and location, with counts per
                    // tool.
                    default:
                        // For example, two bundles with the same times at locations A and B give
                        // two day items, even if they use the same tool.
                        listCollector.AddMany(SeqModule.Map<Tuple<
                                Tuple<DateTime, DateTime,
                                    LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>,
                                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>,
                            CalendarItem>(DayItemFactory.Instance,
                            SeqModule.GroupBy<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle,
                                Tuple<DateTime, DateTime,
                                    LanriNor.Client.Process.PredictNewDuplos.MlocationNavigation>>(
                                BundleLocationRangeSelector.Instance, bundles)));
                        break;
                }

                // Close returns the collected list once the case has added its items.
                fSharpList = listCollector.Close();
                // The fragment is a constant. Changes come only through bind, when the view mode
                // changes, not from changes inside bundles.
                return AValModule.constant<NodeRenderFragment>(
                    new NodeRenderFragment(new MudCalendarRenderer(ThemeColor, viewMode, item, item2, fSharpList).Invoke));
            }
        }

        /// <summary>
        /// Writes the chosen view into the changeable value. It must run inside a transaction,
        /// which ViewModeSetter provides.
        /// </summary>
        [Serializable]
        internal sealed class SetViewModeAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The adaptive value to write. It is shared with CalendarAdaptiveRenderer and the
            /// templates.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            /// <summary>
            /// The view to store, as chosen in the calendar.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CalendarView x;

            [DebuggerNonUserCode]
            internal SetViewModeAction(ChangeableValue<CalendarView> viewMode, CalendarView x)
            {
                this.viewMode = viewMode;
                this.x = x;
            }

            public override Unit Invoke(Unit unit)
            {
                viewMode.Value = x;
                // A null reference is the F# unit value.
                return null;
            }
        }

        /// <summary>
        /// Wraps the write in a transaction, so adaptive dependents are marked out of date and
        /// re-evaluated afterwards.
        /// </summary>
        [Serializable]
        internal sealed class ViewModeSetter : FSharpFunc<CalendarView, Unit>
        {
            /// <summary>
            /// The one changeable value created in TimelineRenderTask.
            /// </summary>
            public ChangeableValue<CalendarView> viewMode;

            [DebuggerNonUserCode]
            internal ViewModeSetter(ChangeableValue<CalendarView> viewMode)
            {
                this.viewMode = viewMode;
            }

            public override Unit Invoke(CalendarView x)
            {
                // transact runs the write and then lets the dependent values update, so the bind
                // in TimelineRenderTask sees the new view.
                return TransactionModule.transact<Unit>(
                    (FSharpFunc<Unit, Unit>)new SetViewModeAction(viewMode, x));
            }
        }

        /// <summary>
        /// Pairs the current view with its setter, so the renderer receives both from one adaptive
        /// value.
        /// </summary>
        [Serializable]
        internal sealed class
            ViewModeTupleFactory : FSharpFunc<CalendarView, Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>>
        {
            /// <summary>
            /// The ViewModeSetter paired with each view value.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CalendarView, Unit> setValue;

            [DebuggerNonUserCode]
            internal ViewModeTupleFactory(FSharpFunc<CalendarView, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<CalendarView, FSharpFunc<CalendarView, Unit>> Invoke(
                CalendarView x)
            {
                // Every pair holds the same setter instance; only the view differs between
                // updates.
                return new Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>(x, setValue);
            }
        }

        /// <summary>
        /// Builds the adaptive timeline once per component instance. The view mode starts as Week.
        /// </summary>
        [Serializable]
        internal sealed class
            TimelineRenderTask : FSharpFunc<Unit, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Handed to CalendarAdaptiveRenderer, which groups them again on each view change.
            /// </summary>
            public IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles;

            /// <summary>
            /// The optional calendar color. When it is None, Primary is used.
            /// </summary>
            public FSharpOption<Color> color;

            [DebuggerNonUserCode]
            internal
                TimelineRenderTask(IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles,
                    FSharpOption<Color> color)
            {
                this.bundles = bundles;
                this.color = color;
            }

            /// <summary>
            /// The DIComponent&lt;Unit&gt; host calls this with unit. The result is an already
            /// completed task, so nothing is awaited.
            /// </summary>
            public override
                Task<NodeRenderFragment> Invoke(Unit x)
            {
                // Without a color option the calendar uses Primary.
                Color color = Microsoft.FSharp.Core.Operators.DefaultArg<Color>(this.color, Color.Primary);
                // A new changeable value is created for each run, so a remounted component starts
                // again in Week view.
                ChangeableValue<CalendarView> changeableValue =
                    new ChangeableValue<CalendarView>(CalendarView.Week);
                // Fun.Blazor's adaptive builder. Run turns the adaptive fragment into a single
                // NodeRenderFragment.
                AdaptiviewBuilder adaptiveBuilder = adapt;
                // The renderer and the setter below share changeableValue. This is what ties
                // writes from the calendar back to regrouping.
                CalendarAdaptiveRenderer value = new CalendarAdaptiveRenderer(bundles, color, changeableValue);
                FSharpFunc<CalendarView, Unit> value2 = new ViewModeSetter(changeableValue);
                // The mapping from view mode to (view, setter) feeds bind. Each change of view
                // mode replaces the whole calendar fragment.
                return Task.FromResult<NodeRenderFragment>(adaptiveBuilder.Run(
                    AValModule.bind<Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>,
                        NodeRenderFragment>(
                        (FSharpFunc<Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>,
                            IAdaptiveValue<NodeRenderFragment>>)value,
                        AValModule.map<CalendarView, Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>>(
                            (FSharpFunc<CalendarView,
                                Tuple<CalendarView, FSharpFunc<CalendarView, Unit>>>)new ViewModeTupleFactory(value2),
                            (IAdaptiveValue<CalendarView>)changeableValue))));
            }
        }

        /// <summary>
        /// Hosts the timeline in a DIComponent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TimelineDIComponent
        {
            /// <summary>
            /// Used both as the key and as input to TimelineRenderTask.
            /// </summary>
            public IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                bundles;

            public FSharpOption<Color> color;

            public TimelineDIComponent(
                IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                    bundles,
                FSharpOption<Color> color)
            {
                this.bundles = bundles;
                this.color = color;
            }

            /// <summary>
            /// Numbering example: at index 0, the component is 0, RenderFn 1, IsStatic 2, and 3 is
            /// returned. SetKey uses no sequence number.
            /// </summary>
            internal int Invoke(
                IComponent comp,
                RenderTreeBuilder builder,
                int index)
            {
                // DIComponent<Unit> passes unit to the render function, which matches
                // TimelineRenderTask.Invoke.
                builder.OpenComponent(index, typeof(DIComponent<Unit>));
                int num = index + 1;
                // The key is the bundles sequence object. Passing a different sequence instance
                // remounts the component and resets the view to Week. Passing the same instance
                // keeps its state.
                builder.SetKey(bundles);
                int num2 = num;
                // RenderFn is given as an object holding an F# function from unit to a task of a
                // fragment.
                builder.AddAttribute(num2,
                    "RenderFn",
                    (object)new TimelineRenderTask(bundles, color));
                int num3 = num2 + 1;
                // IsStatic is set to true for this DIComponent.
                builder.AddAttribute(num3,
                    "IsStatic", (object)true);
                int num4 = num3 + 1;
                builder.CloseComponent();
                return num4;
            }
        }

        /// <summary>
        /// Ignores the mouse arguments and only calls close.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseClickHandler
        {
            /// <summary>
            /// The dialog's Close function from FunDialogProps, captured in TimelineDialogRenderer.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public CloseClickHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Null is the F# unit value, so this calls close with no data.
                close.Invoke(null);
            }
        }

        /// <summary>
        /// Close button pinned to the top-right corner with the palette background, used when there
        /// is no title text.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CloseIconButton
        {
            /// <summary>
            /// The same Close function as in CloseClickHandler.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public CloseIconButton(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            /// <summary>
            /// Numbering: the button is index, style index + 1, Icon index + 2, OnClick index + 3,
            /// and index + 4 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int num = index + 1;
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // The 0px offsets are formatted with the invariant culture, as elsewhere in
                    // this file.
                    StringBuilder positionStyle = stringBuilder.Append("position").Append(": ").Append("absolute")
                        .Append("; ");
                    StringBuilder topStyle = positionStyle.Append("top").Append(": ");
                    StringBuilder topValue = topStyle.Append(0.ToString((string)null, CultureInfo.InvariantCulture) + "px");
                    // The finished string is "position: absolute; top: 0px; right: 0px;
                    // background-color: var(--mud-palette-background); ".
                    string style = topValue.Append("; ").Append("right").Append(": ").Append(0.ToString(
                            (string)null,
                            CultureInfo.InvariantCulture) + "px")
                        .Append("; ")
                        .Append("background-color")
                        .Append(": ")
                        .Append("var(--mud-palette-background)")
                        .Append("; ")
                        .ToString();
                    builder.AddAttribute(num, "style", style);
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                int num2 = num + 1;
                // The Icon parameter takes SVG child markup as a string constant.
                builder.AddAttribute(num2,
                    "Icon",
                    (object)"\u003cpath d=\"M0 0h24v24H0z\" fill=\"none\"/\u003e\u003cpath d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/\u003e");
                int num3 = num2 + 1;
                // The callback is created against comp, so Blazor dispatches the click through
                // that component.
                builder.AddAttribute<MouseEventArgs>(num3, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(close).Invoke)));
                int num4 = num3 + 1;
                builder.CloseComponent();
                return num4;
            }
        }

        /// <summary>
        /// TitleContent host. It renders from sequence 0 with the optional component, which may be
        /// null.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleFragmentHost
        {
            /// <summary>
            /// The title fragment that MudDialog renders as TitleContent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public TitleFragmentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at 0 in the TitleContent fragment's own sequence space. The returned
                // number is not needed.
                int num = fragment.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        /// <summary>
        /// Sets MudDialog's TitleContent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TitleContentAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentAttribute(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Writes exactly one attribute, TitleContent, at index and returns index + 1, so
            /// DialogContent comes right after it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The current component goes into Some for the host, which unwraps it again at
                // render time.
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(
                    index,
                    "TitleContent",
                    (RenderFragment)new TitleFragmentHost(fragment, comp2).Invoke
                );
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards to the wrapped attribute fragment without changes, so the sequence numbering
        /// stays unchanged.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderPassThrough
        {
            /// <summary>
            /// The wrapped title attribute fragment.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public RenderPassThrough(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Returns whatever the inner fragment returns, so it adds no sequence numbers.
                return render2.Invoke(comp, builder, index);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ObjectContentRenderer
        {
            /// <summary>
            /// Boxed content such as the translated title. The object overload of AddContent writes
            /// it as text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public ObjectContentRenderer(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // One text frame, so the method returns index + 1.
                builder.AddContent(index, Content);
                index++;
                return index;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogCloseHandler
        {
            /// <summary>
            /// The dialog's Close function.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            public DialogCloseHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Null is the F# unit value.
                close.Invoke(null);
            }
        }

        /// <summary>
        /// Title bar: a div with class dialog-title holding the title, followed by the same
        /// absolutely positioned close button.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleRenderer
        {
            /// <summary>
            /// The same Close function that CloseIconButton uses when there is no title.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> close;

            /// <summary>
            /// The content placed in the dialog-title div, here an ObjectContentRenderer holding
            /// the translated text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment title;

            public DialogTitleRenderer(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
            {
                this.close = close;
                this.title = title;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the title elements their own sequence space starting at 0, so
                // it cannot clash with the caller's numbering. The caller therefore only advances
                // by one.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((IElementBuilder)div).Name);
                NodeRenderFragment item = title;
                IComponent comp2 = comp;
                RenderTreeBuilder builder2 = builder;
                builder.AddAttribute(1,
                    "class",
                    "dialog-title");
                int index;
                int index2;
                // The title content starts at 2, after the div at 0 and its class at 1. The
                // returned number becomes the close button's sequence.
                int index3 = item(comp2, builder2, 2);
                // The title div closes before the button opens, so the button is its sibling and
                // not its child.
                builder.CloseElement();
                index2 = index3;
                int index4;
                index4 = index2;
                // Example within the region: the div is 0, class 1, title text 2 returning 3, then
                // the button at 3, style 4, Icon 5 and OnClick 6.
                builder.OpenComponent<MudIconButton>(index4);
                int num = index4 + 1;
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    StringBuilder positionStyle = stringBuilder.Append("position").Append(": ").Append("absolute")
                        .Append("; ");
                    StringBuilder topStyle = positionStyle.Append("top").Append(": ");
                    StringBuilder topValue = topStyle.Append(0.ToString((string)null, CultureInfo.InvariantCulture) + "px");
                    // Produces the same style as CloseIconButton: absolute at top 0px and right
                    // 0px, on the palette background.
                    string style = topValue.Append("; ").Append("right").Append(": ").Append(0.ToString(
                            (string)null,
                            CultureInfo.InvariantCulture) + "px")
                        .Append("; ")
                        .Append("background-color")
                        .Append(": ")
                        .Append("var(--mud-palette-background)")
                        .Append("; ")
                        .ToString();
                    builder.AddAttribute(num, "style", style);
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                int num2 = num + 1;
                builder.AddAttribute(num2,
                    "Icon",
                    (object)"\u003cpath d=\"M0 0h24v24H0z\" fill=\"none\"/\u003e\u003cpath d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/\u003e");
                int num3 = num2 + 1;
                // As in CloseIconButton, the click goes through an EventCallback created against
                // comp.
                builder.AddAttribute<MouseEventArgs>(num3, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp,
                        new Action<MouseEventArgs>(new DialogCloseHandler(close).Invoke)));
                int num4 = num3 + 1;
                builder.CloseComponent();
                index = num4;
                // The region closes after the button, so both the div and the button are inside
                // it.
                builder.CloseRegion();
                // Inside a region only the outer sequence counts, so the inner counter is not
                // returned.
                return sequence + 1;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogFragmentHost
        {
            /// <summary>
            /// The DialogTitleRenderer fragment used as TitleContent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DialogFragmentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // The region inside DialogTitleRenderer opens at 0 in this fragment's sequence
                // space.
                int num = fragment.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogTitleAttribute
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DialogTitleAttribute(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Like TitleContentAttribute, it writes one TitleContent attribute and returns index +
            /// 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(
                    index,
                    "TitleContent",
                    (RenderFragment)new DialogFragmentHost(fragment, comp2).Invoke
                );
                return index + 1;
            }
        }

        /// <summary>
        /// Forwards unchanged to the wrapped title attribute.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogPassThrough
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public DialogPassThrough(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Column flex container that hosts the timeline view.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TimelineContainerRenderer
        {
            /// <summary>
            /// Passed unchanged to TimelineView.Create.
            /// </summary>
            public IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                bundles;

            /// <summary>
            /// Passed unchanged to TimelineView.Create.
            /// </summary>
            public FSharpOption<Color> color;

            public TimelineContainerRenderer(
                IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                    bundles,
                FSharpOption<Color> color)
            {
                this.bundles = bundles;
                this.color = color;
            }

            /// <summary>
            /// Numbering: the div is index, its style index + 1, and the view fragment starts at
            /// index + 2. Its returned number is returned as is.
            /// </summary>
            internal int Invoke(
                IComponent comp,
                RenderTreeBuilder builder,
                int index)
            {
                builder.OpenElement(index, ((IElementBuilder)div).Name);
                int num = index + 1;
                StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    // Height appears twice. The later calc(100vh - 200px) wins, so the container
                    // follows the viewport minus 200px, and hidden overflow clips anything taller.
                    builder.AddAttribute(num, "style", stringBuilder.Append("height").Append(": ").Append(
                            "100%")
                        .Append("; ")
                        .Append("display")
                        .Append(": ")
                        .Append("flex")
                        .Append("; ")
                        .Append("flex-direction")
                        .Append(": ")
                        .Append("column")
                        .Append("; ")
                        .Append("align-items")
                        .Append(": ")
                        .Append("stretch")
                        .Append("; ")
                        .Append("overflow")
                        .Append(": ")
                        .Append("hidden")
                        .Append("; ")
                        .Append("height")
                        .Append(": ")
                        .Append("calc(100vh - 200px)")
                        .Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
                }

                int num2 = num + 1;
                // The container writes no further frames after the view, so the view's next number
                // is the container's next number as well.
                int num3 = LanriNor.Client.Process.PredictNewDuplos.TimelineView.Create(bundles, color).Invoke(comp, builder, num2);
                // The div is closed after the view, which makes the timeline the div's only child
                // element.
                builder.CloseElement();
                return num3;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DialogContentHost
        {
            /// <summary>
            /// The TimelineContainerRenderer fragment used as DialogContent.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;

            public DialogContentHost(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at 0 in DialogContent's own sequence space.
                int num = fragment.Invoke(
                    Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null),
                    tb, 0);
            }
        }

        /// <summary>
        /// Dialog body: a title or a bare close button, plus the timeline as DialogContent.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class
            TimelineDialogRenderer
        {
            /// <summary>
            /// Forwarded to TimelineContainerRenderer.
            /// </summary>
            public IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                bundles;

            public FSharpOption<Color> color;

            /// <summary>
            /// The dialog context. Only its Close function is read here.
            /// </summary>
            public LanriNor.Client.Share.Dialogs.FunDialogProps ctx;

            /// <summary>
            /// Translation source for the dialog title, resolved by TimelineDialogFactory.
            /// </summary>
            public Fun.Blazor.I18n.I18n i18n;

            public TimelineDialogRenderer(
                IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                    bundles,
                FSharpOption<Color> color,
                LanriNor.Client.Share.Dialogs.FunDialogProps ctx,
                Fun.Blazor.I18n.I18n i18n)
            {
                this.bundles = bundles;
                this.color = color;
                this.ctx = ctx;
                this.i18n = i18n;
            }

            /// <summary>
            /// Numbering: MudDialog is index, the title branch writes one attribute at index + 1,
            /// DialogContent is index + 2, and index + 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder,
                int index)
            {
                builder.OpenComponent<MudDialog>(index);
                int num = index + 1;
                AttrRenderFragment titleAttributes;
                // The title comes from translation. A null or empty translation switches to the
                // close-button-only title.
                string title = i18n.tran("Widgets.PredictNewDuplos.TimelineView", Array.Empty<object>());
                // Both branches build their close button from this function.
                FSharpFunc<Unit, Unit> close = ctx.Close;
                if (string.IsNullOrEmpty(title))
                {
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseIconButton(close).Invoke);
                    // The wrapper is built and its Item is taken back at once, so wrapped is the
                    // TitleContentAttribute fragment itself, which RenderPassThrough then
                    // forwards.
                    AttrRenderFragment wrapped = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new TitleContentAttribute(closeButton).Invoke)).Item;
                    titleAttributes = new AttrRenderFragment(new RenderPassThrough(wrapped).Invoke);
                }
                else
                {
                    // Boxed so it can go into ObjectContentRenderer, which takes object content.
                    object titleText = title;
                    NodeRenderFragment titleContent = new NodeRenderFragment(new ObjectContentRenderer(titleText).Invoke);
                    NodeRenderFragment titleNode = new NodeRenderFragment(new DialogTitleRenderer(close, titleContent).Invoke);
                    AttrRenderFragment wrapped = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(
                        new AttrRenderFragment(new DialogTitleAttribute(titleNode).Invoke)).Item;
                    titleAttributes = new AttrRenderFragment(new DialogPassThrough(wrapped).Invoke);
                }

                // The dialog body, built the same way on both branches.
                NodeRenderFragment item = new NodeRenderFragment(
                    new TimelineContainerRenderer(bundles, color)
                        .Invoke);
                // The title attribute writes first. DialogContent then takes the sequence number
                // it returns.
                int item2 = titleAttributes.Invoke(comp, builder, num);
                // The component is put into Some so DialogContentHost can hold it until Blazor
                // renders DialogContent.
                FSharpOption<IComponent> comp2 = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(item2,
                    "DialogContent",
                    (RenderFragment)new DialogContentHost(item, comp2).Invoke);
                int num2 = item2 + 1;
                // The dialog closes after its two parameters.
                builder.CloseComponent();
                return num2;
            }
        }

        /// <summary>
        /// Called by the dialog service with the dialog context. It resolves translations through
        /// the hook each time.
        /// </summary>
        [Serializable]
        internal sealed class TimelineDialogFactory : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
        {
            /// <summary>
            /// Passed into each TimelineDialogRenderer that the factory builds.
            /// </summary>
            public IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles;

            public FSharpOption<Color> color;

            /// <summary>
            /// The component hook of the button's DIComponent, used here to reach the share store.
            /// </summary>
            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal TimelineDialogFactory(
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles,
                FSharpOption<Color> color, IComponentHook hook)
            {
                this.bundles = bundles;
                this.color = color;
                this.hook = hook;
            }

            /// <summary>
            /// Invoked with the dialog context. Each call reads the current I18n value and builds a
            /// new renderer.
            /// </summary>
            public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
            {
                // I18n comes from the share store obtained through the hook, using its current
                // Value at this moment.
                Fun.Blazor.I18n.I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                return new NodeRenderFragment(new TimelineDialogRenderer(bundles, color, ctx, i18n).Invoke);
            }
        }

        /// <summary>
        /// Opens the timeline dialog at large maximum width, stretched to full width.
        /// </summary>
        [Serializable]
        internal sealed class TimelineDialogOpener : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Passed through the dialog factory into the dialog content.
            /// </summary>
            public IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles;

            public FSharpOption<Color> color;

            /// <summary>
            /// Used both to show the dialog and by the factory to look up translations.
            /// </summary>
            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal TimelineDialogOpener(IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles,
                FSharpOption<Color> color, IComponentHook hook)
            {
                this.bundles = bundles;
                this.color = color;
                this.hook = hook;
            }

            public override Unit Invoke(Unit unit)
            {
                // MaxWidth Large caps the width and FullWidth stretches the dialog up to that cap.
                // The factory builds the body when the dialog service calls it.
                LanriNor.Client.Share.Dialogs.ShowDialog(hook, new DialogOptions
                {
                    MaxWidth = MaxWidth.Large,
                    FullWidth = true
                }, (FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>)
                    new TimelineDialogFactory(bundles, color, hook));
                // Null is the F# unit value.
                return null;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelContentRenderer
        {
            /// <summary>
            /// The boxed label string, written as text.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public object Content;

            public LabelContentRenderer(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // One text frame, so the method returns index + 1.
                builder.AddContent(index, Content);
                index++;
                return index;
            }
        }

        /// <summary>
        /// Builds the button that opens the timeline dialog. Every option passes through unchanged
        /// except the label and the icon.
        /// </summary>
        [Serializable]
        internal sealed class IconButtonFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured by the dialog opener that this factory creates.
            /// </summary>
            public IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles;

            /// <summary>
            /// Optional button label. When it is None, no label fragment is built.
            /// </summary>
            public FSharpOption<string> label;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            /// <summary>
            /// Optional icon markup. When it is None, CalendarGridIcon is used.
            /// </summary>
            public FSharpOption<string> icon;

            public FSharpOption<Size> size;

            public FSharpOption<bool> vertical;

            public FSharpOption<bool> disableElevation;

            public FSharpOption<bool> disabled;

            [DebuggerNonUserCode]
            internal IconButtonFactory(
                IEnumerable<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle> bundles,
                FSharpOption<string> label, FSharpOption<Variant> variant, FSharpOption<Color> color,
                FSharpOption<string> icon, FSharpOption<Size> size, FSharpOption<bool> vertical,
                FSharpOption<bool> disableElevation, FSharpOption<bool> disabled)
            {
                this.bundles = bundles;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.disableElevation = disableElevation;
                this.disabled = disabled;
            }

            /// <summary>
            /// DIComponent&lt;IComponentHook&gt; calls this with its hook. The returned task has
            /// already completed.
            /// </summary>
            public override
                Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The opener captures this hook, so opening the dialog and reading translations go
                // through the button's own component.
                TimelineDialogOpener openDialog = new TimelineDialogOpener(bundles, this.color, hook);
                FSharpOption<NodeRenderFragment> label;
                // A label is rendered only when one is given. Otherwise no label fragment is
                // passed on.
                if (this.label != null)
                {
                    FSharpOption<string> fSharpOption = this.label;
                    // Reading Value is only reached when the option is Some; a None option is a
                    // null reference.
                    string value = fSharpOption.Value;
                    object x = value;
                    label = FSharpOption<NodeRenderFragment>.Some(
                        new NodeRenderFragment(new LabelContentRenderer(x).Invoke));
                }
                else
                {
                    // Null is None for an FSharpOption, which means no label.
                    label = null;
                }

                FSharpOption<Variant> variant = this.variant;
                FSharpOption<Color> color = this.color;
                FSharpOption<string> icon;
                // The calendar grid icon is used only when no icon is given.
                if (this.icon != null)
                {
                    icon = this.icon;
                }
                else
                {
                    // Null is the F# unit argument.
                    icon = CalendarGridIcon(null);
                }

                // The parameter order of IconButton.Build differs from this class: disabled comes
                // before disableElevation, and the last three arguments are null.
                return Task.FromResult<NodeRenderFragment>(LanriNor.Client.Share.BasicControls.IconButton.Build(
                    (FSharpFunc<Unit, Unit>)openDialog, label,
                    variant, color, icon, size, vertical, disabled,
                    disableElevation, null, null, null));
            }
        }

        /// <summary>
        /// Keyed DIComponent host for the timeline button. TKey only types the optional part of the
        /// key.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IconButtonHost<TKey>
        {
            /// <summary>
            /// Passed into IconButtonFactory. The same sequence is also expected as the first
            /// element of KeyedItems.
            /// </summary>
            public IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                bundles;

            public FSharpOption<string> label;

            public FSharpOption<Variant> variant;

            public FSharpOption<Color> color;

            public FSharpOption<string> icon;

            public FSharpOption<Size> size;

            public FSharpOption<bool> vertical;

            public FSharpOption<bool> disableElevation;

            public FSharpOption<bool> disabled;

            /// <summary>
            /// The object used as the Blazor key. Tuple equality compares the sequence by reference
            /// and the optional key by value, but the existing comment's rule about instances
            /// applies to how Blazor matches keys.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<
                    IEnumerable<
                        LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>,
                    FSharpOption<TKey>>
                KeyedItems;

            public IconButtonHost(
                IEnumerable<
                    LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>
                    bundles,
                FSharpOption<string> label,
                FSharpOption<Variant> variant,
                FSharpOption<Color> color,
                FSharpOption<string> icon,
                FSharpOption<Size> size,
                FSharpOption<bool> vertical,
                FSharpOption<bool> disableElevation,
                FSharpOption<bool> disabled,
                Tuple<
                    IEnumerable<
                        LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>,
                    FSharpOption<TKey>>
                    keyedItems)
            {
                this.bundles = bundles;
                this.label = label;
                this.variant = variant;
                this.color = color;
                this.icon = icon;
                this.size = size;
                this.vertical = vertical;
                this.disableElevation = disableElevation;
                this.disabled = disabled;
                this.KeyedItems = keyedItems;
            }

            /// <summary>
            /// Numbering: the component is index, RenderFn index + 1, IsStatic index + 2, and index
            /// + 3 is returned. SetKey takes no sequence number.
            /// </summary>
            internal int Invoke(
                IComponent comp,
                RenderTreeBuilder builder,
                int index)
            {
                // DIComponent<IComponentHook> passes its hook to the render function, which
                // matches IconButtonFactory.Invoke.
                builder.OpenComponent(index, typeof(DIComponent<IComponentHook>));
                int num = index + 1;
                // The key is the tuple of bundles and the optional key. A different tuple instance
                // makes Blazor remount the button, even when its contents are equal.
                builder.SetKey(KeyedItems);
                int num2 = num;
                // Every captured option goes in unchanged. IconButtonFactory only replaces a
                // missing icon and converts the label.
                builder.AddAttribute(num2, "RenderFn", (object)new IconButtonFactory(bundles,
                    label, variant, color,
                    icon, size, vertical,
                    disableElevation,
                    disabled));
                int num3 = num2 + 1;
                // IsStatic is set to true here, as in TimelineDIComponent.
                builder.AddAttribute(num3, "IsStatic",
                    (object)true);
                int num4 = num3 + 1;
                builder.CloseComponent();
                return num4;
            }
        }
    }
}
