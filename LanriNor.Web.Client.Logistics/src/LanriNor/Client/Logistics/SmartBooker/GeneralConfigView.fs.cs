/*
 * Builds Blazor render fragments for a settings view: a MudSelect that picks an audio entry, and a
 * MudSwitch that mutes all sounds. Small closure classes each write one or two attributes and
 * return the next free sequence index, and are nested so that each starts at the index its inner
 * fragment returns. SelectFieldBuilder takes a (value, setter) pair, which SoundLensClosure
 * produces from a Sounds record and its setter by way of one field's getter and copying setter.
 * The select and the switch both send user changes back through EventCallbacks whose receiver is
 * the owning component. The getter and setter classes read or replace exactly one field of the
 * Sounds record.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using Color = MudBlazor.Color;
using Microsoft.FSharp.Core;
using LanriNor.Client.Logistics;
using LanriNor.Client.Share;
using Microsoft.FSharp.Collections;
using OptimizedClosures = Microsoft.FSharp.Core.OptimizedClosures;

namespace LanriNor.Client.Logistics.SmartBooker
{
    public static partial class GeneralConfigView
    {
        /// <summary>
        /// Attribute fragment that writes the Label attribute and keys the currently open component
        /// with the audio list. It is the innermost link of the select's attribute chain.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelledAudioFragment
        {
            /// <summary>
            /// Serves only as the component key. The options themselves come from the list passed
            /// to AudioItemsHolder.
            /// </summary>
            public FSharpList<Audio> audioes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string label;

            public LabelledAudioFragment(FSharpList<Audio> audioes, string label)
            {
                this.audioes = audioes;
                this.label = label;
            }

            /// <summary>
            /// Uses one sequence slot, because SetKey takes no sequence number. Called at index 1,
            /// it writes Label at 1 and returns 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The key is the list object, so Blazor's diff matches this select across renders
                // by comparing keys.
                builder.SetKey(audioes);
                builder.AddAttribute(index, "Label", label);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps another attribute fragment and appends Disabled in the slot that fragment returns.
        /// The wrapped attributes are therefore always written before Disabled.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DisabledAttrFragment
        {
            public bool isDisabled;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public DisabledAttrFragment(bool isDisabled, AttrRenderFragment render)
            {
                this.isDisabled = isDisabled;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Runs the inner fragment first. Writing Disabled at the original index would
                // reuse a sequence number the inner fragment already took.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Disabled", isDisabled);
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts an F# string-to-unit function to the Action&lt;string&gt; delegate that
        /// EventCallback.Factory expects.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringCallbackInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> fn;

            public StringCallbackInvoker(FSharpFunc<string, Unit> fn)
            {
                this.fn = fn;
            }

            internal void Invoke(string value)
            {
                fn.Invoke(value);
            }
        }

        /// <summary>
        /// Writes the Value and ValueChanged pair that gives MudSelect&lt;string&gt; two-way
        /// binding. The value is the current string, and the function receives each newly chosen
        /// string.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueBindingFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> fn;

            public ValueBindingFragment(string value, FSharpFunc<string, Unit> fn)
            {
                this.value = value;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", value);
                // The name concatenates to ValueChanged, the parameter that pairs with Value. The
                // receiver is comp, so the owning component handles the callback when the
                // selection changes.
                builder.AddAttribute(
                    index + 1,
                    "Value" + "Changed",
                    EventCallback.Factory.Create(
                        comp,
                        new Action<string>(
                            new StringCallbackInvoker(fn).Invoke
                        )
                    )
                );
                // Two slots are used, index for Value and index+1 for ValueChanged, so the next
                // fragment starts at index+2.
                return index + 2;
            }
        }

        /// <summary>
        /// Sequences two attribute fragments: the second starts at the index the first returns, and
        /// the final index comes from the second.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ChainedFragments
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public ChainedFragments(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Worked example: first = Disabled chain (2 slots), second = value binding (2
                // slots). Started at 1, they occupy 1 through 4 and return 5.
                return render2.Invoke(comp, builder, next);
            }
        }

        /// <summary>
        /// Writes only the Value attribute in one slot. Unlike ValueBindingFragment, it registers
        /// no change callback.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ValueAttrFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            public ValueAttrFragment(string value)
            {
                this.value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", value);
                return index + 1;
            }
        }

        /// <summary>
        /// Node fragment that emits a plain text frame in one slot and returns index+1.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextContentFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string text;

            public TextContentFragment(string text)
            {
                this.text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // AddContent renders the string as text. It is not interpreted as markup.
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment plus its owning component into a RenderFragment delegate, so the
        /// fragment can be passed as a component's child content.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentNodeRunner
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public ComponentNodeRunner(IComponent comp, NodeRenderFragment children)
            {
                this.comp = comp;
                this.children = children;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Starts at sequence 0, because child content is a separate render fragment with
                // its own numbering.
                children.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class AudioItemsHolder
        {
            /// <summary>
            /// The audio list seen as a sequence, from which the select's option children are
            /// rendered.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<Audio> items;

            public AudioItemsHolder(IEnumerable<Audio> items)
            {
                this.items = items;
            }
        }

        /// <summary>
        /// Same adapter as ComponentNodeRunner, with the constructor arguments in the opposite
        /// order. MudSelectFragment uses it to supply ChildContent.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentNodeFragment2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentNodeFragment2(NodeRenderFragment children, IComponent comp)
            {
                this.children = children;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                children.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudSelect&lt;string&gt;: it opens the component, writes the attribute chain,
        /// adds the options as ChildContent, and closes the component.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudSelectFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment children;

            public MudSelectFragment(
                AttrRenderFragment attrs,
                NodeRenderFragment children
            )
            {
                this.attrs = attrs;
                this.children = children;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes the given index itself, so its attributes start one
                // slot later.
                builder.OpenComponent<MudSelect<string>>(index);
                // Returns the first slot after the last attribute. With the chain built by
                // SelectFieldBuilder and index 0, that is 5 (Label 1, Disabled 2, Value 3,
                // ValueChanged 4).
                int next = attrs.Invoke(comp, builder, index + 1);
                // ChildContent takes the slot the attributes returned; with index 0 that is 5. The
                // children are wrapped with comp, so the option fragments render against the
                // owning component.
                builder.AddAttribute(
                    next,
                    "ChildContent",
                    new RenderFragment(
                        new ComponentNodeFragment2(
                            children,
                            comp
                        ).Invoke
                    )
                );
                // Closing after ChildContent keeps all attributes inside this component's frame.
                // Attributes added after the close would raise an error in the render tree
                // builder.
                builder.CloseComponent();
                // The next sibling's sequence follows ChildContent; from index 0 this returns 6.
                return next + 1;
            }
        }

        /// <summary>
        /// Function object that, given a (current value, setter) pair, returns a constant adaptive
        /// node that renders the select. Its input shape is what SoundLensClosure&lt;string,
        /// string&gt; produces.
        /// </summary>
        [Serializable]
        internal sealed class
            SelectFieldBuilder : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Captured when the builder is constructed; each call applies these four values to
            /// whatever binding it receives.
            /// </summary>
            public bool isDisabled;

            public I18n i18n;

            public FSharpList<Audio> audioes;

            public string label;

            [DebuggerNonUserCode]
            internal SelectFieldBuilder(
                bool isDisabled,
                I18n i18n,
                FSharpList<Audio> audioes,
                string label
            )
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.audioes = audioes;
                this.label = label;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(
                Tuple<string, FSharpFunc<string, Unit>> binding
            )
            {
                // Prefixes the label with a fixed namespace before translation, so label must be
                // the suffix of a translation key, not display text.
                string translatedLabel =
                    i18n.tran(
                        "Widgets.Logistics." + label,
                        Array.Empty<object>()
                    );
                // Innermost attribute: Label, with the key set on the open component.
                AttrRenderFragment labelAttr =
                    new AttrRenderFragment(
                        new LabelledAudioFragment(
                            audioes,
                            translatedLabel
                        ).Invoke
                    );
                // Wraps the label fragment so Disabled follows Label.
                AttrRenderFragment disabledAttr =
                    new AttrRenderFragment(
                        new DisabledAttrFragment(
                            isDisabled,
                            labelAttr
                        ).Invoke
                    );
                string value = binding.Item1;
                FSharpFunc<string, Unit> setValue = binding.Item2;
                // Splits the binding tuple. The value becomes Value, and the setter receives each
                // ValueChanged.
                AttrRenderFragment valueAttr =
                    new AttrRenderFragment(
                        new ValueBindingFragment(
                            value,
                            setValue
                        ).Invoke
                    );
                // The final attribute order is Label, Disabled, Value, ValueChanged, which is what
                // MudSelectFragment writes before ChildContent.
                AttrRenderFragment attrs =
                    new AttrRenderFragment(
                        new ChainedFragments(
                            disabledAttr,
                            valueAttr
                        ).Invoke
                    );
                // The same list is the component key and the source of the options, so changing
                // the list changes both.
                IEnumerable<Audio> items = audioes;
                NodeRenderFragment children =
                    new NodeRenderFragment(
                        new AudioItemsHolder(
                            items
                        ).Invoke
                    );
                // The adaptive value is a constant. A new value or setter means calling Invoke
                // again with a new binding; the returned value does not update on its own.
                return
                    AValModule.constant(
                        new NodeRenderFragment(
                            new MudSelectFragment(
                                attrs,
                                children
                            ).Invoke
                        )
                    );
            }
        }

        /// <summary>
        /// Setter half of the lens: it holds the Sounds record seen when the lens was read, and on
        /// a new value it builds the updated record and hands it to setSound.
        /// </summary>
        [Serializable]
        internal sealed class SoundSetterClosure<TValue> : FSharpFunc<TValue, Unit>
        {
            public FSharpFunc<Sounds,
                FSharpFunc<TValue, Sounds>>
                setter;

            public Sounds sound;

            public FSharpFunc<Sounds, Unit> setSound;

            [DebuggerNonUserCode]
            internal SoundSetterClosure(
                FSharpFunc<Sounds, FSharpFunc<TValue, Sounds>> setter,
                Sounds sound,
                FSharpFunc<Sounds, Unit> setSound
            )
            {
                this.setter = setter;
                this.sound = sound;
                this.setSound = setSound;
            }

            public override Unit Invoke(TValue value)
            {
                // Applies the curried setter to the captured record, then to the value, and passes
                // the resulting new record to setSound. The captured record is not modified here.
                return setSound.Invoke(setter.Invoke(sound).Invoke(value));
            }
        }

        /// <summary>
        /// Lens over one field of Sounds. It turns (record, record setter) into (field value, field
        /// setter), the pair SelectFieldBuilder binds to a select.
        /// </summary>
        [Serializable]
        internal sealed class SoundLensClosure<TGet, TSet>
            : FSharpFunc<Tuple<Sounds, FSharpFunc<Sounds, Unit>>, Tuple<TGet, FSharpFunc<TSet, Unit>>>
        {
            public FSharpFunc<Sounds, TGet> getter;

            public FSharpFunc<Sounds,
                FSharpFunc<TSet, Sounds>>
                setter;

            [DebuggerNonUserCode]
            internal SoundLensClosure(
                FSharpFunc<Sounds, TGet> getter,
                FSharpFunc<Sounds,
                    FSharpFunc<TSet, Sounds>>
                    setter
            )
            {
                this.getter = getter;
                this.setter = setter;
            }

            public override Tuple<TGet, FSharpFunc<TSet, Unit>> Invoke(
                Tuple<Sounds, FSharpFunc<Sounds, Unit>> state
            )
            {
                Sounds sound = state.Item1;

                FSharpFunc<Sounds, Unit>
                    setSound =
                        state.Item2;

                // Reads the field now through getter. The setter closure stores the same record
                // instance, so every later write applies to that snapshot.
                return new
                    Tuple<TGet, FSharpFunc<TSet, Unit>>(
                        getter.Invoke(sound),
                        new SoundSetterClosure<
                            TSet>(
                            setter,
                            sound,
                            setSound
                        )
                    );
            }
        }

        /// <summary>
        /// Writes only the Label attribute in one slot. The switch uses this one, which sets no
        /// component key.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LabelAttrFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string label;

            public LabelAttrFragment(string label)
            {
                this.label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", label);
                return index + 1;
            }
        }

        /// <summary>
        /// Adapts the F# bool-to-unit setter to the Action&lt;bool&gt; that
        /// EventCallback.Factory.Create needs for the switch's ValueChanged.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NoSoundChangedHandler
        {
            public FSharpFunc<bool, Unit> setNoSound;

            public NoSoundChangedHandler(FSharpFunc<bool, Unit> setNoSound)
            {
                this.setNoSound = setNoSound;
            }

            internal void Invoke(bool value)
            {
                setNoSound.Invoke(value);
            }
        }

        /// <summary>
        /// Adds Value and ValueChanged after the wrapped fragment, using two slots, so the
        /// switch binds two-way to noSound.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NoSoundCheckedFragment
        {
            public FSharpFunc<bool, Unit> setNoSound;

            /// <summary>
            /// Current mute state, written as the switch's Value.
            /// </summary>
            public bool noSound;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public NoSoundCheckedFragment(
                FSharpFunc<bool, Unit> setNoSound,
                bool noSound,
                AttrRenderFragment render
            )
            {
                this.setNoSound = setNoSound;
                this.noSound = noSound;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", noSound);
                // "ValueChanged" is the switch's change parameter. With comp as receiver,
                // toggling re-renders the owner.
                builder.AddAttribute(
                    next + 1,
                    "ValueChanged",
                    EventCallback.Factory.Create(
                        comp,
                        new Action<bool>(
                            new NoSoundChangedHandler(
                                setNoSound
                            ).Invoke
                        )
                    )
                );
                return next + 2;
            }
        }

        /// <summary>
        /// Appends Color after the wrapped fragment in the slot it returns, so Color always follows
        /// Label, Value and ValueChanged.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColorAttrFragment
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public ColorAttrFragment(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // A fixed primary colour, independent of state or the disabled flag.
                builder.AddAttribute(next, "Color", Color.Primary);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the "mute all sounds" switch. Its attributes are written in a fixed order:
        /// Label, Value, ValueChanged, Color, then Disabled.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NoSoundSwitchFragment
        {
            public bool isDisabled;

            public I18n i18n;

            public FSharpFunc<bool, Unit> setNoSound;

            public bool noSound;

            public NoSoundSwitchFragment(bool isDisabled, I18n i18n, FSharpFunc<bool, Unit> setNoSound, bool noSound)
            {
                this.isDisabled = isDisabled;
                this.i18n = i18n;
                this.setNoSound = setNoSound;
                this.noSound = noSound;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame uses index, and its attributes begin at the next slot.
                builder.OpenComponent<MudSwitch<bool>>(index);
                int result;
                int start = index + 1;

                // Unlike the select, this key is complete and gets no prefix added.
                const string key = "Widgets.Logistics.GeneralConfig.NoSound";
                string label =
                    i18n.tran(
                        key,
                        Array.Empty<object>()
                    );
                AttrRenderFragment labelAttr =
                    new AttrRenderFragment(
                        new LabelAttrFragment(
                            label
                        ).Invoke
                    );

                AttrRenderFragment checkedAttr =
                    new AttrRenderFragment(
                        new NoSoundCheckedFragment(
                            setNoSound,
                            noSound,
                            labelAttr
                        ).Invoke
                    );

                AttrRenderFragment colorAttr =
                    new AttrRenderFragment(
                        new ColorAttrFragment(
                            checkedAttr
                        ).Invoke
                    );

                // The chain returns the slot after Color, and Disabled takes it. Opened at 0, the
                // switch gets Label at 1, Value at 2, ValueChanged at 3, Color at 4 and
                // Disabled at 5, and returns 6.
                int next = colorAttr.Invoke(comp, builder, start);
                builder.AddAttribute(next, "Disabled", isDisabled);
                result = next + 1;
                builder.CloseComponent();
                return result;
            }
        }

        [Serializable]
        internal sealed partial class
            InputFileUploadHandler : FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>>
        {
            /// <summary>
            /// Hook of the owning component, kept for the handler that maps uploaded file data to a
            /// task of a Result that holds either unit or an error string.
            /// </summary>
            public IComponentHook hook;

            [DebuggerNonUserCode]
            internal InputFileUploadHandler(IComponentHook hook)
            {
                this.hook = hook;
            }
        }

        /// <summary>
        /// Lens getter for entryAcceptedSound. It is stateless, so the single shared instance
        /// serves every use.
        /// </summary>
        [Serializable]
        internal sealed class PrimarySoundGetter : FSharpFunc<Sounds, string>
        {
            [DebuggerNonUserCode]
            internal PrimarySoundGetter()
            {
            }

            public override string Invoke(Sounds sounds)
            {
                return sounds.entryAcceptedSound;
            }

            /// <summary>
            /// One shared instance, because the closure captures nothing.
            /// </summary>
            internal static readonly PrimarySoundGetter Instance = new PrimarySoundGetter();
        }

        /// <summary>
        /// Lens setter for entryAcceptedSound. The optimized two-argument closure lets the curried
        /// call setter(sound)(value) work without building a partial application per call.
        /// </summary>
        [Serializable]
        internal sealed class PrimarySoundSetter : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
        {
            [DebuggerNonUserCode]
            internal PrimarySoundSetter()
            {
            }

            public override Sounds Invoke(Sounds sounds, string value)
            {
                // The arguments follow the constructor order entryAccepted, entryDenied, error,
                // bookingDone, notBooked, belowMinimumInventory. The first one takes the new value
                // and the rest are copied from the input.
                return new Sounds(
                    value,
                    sounds.entryDeniedSound,
                    sounds.errorSound,
                    sounds.bookingDoneSound,
                    sounds.notBookedSound,
                    sounds.belowMinimumInventorySound
                );
            }

            internal static readonly PrimarySoundSetter Instance = new PrimarySoundSetter();
        }

        /// <summary>
        /// Lens getter for entryDeniedSound, shared as a single stateless instance.
        /// </summary>
        [Serializable]
        internal sealed class SecondarySoundGetter : FSharpFunc<Sounds, string>
        {
            [DebuggerNonUserCode]
            internal SecondarySoundGetter()
            {
            }

            public override string Invoke(Sounds sounds)
            {
                return sounds.entryDeniedSound;
            }

            internal static readonly SecondarySoundGetter Instance = new SecondarySoundGetter();
        }

        [Serializable]
        internal sealed class SecondarySoundSetter : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
        {
            [DebuggerNonUserCode]
            internal SecondarySoundSetter()
            {
            }

            public override Sounds Invoke(Sounds sounds, string value)
            {
                // Replaces the second constructor argument, entryDeniedSound, and copies the other
                // five fields.
                return new Sounds(
                    sounds.entryAcceptedSound,
                    value,
                    sounds.errorSound,
                    sounds.bookingDoneSound,
                    sounds.notBookedSound,
                    sounds.belowMinimumInventorySound
                );
            }

            internal static readonly SecondarySoundSetter Instance = new SecondarySoundSetter();
        }

        /// <summary>
        /// Lens getter for errorSound, shared as a single stateless instance.
        /// </summary>
        [Serializable]
        internal sealed class TertiarySoundGetter : FSharpFunc<Sounds, string>
        {
            [DebuggerNonUserCode]
            internal TertiarySoundGetter()
            {
            }

            public override string Invoke(Sounds sounds)
            {
                return sounds.errorSound;
            }

            internal static readonly TertiarySoundGetter Instance = new TertiarySoundGetter();
        }

        [Serializable]
        internal sealed class TertiarySoundSetter : OptimizedClosures.FSharpFunc<Sounds, string, Sounds>
        {
            [DebuggerNonUserCode]
            internal TertiarySoundSetter()
            {
            }

            public override Sounds Invoke(Sounds sounds, string value)
            {
                // Replaces the third constructor argument, errorSound, and copies the other five
                // fields.
                return new Sounds(
                    sounds.entryAcceptedSound,
                    sounds.entryDeniedSound,
                    value,
                    sounds.bookingDoneSound,
                    sounds.notBookedSound,
                    sounds.belowMinimumInventorySound
                );
            }

            internal static readonly TertiarySoundSetter Instance = new TertiarySoundSetter();
        }

        internal sealed partial class QuaternarySoundGetter : FSharpFunc<Sounds, string>
        {
            [DebuggerNonUserCode]
            internal QuaternarySoundGetter()
            {
            }

            /// <summary>
            /// Reads bookingDoneSound, the fourth field in the Sounds constructor order.
            /// </summary>
            public override string Invoke(Sounds sounds)
            {
                return sounds.bookingDoneSound;
            }
        }
    }
}
