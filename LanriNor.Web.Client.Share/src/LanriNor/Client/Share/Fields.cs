/*
 * Builds MudBlazor form field pieces for Fun.Blazor. It has form builder operations that add error
 * and required attributes, validator factories with translated messages, and the parts of a
 * combined date and time picker. Most pieces are `AttrRenderFragment` delegates or small classes
 * whose `Invoke` has the same shape. Each takes the next free sequence number, writes its frames,
 * and returns the next unused number. Wrapper classes call their inner fragment first and append
 * their own attribute at the index it returns. This lets chains be nested in any depth without
 * sequence numbers colliding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslInternals;

namespace LanriNor.Client.Share
{
    [AutoOpen]
    public static partial class Fields
    {
        /// <summary>
        /// Errors form field component that display a list of errors, 
        /// do NOT show any message if the errors list is empty
        /// </summary>
        [CustomOperation("Errors")]
        public static AttrRenderFragment AddErrors<FunBlazorGeneric, T, U>(MudFormComponentBuilder<FunBlazorGeneric, T, U> formBuilder, AttrRenderFragment render, IEnumerable<string> errors)
            where FunBlazorGeneric : IComponent
        {
            // `hasError` and `errorText` are computed once, when the operation is applied, not on
            // each render. For errors "A" and "B" the field gets Error true and ErrorText "A, B".
            // An empty sequence gives Error false and ErrorText "".
            bool hasError = !SeqModule.IsEmpty(errors);
            string errorText = string.Join(", ", errors);

            // Uses two sequence slots, index and index + 1, and returns index + 2 as the next free
            // slot.
            AttrRenderFragment err = (comp, builder, index) =>
            {
                builder.AddAttribute(index, "Error", hasError);
                builder.AddAttribute(index + 1, "ErrorText", (object)errorText);
                return index + 2;
            };

            // The attributes already in the chain render first. The error attributes start at the
            // index they return, so the two fragments never reuse a sequence number.
            return (comp, builder, index) => err(comp, builder, render(comp, builder, index));
        }

        /// <summary>
        /// Required input form field component validate that the field is not empty
        /// </summary>
        [CustomOperation("Required")]
        public static AttrRenderFragment AddRequired<FunBlazorGeneric, T, U>(MudFormComponentBuilder<FunBlazorGeneric, T, U> formBuilder, AttrRenderFragment render, Fun.Blazor.I18n.I18n i18n)
            where FunBlazorGeneric : IComponent
        {
            // The message is translated once, here, so every render of this field reuses the same
            // text.
            string requiredError = i18n.tran("Validation.Required", Array.Empty<object>());

            AttrRenderFragment required = (comp, builder, index) =>
            {
                builder.AddAttribute(index, "Required", true);
                builder.AddAttribute(index + 1, "RequiredError", (object)requiredError);
                return index + 2;
            };

            // Same chaining as AddErrors: the earlier attributes come first, then Required and
            // RequiredError take the next two slots.
            return (comp, builder, index) => required(comp, builder, render(comp, builder, index));
        }

        /// <summary>
        /// Returns a curried F# function of form, then value, that yields a list of error strings.
        /// The limit `x` and the message builder go to Fun.Blazor's `maxLength` check.
        /// </summary>
        public static FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<string, FSharpList<string>>> MaxLength<TModel>(Fun.Blazor.I18n.I18n i18n, int x)
        {
            // The message builder gets a length and passes it to the "Validation.MaxLength" text
            // as its only format argument.
            FSharpFunc<int, string> error = FSharpFunc<int, string>.FromConverter(length => i18n.tran("Validation.MaxLength", new object[] { length }));

            // `FromFunc` turns the two-argument lambda into the curried `FSharpFunc` shape that F#
            // callers expect.
            return FuncConvert.FromFunc<AdaptiveForm<TModel, string>, string, FSharpList<string>>(
                (form, value) => Fun.Blazor.Validators.maxLength<string, TModel>(x, error, form, value));
        }

        /// <summary>
        /// Mirror of MaxLength. It uses the "Validation.MinLength" text and Fun.Blazor's
        /// `minLength` check.
        /// </summary>
        public static FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<string, FSharpList<string>>> MinLength<TModel>(Fun.Blazor.I18n.I18n i18n, int x)
        {
            FSharpFunc<int, string> error = FSharpFunc<int, string>.FromConverter(length => i18n.tran("Validation.MinLength", new object[] { length }));

            return FuncConvert.FromFunc<AdaptiveForm<TModel, string>, string, FSharpList<string>>(
                (form, value) => Fun.Blazor.Validators.minLength<string, TModel>(x, error, form, value));
        }

        public static FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<TValue, FSharpList<string>>> MaxValue<TValue, TModel>(Fun.Blazor.I18n.I18n i18n, TValue x)
        {
            // The limit is passed through FormatValue, so numbers always appear in invariant
            // format, for example "1.5" rather than a comma decimal, whatever the current culture.
            FSharpFunc<TValue, string> error = FSharpFunc<TValue, string>.FromConverter(limit => i18n.tran("Validation.MaxNum", new object[] { FormatValue(limit) }));

            return FuncConvert.FromFunc<AdaptiveForm<TModel, string>, TValue, FSharpList<string>>(
                (form, value) => Fun.Blazor.Validators.maxValue<TValue, string, TModel>(x, error, form, value));
        }

        /// <summary>
        /// `msg` is an F# option parameter; in .NET a None option is null.
        /// </summary>
        public static FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<TValue, FSharpList<string>>> MinValue<TValue, TModel>(Fun.Blazor.I18n.I18n i18n, TValue x, [OptionalArgument] FSharpOption<string> msg)
        {
            // When `msg` is Some, its text is returned as is and the limit is ignored. Otherwise
            // the "Validation.MinNum" text is translated with the formatted limit.
            FSharpFunc<TValue, string> error = FSharpFunc<TValue, string>.FromConverter(limit =>
                msg != null
                    ? msg.Value
                    : i18n.tran("Validation.MinNum", new object[] { FormatValue(limit) }));

            return FuncConvert.FromFunc<AdaptiveForm<TModel, string>, TValue, FSharpList<string>>(
                (form, value) => Fun.Blazor.Validators.minValue<TValue, string, TModel>(x, error, form, value));
        }

        /// <summary>
        /// Formats a limit value for a message: null becomes "", and `IFormattable` values use the
        /// invariant culture.
        /// </summary>
        private static string FormatValue<TValue>(TValue value)
        {
            object boxed = value;
            if (boxed == null)
            {
                return "";
            }

            if (boxed is IFormattable formattable)
            {
                // Passing a null format string asks for the type's default format. A null result
                // is turned into "".
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            }

            // Types that are not `IFormattable` fall back to `ToString`, and a null result again
            // becomes "".
            return boxed.ToString() ?? "";
        }

        [Serializable]
        public class DateTimePicker
        {
            /// <summary>
            /// `binding` pairs the current value (Item1) with the setter that stores a new one
            /// (Item2). All other arguments are F# optional parameters that arrive as None when
            /// omitted.
            /// </summary>
            public static NodeRenderFragment Create(
                Tuple<DateTime, FSharpFunc<DateTime, Unit>> binding,
                [OptionalArgument] FSharpOption<string> label,
                [OptionalArgument] FSharpOption<bool> isDisabled,
                [OptionalArgument] FSharpOption<DateTime> minDateTime,
                [OptionalArgument] FSharpOption<Margin> margin,
                [OptionalArgument] FSharpOption<Variant> variant)
            {
                FSharpFunc<DateTime, Unit> setDateTime = binding.Item2;
                DateTime dateTime = binding.Item1;
                // Defaults: enabled, empty label, Normal margin and Text variant. `minDateTime`
                // stays an option and is passed on unresolved.
                bool disabled = Microsoft.FSharp.Core.Operators.DefaultArg(isDisabled, false);
                string fieldLabel = Microsoft.FSharp.Core.Operators.DefaultArg(label, "");
                Margin fieldMargin = Microsoft.FSharp.Core.Operators.DefaultArg(margin, Margin.Normal);
                Variant fieldVariant = Microsoft.FSharp.Core.Operators.DefaultArg(variant, Variant.Text);

                // The resolved settings go into a DateTimePickerArgs, whose `Invoke` becomes the
                // node fragment returned to the caller.
                return new NodeRenderFragment(new DateTimePickerArgs(minDateTime, setDateTime, dateTime, disabled, fieldLabel, fieldMargin, fieldVariant).Invoke);
            }
        }

        /// <summary>
        /// Adds an inline style with 4px of right padding as a single attribute slot.
        /// </summary>
        internal static class PaddingRightStyleRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "padding-right: 4px; ");
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the date half's Label, ReadOnly and Date attributes into three slots. The
        /// disabled flag is sent as ReadOnly, not as a Disabled attribute.
        /// </summary>
        internal sealed class DateFieldRenderer
        {
            public bool isDisabled;
            public string fieldLabel;
            public DateTime? Date;

            public DateFieldRenderer(bool isDisabled, string fieldLabel, DateTime? date)
            {
                this.isDisabled = isDisabled;
                this.fieldLabel = fieldLabel;
                Date = date;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)fieldLabel);
                builder.AddAttribute(index + 1, "ReadOnly", isDisabled);
                // Date is boxed as a nullable `DateTime`, so a null value reaches the picker as no
                // date.
                builder.AddAttribute(index + 2, "Date", (object)Date);
                return index + 3;
            }
        }

        /// <summary>
        /// Appends MinDate after the inner attributes. A null MinDate is written as is.
        /// </summary>
        internal sealed class MinDateRenderer
        {
            public AttrRenderFragment render;
            public DateTime? MinDate;

            public MinDateRenderer(AttrRenderFragment render, DateTime? minDate)
            {
                this.render = render;
                MinDate = minDate;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "MinDate", (object)MinDate);
                return next + 1;
            }
        }

        /// <summary>
        /// Handles a date picked in the calendar and keeps the time of day of the current value.
        /// </summary>
        internal sealed class DateChangeHandler
        {
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;

            public DateChangeHandler(FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime)
            {
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
            }

            /// <summary>
            /// `dateTime` is the value captured when the callback was built, not read again at call
            /// time.
            /// </summary>
            internal void Invoke(DateTime? x)
            {
                // A null value, as when the date is cleared, is ignored and the bound value stays
                // unchanged.
                if (x.HasValue)
                {
                    // The picked value's time part is dropped and replaced with the current time
                    // of day. If the current value is at 14:30 and a new day is picked, the result
                    // is that new day at 14:30.
                    DateTime newValue = x.Value.Date.Add(dateTime.TimeOfDay);

                    // The setter runs only on a real change, so picking the same day again does
                    // not cause an update.
                    if (!DateTime.Equals(newValue, dateTime))
                    {
                        setDateTime.Invoke(newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a DateChanged callback after the inner attributes.
        /// </summary>
        internal sealed class DateChangedRenderer
        {
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public AttrRenderFragment render;

            public DateChangedRenderer(FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, AttrRenderFragment render)
            {
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // The callback is created with `comp` as receiver, so Blazor lets that component
                // react after the handler runs. A new handler is built on each render with that
                // render's `dateTime`.
                builder.AddAttribute<DateTime?>(next, "DateChanged",
                    EventCallback.Factory.Create<DateTime?>(comp, new Action<DateTime?>(new DateChangeHandler(setDateTime, dateTime).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the Margin attribute after the inner attributes and uses one slot.
        /// </summary>
        internal sealed class MarginRenderer
        {
            public Margin Margin;
            public AttrRenderFragment render;

            public MarginRenderer(Margin margin, AttrRenderFragment render)
            {
                Margin = margin;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)Margin);
                return next + 1;
            }
        }

        /// <summary>
        /// Holds the same picker settings as DateTimePickerArgs as one object: minimum, setter,
        /// current value, disabled flag, label, margin and variant.
        /// </summary>
        internal sealed class DateTimePickerState
        {
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public bool isDisabled;
            public string fieldLabel;
            public Margin PickerMargin;
            public Variant PickerVariant;

            public DateTimePickerState(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, bool isDisabled, string fieldLabel, Margin margin, Variant variant)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.isDisabled = isDisabled;
                this.fieldLabel = fieldLabel;
                PickerMargin = margin;
                PickerVariant = variant;
            }
        }

        /// <summary>
        /// Appends xs = 8 after the inner attributes. In MudBlazor's 12-column grid, this makes the
        /// item span eight columns on the smallest breakpoint.
        /// </summary>
        internal sealed class Column8Renderer
        {
            public AttrRenderFragment Inner;

            public Column8Renderer(AttrRenderFragment inner)
            {
                Inner = inner;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = Inner(comp, builder, index);
                builder.AddAttribute(next, "xs", (object)8);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts a Fun.Blazor node fragment to a Blazor `RenderFragment` for a component's
        /// ChildContent.
        /// </summary>
        internal sealed class ChildContentBuilder
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public ChildContentBuilder(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content renders into its own fragment, so its sequence numbers start again
                // at 0. The count that comes back is not needed.
                Content(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps a node fragment in a MudItem, with the given attributes on the item and the node
        /// as its child content.
        /// </summary>
        internal sealed class MudItemRenderer
        {
            public NodeRenderFragment Content;
            public AttrRenderFragment Attributes;

            public MudItemRenderer(NodeRenderFragment content, AttrRenderFragment attributes)
            {
                Content = content;
                Attributes = attributes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes `index`, so its attributes must start at index + 1 to
                // keep sequence numbers distinct.
                builder.OpenComponent<MudItem>(index);
                int next = Attributes(comp, builder, index + 1);
                // ChildContent goes in the slot after the last attribute and before the component
                // is closed. Blazor requires attributes to directly follow their component frame.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentBuilder(Content, comp).Invoke));
                builder.CloseComponent();
                // The returned value is one past the ChildContent slot. The MudItem with
                // everything in it uses the range from index to next.
                return next + 1;
            }
        }

        /// <summary>
        /// Adds an inline style with 4px of left padding as a single attribute slot.
        /// </summary>
        internal static class PaddingLeftStyleRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", "padding-left: 4px; ");
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the time half's ReadOnly flag and its nullable Time value into two slots.
        /// </summary>
        internal sealed class TimeReadOnlyRenderer
        {
            public bool isDisabled;
            public TimeSpan? Time;

            public TimeReadOnlyRenderer(bool isDisabled, TimeSpan? time)
            {
                this.isDisabled = isDisabled;
                Time = time;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "ReadOnly", isDisabled);
                builder.AddAttribute(index + 1, "Time", (object)Time);
                return index + 2;
            }
        }

        /// <summary>
        /// Handles a time picked in the time picker. It checks the time against the optional
        /// minimum and puts the picker back when the time is rejected.
        /// </summary>
        internal sealed class TimeChangeHandler
        {
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public FSharpRef<FSharpOption<MudTimePicker>> timePickerRef;

            public TimeChangeHandler(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, FSharpRef<FSharpOption<MudTimePicker>> timePickerRef)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.timePickerRef = timePickerRef;
            }

            internal void Invoke(TimeSpan? x)
            {
                if (x.HasValue)
                {
                    // Only the time of day of the minimum is compared, and the check is strict.
                    // With a 09:00 minimum, 09:15 passes but 09:00 and 08:30 do not. With no
                    // minimum, every non-null time passes.
                    bool isAllowed = minDateTime == null || minDateTime.Value.TimeOfDay < x.Value;

                    if (isAllowed)
                    {
                        // The picked time replaces the time of day on the current value's date, so
                        // the date part never changes here.
                        DateTime newValue = dateTime.Date.Add(x.Value);

                        // As with dates, the setter runs only when the combined value really
                        // differs.
                        if (!DateTime.Equals(newValue, dateTime))
                        {
                            setDateTime.Invoke(newValue);
                        }

                        return;
                    }
                }

                // A null or rejected time falls through to here. If the picker has been captured,
                // its shown Time is set back to the current time of day. Before capture, nothing
                // happens.
                FSharpOption<MudTimePicker> timePicker = timePickerRef.contents;
                if (timePicker != null)
                {
                    timePicker.Value.Time = dateTime.TimeOfDay;
                }
            }
        }

        /// <summary>
        /// Appends the TimeChanged callback after the inner attributes. The callback shares the
        /// picker reference cell so that it can reset the picker.
        /// </summary>
        internal sealed class TimeChangedRenderer
        {
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public FSharpRef<FSharpOption<MudTimePicker>> timePickerRef;
            public AttrRenderFragment render;

            public TimeChangedRenderer(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, FSharpRef<FSharpOption<MudTimePicker>> timePickerRef, AttrRenderFragment render)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.timePickerRef = timePickerRef;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                // `comp` is the callback receiver, as with DateChanged. The handler holds the same
                // ref cell that ComponentRefCapture fills in.
                builder.AddAttribute<TimeSpan?>(next, "TimeChanged",
                    EventCallback.Factory.Create<TimeSpan?>(comp, new Action<TimeSpan?>(new TimeChangeHandler(minDateTime, setDateTime, dateTime, timePickerRef).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Margin after the inner attributes; it writes the same attribute as
        /// MarginRenderer.
        /// </summary>
        internal sealed class ItemMarginRenderer
        {
            public Margin Margin;
            public AttrRenderFragment render;

            public ItemMarginRenderer(Margin margin, AttrRenderFragment render)
            {
                Margin = margin;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)Margin);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends the Variant attribute after the inner attributes and uses one slot.
        /// </summary>
        internal sealed class VariantRenderer
        {
            public Variant Variant;
            public AttrRenderFragment render;

            public VariantRenderer(Variant variant, AttrRenderFragment render)
            {
                Variant = variant;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)Variant);
                return next + 1;
            }
        }

        /// <summary>
        /// Stores the captured component in the shared ref cell as Some.
        /// </summary>
        internal sealed class TimePickerRefSetter
        {
            public FSharpRef<FSharpOption<MudTimePicker>> timePickerRef;

            public TimePickerRefSetter(FSharpRef<FSharpOption<MudTimePicker>> timePickerRef)
            {
                this.timePickerRef = timePickerRef;
            }

            internal void Invoke(object x)
            {
                // The cast throws if the captured object is not a MudTimePicker.
                timePickerRef.contents = FSharpOption<MudTimePicker>.Some((MudTimePicker)x);
            }
        }

        /// <summary>
        /// Registers a component reference capture in a single slot. It has to follow every
        /// attribute of the component frame.
        /// </summary>
        internal sealed class ComponentRefCapture
        {
            public FSharpRef<FSharpOption<MudTimePicker>> timePickerRef;

            public ComponentRefCapture(FSharpRef<FSharpOption<MudTimePicker>> timePickerRef)
            {
                this.timePickerRef = timePickerRef;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddComponentReferenceCapture(index, new Action<object>(new TimePickerRefSetter(timePickerRef).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Renders a MudTimePicker: its attributes first, then the post-render fragments such as
        /// the reference capture, and then the component is closed.
        /// </summary>
        internal sealed class TimePickerComponentRenderer
        {
            public AttrRenderFragment Attributes;
            public PostRenderFragment PostRender;

            public TimePickerComponentRenderer(AttrRenderFragment attributes, PostRenderFragment postRender)
            {
                Attributes = attributes;
                PostRender = postRender;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTimePicker>(index);
                // PostRender starts at the index the attributes return. It already returns one
                // past its own slot, so no further increment is needed.
                int next = PostRender(comp, builder, Attributes(comp, builder, index + 1));
                builder.CloseComponent();
                return next;
            }
        }

        /// <summary>
        /// An F# function from unit to a task of node fragment. It builds the time picker node for
        /// DIComponent's RenderFn.
        /// </summary>
        internal sealed class AsyncRenderFunc : FSharpFunc<Unit, Task<NodeRenderFragment>>
        {
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public bool isDisabled;
            public Margin Margin;
            public Variant Variant;

            internal AsyncRenderFunc(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, bool isDisabled, Margin margin, Variant variant)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.isDisabled = isDisabled;
                Margin = margin;
                Variant = variant;
            }

            public override Task<NodeRenderFragment> Invoke(Unit x)
            {
                // A fresh ref cell is made on each invocation, starting as None. Only the
                // TimeChanged handler and the reference capture from this call share it.
                var timePickerRef = new FSharpRef<FSharpOption<MudTimePicker>>(null);

                // The chain writes ReadOnly and Time, then TimeChanged, Margin and Variant, in
                // that sequence order. Each wrapper adds its attribute after the one it wraps.
                AttrRenderFragment readOnlyAndTime = new TimeReadOnlyRenderer(isDisabled, dateTime.TimeOfDay).Invoke;
                AttrRenderFragment withTimeChanged = new TimeChangedRenderer(minDateTime, setDateTime, dateTime, timePickerRef, readOnlyAndTime).Invoke;
                AttrRenderFragment withMargin = new ItemMarginRenderer(Margin, withTimeChanged).Invoke;
                AttrRenderFragment withVariant = new VariantRenderer(Variant, withMargin).Invoke;
                // The reference capture is a post-render step, so it comes after all five
                // attributes.
                PostRenderFragment captureRef = new ComponentRefCapture(timePickerRef).Invoke;

                // The node is ready at once, so the task completes synchronously.
                return Task.FromResult(new NodeRenderFragment(new TimePickerComponentRenderer(withVariant, captureRef).Invoke));
            }
        }

        /// <summary>
        /// Hosts the time picker inside a keyed DIComponent. The picker's node comes from an
        /// AsyncRenderFunc.
        /// </summary>
        internal sealed class DIComponentRenderer
        {
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public bool isDisabled;
            public Margin Margin;
            public Variant Variant;

            public DIComponentRenderer(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, bool isDisabled, Margin margin, Variant variant)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.isDisabled = isDisabled;
                Margin = margin;
                Variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The key is the current date and time. When the bound value changes, the key
                // changes, so the static component is recreated and the picker shows the new
                // value.
                DateTime key = dateTime;

                // `SetKey` is not a frame of its own. The component takes `index`, its two
                // attributes take index + 1 and index + 2, and index + 3 is returned.
                builder.OpenComponent<DIComponent<Unit>>(index);
                builder.SetKey(key);
                // A new AsyncRenderFunc with this render's settings is passed each time. Which one
                // DIComponent uses depends on the key and IsStatic.
                builder.AddAttribute(index + 1, "RenderFn", (object)new AsyncRenderFunc(minDateTime, setDateTime, dateTime, isDisabled, Margin, Variant));
                builder.AddAttribute(index + 2, "IsStatic", (object)true);
                builder.CloseComponent();
                return index + 3;
            }
        }

        /// <summary>
        /// Appends xs = 4 after the inner attributes, so the item spans four of the twelve grid
        /// columns on the smallest breakpoint.
        /// </summary>
        internal sealed class Column4Renderer
        {
            public AttrRenderFragment Inner;

            public Column4Renderer(AttrRenderFragment inner)
            {
                Inner = inner;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = Inner(comp, builder, index);
                builder.AddAttribute(next, "xs", (object)4);
                return next + 1;
            }
        }

        /// <summary>
        /// Same adapter as ChildContentBuilder: it renders the node as child content with sequence
        /// numbers starting at 0.
        /// </summary>
        internal sealed class MudItemContentBuilder
        {
            public NodeRenderFragment Content;
            public IComponent comp;

            public MudItemContentBuilder(NodeRenderFragment content, IComponent comp)
            {
                Content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                Content(comp, tb, 0);
            }
        }

        /// <summary>
        /// Same steps as MudItemRenderer: it opens a MudItem, adds attributes from index + 1, sets
        /// ChildContent, closes, and returns one past the last slot.
        /// </summary>
        internal sealed class WrappedMudItemRenderer
        {
            public NodeRenderFragment Content;
            public AttrRenderFragment Attributes;

            public WrappedMudItemRenderer(NodeRenderFragment content, AttrRenderFragment attributes)
            {
                Content = content;
                Attributes = attributes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int next = Attributes(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new MudItemContentBuilder(Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed partial class FragmentList
        {
            /// <summary>
            /// The sequence is stored as given and is not copied or enumerated here.
            /// </summary>
            public IEnumerable<NodeRenderFragment> renders;

            public FragmentList(IEnumerable<NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a `RenderFragment` when the owning component is optional.
        /// </summary>
        internal sealed class FragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component is passed to the fragment as null, and numbering restarts at 0
                // in the child builder.
                fragment(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class DateTimePickerArgs
        {
            /// <summary>
            /// An option that is None when no minimum was given. The setter and `dateTime` come
            /// from the binding tuple passed to DateTimePicker.Create.
            /// </summary>
            public FSharpOption<DateTime> minDateTime;
            public FSharpFunc<DateTime, Unit> setDateTime;
            public DateTime dateTime;
            public bool isDisabled;
            public string fieldLabel;
            public Margin Margin;
            public Variant Variant;

            public DateTimePickerArgs(FSharpOption<DateTime> minDateTime, FSharpFunc<DateTime, Unit> setDateTime, DateTime dateTime, bool isDisabled, string fieldLabel, Margin margin, Variant variant)
            {
                this.minDateTime = minDateTime;
                this.setDateTime = setDateTime;
                this.dateTime = dateTime;
                this.isDisabled = isDisabled;
                this.fieldLabel = fieldLabel;
                Margin = margin;
                Variant = variant;
            }
        }
    }
}
