/*
 * Gives a five-case Step value its ordering, hashing and equality, and renders a (step, setter)
 * pair as a MudBlazor autocomplete inside a focus trap. For rendering, KeyedAutocompleteRender
 * opens a keyed DIComponent whose RenderFn is an AutocompleteRenderFn. On each invocation,
 * AutocompleteRenderFn creates a fresh reference cell for the autocomplete and registers a step
 * callback that is disposed with the hook. It then binds StepToRenderFragment over the binding, so
 * every new (step, setter) value yields a new fragment. That fragment's reference capture fills
 * the cell, and its key-up handler reads the cell back at key time.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace AutocompleteRendering
{
    internal static partial class StepRenderHelpers
    {
        /// <summary>
        /// Uses F# generic comparison as the comparer and passes the unit argument through
        /// unchanged. The two steps must be the same case, as described on the next method.
        /// </summary>
        internal static int CompareSteps<Value1, Value2>(Step<Value1, Value2> @this, Step<Value1, Value2> obj, Unit unitVar)
        {
            return CompareStepsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
        }

        /// <summary>
        /// Orders two steps of the same case field by field and returns the first non-zero result.
        /// The case is taken from the left step only, and the right one is cast to the same case,
        /// so a right step of a different case makes the cast throw. Generic fields go through the
        /// given comparer, while the trailing int-like field uses Operators.Compare without it. For
        /// example, Ready(a, b, 3) against Ready(a, b, 7) gives zero on both generic fields and
        /// then a negative result from comparing 3 with 7.
        /// </summary>
        internal static int CompareStepsWithComparer<Value1, Value2>(IComparer comp, Step<Value1, Value2> @this, Step<Value1, Value2> objTemp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 0:
                    {
                        Step<Value1, Value2>.Disabled left = (Step<Value1, Value2>.Disabled)@this;
                        Step<Value1, Value2>.Disabled right = (Step<Value1, Value2>.Disabled)objTemp;
                        // A Disabled step carries one field, so that single comparison is the
                        // whole result.
                        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item, right.Item);
                    }
                case 1:
                    {
                        Step<Value1, Value2>.Editing left = (Step<Value1, Value2>.Editing)@this;
                        Step<Value1, Value2>.Editing right = (Step<Value1, Value2>.Editing)objTemp;
                        int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item1, right.Item1);
                        if (num3 != 0)
                            return num3;
                        // This is reached only when the first fields tie, so the first field
                        // always takes priority over the second.
                        return Operators.Compare(left.Item2, right.Item2);
                    }
                case 2:
                    {
                        Step<Value1, Value2>.Staged left = (Step<Value1, Value2>.Staged)@this;
                        Step<Value1, Value2>.Staged right = (Step<Value1, Value2>.Staged)objTemp;
                        int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item1, right.Item1);
                        if (num2 != 0)
                            return num2;
                        return Operators.Compare(left.Item2, right.Item2);
                    }
                case 3:
                    {
                        Step<Value1, Value2>.PreReady left = (Step<Value1, Value2>.PreReady)@this;
                        Step<Value1, Value2>.PreReady right = (Step<Value1, Value2>.PreReady)objTemp;
                        int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item1, right.Item1);
                        if (num2 != 0)
                            return num2;
                        return Operators.Compare(left.Item2, right.Item2);
                    }
                // Any tag other than 0 to 3 is handled as Ready, the only three-field case, and it
                // is compared in field order.
                default:
                    {
                        Step<Value1, Value2>.Ready left = (Step<Value1, Value2>.Ready)@this;
                        Step<Value1, Value2>.Ready right = (Step<Value1, Value2>.Ready)objTemp;
                        int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item1, right.Item1);
                        if (num2 != 0)
                            return num2;
                        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.Item2, right.Item2);
                        if (num != 0)
                            return num;
                        return Operators.Compare(left.Item3, right.Item3);
                    }
            }
        }

        /// <summary>
        /// Builds a hash by starting from the case tag (0 to 4) and folding each field in. Each
        /// fold sets num to a fixed constant plus the field hash plus (num &lt;&lt; 6) + (num
        /// &gt;&gt; 2). Seeding with the tag keeps Editing, Staged and PreReady steps with equal
        /// fields from hashing alike. In the default unchecked context the sums wrap instead of
        /// throwing.
        /// </summary>
        internal static int HashStepWithComparer<Value1, Value2>(IEqualityComparer comp, Step<Value1, Value2> @this, Unit unitVar)
        {
            int num = 0;
            switch (@this.Tag)
            {
                case 0:
                    {
                        Step<Value1, Value2>.Disabled disabled = (Step<Value1, Value2>.Disabled)@this;
                        num = 0;
                        // With num at 0 both shift terms are 0, so a Disabled hash is the constant
                        // plus the field's hash under comp.
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, disabled.Item) + ((num << 6) + (num >> 2)));
                        break;
                    }
                case 1:
                    {
                        Step<Value1, Value2>.Editing editing = (Step<Value1, Value2>.Editing)@this;
                        num = 1;
                        // The second field is added as a plain int, with no comparer. From seed 1
                        // the shift terms are 64 and 0, so for Item2 = 5 num becomes the constant
                        // plus 69 before Item1 is folded in.
                        num = -1640531527 + (editing.Item2 + ((num << 6) + (num >> 2)));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, editing.Item1) + ((num << 6) + (num >> 2)));
                        break;
                    }
                case 2:
                    {
                        Step<Value1, Value2>.Staged staged = (Step<Value1, Value2>.Staged)@this;
                        num = 2;
                        num = -1640531527 + (staged.Item2 + ((num << 6) + (num >> 2)));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, staged.Item1) + ((num << 6) + (num >> 2)));
                        break;
                    }
                case 3:
                    {
                        Step<Value1, Value2>.PreReady preReady = (Step<Value1, Value2>.PreReady)@this;
                        num = 3;
                        num = -1640531527 + (preReady.Item2 + ((num << 6) + (num >> 2)));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, preReady.Item1) + ((num << 6) + (num >> 2)));
                        break;
                    }
                default:
                    {
                        Step<Value1, Value2>.Ready ready = (Step<Value1, Value2>.Ready)@this;
                        num = 4;
                        // Fields are folded last to first (Item3, Item2, Item1), so swapping this
                        // order changes every Ready hash.
                        num = -1640531527 + (ready.Item3 + ((num << 6) + (num >> 2)));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ready.Item2) + ((num << 6) + (num >> 2)));
                        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ready.Item1) + ((num << 6) + (num >> 2)));
                        break;
                    }
            }
            return num;
        }

        /// <summary>
        /// Checks two steps of the same case for equality, stopping at the first field that
        /// differs. Generic fields use the given equality comparer, and the int-like trailing field
        /// uses ==. As in the comparison, the right step is cast to the left step's case.
        /// </summary>
        internal static bool EqualStepsWithComparer<Value1, Value2>(Step<Value1, Value2> @this, Step<Value1, Value2> obj, IEqualityComparer comp, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 0:
                    {
                        Step<Value1, Value2>.Disabled left = (Step<Value1, Value2>.Disabled)@this;
                        Step<Value1, Value2>.Disabled right = (Step<Value1, Value2>.Disabled)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item, right.Item);
                    }
                case 1:
                    {
                        Step<Value1, Value2>.Editing left = (Step<Value1, Value2>.Editing)@this;
                        Step<Value1, Value2>.Editing right = (Step<Value1, Value2>.Editing)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                case 2:
                    {
                        Step<Value1, Value2>.Staged left = (Step<Value1, Value2>.Staged)@this;
                        Step<Value1, Value2>.Staged right = (Step<Value1, Value2>.Staged)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                case 3:
                    {
                        Step<Value1, Value2>.PreReady left = (Step<Value1, Value2>.PreReady)@this;
                        Step<Value1, Value2>.PreReady right = (Step<Value1, Value2>.PreReady)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                default:
                    {
                        Step<Value1, Value2>.Ready left = (Step<Value1, Value2>.Ready)@this;
                        Step<Value1, Value2>.Ready right = (Step<Value1, Value2>.Ready)obj;
                        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item1, right.Item1))
                            return false;
                        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, left.Item2, right.Item2))
                            return false;
                        // Reached only when both generic fields are equal under comp.
                        return left.Item3 == right.Item3;
                    }
            }
        }

        /// <summary>
        /// Has the same case-by-case shape as EqualStepsWithComparer, but uses F#
        /// equivalence-relation equality for the generic fields instead of a passed comparer. Under
        /// that form a floating NaN field equals itself.
        /// </summary>
        internal static bool EqualSteps<Value1, Value2>(Step<Value1, Value2> @this, Step<Value1, Value2> obj, Unit unitVar)
        {
            switch (@this.Tag)
            {
                case 0:
                    {
                        Step<Value1, Value2>.Disabled left = (Step<Value1, Value2>.Disabled)@this;
                        Step<Value1, Value2>.Disabled right = (Step<Value1, Value2>.Disabled)obj;
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item, right.Item);
                    }
                case 1:
                    {
                        Step<Value1, Value2>.Editing left = (Step<Value1, Value2>.Editing)@this;
                        Step<Value1, Value2>.Editing right = (Step<Value1, Value2>.Editing)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                case 2:
                    {
                        Step<Value1, Value2>.Staged left = (Step<Value1, Value2>.Staged)@this;
                        Step<Value1, Value2>.Staged right = (Step<Value1, Value2>.Staged)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                case 3:
                    {
                        Step<Value1, Value2>.PreReady left = (Step<Value1, Value2>.PreReady)@this;
                        Step<Value1, Value2>.PreReady right = (Step<Value1, Value2>.PreReady)obj;
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item1, right.Item1))
                            return left.Item2 == right.Item2;
                        return false;
                    }
                default:
                    {
                        Step<Value1, Value2>.Ready left = (Step<Value1, Value2>.Ready)@this;
                        Step<Value1, Value2>.Ready right = (Step<Value1, Value2>.Ready)obj;
                        if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item1, right.Item1))
                            return false;
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(left.Item2, right.Item2))
                            return left.Item3 == right.Item3;
                        return false;
                    }
            }
        }

        /// <summary>
        /// Acts as the fallback display text when no toStringFn is supplied. Formattable values use
        /// no format string and the invariant culture, so 1.5 gives "1.5" whatever the user's
        /// culture is.
        /// </summary>
        private static string DefaultToString<T>(T value)
        {
            object boxed = value;
            // A null value is never IFormattable, so nulls pass this test and are caught by the
            // check below.
            if (boxed is IFormattable formattable)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture) ?? string.Empty;
            }
            // A null item shows as an empty string rather than throwing from ToString.
            if (boxed == null)
            {
                return string.Empty;
            }
            // An override of ToString that returns null is also turned into an empty string.
            return value.ToString() ?? string.Empty;
        }

        internal sealed partial class InputRefSetter<T, TReady> : FSharpFunc<Step<T, TReady>, Unit>
        {
            /// <summary>
            /// The shared cell that holds the current autocomplete, if one exists.
            /// AutocompleteRenderFn registers this setter as a callback on the step value, and it
            /// receives the same cell that the render fragment fills.
            /// </summary>
            internal readonly FSharpRef<FSharpOption<MudAutocomplete<T>>> inputRef;

            internal InputRefSetter(FSharpRef<FSharpOption<MudAutocomplete<T>>> inputRef)
            {
                this.inputRef = inputRef;
            }
        }

        internal sealed partial class IdentityTaskFunc<T> : FSharpFunc<Task<IEnumerable<T>>, Task<IEnumerable<T>>>
        {
            /// <summary>
            /// A single shared instance per T. searchFunc passes each search task through it before
            /// taking distinct items.
            /// </summary>
            internal static readonly IdentityTaskFunc<T> Instance = new IdentityTaskFunc<T>();

            internal IdentityTaskFunc()
            {
            }
        }

        /// <summary>
        /// Maps one (step, setter) value to a constant fragment: a focus trap that wraps the
        /// autocomplete. AValModule.bind in AutocompleteRenderFn calls it again for each new
        /// binding value.
        /// </summary>
        internal sealed class StepToRenderFragment<T, TReady> : FSharpFunc<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            private readonly IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding;
            private readonly FSharpFunc<string, Task<IEnumerable<T>>> searchFn;
            private readonly FSharpOption<string> label;
            private readonly FSharpOption<FSharpFunc<T, string>> toStringFn;
            private readonly FSharpOption<Variant> variant;
            private readonly FSharpOption<string> width;
            private readonly FSharpRef<FSharpOption<MudAutocomplete<T>>> inputRef;

            internal StepToRenderFragment(
                IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding,
                FSharpFunc<string, Task<IEnumerable<T>>> searchFn,
                FSharpOption<string> label,
                FSharpOption<FSharpFunc<T, string>> toStringFn,
                FSharpOption<Variant> variant,
                FSharpOption<string> width,
                FSharpRef<FSharpOption<MudAutocomplete<T>>> inputRef)
            {
                this.binding = binding;
                this.searchFn = searchFn;
                this.label = label;
                this.toStringFn = toStringFn;
                this.variant = variant;
                this.width = width;
                this.inputRef = inputRef;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<Step<T, TReady>, FSharpFunc<T, Unit>> state)
            {
                Step<T, TReady> step = state.Item1;
                FSharpFunc<T, Unit> setStep = state.Item2;
                // The input is disabled in the Disabled and Staged cases and stays usable in
                // Editing, PreReady and Ready.
                bool isDisabled = step.IsDisabled || step.IsStaged;
                // The focus trap is active only while Editing. In every other case it is disabled,
                // even where the input itself is enabled.
                bool trapDisabled = !step.IsEditing;

                AttrRenderFragment trapAttrs = (comp, builder, index) =>
                {
                    builder.AddAttribute(index, "Disabled", trapDisabled);
                    builder.AddAttribute(index + 1, "DefaultFocus", DefaultFocus.FirstChild);
                    return index + 2;
                };

                // Values set here when the fragment is built: the width defaults to 250px, the
                // label to empty and the variant to Text.
                string widthText = Operators.DefaultArg(width, "250px");
                // int.MaxValue leaves the suggestion list with no practical cap.
                int? maxItems = int.MaxValue;
                string labelText = Operators.DefaultArg(label, "");
                Variant variantValue = Operators.DefaultArg(variant, Variant.Text);
                // This value is captured once per step value. A re-render hands the autocomplete
                // the step's value again, not the text being typed.
                T value = step.Value1;
                // Wraps the F# search function as the Func delegate the component parameter
                // expects. Each keystroke's text goes straight to searchFn.
                // MudBlazor 7 keys its list items by the item, so a suggestion given twice (the
                // typed text equal to a command or a caption) is listed once.
                Func<string, CancellationToken, Task<IEnumerable<T>>> searchFunc = async (text, _) => Enumerable.Distinct(await IdentityTaskFunc<T>.Instance.Invoke(searchFn.Invoke(text)));
                // Falls back to DefaultToString when the caller gives no formatter.
                FSharpFunc<T, string> toString = Operators.DefaultArg(toStringFn, FSharpFunc<T, string>.FromConverter(DefaultToString));
                Func<T, string> toStringFunc = item => toString.Invoke(item);
                // Reads the cell at call time, not at build time, so it sees the instance stored
                // by the reference capture below.
                FSharpFunc<Unit, FSharpOption<MudAutocomplete<T>>> getRef =
                    FSharpFunc<Unit, FSharpOption<MudAutocomplete<T>>>.FromConverter(_ => inputRef.Value);
                // Reads the binding's current step when a key is released, rather than the step
                // this fragment was built for. A change to Ready that has not yet re-rendered is
                // therefore still seen.
                FSharpFunc<MudAutocomplete<T>, bool> isReady =
                    FSharpFunc<MudAutocomplete<T>, bool>.FromConverter(_ => binding.GetValue(AdaptiveToken.Top).Item1.IsReady);

                // Adds thirteen attributes with sequence numbers index to index+12 and returns the
                // next free number. Adding or removing one means updating the returned offset and
                // the callers that continue from it.
                AttrRenderFragment autocompleteAttrs = (comp, builder, index) =>
                {
                    builder.AddAttribute(index, "style", "width: " + widthText + "; ");
                    builder.AddAttribute(index + 1, "MaxItems", maxItems);
                    builder.AddAttribute(index + 2, "Label", labelText);
                    builder.AddAttribute(index + 3, "Disabled", isDisabled);
                    builder.AddAttribute(index + 4, "Clearable", true);
                    builder.AddAttribute(index + 5, "Variant", variantValue);
                    builder.AddAttribute(index + 6, "Value", value);
                    // Selecting an item calls the setter with that item. Unlike OnKeyUp, this
                    // callback has comp as its receiver.
                    builder.AddAttribute(index + 7, "ValueChanged", EventCallback.Factory.Create<T>(comp, new Action<T>(selected => setStep.Invoke(selected))));
                    builder.AddAttribute(index + 8, "SelectValueOnTab", true);
                    // MudBlazor 6's autocomplete opened on a click, not on focus: MudBlazor 7's list, opened
                    // when the focus trap moved to the input, held the last search's items, and a scanner's
                    // Enter before the next search took its first ('book' on the command input).
                    builder.AddAttribute(index + 9, "OpenOnFocus", false);
                    builder.AddAttribute(index + 10, "SearchFunc", searchFunc);
                    builder.AddAttribute(index + 11, "ToStringFunc", toStringFunc);
                    // The scanner's key handler takes no receiver: bound to comp (the adaptive view),
                    // each released key rendered the view again, and the autocomplete, handed its
                    // step's value once more, dropped the text being typed.
                    builder.AddAttribute(index + 12, "OnKeyUp", new EventCallback<KeyboardEventArgs>(null,
                        new Func<KeyboardEventArgs, Task>(args => AutoCompleteInternalUtils.makeScannerSupport<T>(getRef, isReady, args))));
                    return index + 13;
                };

                // Opens the component at index, fills its attributes from index+1 through
                // index+13, captures the reference at index+14, and returns index+15.
                NodeRenderFragment autocomplete = (comp, builder, index) =>
                {
                    builder.OpenComponent<MudAutocomplete2<T>>(index);
                    int next = autocompleteAttrs(comp, builder, index + 1);
                    // Stores each rendered instance in the shared cell, which is where getRef and
                    // the step callback find it.
                    builder.AddComponentReferenceCapture(next, component =>
                        inputRef.Value = FSharpOption<MudAutocomplete<T>>.Some((MudAutocomplete2<T>)component));
                    builder.CloseComponent();
                    return next + 1;
                };

                // The trap uses sequence numbers index to index+3. Its child content is a separate
                // RenderFragment, so the autocomplete inside starts again at sequence 0 in that
                // fragment's own builder.
                NodeRenderFragment focusTrap = (comp, builder, index) =>
                {
                    builder.OpenComponent<MudFocusTrap>(index);
                    int next = trapAttrs(comp, builder, index + 1);
                    builder.AddAttribute(next, "ChildContent", new RenderFragment(tb => autocomplete(comp, tb, 0)));
                    builder.CloseComponent();
                    return next + 1;
                };

                // The fragment is wrapped as a constant. Change comes only from the outer bind
                // producing a new fragment for each new binding value.
                return AValModule.constant(focusTrap);
            }
        }

        /// <summary>
        /// The RenderFn given to DIComponent. It runs with the component's hook and returns the
        /// adaptive view already completed.
        /// </summary>
        internal sealed class AutocompleteRenderFn<T, TReady> : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            private readonly IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding;
            private readonly FSharpFunc<string, Task<IEnumerable<T>>> searchFn;
            private readonly FSharpOption<string> label;
            private readonly FSharpOption<FSharpFunc<T, string>> toStringFn;
            private readonly FSharpOption<Variant> variant;
            private readonly FSharpOption<string> width;

            internal AutocompleteRenderFn(
                IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding,
                FSharpFunc<string, Task<IEnumerable<T>>> searchFn,
                FSharpOption<string> label,
                FSharpOption<FSharpFunc<T, string>> toStringFn,
                FSharpOption<Variant> variant,
                FSharpOption<string> width)
            {
                this.binding = binding;
                this.searchFn = searchFn;
                this.label = label;
                this.toStringFn = toStringFn;
                this.variant = variant;
                this.width = width;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // Each invocation creates its own cell, starting as None, so two autocompletes
                // never share an instance reference.
                var inputRef = new FSharpRef<FSharpOption<MudAutocomplete<T>>>(null);
                // Projects out the step alone, so the callback follows step changes and ignores
                // the setter.
                IAdaptiveValue<Step<T, TReady>> steps = AValModule.map(
                    FSharpFunc<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>, Step<T, TReady>>.FromConverter(state => state.Item1),
                    binding);
                // The registration's disposable is handed to the hook, so the callback is dropped
                // when the hook is disposed instead of outliving the component.
                hook.AddDisposes(FSharpList<IDisposable>.Cons(steps.AddCallback(new InputRefSetter<T, TReady>(inputRef)), FSharpList<IDisposable>.Empty));
                // Rebuilds the fragment whenever the (step, setter) value changes, passing along
                // the same cell created above.
                IAdaptiveValue<NodeRenderFragment> view = AValModule.bind(
                    new StepToRenderFragment<T, TReady>(binding, searchFn, label, toStringFn, variant, width, inputRef),
                    binding);
                // Turns the adaptive view into a node fragment, and the task is already complete
                // when it is returned.
                return Task.FromResult(DslAdaptive.adapt.Run(view));
            }
        }

        /// <summary>
        /// Holds the autocomplete's settings together with a render key, and writes a keyed
        /// DIComponent into a render tree through Invoke.
        /// </summary>
        internal sealed class KeyedAutocompleteRender<T, TReady>
        {
            private readonly IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding;
            private readonly FSharpFunc<string, Task<IEnumerable<T>>> searchFn;
            private readonly FSharpOption<string> label;
            private readonly FSharpOption<FSharpFunc<T, string>> toStringFn;
            private readonly FSharpOption<Variant> variant;
            private readonly FSharpOption<string> width;
            /// <summary>
            /// Used as the Blazor key of the DIComponent. A different key makes Blazor build a new
            /// component, which means a new hook and a new reference cell, instead of reusing the
            /// old one.
            /// </summary>
            private readonly object renderKey;

            public KeyedAutocompleteRender(
                IAdaptiveValue<Tuple<Step<T, TReady>, FSharpFunc<T, Unit>>> binding,
                FSharpFunc<string, Task<IEnumerable<T>>> searchFn,
                FSharpOption<string> label,
                FSharpOption<FSharpFunc<T, string>> toStringFn,
                FSharpOption<Variant> variant,
                FSharpOption<string> width,
                object renderKey)
            {
                this.binding = binding;
                this.searchFn = searchFn;
                this.label = label;
                this.toStringFn = toStringFn;
                this.variant = variant;
                this.width = width;
                this.renderKey = renderKey;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // The key is set on the component frame just opened, before its attributes are
                // added.
                builder.SetKey(renderKey);
                // A new AutocompleteRenderFn is built on every call to Invoke. It carries the
                // settings but no reference cell, since it creates that cell itself.
                builder.AddAttribute(index + 1, "RenderFn", (object)new AutocompleteRenderFn<T, TReady>(binding, searchFn, label, toStringFn, variant, width));
                builder.AddAttribute(index + 2, "IsStatic", true);
                builder.CloseComponent();
                // Three sequence numbers are used (index to index+2), so the caller continues from
                // index+3.
                return index + 3;
            }
        }
    }
}
