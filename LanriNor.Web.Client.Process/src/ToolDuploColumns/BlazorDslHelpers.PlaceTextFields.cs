/*
 * Builds Fun.Blazor render fragments for a place field and plain text fields and wraps each in an
 * adaptive value from FSharp.Data.Adaptive. Every fragment follows one convention: it takes the
 * owning component, the RenderTreeBuilder and a starting sequence number, writes its frames, and
 * returns the next free sequence number, so composed renderers pass that number along.
 * PlaceLabelBuilder turns a loading state into a LabelField chained with a loading region, using
 * AdaptiveRenderMapper and NodeRenderFragmentWrapper to join the two adaptive values. The MudItem
 * renderers place a captured fragment in ChildContent. TextFieldRenderer stacks small attribute
 * renderers to set up a MudTextField bound to a value and change callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace ToolDuploColumns
{
    internal static partial class BlazorDslHelpers
    {
        internal sealed partial class NodeRenderFragmentWrapper : FSharpFunc<Fun.Blazor.NodeRenderFragment, Fun.Blazor.NodeRenderFragment>
        {
            /// <summary>
            /// Receives the second fragment and passes it with the captured render1 to
            /// ChainedNodeRenderFragment, so one call joins the pair into a single
            /// NodeRenderFragment.
            /// </summary>
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                // The ChainedNodeRenderFragment instance is created on every call, so each
                // returned fragment has its own pair of captured renderers.
                return new NodeRenderFragment(new BlazorDslHelpers.ChainedNodeRenderFragment(this.render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Used as the binder in PlaceLabelBuilder: given the first fragment, it returns an
        /// adaptive value that joins that fragment with the current value of ValueSource.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveRenderMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// The adaptive source whose fragment is placed after each render1 passed to Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IAdaptiveValue<NodeRenderFragment> ValueSource;

            [DebuggerNonUserCode]
            internal AdaptiveRenderMapper(IAdaptiveValue<NodeRenderFragment> valueSource)
            {
                this.ValueSource = valueSource;
            }

            /// <summary>
            /// AValModule.map recomputes the joined fragment whenever ValueSource changes. render1
            /// stays fixed for the life of the returned value.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new BlazorDslHelpers.NodeRenderFragmentWrapper(render1), this.ValueSource);
            }
        }

        /// <summary>
        /// Turns the loading state of a location navigation node into the adaptive fragment of the
        /// place field. It is a label showing the current place plus an autocomplete renderer,
        /// followed by a loading region driven by the same state.
        /// </summary>
        [Serializable]
        internal sealed class PlaceLabelBuilder : FSharpFunc<LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Passed on unchanged to PlaceAutocompleteRenderer together with i18n, the right flag
            /// and setF.
            /// </summary>
            public ProcessApi processApi;

            public I18n i18n;

            /// <summary>
            /// Passed to the autocomplete renderer, and also negated as the boolean option given to
            /// LabelField.Create.
            /// </summary>
            public bool hasAllWriteRight;

            /// <summary>
            /// Callback taking an optional int. PlaceLabelBuilder does not call it itself and only
            /// forwards it to the autocomplete renderer.
            /// </summary>
            public FSharpFunc<FSharpOption<int>, Unit> setF;

            [DebuggerNonUserCode]
            internal PlaceLabelBuilder(ProcessApi processApi, I18n i18n, bool hasAllWriteRight, FSharpFunc<FSharpOption<int>, Unit> setF)
            {
                this.processApi = processApi;
                this.i18n = i18n;
                this.hasAllWriteRight = hasAllWriteRight;
                this.setF = setF;
            }

            /// <summary>
            /// Rebuilds the whole field for every loading state it is given. The label text comes
            /// from the node only when a node exists, and the loading state itself goes to the
            /// renderers below.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>> place)
            {
                // The label caption is translated from the "Domain.Duplicate.DefaultPlace" key
                // with no format arguments.
                FSharpOption<string> key = FSharpOption<string>.Some(this.i18n.tran("Domain.Duplicate.DefaultPlace", new object[0]));
                FSharpOption<NodeRenderFragment> value = null;
                FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> fSharpOption;
                // Both Loaded and Reloading carry a node, so during a reload the previous place
                // stays visible instead of being blanked. Every other state gives no node.
                if (place.IsLoaded)
                {
                    LocationNavigationNode<int, LocationDetail2<string>, string> item = ((LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>>.Loaded)place).Item;
                    fSharpOption = FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>>.Some(item);
                }
                else if (place.IsReloading)
                {
                    LocationNavigationNode<int, LocationDetail2<string>, string> item = ((LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>>.Reloading)place).Item;
                    fSharpOption = FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>>.Some(item);
                }
                else
                {
                    fSharpOption = null;
                }
                FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> fSharpOption2 = fSharpOption;
                FSharpOption<string> fSharpOption3;
                if (fSharpOption2 == null)
                {
                    fSharpOption3 = null;
                }
                else
                {
                    // Joins the location name and node name with " - ". For example, a location
                    // "Hall A" with node "Shelf 3" gives "Hall A - Shelf 3".
                    FSharpOption<LocationNavigationNode<int, LocationDetail2<string>, string>> fSharpOption4 = fSharpOption2;
                    LocationNavigationNode<int, LocationDetail2<string>, string> value2 = fSharpOption4.Value;
                    fSharpOption3 = FSharpOption<string>.Some(value2.Location.Name + " - " + value2.Name);
                }
                FSharpOption<string> fSharpOption5 = fSharpOption3;
                string text;
                // With no node, the displayed text is the empty string rather than a missing
                // value, so LabelField always receives Some.
                if (fSharpOption5 == null)
                {
                    text = "";
                }
                else
                {
                    text = fSharpOption5.Value;
                }
                string text2 = text;
                // The label gets the translated key, the place text, the autocomplete renderer as
                // an extra fragment, the negated right flag and a "80px" string option. It is
                // wrapped as a constant because everything it depends on is already fixed for this
                // place value.
                IAdaptiveValue<NodeRenderFragment> val = AValModule.constant<NodeRenderFragment>(BasicControls.LabelField.Create(key, value, FSharpOption<object>.Some(text2), null, FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new BlazorDslHelpers.PlaceAutocompleteRenderer(this.processApi, this.i18n, this.hasAllWriteRight, this.setF, place).Invoke)), FSharpOption<bool>.Some(!this.hasAllWriteRight), FSharpOption<string>.Some("80px"), null, null, null));
                // The loading region receives the same place state, so its display follows the
                // same Loaded/Reloading/other distinction as the label text.
                IAdaptiveValue<NodeRenderFragment> val2 = AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BlazorDslHelpers.LoadingRegionRenderer(place).Invoke));
                // Binding the label value through AdaptiveRenderMapper chains the label fragment
                // with the loading-region fragment. Since both inputs are constants, the result
                // only changes when Invoke is called again with a new state.
                return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new BlazorDslHelpers.AdaptiveRenderMapper(val2), val);
            }
        }

        /// <summary>
        /// Delays an assignment to a changeable value until the returned unit function is invoked,
        /// so the caller decides when the new loading state is published.
        /// </summary>
        [Serializable]
        internal sealed class ValueSetter : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ChangeableValue<LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>>> data;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>> NewValue;

            [DebuggerNonUserCode]
            internal ValueSetter(ChangeableValue<LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>>> data, LoadingState<LocationNavigationNode<int, LocationDetail2<string>, string>> newValue)
            {
                this.data = data;
                this.NewValue = newValue;
            }

            /// <summary>
            /// Setting data.Value notifies adaptive dependents of data. The null return is how F#
            /// represents unit.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                data.Value = NewValue;
                return null;
            }
        }

        [Serializable]
        internal sealed partial class PlaceFieldFactory : FSharpFunc<Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public ProcessApi processApi;

            public I18n i18n;

            public bool hasAllWriteRight;

            [DebuggerNonUserCode]
            internal PlaceFieldFactory(ProcessApi processApi, I18n i18n, bool hasAllWriteRight)
            {
                this.processApi = processApi;
                this.i18n = i18n;
                this.hasAllWriteRight = hasAllWriteRight;
            }
        }

        /// <summary>
        /// Renders a captured node fragment as the body of a Blazor RenderFragment, for use as
        /// MudItem child content.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentNodeRenderer2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment _arg1_1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentNodeRenderer2(Fun.Blazor.NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            /// <summary>
            /// Child content is a separate fragment, so numbering restarts at 0. The returned next
            /// index is not needed once the fragment is complete. comp is passed so any event
            /// callbacks target the owning component.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = _arg1_1.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudItem whose attributes come from _arg1_0 and whose ChildContent renders
        /// _arg1_1.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudItemWithChildRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment _arg1_1;

            public MudItemWithChildRenderer(AttrRenderFragment _arg1_0, Fun.Blazor.NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }

            /// <summary>
            /// Sequence trace: with index 5, MudItem opens at 5 and the attributes start at 6. If
            /// they return 7, ChildContent is written at 7 and the method returns 8. ChildContent
            /// must follow the other attributes because attributes have to be added before
            /// CloseComponent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int num = _arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new BlazorDslHelpers.ComponentNodeRenderer2(this._arg1_1, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }

        /// <summary>
        /// Attribute fragment for a MudItem that sets xs to 12, the full width of the MudBlazor
        /// 12-column grid on extra-small screens and up.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class GridSizeAttributes
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "xs", 12);
                return index + 1;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SpanContentRenderer
        {
            public FSharpOption<string> Text;

            public SpanContentRenderer(FSharpOption<string> text)
            {
                this.Text = text;
            }

            /// <summary>
            /// Writes a span at index and its text at index+1, then returns index+2. A None text
            /// renders as an empty span.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
                int num;
                int num2 = index + 1;
                string value;
                FSharpOption<string> fSharpOption = this.Text;
                if (fSharpOption != null)
                {
                    value = fSharpOption.Value;
                }
                else
                {
                    value = "";
                }
                builder.AddContent(num2, value);
                num = num2 + 1;
                builder.CloseElement();
                return num;
            }
        }

        /// <summary>
        /// Stateless factory, so the single Default instance can be shared. Each call wraps a new
        /// span fragment in a constant adaptive value.
        /// </summary>
        [Serializable]
        internal sealed class SpanContentFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal static readonly SpanContentFactory Default = new SpanContentFactory();

            [DebuggerNonUserCode]
            internal SpanContentFactory()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> v)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BlazorDslHelpers.SpanContentRenderer(v).Invoke));
            }
        }

        /// <summary>
        /// Adapts an F# string callback to the Action&lt;string&gt; that
        /// EventCallback.Factory.Create expects.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class StringCallbackInvoker
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> Callback;

            public StringCallbackInvoker(FSharpFunc<string, Unit> callback)
            {
                this.Callback = callback;
            }

            internal void Invoke(string delegateArg0)
            {
                Callback.Invoke(delegateArg0);
            }
        }

        /// <summary>
        /// Adds the Value and ValueChanged pair that two-way binds a string component parameter.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TextValueBinder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, Unit> OnChange;

            public TextValueBinder(string value, FSharpFunc<string, Unit> onChange)
            {
                this.value = value;
                this.OnChange = onChange;
            }

            /// <summary>
            /// Creating the EventCallback with comp as receiver makes Blazor notify that component
            /// after each change, so it can re-render with the updated value. The pair takes
            /// exactly two sequence numbers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", value);
                builder.AddAttribute(index + 1, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(comp, new Action<string>(new BlazorDslHelpers.StringCallbackInvoker(this.OnChange).Invoke)));
                return index + 2;
            }
        }

        /// <summary>
        /// Adds Lines = 3 and then hands the following sequence number to the wrapped attribute
        /// fragment.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LinesAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public LinesAttributeRenderer(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            /// <summary>
            /// Lines is written before the inner fragment runs, so it takes the first sequence
            /// number of this chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                AttrRenderFragment fSharpFunc = this.render2;
                IComponent item = comp;
                RenderTreeBuilder item2 = builder;
                builder.AddAttribute(index, "Lines", 3);
                return fSharpFunc.Invoke(item, item2, index + 1);
            }
        }

        /// <summary>
        /// Runs the wrapped attribute fragment first, then adds Variant.Outlined at the number that
        /// fragment returns.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class VariantAttributeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public VariantAttributeRenderer(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// For example, if the inner fragment starts at 1 and returns 4, Variant is written at
            /// 4 and 5 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int num = render.Invoke(comp, builder, index);
                builder.AddAttribute(num, "Variant", Variant.Outlined);
                return num + 1;
            }
        }

        /// <summary>
        /// Renders a MudTextField&lt;string&gt; bound to the current text and change callback in
        /// the tuple, shown with three lines, outlined and with dense margin.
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
            /// Sequence trace from index 0: component at 0, Lines at 1, Value at 2, ValueChanged at
            /// 3, Variant at 4, Margin at 5, return 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
                int num;
                int num2 = index + 1;
                string item = this.binding.Item1;
                FSharpFunc<string, Unit> item2 = this.binding.Item2;
                // The three attribute renderers are nested from the inside out, so the binding is
                // wrapped by Lines and then by Variant. This nesting gives the frame order traced
                // above.
                AttrRenderFragment fSharpFunc = new AttrRenderFragment(new BlazorDslHelpers.TextValueBinder(item, item2).Invoke);
                AttrRenderFragment fSharpFunc2 = new AttrRenderFragment(new BlazorDslHelpers.LinesAttributeRenderer(fSharpFunc).Invoke);
                AttrRenderFragment fSharpFunc3 = new AttrRenderFragment(new BlazorDslHelpers.VariantAttributeRenderer(fSharpFunc2).Invoke);
                int num3 = fSharpFunc3.Invoke(comp, builder, num2);
                // Margin is added after the whole chain and before CloseComponent, because all
                // attributes must come before the component is closed.
                builder.AddAttribute(num3, "Margin", global::MudBlazor.Margin.Dense);
                num = num3 + 1;
                builder.CloseComponent();
                return num;
            }
        }

        /// <summary>
        /// Stateless factory shared through Default. It turns a (text, onChange) pair into a
        /// constant adaptive text-field fragment, so a new binding needs a new call.
        /// </summary>
        [Serializable]
        internal sealed class TextFieldFactory2 : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal static readonly TextFieldFactory2 Default = new TextFieldFactory2();

            [DebuggerNonUserCode]
            internal TextFieldFactory2()
            {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
            {
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new BlazorDslHelpers.TextFieldRenderer(binding).Invoke));
            }
        }

        /// <summary>
        /// Renders a captured node fragment as child content, starting its sequence numbers at 0
        /// and dropping the returned next index.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComponentContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment _arg1_1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public ComponentContentRenderer(Fun.Blazor.NodeRenderFragment _arg1_1, IComponent comp)
            {
                this._arg1_1 = _arg1_1;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = _arg1_1.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudItem, applies the attribute fragment from index+1, sets ChildContent at the
        /// number it returns, and returns one past that.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class MudItemChildRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment _arg1_0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Fun.Blazor.NodeRenderFragment _arg1_1;

            public MudItemChildRenderer(AttrRenderFragment _arg1_0, Fun.Blazor.NodeRenderFragment _arg1_1)
            {
                this._arg1_0 = _arg1_0;
                this._arg1_1 = _arg1_1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudItem>(index);
                int num = _arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(num, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new BlazorDslHelpers.ComponentContentRenderer(this._arg1_1, comp).Invoke));
                builder.CloseComponent();
                return num + 1;
            }
        }

        /// <summary>
        /// Captures an enumerable of node fragments exactly as the constructor receives it.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class RenderSequence
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<Fun.Blazor.NodeRenderFragment> renders;

            public RenderSequence(IEnumerable<Fun.Blazor.NodeRenderFragment> renders)
            {
                this.renders = renders;
            }
        }
    }
}
