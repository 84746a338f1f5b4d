/*
 * Builds Blazor render fragments for bound MudBlazor input fields and for read-only span text,
 * each wrapped in an adaptive value that does not change. Each factory takes either a value or a
 * (value, setter) tuple, stores it in a builder object, and returns AValModule.constant of a
 * NodeRenderFragment whose delegate is that builder's Invoke. When the fragment is rendered,
 * Invoke writes one numeric field, text field or span into the RenderTreeBuilder, numbering frames
 * from the index it receives and returning the next free number. Field edits go back through a
 * handler object built from the setter; the handlers defined here pass the new value straight to
 * it. FragmentInvoker runs a fragment against a RenderTreeBuilder, starting its sequence numbers
 * at 0.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;


namespace RenderFragments
{
  internal static partial class BindingFragments
  {
    /// <summary>
    /// Holds a nullable short and its setter, and writes them as a dense, outlined
    /// MudNumericField&lt;short?&gt; whenever the fragment is rendered.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ShortNumericFieldBuilder
    {
      /// <summary>
      /// Item1 is the current value, where null means no number. Item2 is the setter that receives
      /// every edited value.
      /// </summary>
      public Tuple<Nullable<short>, FSharpFunc<Nullable<short>, Unit>> binding;

      public ShortNumericFieldBuilder(Tuple<Nullable<short>, FSharpFunc<Nullable<short>, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// Writes five frames. The component goes at index, and the Margin, Variant, Value and
      /// ValueChanged attributes go at the next four numbers. For index 0 those are 0 to 4 and the
      /// method returns 5, the first number the caller may use next. Blazor matches frames between
      /// renders by sequence number, so moving or renumbering these calls changes how the diff
      /// pairs them.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        // Attributes must be added right after OpenComponent and before any child content, which
        // is why every AddAttribute follows it directly.
        builder.OpenComponent<MudBlazor.MudNumericField<Nullable<short>>>(index);
        var num1 = index + 1;
        var v = binding.Item1;
        var setter = binding.Item2;
        builder.AddAttribute(num1, "Margin", MudBlazor.Margin.Dense);
        var num2 = num1 + 1;
        builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
        var num3 = num2 + 1;
        builder.AddAttribute(num3, "Value", v);
        // The callback uses comp as its receiver, so Blazor routes the change event through that
        // component. The value reaches the setter through a ShortChangeNotifier. This frame takes
        // num3 + 1, so the returned count steps to num3 + 2.
        builder.AddAttribute(num3 + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<Nullable<short>>(new ShortChangeNotifier(setter).Invoke)));
        var num4 = num3 + 2;
        // Closes the component opened at index. The open and close calls must pair up, or the
        // render tree is left unbalanced.
        builder.CloseComponent();
        return num4;
      }
    }

    /// <summary>
    /// An F# function object from a (value, setter) tuple to a constant adaptive fragment. It holds
    /// no state, so callers share Instance.
    /// </summary>
    [Serializable]
    internal sealed class ShortNumericFieldFactory : FSharpFunc<Tuple<Nullable<short>, FSharpFunc<Nullable<short>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal ShortNumericFieldFactory() {}

      /// <summary>
      /// Each call captures this binding in a new builder. The result is wrapped with
      /// AValModule.constant, so the adaptive value never changes; showing a different value takes
      /// a new call and a new fragment.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Nullable<short>, FSharpFunc<Nullable<short>, Unit>> binding)
      {
        var delegateArg0 = new MudBlazor.DslCE.__n39aa282cdfcec5bead714950<Nullable<short>>();
        var fragment = new ShortNumericFieldBuilder(binding).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      /// <summary>
      /// Single shared instance, which works because the class has no fields.
      /// </summary>
      internal static readonly ShortNumericFieldFactory Instance  = new ShortNumericFieldFactory();
    }

    /// <summary>
    /// Renders an optional int as plain text inside a span element.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalIntSpanBuilder
    {
      /// <summary>
      /// Null here is F# None, which renders as empty text.
      /// </summary>
      public FSharpOption<int> MaybeNumber;

      public OptionalIntSpanBuilder(FSharpOption<int> v)
      {
        this.MaybeNumber = v;
      }

      /// <summary>
      /// Uses two frames, the span at index and its text at index + 1, and returns index + 2. For
      /// example, Some 42 becomes the text "42" and None becomes "". The tag name is read from the
      /// span element builder's Name rather than written as a literal.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((Fun.Blazor.IElementBuilder) Fun.Blazor.DslElements_generated.span).Name);
        var num1 = index + 1;
        string str;
        FSharpOption<string> fsharpOption;
        int vv;
        if (MaybeNumber != null)
        {
          vv = MaybeNumber.Value;
          // A null format with InvariantCulture gives the general format with no culture-specific
          // symbols, so -7 is written as "-7" whatever the current culture is.
          fsharpOption = FSharpOption<string>.Some(vv.ToString(null, System.Globalization.CultureInfo.InvariantCulture));
        }
        else fsharpOption = null;
        var str2 = fsharpOption;
        var defaultArg = string.Empty;
        // Falls back to the empty string for None, so AddContent receives "" rather than null in
        // that case.
        str = str2 != null ? str2.Value : defaultArg;
        builder.AddContent(num1, str);
        var num2 = num1 + 1;
        // Closes the span opened at index. The text frame written above is its only child.
        builder.CloseElement();
        return num2;
      }
    }

    /// <summary>
    /// Factory for OptionalIntSpanBuilder fragments. It has the same shape as the numeric-field
    /// factories but takes only the option, since a span needs no setter.
    /// </summary>
    [Serializable]
    internal sealed class OptionalIntSpanFactory : FSharpFunc<FSharpOption<int>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionalIntSpanFactory() {}

      /// <summary>
      /// Captures v in a new builder and wraps the fragment as a constant adaptive value. A later
      /// change to the number needs a fresh call.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<int> v)
      {
        var fragment = new OptionalIntSpanBuilder(v).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly OptionalIntSpanFactory Instance  = new OptionalIntSpanFactory();
    }

    /// <summary>
    /// Turns an F# setter into a method that fits Action&lt;int?&gt;, so
    /// EventCallback.Factory.Create can wrap it for MudNumericField's ValueChanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NullableIntHandler
    {
      /// <summary>
      /// The setter taken from Item2 of the binding tuple.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Nullable<int>, Unit> OnChange;

      public NullableIntHandler(FSharpFunc<Nullable<int>, Unit> fn)
      {
        this.OnChange = fn;
      }

      /// <summary>
      /// Passes the edited value, including null when the field is cleared, straight to the setter
      /// and discards the Unit result.
      /// </summary>
      internal void Invoke(Nullable<int> delegateArg0)
      {
        OnChange.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// The int version of ShortNumericFieldBuilder, with NullableIntHandler forwarding edits.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IntNumericFieldBuilder
    {
      /// <summary>
      /// Item1 is the value shown in the field and Item2 the setter. Both are read each time Invoke
      /// runs.
      /// </summary>
      public Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding;

      public IntNumericFieldBuilder(Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// Same five-frame layout as the short field. The component is at index, Margin, Variant,
      /// Value and ValueChanged are at index + 1 to index + 4, and the method returns index + 5;
      /// index 10 returns 15.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudNumericField<Nullable<int>>>(index);
        var num1 = index + 1;
        var v = binding.Item1;
        var setter = binding.Item2;
        builder.AddAttribute(num1, "Margin", MudBlazor.Margin.Dense);
        var num2 = num1 + 1;
        builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
        var num3 = num2 + 1;
        builder.AddAttribute(num3, "Value", v);
        // comp is the callback receiver, and NullableIntHandler forwards the new int? to the
        // setter.
        builder.AddAttribute(num3 + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<Nullable<int>>(new NullableIntHandler(setter).Invoke)));
        var num4 = num3 + 2;
        builder.CloseComponent();
        return num4;
      }
    }

    /// <summary>
    /// Stateless factory turning an int binding into a constant adaptive numeric-field fragment.
    /// </summary>
    [Serializable]
    internal sealed class IntNumericFieldFactory : FSharpFunc<Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IntNumericFieldFactory() {}

      /// <summary>
      /// A new IntNumericFieldBuilder per call keeps each fragment tied to the binding it was
      /// given.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding)
      {
        var delegateArg0 = new MudBlazor.DslCE.__n39aa282cdfcec5bead714950<Nullable<int>>();
        var fragment = new IntNumericFieldBuilder(binding).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly IntNumericFieldFactory Instance  = new IntNumericFieldFactory();
    }

    /// <summary>
    /// Has the same body as OptionalIntSpanBuilder: Some n becomes invariant-culture digits in a
    /// span, and None becomes empty text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalIntSpanRenderer
    {
      /// <summary>
      /// F# option, where null means None.
      /// </summary>
      public FSharpOption<int> MaybeNumber;

      public OptionalIntSpanRenderer(FSharpOption<int> v)
      {
        this.MaybeNumber = v;
      }

      /// <summary>
      /// Span at index and text at index + 1, returning index + 2. With index 3 the span is at 3,
      /// the text at 4, and the method returns 5.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((Fun.Blazor.IElementBuilder) Fun.Blazor.DslElements_generated.span).Name);
        var num1 = index + 1;
        string str;
        FSharpOption<string> fsharpOption;
        int vv;
        if (MaybeNumber != null)
        {
          vv = MaybeNumber.Value;
          // Invariant formatting keeps the digits and minus sign independent of the user's locale.
          fsharpOption = FSharpOption<string>.Some(vv.ToString(null, System.Globalization.CultureInfo.InvariantCulture));
        }
        else fsharpOption = null;
        var str2 = fsharpOption;
        var defaultArg = string.Empty;
        // None yields "" so the span is still written, just empty.
        str = str2 != null ? str2.Value : defaultArg;
        builder.AddContent(num1, str);
        var num2 = num1 + 1;
        builder.CloseElement();
        return num2;
      }
    }

    /// <summary>
    /// Factory for OptionalIntSpanRenderer fragments, holding no state of its own.
    /// </summary>
    [Serializable]
    internal sealed class OptionalIntSpanRendererFactory : FSharpFunc<FSharpOption<int>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionalIntSpanRendererFactory() {}

      /// <summary>
      /// Wraps a new renderer for v in a constant adaptive value.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<int> v)
      {
        var fragment = new OptionalIntSpanRenderer(v).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly OptionalIntSpanRendererFactory Instance  = new OptionalIntSpanRendererFactory();
    }

    /// <summary>
    /// Forwards int? edits from MudNumericField's ValueChanged to an F# setter. It has the same
    /// behaviour as NullableIntHandler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NullableIntDispatcher
    {
      /// <summary>
      /// Setter from the binding tuple, called once for each event delivered to Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Nullable<int>, Unit> OnChange;

      public NullableIntDispatcher(FSharpFunc<Nullable<int>, Unit> fn)
      {
        this.OnChange = fn;
      }

      /// <summary>
      /// Hands the value, null included, to the setter unchanged.
      /// </summary>
      internal void Invoke(Nullable<int> delegateArg0)
      {
        OnChange.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Writes a dense, outlined MudNumericField&lt;int?&gt; bound to a value and setter, in the
    /// same way as IntNumericFieldBuilder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IntNumericFieldRenderer
    {
      public Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding;

      public IntNumericFieldRenderer(Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// Frames run from index to index + 4 (component, Margin, Variant, Value, ValueChanged), and
      /// the method returns index + 5 for the caller's next frame.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudNumericField<Nullable<int>>>(index);
        var num1 = index + 1;
        var v = binding.Item1;
        var setter = binding.Item2;
        builder.AddAttribute(num1, "Margin", MudBlazor.Margin.Dense);
        var num2 = num1 + 1;
        builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
        var num3 = num2 + 1;
        builder.AddAttribute(num3, "Value", v);
        // The receiver is comp. NullableIntDispatcher carries the setter so the callback can reach
        // it.
        builder.AddAttribute(num3 + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<Nullable<int>>(new NullableIntDispatcher(setter).Invoke)));
        var num4 = num3 + 2;
        builder.CloseComponent();
        return num4;
      }
    }

    /// <summary>
    /// Stateless factory producing constant adaptive fragments from an int binding.
    /// </summary>
    [Serializable]
    internal sealed class IntNumericFieldRendererFactory : FSharpFunc<Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal IntNumericFieldRendererFactory() {}

      /// <summary>
      /// Each call builds a fresh renderer around the given tuple.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<Nullable<int>, FSharpFunc<Nullable<int>, Unit>> binding)
      {
        var delegateArg0 = new MudBlazor.DslCE.__n39aa282cdfcec5bead714950<Nullable<int>>();
        var fragment = new IntNumericFieldRenderer(binding).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly IntNumericFieldRendererFactory Instance  = new IntNumericFieldRendererFactory();
    }

    /// <summary>
    /// Renders an optional string inside a span, with None shown as empty text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalStringSpanBuilder
    {
      /// <summary>
      /// Null means F# None.
      /// </summary>
      public FSharpOption<string> MaybeText;

      public OptionalStringSpanBuilder(FSharpOption<string> v)
      {
        this.MaybeText = v;
      }

      /// <summary>
      /// The span goes at index and its text at index + 1, and the method returns index + 2. For
      /// example, Some "abc" renders "abc" and None renders "".
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((Fun.Blazor.IElementBuilder) Fun.Blazor.DslElements_generated.span).Name);
        var num1 = index + 1;
        string str;
        var defaultArg = string.Empty;
        // No formatting is needed because the option already holds text; only None is replaced.
        str = MaybeText != null ? MaybeText.Value : defaultArg;
        builder.AddContent(num1, str);
        var num2 = num1 + 1;
        builder.CloseElement();
        return num2;
      }
    }

    /// <summary>
    /// Factory for OptionalStringSpanBuilder fragments.
    /// </summary>
    [Serializable]
    internal sealed class OptionalStringSpanFactory : FSharpFunc<FSharpOption<string>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionalStringSpanFactory() {}

      /// <summary>
      /// Wraps the fragment with AValModule.constant, so a new text needs a new call.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        var fragment = new OptionalStringSpanBuilder(v).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly OptionalStringSpanFactory Instance  = new OptionalStringSpanFactory();
    }

    /// <summary>
    /// Adapts an F# string setter to Action&lt;string&gt; so it can back MudTextField's
    /// ValueChanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringHandler
    {
      /// <summary>
      /// Setter taken from Item2 of the text binding.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> OnChange;

      public StringHandler(FSharpFunc<string, Unit> fn)
      {
        this.OnChange = fn;
      }

      /// <summary>
      /// Passes the edited text to the setter as received and drops the Unit result.
      /// </summary>
      internal void Invoke(string delegateArg0)
      {
        OnChange.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Holds a string and its setter, and writes them as a dense, outlined
    /// MudTextField&lt;string&gt;.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextFieldBuilder
    {
      /// <summary>
      /// Item1 is the text shown in the field, and Item2 receives each edited string.
      /// </summary>
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public TextFieldBuilder(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// The same five-frame numbering as the numeric fields: component at index, then Margin,
      /// Variant, Value and ValueChanged, returning index + 5.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
        var num1 = index + 1;
        var v = binding.Item1;
        var setter = binding.Item2;
        builder.AddAttribute(num1, "Margin", MudBlazor.Margin.Dense);
        var num2 = num1 + 1;
        builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
        var num3 = num2 + 1;
        builder.AddAttribute(num3, "Value", v);
        // The callback's receiver is comp, and StringHandler forwards each new string to the
        // setter.
        builder.AddAttribute(num3 + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<string>(new StringHandler(setter).Invoke)));
        var num4 = num3 + 2;
        builder.CloseComponent();
        return num4;
      }
    }

    /// <summary>
    /// Stateless factory from a text binding to a constant adaptive text-field fragment.
    /// </summary>
    [Serializable]
    internal sealed class TextFieldFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TextFieldFactory() {}

      /// <summary>
      /// Each call captures the binding in a new TextFieldBuilder.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        var delegateArg0 = new MudBlazor.DslCE.__n76708a4041c504fbf376b981<string>();
        var fragment = new TextFieldBuilder(binding).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly TextFieldFactory Instance  = new TextFieldFactory();
    }

    /// <summary>
    /// Has the same body as OptionalStringSpanBuilder: a span holding the text, or empty text for
    /// None.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalStringSpanRenderer
    {
      public FSharpOption<string> MaybeText;

      public OptionalStringSpanRenderer(FSharpOption<string> v)
      {
        this.MaybeText = v;
      }

      /// <summary>
      /// Span at index and text at index + 1, returning index + 2.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, ((Fun.Blazor.IElementBuilder) Fun.Blazor.DslElements_generated.span).Name);
        var num1 = index + 1;
        string str;
        var defaultArg = string.Empty;
        str = MaybeText != null ? MaybeText.Value : defaultArg;
        builder.AddContent(num1, str);
        var num2 = num1 + 1;
        builder.CloseElement();
        return num2;
      }
    }

    /// <summary>
    /// Factory for OptionalStringSpanRenderer fragments.
    /// </summary>
    [Serializable]
    internal sealed class OptionalStringSpanRendererFactory : FSharpFunc<FSharpOption<string>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal OptionalStringSpanRendererFactory() {}

      /// <summary>
      /// Wraps a new renderer for v as a constant adaptive value.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<string> v)
      {
        var fragment = new OptionalStringSpanRenderer(v).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly OptionalStringSpanRendererFactory Instance  = new OptionalStringSpanRendererFactory();
    }

    /// <summary>
    /// Forwards string edits to an F# setter. It has the same behaviour as StringHandler.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class StringDispatcher
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Unit> OnChange;

      public StringDispatcher(FSharpFunc<string, Unit> fn)
      {
        this.OnChange = fn;
      }

      /// <summary>
      /// Calls the setter once with the value it receives.
      /// </summary>
      internal void Invoke(string delegateArg0)
      {
        OnChange.Invoke(delegateArg0);
      }
    }

    /// <summary>
    /// Writes a dense, outlined MudTextField&lt;string&gt; for a text binding, in the same way as
    /// TextFieldBuilder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextFieldRenderer
    {
      public Tuple<string, FSharpFunc<string, Unit>> binding;

      public TextFieldRenderer(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        this.binding = binding;
      }

      /// <summary>
      /// Frames run from index to index + 4, and the method returns index + 5.
      /// </summary>
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
        var num1 = index + 1;
        var v = binding.Item1;
        var setter = binding.Item2;
        builder.AddAttribute(num1, "Margin", MudBlazor.Margin.Dense);
        var num2 = num1 + 1;
        builder.AddAttribute(num2, "Variant", MudBlazor.Variant.Outlined);
        var num3 = num2 + 1;
        builder.AddAttribute(num3, "Value", v);
        // comp receives the event, and StringDispatcher forwards the text to the setter.
        builder.AddAttribute(num3 + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<string>(new StringDispatcher(setter).Invoke)));
        var num4 = num3 + 2;
        builder.CloseComponent();
        return num4;
      }
    }

    /// <summary>
    /// Stateless factory producing text-field fragments from a binding.
    /// </summary>
    [Serializable]
    internal sealed class TextFieldRendererFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal TextFieldRendererFactory() {}

      /// <summary>
      /// A fresh TextFieldRenderer per call, wrapped so the adaptive value stays fixed.
      /// </summary>
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
      {
        var delegateArg0 = new MudBlazor.DslCE.__n76708a4041c504fbf376b981<string>();
        var fragment = new TextFieldRenderer(binding).Invoke;
        var renderFragment = new Fun.Blazor.NodeRenderFragment(fragment);
        return FSharp.Data.Adaptive.AValModule.constant(renderFragment);
      }

      internal static readonly TextFieldRendererFactory Instance  = new TextFieldRendererFactory();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class FormState
    {
      /// <summary>
      /// Localisation object stored with the form so both are reachable through one reference.
      /// </summary>
      public Fun.Blazor.I18n.I18n i18n;

      /// <summary>
      /// Adaptive form over ToolListToolUpdateDto, with object as its second type argument.
      /// </summary>
      public Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.ToolListToolUpdateDto, object> toolForm;

      /// <summary>
      /// Stores both references exactly as given, without checking or copying them.
      /// </summary>
      public FormState(Fun.Blazor.I18n.I18n i18n, Fun.Blazor.AdaptiveForm<LanriNor.Share.Tool.ToolListToolUpdateDto, object> toolForm)
      {
        this.i18n = i18n;
        this.toolForm = toolForm;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment, which needs a component, builder and index, into a method that
    /// takes only a RenderTreeBuilder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentInvoker
    {
      /// <summary>
      /// The fragment to run. Its Invoke returns the next sequence number.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      /// <summary>
      /// Optional owning component, where null means None.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public FragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// Writes the whole fragment into tb. Nothing else is added by this method, so numbering
      /// starts at 0.
      /// </summary>
      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        // DefaultArg turns None into null, so the fragment may run with a null component, which
        // the field builders pass on as the EventCallback receiver.
        var delegateArg0 = Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null);
        var fragment = this.fragment;
        // The returned next sequence number is not needed here, because nothing follows the
        // fragment in this call.
        var tree = fragment.Invoke(delegateArg0, tb, 0);
      }
    }
  }
}
