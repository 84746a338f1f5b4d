/*
 * Builds the MudBlazor form for configuring an analysis out of small closure classes, each of
 * which writes part of a Blazor render tree. Each node or attribute fragment's Invoke takes the
 * component, the builder and a starting sequence number, and returns the next free number, so
 * fragments chain by passing one's result to the next. AnalysisFormFactory turns the FromDate and
 * ToDate form fields into adaptive bindings and joins their pickers with the analysis type's
 * settings into one adaptive fragment. Setter classes wrap F# functions as Actions for
 * EventCallback, so edits made in a component are written back into the form fields.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Logistics.Analysis
{
    public static partial class Config
    {
        internal sealed partial class DateClickAttribute
        {
            /// <summary>
            /// Writes only the OnClick attribute at the given sequence number and returns the next
            /// one, so it can sit in an attribute chain such as the one MudButtonComponent invokes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The callback is created with comp as its receiver, so the click is dispatched
                // through that component; the handler gets the setValue function this class holds.
                var onClick = EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClickDateResetHandler(setValue).Invoke));
                builder.AddAttribute<MouseEventArgs>(index, "OnClick", onClick);
                return index + 1;
            }
        }

        /// <summary>
        /// Node fragment that writes one text node; DatePickerFragment uses it for the clear
        /// button's caption.
        /// </summary>
        internal sealed class TextContent2
        {
            public string text;

            public TextContent2(string text)
            {
                this.text = text;
            }

            /// <summary>
            /// Takes one sequence number: with index 3 the text goes at 3 and the method returns 4.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, text);
                return index + 1;
            }
        }

        /// <summary>
        /// Turns a node fragment into a plain RenderFragment, the type a ChildContent parameter
        /// needs.
        /// </summary>
        internal sealed class ChildContentRenderer2
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentRenderer2(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // Child content is a separate frame range, so numbering restarts at 0; the
                // returned index is dropped because a RenderFragment returns nothing.
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Node fragment for a MudButton whose attributes and child content both come from other
        /// fragments.
        /// </summary>
        internal sealed class MudButtonComponent
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public MudButtonComponent(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// The component frame takes index, attributes start at index+1, ChildContent takes the
            /// number they return, and the result is one past that; with index 0 and one OnClick
            /// attribute, button at 0, OnClick at 1, ChildContent at 2, returns 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer2(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// RenderFragment adapter like ChildContentRenderer2, except the component is held as an F#
        /// option.
        /// </summary>
        internal sealed class OptionalComponentRender
        {
            public NodeRenderFragment render;
            public FSharpOption<IComponent> comp;

            public OptionalComponentRender(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
                this.render = render;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // DefaultArg gives the wrapped component, or null when the option is None.
                render.Invoke(Operators.DefaultArg<IComponent>(comp, null), builder, 0);
            }
        }

        /// <summary>
        /// Builds the content of the date picker's PickerActions slot: a button captioned with the
        /// translated "Common.BtnClear" text whose OnClick comes from DateClickAttribute over
        /// setValue.
        /// </summary>
        internal sealed class DatePickerFragment
        {
            public I18n i18n;
            public FSharpFunc<DateTime?, Unit> setValue;
            public FSharpOption<IComponent> comp;

            public DatePickerFragment(I18n i18n, FSharpFunc<DateTime?, Unit> setValue, FSharpOption<IComponent> comp)
            {
                this.i18n = i18n;
                this.setValue = setValue;
                this.comp = comp;
            }

            /// <summary>
            /// The parameter is the picker instance passed to a RenderFragment&lt;T&gt;; the
            /// fragment returned is built from the captured translation, setter and component.
            /// </summary>
            internal RenderFragment Invoke(MudPicker<DateTime?> picker)
            {
                var clickAttribute = new AttrRenderFragment(new DateClickAttribute(setValue).Invoke);
                string clearText = i18n.tran("Common.BtnClear", Array.Empty<object>());
                var clearContent = new NodeRenderFragment(new TextContent2(clearText).Invoke);
                var clearButton = new NodeRenderFragment(new MudButtonComponent(clickAttribute, clearContent).Invoke);
                // Keeps the value an option for OptionalComponentRender: a None here becomes
                // Some(null), which OptionalComponentRender unwraps back to null.
                var component = FSharpOption<IComponent>.Some(Operators.DefaultArg<IComponent>(comp, null));
                return new RenderFragment(new OptionalComponentRender(clearButton, component).Invoke);
            }
        }

        /// <summary>
        /// Node fragment for the to-date MudDatePicker, labelled with "Common.To" and carrying the
        /// same clear button in PickerActions.
        /// </summary>
        internal sealed class DateRangePicker
        {
            public I18n i18n;
            /// <summary>
            /// Current value from the ToDate binding; it goes to the change renderer together with
            /// setValue.
            /// </summary>
            public DateTime? DateValue;
            public FSharpFunc<DateTime?, Unit> setValue;

            public DateRangePicker(I18n i18n, DateTime? value, FSharpFunc<DateTime?, Unit> setValue)
            {
                this.i18n = i18n;
                DateValue = value;
                this.setValue = setValue;
            }

            /// <summary>
            /// Attribute fragments nest from the inside out: the change renderer receives the label
            /// renderer, the auto-close renderer receives the change renderer, and only the
            /// outermost is invoked.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDatePicker>(index);
                string toText = i18n.tran("Common.To", Array.Empty<object>());
                var labelAttribute = new AttrRenderFragment(new LabelAttributeRenderer(toText).Invoke);
                var changedAttribute = new AttrRenderFragment(new DateChangedRenderer(DateValue, setValue, labelAttribute).Invoke);
                var attributes = new AttrRenderFragment(new AutoCloseAttributeRenderer(changedAttribute).Invoke);
                // Attributes start after the component frame at index; the number they return is
                // the slot for PickerActions, and the method returns one past it.
                int next = attributes.Invoke(comp, builder, index + 1);
                // The current component is wrapped in Some so the clear button's callback is
                // created against it.
                var pickerActions = new RenderFragment<MudPicker<DateTime?>>(new DatePickerFragment(i18n, setValue, FSharpOption<IComponent>.Some(comp)).Invoke);
                builder.AddAttribute(next, "PickerActions", pickerActions);
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// F# function over a (value, setter) binding, used with AValModule.bind for the ToDate
        /// field.
        /// </summary>
        internal sealed class DateRangeAdaptiveFactory : FSharpFunc<Tuple<DateTime?, FSharpFunc<DateTime?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;

            internal DateRangeAdaptiveFactory(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<DateTime?, FSharpFunc<DateTime?, Unit>> binding)
            {
                DateTime? value = binding.Item1;
                FSharpFunc<DateTime?, Unit> setValue = binding.Item2;
                // Returns a constant: changes to the binding are carried by the outer bind, which
                // calls this again and gets a new picker fragment with the new value and setter.
                return AValModule.constant(new NodeRenderFragment(new DateRangePicker(i18n, value, setValue).Invoke));
            }
        }

        /// <summary>
        /// Node fragment over a list of fragments, rendered through LoadingFragments.Sequence with
        /// the same component and starting index.
        /// </summary>
        internal sealed class NodeSequence2
        {
            public IEnumerable<NodeRenderFragment> nodes;

            public NodeSequence2(IEnumerable<NodeRenderFragment> nodes)
            {
                this.nodes = nodes;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index);
        }

        internal static class IdentityRenderer
        {
            /// <summary>
            /// Writes nothing and returns the index unchanged, so it acts as an empty node
            /// fragment.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class AnalysisFormFactory : FSharpFunc<AnalysisType, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            /// <summary>
            /// Adaptive form over AnalysisConfig; its fields are read and written through UseField
            /// bindings.
            /// </summary>
            public AdaptiveForm<AnalysisConfig, string> configForm;

            internal AnalysisFormFactory(I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm)
            {
                this.i18n = i18n;
                this.configForm = configForm;
            }

            /// <summary>
            /// The from and to dates, then the settings of the analysis type (chart type, top,
            /// price or amount), each part rebuilt only when its own fields change.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(AnalysisType analysisType)
            {
                // UseField gives an adaptive option-and-setter pair for FromDate,
                // toNullableBinding turns it into a DateTime? binding, and bind rebuilds the
                // from-date fragment whenever that binding changes.
                IAdaptiveValue<NodeRenderFragment> from = AValModule.bind(new DatePickerFactory(i18n), Hooks.toNullableBinding<DateTime>(configForm.UseField<FSharpOption<DateTime>>(x => x.FromDate)));
                IAdaptiveValue<NodeRenderFragment> to = AValModule.bind(new DateRangeAdaptiveFactory(i18n), Hooks.toNullableBinding<DateTime>(configForm.UseField<FSharpOption<DateTime>>(x => x.ToDate)));
                // For each from-date fragment, AdaptiveWrapMapper maps the to-date value so the
                // result renders the from picker, then the to picker.
                IAdaptiveValue<NodeRenderFragment> dates = AValModule.bind(new AdaptiveWrapMapper(to), from);
                // The analysis type's adaptive settings are appended the same way, so the final
                // fragment renders from date, to date, then the type's settings, in that order.
                return AValModule.bind(new AdaptiveWrapMapper(new AnalysisTypeRenderFunc(i18n, configForm).Invoke(analysisType)), dates);
            }
        }

        internal static class PassThroughRenderer
        {
            /// <summary>
            /// Like IdentityRenderer, an empty fragment that uses no sequence numbers.
            /// </summary>
            internal static int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed class LabelAttribute2
        {
            public string label;

            public LabelAttribute2(string label)
            {
                this.label = label;
            }

            /// <summary>
            /// Writes only the Label attribute, taking one sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", label);
                return index + 1;
            }
        }

        /// <summary>
        /// Wraps an F# setter as an Action&lt;int?&gt; so EventCallback.Factory can create a
        /// ValueChanged callback from it.
        /// </summary>
        internal sealed class NullableIntSetter
        {
            public FSharpFunc<int?, Unit> Setter;

            public NullableIntSetter(FSharpFunc<int?, Unit> setter)
            {
                Setter = setter;
            }

            internal void Invoke(int? value)
            {
                Setter.Invoke(value);
            }
        }

        /// <summary>
        /// Node fragment for a nullable-int MudNumericField bound to the top count.
        /// </summary>
        internal sealed class TopNumericField
        {
            public I18n i18n;
            /// <summary>
            /// Item1 is the value shown, Item2 receives each edit.
            /// </summary>
            public Tuple<int?, FSharpFunc<int?, Unit>> bindingTop;

            public TopNumericField(I18n i18n, Tuple<int?, FSharpFunc<int?, Unit>> bindingTop)
            {
                this.i18n = i18n;
                this.bindingTop = bindingTop;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudNumericField<int?>>(index);
                string topText = i18n.tran("Common.Top", Array.Empty<object>());
                var labelAttribute = new AttrRenderFragment(new LabelAttribute2(topText).Invoke);
                int? top = bindingTop.Item1;
                FSharpFunc<int?, Unit> topChanged = bindingTop.Item2;
                // Sequence for index 10: field at 10, Label at 11 (so next is 12), Value at 12,
                // ValueChanged at 13, returns 14.
                int next = labelAttribute.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Value", top);
                // Value and ValueChanged together make a two-way binding: the field shows Item1
                // and each change is passed to Item2.
                var valueChanged = EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableIntSetter(topChanged).Invoke));
                builder.AddAttribute<int?>(next + 1, "ValueChanged", valueChanged);
                builder.CloseComponent();
                return next + 2;
            }
        }

        internal sealed class ColoredLabel
        {
            public string label;

            public ColoredLabel(string label)
            {
                this.label = label;
            }

            /// <summary>
            /// Writes two attributes, so callers move on by two: with index 5, Color goes at 5,
            /// Label at 6, and it returns 7.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute(index + 1, "Label", label);
                return index + 2;
            }
        }

        /// <summary>
        /// Bool counterpart of NullableIntSetter, used for the switch's ValueChanged.
        /// </summary>
        internal sealed class BoolSetter
        {
            public FSharpFunc<bool, Unit> Setter;

            public BoolSetter(FSharpFunc<bool, Unit> setter)
            {
                Setter = setter;
            }

            internal void Invoke(bool value)
            {
                Setter.Invoke(value);
            }
        }

        /// <summary>
        /// Node fragment for a MudSwitch&lt;bool&gt; choosing price or amount, labelled with
        /// "Widgets.Common.PriceOrAmount".
        /// </summary>
        internal sealed class PriceOrAmountSwitch
        {
            public I18n i18n;
            public Tuple<bool, FSharpFunc<bool, Unit>> bindingPriceOrAmount;

            public PriceOrAmountSwitch(I18n i18n, Tuple<bool, FSharpFunc<bool, Unit>> bindingPriceOrAmount)
            {
                this.i18n = i18n;
                this.bindingPriceOrAmount = bindingPriceOrAmount;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSwitch<bool>>(index);
                string labelText = i18n.tran("Widgets.Common.PriceOrAmount", Array.Empty<object>());
                var labelAttribute = new AttrRenderFragment(new ColoredLabel(labelText).Invoke);
                bool priceOrAmount = bindingPriceOrAmount.Item1;
                FSharpFunc<bool, Unit> priceOrAmountChanged = bindingPriceOrAmount.Item2;
                // ColoredLabel uses index+1 and index+2, so next is index+3; Value goes there,
                // ValueChanged at index+4, and the method returns index+5.
                int next = labelAttribute.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Value", priceOrAmount);
                var checkedChanged = EventCallback.Factory.Create<bool>(comp, new Action<bool>(new BoolSetter(priceOrAmountChanged).Invoke));
                builder.AddAttribute<bool>(next + 1, "ValueChanged", checkedChanged);
                builder.CloseComponent();
                return next + 2;
            }
        }

        /// <summary>
        /// Joins two node fragments into one.
        /// </summary>
        internal sealed class SequenceFragment
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // render2 starts where render1 stopped, so numbers keep rising with no overlap:
                // from 0, a render1 writing two attributes returns 2 and render2 starts at 2.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried form of SequenceFragment: holds the first fragment and puts it before whatever
        /// fragment it is given.
        /// </summary>
        internal sealed class WrapRenderFragment : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal WrapRenderFragment(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Bind step: given the fragment of an earlier step, gives an adaptive value that puts that
        /// fragment before each value of AdaptiveValue.
        /// </summary>
        internal sealed class AdaptiveWrapMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> AdaptiveValue;

            internal AdaptiveWrapMapper(IAdaptiveValue<NodeRenderFragment> adaptiveValue)
            {
                AdaptiveValue = adaptiveValue;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                // A map is enough because the prefix is already fixed; later changes in
                // AdaptiveValue re-run only this map, not the step that produced render1.
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new WrapRenderFragment(render1), AdaptiveValue);
            }
        }

        internal sealed partial class AnalysisChartFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public AnalysisType analysisType;
            public ChartType chartType;
            /// <summary>
            /// Binding for the top count, passed unchanged to TopNumericField.
            /// </summary>
            public Tuple<int?, FSharpFunc<int?, Unit>> bindingTop;

            internal AnalysisChartFactory(I18n i18n, AnalysisType analysisType, ChartType chartType, Tuple<int?, FSharpFunc<int?, Unit>> bindingTop)
            {
                this.i18n = i18n;
                this.analysisType = analysisType;
                this.chartType = chartType;
                this.bindingTop = bindingTop;
            }

            /// <summary>The top-N field and the price-or-amount switch.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> bindingPriceOrAmount) =>
                AValModule.constant(new NodeRenderFragment(new NodeSequence2(new[]
                {
                    new NodeRenderFragment(new TopNumericField(i18n, bindingTop).Invoke),
                    new NodeRenderFragment(new PriceOrAmountSwitch(i18n, bindingPriceOrAmount).Invoke),
                }).Invoke));
        }

        internal sealed partial class AnalysisChartFormFactory : FSharpFunc<Tuple<int?, FSharpFunc<int?, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public AdaptiveForm<AnalysisConfig, string> configForm;
            public AnalysisType analysisType;
            public ChartType chartType;

            /// <summary>
            /// Holds the form, analysis type and chart type; the function's argument is the (top,
            /// setter) binding.
            /// </summary>
            internal AnalysisChartFormFactory(I18n i18n, AdaptiveForm<AnalysisConfig, string> configForm, AnalysisType analysisType, ChartType chartType)
            {
                this.i18n = i18n;
                this.configForm = configForm;
                this.analysisType = analysisType;
                this.chartType = chartType;
            }
        }
    }
}
