/*
 * Builds the render tree of an autocomplete control out of small function objects, plus the
 * default functions the control falls back on: an empty search, a no-op callback, an
 * invariant-culture formatter and a boxing key function. Each attribute renderer wraps an inner
 * AttrRenderFragment. It runs that fragment, writes one attribute at the sequence number it got
 * back, and returns the next free number, so a chain emits its attributes innermost first and
 * numbers never collide. AutocompleteRenderer is the top of the tree: a div holding a
 * MudInputControl whose InputContent renders a MudInput, a MudPopover with a virtualized item
 * list, and a MudOverlay, in that order. The renderers read the Autocomplete's Disabled, ReadOnly,
 * Margin, isMenuOpen, currentValue, items and inputRefreshKey at render time. Event adapters bind
 * its OpenMenu, OnTextChanged, OnSelect, CloseMenu and key handlers to EventCallbacks, and the
 * reference capture writes inputRef back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace AutocompleteRendering;

internal static partial class AutocompleteClosures
{
    /// <summary>
    /// Default search function: it returns an empty F# list for any text, so nothing matches until
    /// a real search function is provided.
    /// </summary>
    internal sealed class EmptySearchFunc<T> : FSharpFunc<string, Task<IEnumerable<T>>>
    {
        /// <summary>
        /// One shared instance for each closed type T, since a static field of a generic class
        /// exists once per type argument and the function holds no state.
        /// </summary>
        internal static readonly EmptySearchFunc<T> Instance = new EmptySearchFunc<T>();

        internal EmptySearchFunc()
        {
        }

        /// <summary>
        /// The text argument is ignored.
        /// </summary>
        public override Task<IEnumerable<T>> Invoke(string text)
        {
            // The task is already complete when returned, so a caller that awaits it continues at
            // once with zero results.
            return Task.FromResult<IEnumerable<T>>(FSharpList<T>.Empty);
        }
    }

    /// <summary>
    /// Default no-op callback of type unit to unit.
    /// </summary>
    internal sealed class NoOpUnitFunc : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Holds no state, so every caller that needs a do-nothing unit callback can share this one
        /// instance.
        /// </summary>
        internal static readonly NoOpUnitFunc Instance = new NoOpUnitFunc();

        internal NoOpUnitFunc()
        {
        }

        /// <summary>
        /// The unit argument is ignored and nothing is read or written, so calling it any number of
        /// times has no effect.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            // Null is how unit is represented at runtime in F#.
            return null;
        }
    }

    /// <summary>
    /// Default item formatter. IFormattable values are formatted with the invariant culture so the
    /// text does not depend on the user's locale, for example 1.5 stays "1.5" and never becomes
    /// "1,5".
    /// </summary>
    internal sealed class ToStringFormatter<T> : FSharpFunc<T, string>
    {
        /// <summary>
        /// A single instance for each type argument T, reused wherever the default display text is
        /// needed.
        /// </summary>
        internal static readonly ToStringFormatter<T> Instance = new ToStringFormatter<T>();

        internal ToStringFormatter()
        {
        }

        public override string Invoke(T item)
        {
            // Boxing lets one type test cover both reference and value types; for a value type T
            // the box is never null, while a Nullable with no value boxes to null.
            object boxed = item;
            // The formattable check comes before the null check; a null boxed value fails the type
            // test and falls through to the empty-string case.
            if (boxed is IFormattable formattable)
            {
                // A null format string asks for the general format, so an int 42 gives "42" and a
                // double 0.25 gives "0.25"; the ?? turns a formatter that returns null into "".
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
            }
            // Only a null reference, or a Nullable with no value, reaches this test, so the
            // non-formattable path below never calls ToString on null.
            if (boxed == null)
            {
                return "";
            }
            // A ToString that returns null is turned into an empty string so text comparisons
            // never see null.
            return item.ToString() ?? "";
        }
    }

    /// <summary>
    /// Default key function: the item itself, boxed.
    /// </summary>
    internal sealed class BoxingFunc<T> : FSharpFunc<T, object>
    {
        /// <summary>
        /// Shared instance for each type argument, used as the Key function when none is given.
        /// </summary>
        internal static readonly BoxingFunc<T> Instance = new BoxingFunc<T>();

        internal BoxingFunc()
        {
        }

        public override object Invoke(T item)
        {
            // For a value type T each call boxes the item into a new object, so two keys for the
            // same int are separate objects that hold equal values.
            return item;
        }
    }

    /// <summary>
    /// Sets MudBlazor body2 typography on the target component.
    /// </summary>
    internal static class TypoAttributeRenderer
    {
        /// <summary>
        /// Not a decorator: it writes Typo at the given index itself and returns one past it, so
        /// with index 5 the attribute goes to 5 and 6 is returned.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", Typo.body2);
            return index + 1;
        }
    }

    /// <summary>
    /// Writes fixed text content at the given sequence number.
    /// </summary>
    internal sealed class TextContentRenderer
    {
        /// <summary>
        /// Set once by the constructor; Invoke writes whatever the field holds at the time it runs.
        /// </summary>
        public string Text;

        public TextContentRenderer(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Adds a single text frame at index, which uses up one sequence number.
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment to a plain RenderFragment, bound to the given component,
    /// with numbering starting at 0.
    /// </summary>
    internal sealed class FragmentRenderer
    {
        public IComponent Component;
        public NodeRenderFragment Content;

        public FragmentRenderer(IComponent component, NodeRenderFragment content)
        {
            Component = component;
            Content = content;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // A RenderFragment has its own sequence space, so numbering restarts at 0 and the next
            // index returned by Content is discarded.
            Content.Invoke(Component, tb, 0);
        }
    }

    /// <summary>
    /// Default item template; each item is rendered through an ItemBinding for the owner.
    /// </summary>
    internal sealed class ItemFragmentFactory<T> : FSharpFunc<T, NodeRenderFragment>
    {
        /// <summary>
        /// There is no constructor parameter for this field; callers assign it after creating the
        /// factory and before the first Invoke.
        /// </summary>
        public Autocomplete<T> Owner;

        public override NodeRenderFragment Invoke(T item)
        {
            // Each call makes a new ItemBinding with the owner and this item, and its Invoke
            // becomes the item's fragment.
            return new NodeRenderFragment(new ItemBinding<T>(Owner, item).Invoke);
        }
    }

    /// <summary>
    /// Forwards each call unchanged to Inner, so the wrapper behaves exactly like the function it
    /// holds.
    /// </summary>
    internal sealed class FormatterAdapter : FSharpFunc<int, string>
    {
        public FSharpFunc<int, string> Inner;

        internal FormatterAdapter(FSharpFunc<int, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(int value)
        {
            // Returns Inner's result as it is, including null.
            return Inner.Invoke(value);
        }
    }

    /// <summary>
    /// Wraps a curried two-argument int formatter so that each partial application is also wrapped
    /// in FormatterAdapter.
    /// </summary>
    internal sealed class CurriedFormatterAdapter : FSharpFunc<int, FSharpFunc<int, string>>
    {
        /// <summary>
        /// The curried function: given the first int it returns a function that takes the second
        /// int.
        /// </summary>
        public FSharpFunc<int, FSharpFunc<int, string>> Inner;

        internal CurriedFormatterAdapter(FSharpFunc<int, FSharpFunc<int, string>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<int, string> Invoke(int value)
        {
            // Applies only the first argument. With an inner function f, Invoke(2) yields f
            // applied to 2, and calling the returned adapter with 3 gives f(2)(3).
            FSharpFunc<int, string> next = Inner.Invoke(value);
            return new FormatterAdapter(next);
        }
    }

    /// <summary>
    /// Matches values equal to Value under F# generic equality, which is structural for records,
    /// unions and tuples.
    /// </summary>
    internal sealed class EqualityPredicate<T> : FSharpFunc<T, bool>
    {
        /// <summary>
        /// The value every argument is compared against; fixed at construction.
        /// </summary>
        public T Value;

        internal EqualityPredicate(T value)
        {
            Value = value;
        }

        public override bool Invoke(T other)
        {
            // F# generic equality compares records, unions and tuples field by field, and uses
            // Equals for other classes.
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(Value, other);
        }
    }

    /// <summary>
    /// Matches an item whose display text equals currentValue exactly, case-sensitive and ordinal.
    /// </summary>
    internal sealed class ItemMatchPredicate<T> : FSharpFunc<T, bool>
    {
        /// <summary>
        /// The component whose ToStringFunc and currentValue are read on every call, so a later
        /// change to currentValue changes what matches.
        /// </summary>
        public Autocomplete<T> Owner;

        internal ItemMatchPredicate(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        public override bool Invoke(T item)
        {
            // The static string.Equals is ordinal and accepts nulls; two null strings are equal,
            // so an item whose display text is null matches while currentValue is null.
            return string.Equals(Owner.@this.contents.ToStringFunc.Invoke(item), Owner.currentValue);
        }
    }

    /// <summary>
    /// Matches an item whose display text contains Text, ignoring case, by ordinal comparison. An
    /// empty Text matches every item. A null display text would throw.
    /// </summary>
    internal sealed class ItemContainsPredicate<T> : FSharpFunc<T, bool>
    {
        public Autocomplete<T> Owner;
        /// <summary>
        /// Search text fixed at construction; it is not read again from the component.
        /// </summary>
        public string Text;

        internal ItemContainsPredicate(Autocomplete<T> owner, string text)
        {
            Owner = owner;
            Text = text;
        }

        public override bool Invoke(T item)
        {
            // For example, Text "an" matches "Banana" and "ANT" but not "A n".
            return Owner.@this.contents.ToStringFunc.Invoke(item).Contains(Text, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Adapts the component's OnSelect to an F# unit-returning function; the target is fixed at
    /// construction.
    /// </summary>
    internal sealed class ItemSelectHandler<T> : FSharpFunc<T, Unit>
    {
        public Autocomplete<T> Target;

        internal ItemSelectHandler(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Unit Invoke(T item)
        {
            // Runs OnSelect synchronously; any result it has is dropped and unit returned.
            Target.OnSelect(item);
            return null;
        }
    }

    /// <summary>
    /// Adapts OpenMenu to a unit-to-task function so it can be wrapped by MouseHandlerAdapter.
    /// </summary>
    internal sealed class OpenMenuFunc<T> : FSharpFunc<Unit, Task<Unit>>
    {
        public Autocomplete<T> Target;

        internal OpenMenuFunc(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Task<Unit> Invoke(Unit unit)
        {
            // The task from OpenMenu is returned directly, so whoever awaits this also waits for
            // the menu to open.
            return Target.OpenMenu();
        }
    }

    /// <summary>
    /// Drops the mouse event and calls the inner function with unit.
    /// </summary>
    internal sealed class MouseHandlerAdapter : FSharpFunc<MouseEventArgs, Task<Unit>>
    {
        /// <summary>
        /// The unit function to run on click, here OpenMenuFunc in the control chain.
        /// </summary>
        public FSharpFunc<Unit, Task<Unit>> Inner;

        internal MouseHandlerAdapter(FSharpFunc<Unit, Task<Unit>> inner)
        {
            Inner = inner;
        }

        public override Task<Unit> Invoke(MouseEventArgs args)
        {
            // Null is F# unit, so any click runs the same inner function whatever the mouse event
            // held.
            return Inner.Invoke(null);
        }
    }

    /// <summary>
    /// Turns the F# callback into a Func returning Task, which is what EventCallback.Factory.Create
    /// needs for an awaited handler.
    /// </summary>
    internal sealed class MouseCallbackInvoker
    {
        public FSharpFunc<MouseEventArgs, Task<Unit>> Callback;

        public MouseCallbackInvoker(FSharpFunc<MouseEventArgs, Task<Unit>> callback)
        {
            Callback = callback;
        }

        internal Task Invoke(MouseEventArgs args)
        {
            // A Task of Unit is a Task, so the F# result is returned without waiting for it.
            return Callback.Invoke(args);
        }
    }

    /// <summary>
    /// Class mud-select plus an onclick that runs the given callback, bound to comp so the
    /// component re-renders after the handler's task finishes.
    /// </summary>
    internal sealed class SelectClassAttributeRenderer
    {
        /// <summary>
        /// The mouse handler the onclick attribute will call; in the control chain it opens the
        /// menu.
        /// </summary>
        public FSharpFunc<MouseEventArgs, Task<Unit>> Callback;

        public SelectClassAttributeRenderer(FSharpFunc<MouseEventArgs, Task<Unit>> callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// Starts a chain instead of wrapping one, and uses two sequence numbers: with index 3,
        /// class goes to 3, onclick to 4, and 5 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The class attribute uses the incoming index itself.
            builder.AddAttribute(index, "class", "mud-select");
            int next = index + 1;
            // The click attribute takes index + 1; the method returns index + 2.
            builder.AddAttribute<MouseEventArgs>(next, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new MouseCallbackInvoker(Callback).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// The renderers below decorate an inner AttrRenderFragment: they run it first, then add one
    /// attribute at the index it returned and return one past that.
    /// </summary>
    internal sealed class LabelAttributeRenderer
    {
        /// <summary>
        /// The inner chain that runs before Label is written.
        /// </summary>
        public AttrRenderFragment Render;
        public string Value;

        public LabelAttributeRenderer(AttrRenderFragment render, string value)
        {
            Render = render;
            Value = value;
        }

        /// <summary>
        /// If the inner chain returns 5, Label takes 5 and 6 is returned; this matches every
        /// decorator below.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The object cast selects the object overload of AddAttribute for the string value.
            builder.AddAttribute(next, "Label", (object)Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes Variant on the MudInputControl; AdornmentVariantRenderer writes the same kind of
    /// value on the MudInput.
    /// </summary>
    internal sealed class VariantAttributeRenderer
    {
        public AttrRenderFragment Render;
        public Variant Value;

        public VariantAttributeRenderer(AttrRenderFragment render, Variant value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Takes no value: FullWidth is always set to true.
    /// </summary>
    internal sealed class FullWidthAttributeRenderer
    {
        public AttrRenderFragment Render;

        public FullWidthAttributeRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "FullWidth", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the component's Margin onto the MudInputControl; InputMarginRenderer writes it onto
    /// the MudInput.
    /// </summary>
    internal sealed class MarginAttributeRenderer
    {
        public AttrRenderFragment Render;
        public Margin Value;

        public MarginAttributeRenderer(AttrRenderFragment render, Margin value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Margin", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the form error flag onto the MudInputControl, read once per render by
    /// AutocompleteRenderer.
    /// </summary>
    internal sealed class ErrorAttributeRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public ErrorAttributeRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Error", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Starts the MudInput chain with an int key taken from inputRefreshKey.
    /// </summary>
    internal sealed class KeyAttributeRenderer2
    {
        public int Key;

        public KeyAttributeRenderer2(int key)
        {
            // Stored as an int and boxed when passed to SetKey.
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // SetKey sets the key of the frame being built and adds no attribute, so the index
            // passes through unchanged.
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Adds the mud-select-input class after the key; since SetKey uses no number, with a MudInput
    /// opened at 10 the class goes to 11.
    /// </summary>
    internal sealed class SelectInputClassRenderer
    {
        public AttrRenderFragment Render;

        public SelectInputClassRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "class", "mud-select-input");
            return next + 1;
        }
    }

    /// <summary>
    /// Takes no value: InputType is always Text.
    /// </summary>
    internal sealed class InputTypeAttributeRenderer
    {
        public AttrRenderFragment Render;

        public InputTypeAttributeRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "InputType", InputType.Text);
            return next + 1;
        }
    }

    /// <summary>
    /// Same attribute as MarginAttributeRenderer, but placed in the MudInput chain after InputType.
    /// </summary>
    internal sealed class InputMarginRenderer
    {
        public AttrRenderFragment Render;
        public Margin Value;

        public InputMarginRenderer(AttrRenderFragment render, Margin value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Margin", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the Variant parameter of the MudInput with the component's Variant, the same value
    /// the control receives.
    /// </summary>
    internal sealed class AdornmentVariantRenderer
    {
        public AttrRenderFragment Render;
        public Variant Value;

        public AdornmentVariantRenderer(AttrRenderFragment render, Variant value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Variant", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Holds currentValue as read when the tree was built, so the input shows the stored text of
    /// that render.
    /// </summary>
    internal sealed class TextAttributeRenderer
    {
        public AttrRenderFragment Render;
        public string Value;

        public TextAttributeRenderer(AttrRenderFragment render, string value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Text", (object)Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Forwards text changes to OnTextChanged and returns its task so the callback waits for it.
    /// </summary>
    internal sealed class TextChangedHandler<T> : FSharpFunc<string, Task<Unit>>
    {
        /// <summary>
        /// The component whose OnTextChanged is called for each text change.
        /// </summary>
        public Autocomplete<T> Target;

        internal TextChangedHandler(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Task<Unit> Invoke(string text)
        {
            // Returning the task lets the EventCallback wait for OnTextChanged before the
            // component re-renders.
            return Target.OnTextChanged(text);
        }
    }

    /// <summary>
    /// Converts the F# handler into a Func returning Task, the form EventCallback.Factory.Create
    /// needs for awaited handlers.
    /// </summary>
    internal sealed class TextChangedInvoker
    {
        public FSharpFunc<string, Task<Unit>> Handler;

        public TextChangedInvoker(FSharpFunc<string, Task<Unit>> handler)
        {
            Handler = handler;
        }

        internal Task Invoke(string text)
        {
            return Handler.Invoke(text);
        }
    }

    /// <summary>
    /// Writes the TextChanged callback of the MudInput after the inner chain, with Text placed just
    /// before it.
    /// </summary>
    internal sealed class TextChangedAttributeRenderer
    {
        public AttrRenderFragment Render;
        public FSharpFunc<string, Task<Unit>> Handler;

        public TextChangedAttributeRenderer(AttrRenderFragment render, FSharpFunc<string, Task<Unit>> handler)
        {
            Render = render;
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Binding to comp means the component re-renders once the returned task completes.
            builder.AddAttribute<string>(next, "TextChanged", EventCallback.Factory.Create<string>(comp, new Func<string, Task>(new TextChangedInvoker(Handler).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the component's Disabled flag onto the MudInput.
    /// </summary>
    internal sealed class DisabledAttributeRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public DisabledAttributeRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Disabled", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the component's ReadOnly flag onto the MudInput.
    /// </summary>
    internal sealed class ReadOnlyAttributeRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public ReadOnlyAttributeRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "ReadOnly", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the same error flag onto the MudInput that ErrorAttributeRenderer writes onto the
    /// control.
    /// </summary>
    internal sealed class InputErrorAttributeRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public InputErrorAttributeRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Error", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Holds either the component's own icon or the built-in fallback chosen in
    /// AutocompleteRenderer.
    /// </summary>
    internal sealed class AdornmentIconRenderer
    {
        public AttrRenderFragment Render;
        public string Value;

        public AdornmentIconRenderer(AttrRenderFragment render, string value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The object cast selects the object overload of AddAttribute for the string icon.
            builder.AddAttribute(next, "AdornmentIcon", (object)Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the Adornment position value from the component.
    /// </summary>
    internal sealed class AdornmentAttributeRenderer
    {
        public AttrRenderFragment Render;
        public Adornment Value;

        public AdornmentAttributeRenderer(AttrRenderFragment render, Adornment value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Adornment", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the IconSize value from the component.
    /// </summary>
    internal sealed class IconSizeAttributeRenderer
    {
        public AttrRenderFragment Render;
        public Size Value;

        public IconSizeAttributeRenderer(AttrRenderFragment render, Size value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "IconSize", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the AdornmentColor value from the component.
    /// </summary>
    internal sealed class AdornmentColorRenderer
    {
        public AttrRenderFragment Render;
        public Color Value;

        public AdornmentColorRenderer(AttrRenderFragment render, Color value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AdornmentColor", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the AdornmentText value from the component as an object.
    /// </summary>
    internal sealed class AdornmentTextRenderer
    {
        public AttrRenderFragment Render;
        public string Value;

        public AdornmentTextRenderer(AttrRenderFragment render, string value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AdornmentText", (object)Value);
            return next + 1;
        }
    }

    internal sealed partial class AdornmentClickHandler<T>
    {
        /// <summary>
        /// The component the adornment click acts on, passed on from AdornmentClickRenderer.
        /// </summary>
        public Autocomplete<T> Owner;

        public AdornmentClickHandler(Autocomplete<T> owner)
        {
            Owner = owner;
        }
    }

    /// <summary>
    /// Unlike most decorators here, it holds the component rather than a ready handler, and builds
    /// a new AdornmentClickHandler on every render.
    /// </summary>
    internal sealed class AdornmentClickRenderer<T>
    {
        public Autocomplete<T> Owner;
        public AttrRenderFragment Render;

        public AdornmentClickRenderer(Autocomplete<T> owner, AttrRenderFragment render)
        {
            Owner = owner;
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // A Func returning Task, so the callback awaits the handler and then re-renders comp.
            builder.AddAttribute<MouseEventArgs>(next, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new AdornmentClickHandler<T>(Owner).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Receives the Clearable value after AutocompleteRenderer has forced it to false for a
    /// disabled or read-only component.
    /// </summary>
    internal sealed class ClearableAttributeRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public ClearableAttributeRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Clearable", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Ignores the mouse event and calls the inner unit function.
    /// </summary>
    internal sealed class ClearButtonClickAdapter : FSharpFunc<MouseEventArgs, Unit>
    {
        /// <summary>
        /// The unit callback supplied by the component as OnClearButtonClick.
        /// </summary>
        public FSharpFunc<Unit, Unit> Inner;

        internal ClearButtonClickAdapter(FSharpFunc<Unit, Unit> inner)
        {
            Inner = inner;
        }

        public override Unit Invoke(MouseEventArgs args)
        {
            // Null is unit; the mouse event never reaches the component's callback.
            return Inner.Invoke(null);
        }
    }

    /// <summary>
    /// Wraps the handler as a void Action; its Unit result is discarded.
    /// </summary>
    internal sealed class ClearButtonClickInvoker
    {
        public FSharpFunc<MouseEventArgs, Unit> Handler;

        public ClearButtonClickInvoker(FSharpFunc<MouseEventArgs, Unit> handler)
        {
            Handler = handler;
        }

        internal void Invoke(MouseEventArgs args)
        {
            Handler.Invoke(args);
        }
    }

    /// <summary>
    /// Writes OnClearButtonClick after Clearable in the MudInput chain.
    /// </summary>
    internal sealed class OnClearButtonRenderer
    {
        public AttrRenderFragment Render;
        public FSharpFunc<MouseEventArgs, Unit> Handler;

        public OnClearButtonRenderer(AttrRenderFragment render, FSharpFunc<MouseEventArgs, Unit> handler)
        {
            Render = render;
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Action-based callback: the handler's result is discarded and nothing is awaited.
            builder.AddAttribute<MouseEventArgs>(next, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearButtonClickInvoker(Handler).Invoke)));
            return next + 1;
        }
    }

    internal sealed class ImmediateAttributeRenderer
    {
        /// <summary>
        /// The inner chain; Immediate adds no value of its own and is always true.
        /// </summary>
        public AttrRenderFragment Render;

        public ImmediateAttributeRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Immediate makes MudInput raise TextChanged while the user types, not only on blur.
            builder.AddAttribute(next, "Immediate", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Key-down is handled synchronously, with the result dropped; key-up below is async and
    /// awaited.
    /// </summary>
    internal sealed class InputKeyDownHandler<T> : FSharpFunc<KeyboardEventArgs, Unit>
    {
        /// <summary>
        /// The component whose OnInputKeyDown runs on each key-down.
        /// </summary>
        public Autocomplete<T> Target;

        internal InputKeyDownHandler(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Unit Invoke(KeyboardEventArgs e)
        {
            // Called without awaiting anything; unit is returned whatever OnInputKeyDown yields.
            Target.OnInputKeyDown(e);
            return null;
        }
    }

    /// <summary>
    /// Converts the F# handler into a void Action for EventCallback.Factory.Create.
    /// </summary>
    internal sealed class KeyDownInvoker
    {
        public FSharpFunc<KeyboardEventArgs, Unit> Handler;

        public KeyDownInvoker(FSharpFunc<KeyboardEventArgs, Unit> handler)
        {
            Handler = handler;
        }

        internal void Invoke(KeyboardEventArgs args)
        {
            Handler.Invoke(args);
        }
    }

    internal sealed class KeyDownRenderer
    {
        public AttrRenderFragment Render;
        public FSharpFunc<KeyboardEventArgs, Unit> Handler;

        public KeyDownRenderer(AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Unit> handler)
        {
            Render = render;
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Action-based callback bound to comp, so the component re-renders once the handler
            // returns.
            builder.AddAttribute<KeyboardEventArgs>(next, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Action<KeyboardEventArgs>(new KeyDownInvoker(Handler).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// The key-up counterpart of InputKeyDownHandler; it returns a task instead of unit.
    /// </summary>
    internal sealed class InputKeyUpHandler<T> : FSharpFunc<KeyboardEventArgs, Task<Unit>>
    {
        public Autocomplete<T> Target;

        internal InputKeyUpHandler(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Task<Unit> Invoke(KeyboardEventArgs e)
        {
            // The task from OnInputKeyUp is returned so the callback can await it.
            return Target.OnInputKeyUp(e);
        }
    }

    /// <summary>
    /// Converts the F# key-up handler into a Func returning Task for EventCallback.Factory.Create.
    /// </summary>
    internal sealed class KeyUpAdapter
    {
        public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

        public KeyUpAdapter(FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
        {
            Handler = handler;
        }

        internal Task Invoke(KeyboardEventArgs args)
        {
            return Handler.Invoke(args);
        }
    }

    internal sealed class KeyUpRenderer
    {
        public AttrRenderFragment Render;
        public FSharpFunc<KeyboardEventArgs, Task<Unit>> Handler;

        public KeyUpRenderer(AttrRenderFragment render, FSharpFunc<KeyboardEventArgs, Task<Unit>> handler)
        {
            Render = render;
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Func-based callback bound to comp, so re-rendering waits for the key-up task to
            // finish.
            builder.AddAttribute<KeyboardEventArgs>(next, "OnKeyUp", EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Func<KeyboardEventArgs, Task>(new KeyUpAdapter(Handler).Invoke)));
            return next + 1;
        }
    }

    internal sealed class InputReferenceCapture<T>
    {
        /// <summary>
        /// The component whose inputRef field receives the captured MudInput.
        /// </summary>
        public Autocomplete<T> Owner;

        public InputReferenceCapture(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// The cast assumes the captured reference is the MudInput&lt;string&gt; this fragment
        /// opens; any other type throws InvalidCastException.
        /// </summary>
        internal void Invoke(object reference)
        {
            MudInput<string> input = (MudInput<string>)reference;
            // Each capture overwrites inputRef, so after an inputRefreshKey change rebuilds the
            // input the field holds the new instance.
            Owner.inputRef = FSharpOption<MudInput<string>>.Some(input);
        }
    }

    internal sealed class InputReferenceRenderer<T>
    {
        public Autocomplete<T> Owner;

        public InputReferenceRenderer(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Reference capture uses one sequence number, so with index 21 it takes 21 and returns 22.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddComponentReferenceCapture(index, new Action<object>(new InputReferenceCapture<T>(Owner).Invoke));
            return index + 1;
        }
    }

    internal sealed class InputRenderer
    {
        /// <summary>
        /// The full MudInput attribute chain, starting with the key and ending with OnKeyUp.
        /// </summary>
        public AttrRenderFragment Attributes;
        public PostRenderFragment PostRender;

        public InputRenderer(AttrRenderFragment attributes, PostRenderFragment postRender)
        {
            Attributes = attributes;
            PostRender = postRender;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // With index 0: MudInput at 0, its twenty attributes at 1 to 20, reference capture at
            // 21, and 22 returned.
            builder.OpenComponent<MudInput<string>>(index);
            // Attributes start at index + 1 after the component frame, and reference capture
            // continues from the index they return; the caller gets the next free sequence number.
            int next = PostRender.Invoke(comp, builder, Attributes.Invoke(comp, builder, index + 1));
            // Closed only after the reference capture, so the capture belongs to this MudInput
            // frame.
            builder.CloseComponent();
            return next;
        }
    }

    internal sealed class OpenAttributeRenderer
    {
        /// <summary>
        /// The open state already combined with Disabled and ReadOnly by PopoverRenderer.
        /// </summary>
        public bool Value;

        public OpenAttributeRenderer(bool value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Starts the popover chain at the index it is given and returns one past it.
            builder.AddAttribute(index, "Open", Value);
            return index + 1;
        }
    }

    internal sealed class MaxHeightNullableRenderer
    {
        public AttrRenderFragment Render;
        public int? Value;

        public MaxHeightNullableRenderer(AttrRenderFragment render, int? value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // MaxHeight is passed as int?, so the popover gets a height value even when it is 0.
            builder.AddAttribute(next, "MaxHeight", Value);
            return next + 1;
        }
    }

    /// <summary>
    /// Takes no value: RelativeWidth is always true, after MaxHeight in the chain.
    /// </summary>
    internal sealed class RelativeWidthRenderer
    {
        public AttrRenderFragment Render;

        public RelativeWidthRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "RelativeWidth", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Takes no value: the popover is always anchored at Origin.BottomLeft.
    /// </summary>
    internal sealed class AnchorOriginRenderer
    {
        public AttrRenderFragment Render;

        public AnchorOriginRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "AnchorOrigin", Origin.BottomLeft);
            return next + 1;
        }
    }

    internal sealed class ItemsAttributeRenderer<T>
    {
        /// <summary>
        /// Position and item pairs built from Owner.items on each render.
        /// </summary>
        public ICollection<Tuple<int, T>> Items;

        public ItemsAttributeRenderer(ICollection<Tuple<int, T>> items)
        {
            Items = items;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Starts a chain: Items takes the index itself and index + 1 is returned.
            builder.AddAttribute(index, "Items", Items);
            return index + 1;
        }
    }

    internal sealed class CssClassRenderer
    {
        /// <summary>
        /// The CSS classes chosen per item by ItemTemplateRenderer, depending on whether it is
        /// selected.
        /// </summary>
        public string Value;

        public CssClassRenderer(string value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // First attribute of each list item, so its sequence number is the one just after the
            // MudListItem frame.
            builder.AddAttribute(index, "class", Value);
            return index + 1;
        }
    }

    internal sealed class KeyRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Result of the component's Key function for the item; value types arrive boxed.
        /// </summary>
        public object Key;

        public KeyRenderer(AttrRenderFragment render, object key)
        {
            Render = render;
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Returns the inner index unchanged because SetKey uses up no sequence number.
            builder.SetKey(Key);
            return next;
        }
    }

    internal sealed class IdAttributeRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Id text produced by MakeItemId from the item's position.
        /// </summary>
        public string Value;

        public IdAttributeRenderer(AttrRenderFragment render, string value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The object cast selects the object overload of AddAttribute for the id string.
            builder.AddAttribute(next, "id", (object)Value);
            return next + 1;
        }
    }

    internal sealed class PreventDefaultRenderer
    {
        /// <summary>
        /// The inner chain; OnClickPreventDefault is always true.
        /// </summary>
        public AttrRenderFragment Render;

        public PreventDefaultRenderer(AttrRenderFragment render)
        {
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "OnClickPreventDefault", true);
            return next + 1;
        }
    }

    /// <summary>
    /// Selects the item through the component's OnSelect when the list item is clicked.
    /// </summary>
    internal sealed class ItemClickHandler<T>
    {
        public Autocomplete<T> Owner;
        /// <summary>
        /// The item captured when the list entry was rendered, so a click selects that item even
        /// after the list changes.
        /// </summary>
        public T Item;

        public ItemClickHandler(Autocomplete<T> owner, T item)
        {
            Owner = owner;
            Item = item;
        }

        internal void Invoke(MouseEventArgs args)
        {
            Owner.@this.contents.OnSelect(Item);
        }
    }

    /// <summary>
    /// Holds the owner and item so each list item gets its own click callback.
    /// </summary>
    internal sealed class ItemClickRenderer<T>
    {
        public Autocomplete<T> Owner;
        public T Item;
        public AttrRenderFragment Render;

        public ItemClickRenderer(Autocomplete<T> owner, T item, AttrRenderFragment render)
        {
            Owner = owner;
            Item = item;
            Render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Action-based callback: OnSelect runs synchronously and comp re-renders after it
            // returns.
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ItemClickHandler<T>(Owner, Item).Invoke)));
            return next + 1;
        }
    }

    /// <summary>
    /// Per-item Disabled flag, taken from the component's Disabled, so every item shares the same
    /// value.
    /// </summary>
    internal sealed class DisabledItemRenderer
    {
        public AttrRenderFragment Render;
        public bool Value;

        public DisabledItemRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Disabled", Value);
            return next + 1;
        }
    }

    internal sealed class DenseAttributeRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Nullable bool, matching the type the attribute is passed as.
        /// </summary>
        public bool? Value;

        public DenseAttributeRenderer(AttrRenderFragment render, bool? value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The bool? is passed as it is; ItemTemplateRenderer always gives it a value.
            builder.AddAttribute(next, "Dense", Value);
            return next + 1;
        }
    }

    internal sealed class ComponentChildRenderer
    {
        /// <summary>
        /// The item content produced by the component's ItemTemplate.
        /// </summary>
        public NodeRenderFragment Content;
        public IComponent Component;

        public ComponentChildRenderer(NodeRenderFragment content, IComponent component)
        {
            Content = content;
            Component = component;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Nested content starts its own numbering at 0; the returned index is discarded.
            Content.Invoke(Component, tb, 0);
        }
    }

    internal sealed class ListItemRenderer
    {
        /// <summary>
        /// The attribute chain ending in Dense, built by ItemTemplateRenderer.
        /// </summary>
        public AttrRenderFragment Attributes;
        public NodeRenderFragment Content;

        public ListItemRenderer(AttrRenderFragment attributes, NodeRenderFragment content)
        {
            Attributes = attributes;
            Content = content;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Invoked with 0 by OptionalComponentRenderer: MudListItem at 0, class 1, id 2,
            // OnClickPreventDefault 3, OnClick 4, Disabled 5, Dense 6, ChildContent 7, and 8
            // returned.
            builder.OpenComponent<MudListItem<object>>(index);
            int next = Attributes.Invoke(comp, builder, index + 1);
            // ChildContent is placed after the list item's attributes; the nested fragment starts
            // its own numbering at 0.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentChildRenderer(Content, comp).Invoke));
            // Closed after ChildContent, so the content belongs to this list item frame.
            builder.CloseComponent();
            // Returns one past ChildContent's sequence number.
            return next + 1;
        }
    }

    internal sealed class OptionalComponentRenderer
    {
        public NodeRenderFragment Render;
        /// <summary>
        /// Option holding the component the list item renders for; None becomes null when invoked.
        /// </summary>
        public FSharpOption<IComponent> Component;

        public OptionalComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> component)
        {
            Render = render;
            Component = component;
        }

        /// <summary>
        /// A None component becomes null through DefaultArg before rendering.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            Render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(Component, null), tb, 0);
        }
    }

    internal sealed class ItemTemplateRenderer<T>
    {
        public Autocomplete<T> Owner;
        /// <summary>
        /// The owning component, passed down from VirtualizedItemsRenderer already wrapped in Some.
        /// </summary>
        public FSharpOption<IComponent> Component;

        public ItemTemplateRenderer(Autocomplete<T> owner, FSharpOption<IComponent> component)
        {
            Owner = owner;
            Component = component;
        }

        internal RenderFragment Invoke(Tuple<int, T> entry)
        {
            // Position in Owner.items, used only to build the item's id.
            int position = entry.Item1;
            T item = entry.Item2;
            // Disabled, Margin, Key, ToStringFunc, ItemTemplate and Value are read from here on
            // every item render.
            Autocomplete<T> self = Owner.@this.contents;
            FSharpOption<T> selected = self.Value;
            // An item counts as selected if it equals Value by F# structural equality, or if its
            // ToStringFunc text exactly matches currentValue. A null Value option skips the first
            // test.
            bool isSelected =
                (selected != null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(selected.Value, item))
                || string.Equals(self.ToStringFunc.Invoke(item), Owner.currentValue);
            // Selected items get the primary highlight classes; every other item only gets the
            // clickable style.
            string itemClasses = isSelected
                ? "mud-selected-item mud-primary-text mud-primary-hover"
                : "mud-list-item-clickable";
            // Starts the item attribute chain with the classes picked above.
            var classAttribute = new AttrRenderFragment(new CssClassRenderer(itemClasses).Invoke);
            // SetKey uses the component's Key function on the item, so list items keep their
            // identity across searches; the key is set after the class attribute and uses up no
            // sequence number.
            var keyAttribute = new AttrRenderFragment(new KeyRenderer(classAttribute, self.Key.Invoke(item)).Invoke);
            // Because ids come from the position in items, the same item gets a different id when
            // a new search moves it.
            var idAttribute = new AttrRenderFragment(new IdAttributeRenderer(keyAttribute, self.MakeItemId(position)).Invoke);
            // OnClickPreventDefault stops the browser default on item clicks.
            var preventDefault = new AttrRenderFragment(new PreventDefaultRenderer(idAttribute).Invoke);
            // The click handler holds this exact item, so clicking selects it through OnSelect.
            var clickAttribute = new AttrRenderFragment(new ItemClickRenderer<T>(Owner, item, preventDefault).Invoke);
            // Items are disabled exactly when the whole component is disabled.
            var disabledAttribute = new AttrRenderFragment(new DisabledItemRenderer(clickAttribute, self.Disabled).Invoke);
            // Dense is turned on only when the component margin is Margin.Dense.
            var denseAttribute = new AttrRenderFragment(new DenseAttributeRenderer(disabledAttribute, new bool?(self.Margin == Margin.Dense)).Invoke);
            // ItemTemplate turns the item into the content shown inside the list item.
            NodeRenderFragment itemContent = self.ItemTemplate.Invoke(item);
            // Wraps the chain and the content into a MudListItem node fragment.
            var listItem = new NodeRenderFragment(new ListItemRenderer(denseAttribute, itemContent).Invoke);
            IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(Component, null);
            // DefaultArg turns a None component into null, and the result is wrapped again in
            // Some, so the item fragment always receives that resolved value.
            return new RenderFragment(new OptionalComponentRenderer(listItem, FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    internal sealed class VirtualizedItemsRenderer<T>
    {
        /// <summary>
        /// Supplies the items array that Virtualize iterates over.
        /// </summary>
        public Autocomplete<T> Owner;
        public FSharpOption<IComponent> Component;

        public VirtualizedItemsRenderer(Autocomplete<T> owner, FSharpOption<IComponent> component)
        {
            Owner = owner;
            Component = component;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // A None component becomes null before the fragments run.
            IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(Component, null);
            // A region gives the Virtualize subtree its own sequence numbering, so starting again
            // at 0 does not clash with the popover's numbers.
            tb.OpenRegion(0);
            // Virtualize renders the indexed pairs and calls the item template only for entries in
            // view.
            tb.OpenComponent<Virtualize<Tuple<int, T>>>(0);
            // Each item is paired with its position in Owner.items; the position feeds MakeItemId,
            // so ids follow array order. With items [a, b] the pairs are (0, a), (1, b).
            ICollection<Tuple<int, T>> indexedItems = ArrayModule.Indexed<T>(Owner.items);
            // Items is the only attribute in this chain, starting it at the index passed below.
            var itemsAttribute = new AttrRenderFragment(new ItemsAttributeRenderer<T>(indexedItems).Invoke);
            // Items starts at sequence 1 because the Virtualize component itself uses 0.
            int next = itemsAttribute.Invoke(component, tb, 1);
            // ChildContent is a RenderFragment of the pair type, so Virtualize hands each pair to
            // ItemTemplateRenderer; it takes sequence 2 after Items at 1.
            tb.AddAttribute(next, "ChildContent", new RenderFragment<Tuple<int, T>>(new ItemTemplateRenderer<T>(Owner, FSharpOption<IComponent>.Some(component)).Invoke));
            // The component is closed before the region, reversing the order in which they were
            // opened.
            tb.CloseComponent();
            tb.CloseRegion();
        }
    }

    internal sealed class PopoverRenderer<T>
    {
        public Autocomplete<T> Owner;

        public PopoverRenderer(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// The popover component uses index; its attributes start at index + 1 and ChildContent
        /// takes the next index after them.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // With index 20: MudPopover at 20, Open 21, MaxHeight 22, RelativeWidth 23,
            // AnchorOrigin 24, ChildContent 25, and 26 returned.
            builder.OpenComponent<MudPopover>(index);
            // Disabled, ReadOnly and MaxHeight are read through this reference; isMenuOpen is read
            // from Owner.
            Autocomplete<T> self = Owner.@this.contents;
            // The popover may show only when the component is neither disabled nor read-only;
            // otherwise Open is false even if isMenuOpen is set.
            bool open = !self.Disabled && !self.ReadOnly ? Owner.isMenuOpen : false;
            var openAttribute = new AttrRenderFragment(new OpenAttributeRenderer(open).Invoke);
            // The component's int MaxHeight is turned into an int? for the popover.
            var maxHeight = new AttrRenderFragment(new MaxHeightNullableRenderer(openAttribute, new int?(self.MaxHeight)).Invoke);
            var relativeWidth = new AttrRenderFragment(new RelativeWidthRenderer(maxHeight).Invoke);
            var anchorOrigin = new AttrRenderFragment(new AnchorOriginRenderer(relativeWidth).Invoke);
            // Each renderer in the chain first lets the inner renderer emit its attributes, then
            // adds its own at the returned index, so attributes come out innermost first: Open,
            // MaxHeight, RelativeWidth, AnchorOrigin.
            int next = anchorOrigin.Invoke(comp, builder, index + 1);
            // The item list receives comp wrapped in Some, so each list item renders bound to the
            // same component.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new VirtualizedItemsRenderer<T>(Owner, FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            // One past ChildContent, the next free number for the overlay.
            return next + 1;
        }
    }

    internal sealed class VisibleAttributeRenderer
    {
        /// <summary>
        /// The visibility computed by OverlayRenderer from isMenuOpen, Disabled and ReadOnly.
        /// </summary>
        public bool Value;

        public VisibleAttributeRenderer(bool value)
        {
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Starts the overlay chain at the given index.
            builder.AddAttribute(index, "Visible", Value);
            return index + 1;
        }
    }

    internal sealed class CloseMenuAction<T> : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The component whose menu is closed by an overlay click.
        /// </summary>
        public Autocomplete<T> Target;

        internal CloseMenuAction(Autocomplete<T> target)
        {
            Target = target;
        }

        public override Unit Invoke(Unit unit)
        {
            // CloseMenu runs synchronously and unit is returned.
            Target.CloseMenu();
            return null;
        }
    }

    /// <summary>
    /// Drops the mouse event so a unit function can serve as a click handler.
    /// </summary>
    internal sealed class OverlayClickAdapter : FSharpFunc<MouseEventArgs, Unit>
    {
        public FSharpFunc<Unit, Unit> Inner;

        internal OverlayClickAdapter(FSharpFunc<Unit, Unit> inner)
        {
            Inner = inner;
        }

        public override Unit Invoke(MouseEventArgs args)
        {
            // Null is unit in F#; the event data is never used.
            return Inner.Invoke(null);
        }
    }

    /// <summary>
    /// Converts the F# handler into a void Action for EventCallback.Factory.Create.
    /// </summary>
    internal sealed class OverlayClickInvoker
    {
        public FSharpFunc<MouseEventArgs, Unit> Handler;

        public OverlayClickInvoker(FSharpFunc<MouseEventArgs, Unit> handler)
        {
            Handler = handler;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // The Unit result is discarded.
            Handler.Invoke(args);
        }
    }

    /// <summary>
    /// Writes the overlay's OnClick after Visible.
    /// </summary>
    internal sealed class OverlayClickRenderer
    {
        public AttrRenderFragment Render;
        public FSharpFunc<MouseEventArgs, Unit> Handler;

        public OverlayClickRenderer(AttrRenderFragment render, FSharpFunc<MouseEventArgs, Unit> handler)
        {
            Render = render;
            Handler = handler;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Action-based callback bound to comp, so the component re-renders after the menu
            // closes.
            builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OverlayClickInvoker(Handler).Invoke)));
            return next + 1;
        }
    }

    internal sealed class OverlayRenderer<T>
    {
        public Autocomplete<T> Owner;

        public OverlayRenderer(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // With index 26: MudOverlay at 26, Visible 27, OnClick 28, LockScroll 29, and 30
            // returned.
            builder.OpenComponent<MudOverlay>(index);
            Autocomplete<T> self = Owner.@this.contents;
            // Uses the same rule as the popover, so the overlay is visible exactly when the
            // popover is open.
            bool visible = !self.Disabled && !self.ReadOnly ? Owner.isMenuOpen : false;
            var visibleAttribute = new AttrRenderFragment(new VisibleAttributeRenderer(visible).Invoke);
            // Clicking the overlay closes the menu; the mouse event is dropped and CloseMenu runs
            // with unit.
            FSharpFunc<MouseEventArgs, Unit> closeOnClick = new OverlayClickAdapter(new CloseMenuAction<T>(self));
            var clickAttribute = new AttrRenderFragment(new OverlayClickRenderer(visibleAttribute, closeOnClick).Invoke);
            int next = clickAttribute.Invoke(comp, builder, index + 1);
            // LockScroll stops the page from scrolling while the overlay is shown.
            builder.AddAttribute(next, "LockScroll", true);
            builder.CloseComponent();
            // One past LockScroll, the next free sequence number.
            return next + 1;
        }
    }

    internal sealed partial class FragmentsHolder
    {
        /// <summary>
        /// Holds the input, popover and overlay fragments in that order.
        /// </summary>
        public IEnumerable<NodeRenderFragment> Fragments;

        public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
        {
            Fragments = fragments;
        }
    }

    internal sealed class InputContentRenderer
    {
        /// <summary>
        /// The combined fragment that renders input, popover and overlay.
        /// </summary>
        public NodeRenderFragment Fragment;
        /// <summary>
        /// The owning component wrapped in Some by AutocompleteRenderer.
        /// </summary>
        public FSharpOption<IComponent> Component;

        public InputContentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> component)
        {
            Fragment = fragment;
            Component = component;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg gives null when no component is present, so the nested fragments then
            // render without an owning component.
            Fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(Component, null), tb, 0);
        }
    }

    internal sealed class AutocompleteRenderer<T>
    {
        public Autocomplete<T> Owner;

        public AutocompleteRenderer(Autocomplete<T> owner)
        {
            Owner = owner;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Outer wrapper is a plain div carrying "mud-select mud-autocomplete"; the input
            // control opens at index + 2 because the div uses index and its class attribute uses
            // index + 1.
            builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
            // The div used index itself, so its class takes the next number.
            int classPosition = index + 1;
            builder.AddAttribute(classPosition, "class", "mud-select mud-autocomplete");
            int controlPosition = classPosition + 1;
            // MudInputControl opens at index + 2; with index 0 it sits at 2.
            builder.OpenComponent<MudInputControl>(controlPosition);
            Autocomplete<T> self = Owner.@this.contents;
            // One error value is used for both the control and the input, so the two always agree.
            bool hasError = ((MudFormComponent<FSharpOption<T>, string>)self).Error;

            // A click on the control drops the mouse event and awaits OpenMenu.
            FSharpFunc<MouseEventArgs, Task<Unit>> openOnClick = new MouseHandlerAdapter(new OpenMenuFunc<T>(self));
            // Control chain with index 0: class 3, onclick 4, Label 5, Variant 6, FullWidth 7,
            // Margin 8, Error 9.
            var controlClass = new AttrRenderFragment(new SelectClassAttributeRenderer(openOnClick).Invoke);
            var controlLabel = new AttrRenderFragment(new LabelAttributeRenderer(controlClass, self.Label).Invoke);
            var controlVariant = new AttrRenderFragment(new VariantAttributeRenderer(controlLabel, self.Variant).Invoke);
            var controlFullWidth = new AttrRenderFragment(new FullWidthAttributeRenderer(controlVariant).Invoke);
            var controlMargin = new AttrRenderFragment(new MarginAttributeRenderer(controlFullWidth, self.Margin).Invoke);
            // Last decorator of the control chain; InputContent follows at the number it returns.
            var controlAttributes = new AttrRenderFragment(new ErrorAttributeRenderer(controlMargin, hasError).Invoke);

            // Order is fixed: input first, then popover, then overlay, matching the sequence
            // FragmentsHolder replays inside InputContent.
            var fragments = new NodeRenderFragment[3];
            // Keying the input by inputRefreshKey makes Blazor discard and rebuild the MudInput
            // whenever that key changes, rather than patching the old instance.
            var inputKey = new AttrRenderFragment(new KeyAttributeRenderer2(Owner.inputRefreshKey).Invoke);
            // The class goes right after the key, which uses no sequence number.
            var inputClass = new AttrRenderFragment(new SelectInputClassRenderer(inputKey).Invoke);
            var inputType = new AttrRenderFragment(new InputTypeAttributeRenderer(inputClass).Invoke);
            var inputMargin = new AttrRenderFragment(new InputMarginRenderer(inputType, self.Margin).Invoke);
            var inputVariant = new AttrRenderFragment(new AdornmentVariantRenderer(inputMargin, self.Variant).Invoke);
            // The shown text is currentValue as stored on Owner at render time.
            var inputText = new AttrRenderFragment(new TextAttributeRenderer(inputVariant, Owner.currentValue).Invoke);
            // Text changes go to OnTextChanged on the component read through @this.contents.
            var textChanged = new AttrRenderFragment(new TextChangedAttributeRenderer(inputText, new TextChangedHandler<T>(self)).Invoke);
            var inputDisabled = new AttrRenderFragment(new DisabledAttributeRenderer(textChanged, self.Disabled).Invoke);
            var inputReadOnly = new AttrRenderFragment(new ReadOnlyAttributeRenderer(inputDisabled, self.ReadOnly).Invoke);
            // The input chain continues from here into the adornment attributes.
            var inputError = new AttrRenderFragment(new InputErrorAttributeRenderer(inputReadOnly, hasError).Invoke);

            string icon;
            // A blank or whitespace-only AdornmentIcon falls back to a built-in arrow whose shape
            // depends on isMenuOpen; any non-blank icon is used unchanged in both states.
            if (string.IsNullOrWhiteSpace(self.AdornmentIcon))
            {
                // The fallback depends only on isMenuOpen, so it switches each time the menu opens
                // or closes.
                icon = Owner.isMenuOpen
                    ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 14l5-5 5 5z\"/>"
                    : "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M7 10l5 5 5-5z\"/>";
            }
            else
            {
                // A non-blank icon is used as given and does not change with the menu state.
                icon = self.AdornmentIcon;
            }
            var adornmentIcon = new AttrRenderFragment(new AdornmentIconRenderer(inputError, icon).Invoke);
            var adornment = new AttrRenderFragment(new AdornmentAttributeRenderer(adornmentIcon, self.Adornment).Invoke);
            var iconSize = new AttrRenderFragment(new IconSizeAttributeRenderer(adornment, self.IconSize).Invoke);
            var adornmentColor = new AttrRenderFragment(new AdornmentColorRenderer(iconSize, self.AdornmentColor).Invoke);
            var adornmentText = new AttrRenderFragment(new AdornmentTextRenderer(adornmentColor, self.AdornmentText).Invoke);
            // The adornment click handler gets Owner, not self.
            var adornmentClick = new AttrRenderFragment(new AdornmentClickRenderer<T>(Owner, adornmentText).Invoke);
            // Clearable is forced to false while disabled or read-only, whatever the component's
            // Clearable setting.
            bool clearable = !self.Disabled && !self.ReadOnly ? self.Clearable : false;
            // Example: Clearable true with ReadOnly true gives false; Clearable true with both
            // flags false gives true.
            var clearableAttribute = new AttrRenderFragment(new ClearableAttributeRenderer(adornmentClick, clearable).Invoke);
            // The clear-button callback ignores its mouse event and calls OnClearButtonClick with
            // unit.
            FSharpFunc<MouseEventArgs, Unit> clearHandler = new ClearButtonClickAdapter(self.OnClearButtonClick);
            var clearClick = new AttrRenderFragment(new OnClearButtonRenderer(clearableAttribute, clearHandler).Invoke);
            var immediate = new AttrRenderFragment(new ImmediateAttributeRenderer(clearClick).Invoke);
            // Key-down runs synchronously through OnInputKeyDown on self.
            var keyDown = new AttrRenderFragment(new KeyDownRenderer(immediate, new InputKeyDownHandler<T>(self)).Invoke);
            // The last decorator; with the MudInput at index i, OnKeyUp lands at i + 20.
            var inputAttributes = new AttrRenderFragment(new KeyUpRenderer(keyDown, new InputKeyUpHandler<T>(self)).Invoke);
            // Reference capture is passed as the post-render step so it is added after every
            // attribute of the MudInput, as the render tree requires.
            var inputReference = new PostRenderFragment(new InputReferenceRenderer<T>(Owner).Invoke);

            // The input fragment pairs the full attribute chain with the reference capture that
            // follows it.
            fragments[0] = new NodeRenderFragment(new InputRenderer(inputAttributes, inputReference).Invoke);
            // The popover and overlay read isMenuOpen when they render, not when these fragments
            // are built.
            fragments[1] = new NodeRenderFragment(new PopoverRenderer<T>(Owner).Invoke);
            fragments[2] = new NodeRenderFragment(new OverlayRenderer<T>(Owner).Invoke);
            // FragmentsHolder wraps the three fragments into the single node used as InputContent.
            var content = new NodeRenderFragment(new FragmentsHolder(fragments).Invoke);

            // Control attributes start at controlPosition + 1 so their sequence numbers follow the
            // component frame; the returned index then places InputContent after the last
            // attribute.
            int next = controlAttributes.Invoke(comp, builder, controlPosition + 1);
            // With index 0, InputContent takes 10 and its content numbers from 0 inside its own
            // fragment.
            builder.AddAttribute(next, "InputContent", new RenderFragment(new InputContentRenderer(content, FSharpOption<IComponent>.Some(comp)).Invoke));
            // The control is closed before the div, reversing the opening order.
            builder.CloseComponent();
            builder.CloseElement();
            // With index 0 this returns 11, one past InputContent.
            return next + 1;
        }
    }

    /// <summary>
    /// The renderers below pass component parameters to an Autocomplete as plain objects, each
    /// after the inner chain's attributes.
    /// </summary>
    internal sealed class MaxHeightRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// The MaxHeight value passed to the Autocomplete as a parameter.
        /// </summary>
        public int Value;

        public MaxHeightRenderer(AttrRenderFragment render, int value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The value is boxed as int, the type of the Autocomplete's MaxHeight.
            builder.AddAttribute(next, "MaxHeight", (object)Value);
            return next + 1;
        }
    }

    internal sealed class ClearableRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// The Clearable value passed on as a parameter; any disabled or read-only override happens
        /// later in AutocompleteRenderer.
        /// </summary>
        public bool Value;

        public ClearableRenderer(AttrRenderFragment render, bool value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Boxed so the bool is passed as an object.
            builder.AddAttribute(next, "Clearable", (object)Value);
            return next + 1;
        }
    }

    internal sealed class ClearButtonClickRenderer
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// A unit callback; AutocompleteRenderer later wraps it in ClearButtonClickAdapter for the
        /// MudInput.
        /// </summary>
        public FSharpFunc<Unit, Unit> Value;

        public ClearButtonClickRenderer(AttrRenderFragment render, FSharpFunc<Unit, Unit> value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Passed as the F# function itself, not as an EventCallback.
            builder.AddAttribute(next, "OnClearButtonClick", (object)Value);
            return next + 1;
        }
    }

    internal sealed class SearchFuncRenderer<T>
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Function from search text to a task of matching items; EmptySearchFunc is the default
        /// that matches nothing.
        /// </summary>
        public FSharpFunc<string, Task<IEnumerable<T>>> Value;

        public SearchFuncRenderer(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<T>>> value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Passed as the F# function object, so the Autocomplete calls it directly.
            builder.AddAttribute(next, "SearchFunc", (object)Value);
            return next + 1;
        }
    }

    internal sealed class ToStringFuncRenderer<T>
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Display-text function read by the match predicates and the selection check;
        /// ToStringFormatter is the default.
        /// </summary>
        public FSharpFunc<T, string> Value;

        public ToStringFuncRenderer(AttrRenderFragment render, FSharpFunc<T, string> value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Passed as the F# function object.
            builder.AddAttribute(next, "ToStringFunc", (object)Value);
            return next + 1;
        }
    }

    internal sealed class ItemTemplateAttributeRenderer<T>
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Function from item to content fragment; ItemFragmentFactory is the default.
        /// </summary>
        public FSharpFunc<T, NodeRenderFragment> Value;

        public ItemTemplateAttributeRenderer(AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // Passed as the F# function object, later called once per rendered item.
            builder.AddAttribute(next, "ItemTemplate", (object)Value);
            return next + 1;
        }
    }

    internal sealed class KeyAttributeRenderer<T>
    {
        public AttrRenderFragment Render;
        /// <summary>
        /// Function giving each item's key; BoxingFunc is the default, which uses the item itself.
        /// </summary>
        public FSharpFunc<T, object> Value;

        public KeyAttributeRenderer(AttrRenderFragment render, FSharpFunc<T, object> value)
        {
            Render = render;
            Value = value;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = Render.Invoke(comp, builder, index);
            // The key function is passed whole; ItemTemplateRenderer applies it to each item.
            builder.AddAttribute(next, "Key", (object)Value);
            return next + 1;
        }
    }

    internal sealed partial class ItemBinding<T>
    {
        /// <summary>
        /// The component an item is bound to, set by ItemFragmentFactory.
        /// </summary>
        public Autocomplete<T> Owner;
        /// <summary>
        /// The item this binding renders, fixed when the binding is created.
        /// </summary>
        public T Item;
    }
}
