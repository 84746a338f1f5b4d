/*
 * Builds parts of an analysis view with Blazor and MudBlazor out of small function objects. Each
 * attribute or node renderer takes a component, a RenderTreeBuilder and a starting sequence index,
 * writes its frames at consecutive indices, and returns the next free index so that the next
 * renderer can carry on from there. Attribute renderers nest: a label wrapper runs a forwarder,
 * which runs the value binding, and then adds its own attribute. MudTextField and MudItem
 * renderers open a component, apply such a chain and close it. FSharp.Data.Adaptive cells shared
 * through ChartViewState hold the chart's loading state and its container reference, and
 * FSharpFunc subclasses map those values to adaptive node fragments.
 */
namespace RenderFragments {
    internal static partial class AnalysisFragments {
        /// <summary>
        /// A stateless function object that wraps the value from GetChartHeightOrDefault in a
        /// Loaded state. Because it holds no fields, the single shared Instance can be reused.
        /// </summary>
        internal sealed class LoadedStateMapper : Microsoft.FSharp.Core.FSharpFunc<System.Nullable<double>, Fun.Result.LoadingState<double>> {
            internal LoadedStateMapper() { }
            public override Fun.Result.LoadingState<double> Invoke(System.Nullable<double> value) {
                return Fun.Result.LoadingState<double>.NewLoaded(AnalysisFragments.GetChartHeightOrDefault(value));
            }
            internal static readonly AnalysisFragments.LoadedStateMapper Instance = new AnalysisFragments.LoadedStateMapper();
        }
        internal sealed class SetValueAction : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// The cell that Invoke writes to; anything depending on it adaptively sees the new
            /// loading state.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<double>> data;
            /// <summary>
            /// Captured when the object is built, so a later Invoke writes this exact value even if
            /// the caller's variable has changed since.
            /// </summary>
            public Fun.Result.LoadingState<double> newValue;
            internal SetValueAction(FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<double>> data, Fun.Result.LoadingState<double> newValue) {
                this.data = data;
                this.newValue = newValue;
            }
            /// <summary>
            /// Runs the assignment later, when the Unit-to-Unit function is called. Returning null
            /// is how F# unit is represented, not a missing result.
            /// </summary>
            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unit) {
                data.Value = newValue;
                return null;
            }
        }
        internal sealed partial class ChartRenderer : Microsoft.FSharp.Core.FSharpFunc<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
            public Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            public Microsoft.JSInterop.IJSRuntime js;
            public string chartContainerId;
            internal ChartRenderer(Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, Microsoft.JSInterop.IJSRuntime js, string chartContainerId) {
                this.settingsForm = settingsForm;
                this.js = js;
                this.chartContainerId = chartContainerId;
            }
        }
        /// <summary>
        /// An attribute fragment that writes no frames and returns the index it was given, so a
        /// chain that passes through it keeps its numbering.
        /// </summary>
        internal static class PassThroughRenderer {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                return index;
            }
        }
        internal sealed partial class ChartContentRenderer : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
            public Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            public Microsoft.JSInterop.IJSRuntime js;
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>>>> loadedData;
            public string chartContainerId;
            internal ChartContentRenderer(Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, Microsoft.JSInterop.IJSRuntime js, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>>>> loadedData, string chartContainerId) {
                this.settingsForm = settingsForm;
                this.js = js;
                this.loadedData = loadedData;
                this.chartContainerId = chartContainerId;
            }
        }
        /// <summary>
        /// Bundles the state that the chart renderers share. Both loadedData and chartContainerRef
        /// are changeable cells, so writing to them updates any adaptive value built from them.
        /// chartContainerRef holds None until an element reference is stored in it.
        /// </summary>
        internal sealed class ChartViewState {
            public Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm;
            public Microsoft.JSInterop.IJSRuntime js;
            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>>>> loadedData;
            public string chartContainerId;
            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> chartContainerRef;
            /// <summary>
            /// A prebuilt node fragment kept alongside the chart state.
            /// </summary>
            public Fun.Blazor.NodeRenderFragment skeleton;
            public ChartViewState(Fun.Blazor.AdaptiveForm<LanriNor.Client.Components.Analysis.AnalysisSettings, string> settingsForm, Microsoft.JSInterop.IJSRuntime js, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<System.Tuple<object, Microsoft.FSharp.Collections.FSharpMap<System.Guid, decimal>>>>> loadedData, string chartContainerId, FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.ElementReference>> chartContainerRef, Fun.Blazor.NodeRenderFragment skeleton) {
                this.settingsForm = settingsForm;
                this.js = js;
                this.loadedData = loadedData;
                this.chartContainerId = chartContainerId;
                this.chartContainerRef = chartContainerRef;
                this.skeleton = skeleton;
            }
        }
        /// <summary>
        /// Sets MudItem widths xs=9 and md=11. Together with SmallColumnAttributes (xs=3, md=1),
        /// each breakpoint adds up to MudGrid's 12 columns: 9+3 and 11+1. Starting at index 5, xs
        /// goes to 5, md to 6, and 7 is returned.
        /// </summary>
        internal static class GridColumnsAttributes {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "xs", 9);
                int next = index + 1;
                builder.AddAttribute(next, "md", 11);
                return next + 1;
            }
        }
        /// <summary>
        /// Adapts an F# string-to-unit function to the void delegate that
        /// EventCallback.Factory.Create expects, and discards the unit result.
        /// </summary>
        internal sealed class StringCallbackInvoker {
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Callback;
            public StringCallbackInvoker(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> callback) {
                this.Callback = callback;
            }
            internal void Invoke(string value) {
                Callback.Invoke(value);
            }
        }
        /// <summary>
        /// Writes the Value and ValueChanged pair that Blazor's two-way binding uses, and always
        /// takes exactly two indices.
        /// </summary>
        internal sealed class ValueBindingAttributes {
            public string value;
            public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> Callback;
            public ValueBindingAttributes(string value, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> callback) {
                this.value = value;
                this.Callback = callback;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Value", (object)value);
                // comp is passed as the callback receiver, so Blazor handles the change event
                // through the component that rendered this field.
                builder.AddAttribute(index + 1, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(comp, new AnalysisFragments.StringCallbackInvoker(Callback).Invoke));
                return index + 2;
            }
        }
        /// <summary>
        /// Runs the wrapped attribute fragment unchanged, with the same component, builder and
        /// index, and returns its result.
        /// </summary>
        internal sealed class AttributeForwarder {
            public Fun.Blazor.AttrRenderFragment render;
            public AttributeForwarder(Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                return render.Invoke(comp, builder, index);
            }
        }
        internal sealed class LabelAttributes2 {
            public Fun.Blazor.AttrRenderFragment render;
            public string label;
            public LabelAttributes2(Fun.Blazor.AttrRenderFragment render, string label) {
                this.render = render;
                this.label = label;
            }
            /// <summary>
            /// The wrapped attributes are written first, and Label goes at the index they return.
            /// With the value binding inside, starting at 1 puts Value at 1, ValueChanged at 2,
            /// Label at 3, and 4 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Label", (object)label);
                return next + 1;
            }
        }
        /// <summary>
        /// Renders a full-width MudTextField bound to the (value, callback) pair in binding, with a
        /// translated label.
        /// </summary>
        internal sealed class TextFieldRenderer {
            public Fun.Blazor.I18n.I18n i18n;
            public System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding;
            public TextFieldRenderer(Fun.Blazor.I18n.I18n i18n, System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding) {
                this.i18n = i18n;
                this.binding = binding;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                // The component frame takes index itself, so attributes start at index+1. For
                // index 0 the frames are: component 0, Value 1, ValueChanged 2, Label 3, FullWidth
                // 4, and 5 is returned.
                builder.OpenComponent<MudBlazor.MudTextField<string>>(index);
                int result;
                int attrIndex = index + 1;
                Fun.Blazor.AttrRenderFragment labelled, forwarded, valueAttrs;
                // text is reused below for the label. The binding value has already been handed to
                // the ValueBindingAttributes constructor by then, so reassigning the local does
                // not change what that object writes.
                string text = this.binding.Item1;
                Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit> onChanged = this.binding.Item2;
                valueAttrs = new Fun.Blazor.AttrRenderFragment(new AnalysisFragments.ValueBindingAttributes(text, onChanged).Invoke);
                forwarded = new Fun.Blazor.AttrRenderFragment(new AnalysisFragments.AttributeForwarder(valueAttrs).Invoke);
                // The translation is looked up on every call to Invoke, that is, each time the
                // field is rendered, not once when the factory is created.
                text = this.i18n.tran("Analysis.Name", System.Array.Empty<object>());
                labelled = new Fun.Blazor.AttrRenderFragment(new AnalysisFragments.LabelAttributes2(forwarded, text).Invoke);
                // Blazor needs all of a component's attributes added between OpenComponent and
                // CloseComponent, before any child frames, so the whole chain runs here ahead of
                // FullWidth and the close.
                int next = labelled.Invoke(comp, builder, attrIndex);
                builder.AddAttribute(next, "FullWidth", true);
                result = next + 1;
                builder.CloseComponent();
                return result;
            }
        }
        /// <summary>
        /// Maps a (value, callback) binding to a constant adaptive fragment. The fragment never
        /// changes on its own; a new binding passed to Invoke produces a new constant.
        /// </summary>
        internal sealed class TextFieldAdaptiveFactory : Microsoft.FSharp.Core.FSharpFunc<System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>> {
            public Fun.Blazor.I18n.I18n i18n;
            internal TextFieldAdaptiveFactory(Fun.Blazor.I18n.I18n i18n) {
                this.i18n = i18n;
            }
            public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(System.Tuple<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.Unit>> binding) {
                return FSharp.Data.Adaptive.AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new AnalysisFragments.TextFieldRenderer(i18n, binding).Invoke));
            }
        }
        /// <summary>
        /// Adapts a node fragment to a Blazor RenderFragment so it can be passed as ChildContent.
        /// </summary>
        internal sealed class NodeRenderInvoker {
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.AspNetCore.Components.IComponent comp;
            public NodeRenderInvoker(Fun.Blazor.NodeRenderFragment fragment, Microsoft.AspNetCore.Components.IComponent comp) {
                this.fragment = fragment;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                // The fragment runs in the child component's own render tree, so numbering
                // restarts at 0 there, and the returned index is not needed.
                this.fragment.Invoke(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Renders a MudItem with the given attributes and the node fragment as its child content.
        /// </summary>
        internal sealed class MudItemRenderer3 {
            public Fun.Blazor.AttrRenderFragment attributes;
            public Fun.Blazor.NodeRenderFragment content;
            public MudItemRenderer3(Fun.Blazor.AttrRenderFragment attributes, Fun.Blazor.NodeRenderFragment content) {
                this.attributes = attributes;
                this.content = content;
            }
            /// <summary>
            /// With GridColumnsAttributes at index 10, the frames are: MudItem 10, xs 11, md 12,
            /// ChildContent 13, and 14 is returned. ChildContent has to come after the other
            /// attributes because it takes the index they return.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = this.attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.NodeRenderInvoker(this.content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        internal static class FlexStyleRenderer {
            internal static int Invoke(Microsoft.AspNetCore.Components.IComponent component, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                // The builder comes from a shared pool and goes back in the finally block, so it
                // is returned even if AddAttribute throws. ToString runs before that, inside the
                // argument.
                System.Text.StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // Produces "display: flex; align-items: flex-end; justify-content: flex-end; "
                    // with a trailing separator, which pushes the item's content to the bottom
                    // right.
                    builder.AddAttribute(index, "style", sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("flex-end").Append("; ").Append("justify-content").Append(": ").Append("flex-end").Append("; ").ToString());
                }
                finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                return index + 1;
            }
        }
        /// <summary>
        /// Runs the stored reloaderBtn fragment in place, passing the index through unchanged.
        /// </summary>
        internal sealed class ReloaderButtonForwarder {
            public Fun.Blazor.NodeRenderFragment reloaderBtn;
            public ReloaderButtonForwarder(Fun.Blazor.NodeRenderFragment reloaderBtn) {
                this.reloaderBtn = reloaderBtn;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent c, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder b, int i) {
                return this.reloaderBtn.Invoke(c, b, i);
            }
        }
        internal sealed class SmallColumnAttributes {
            public Fun.Blazor.AttrRenderFragment Render;
            public SmallColumnAttributes(Fun.Blazor.AttrRenderFragment render) {
                this.Render = render;
            }
            /// <summary>
            /// Runs the wrapped attributes first, then xs=3 and md=1. With FlexStyleRenderer
            /// wrapped and a start of 1: style at 1, xs at 2, md at 3, and 4 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = this.Render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "xs", 3);
                int last = next + 1;
                builder.AddAttribute(last, "md", 1);
                return last + 1;
            }
        }
        /// <summary>
        /// Same adaptation as NodeRenderInvoker: it runs Content at index 0 inside the child's
        /// render tree.
        /// </summary>
        internal sealed class ChildContentInvoker2 {
            public Fun.Blazor.NodeRenderFragment Content;
            public Microsoft.AspNetCore.Components.IComponent comp;
            public ChildContentInvoker2(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp) {
                this.Content = content;
                this.comp = comp;
            }
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
                this.Content.Invoke(this.comp, tb, 0);
            }
        }
        /// <summary>
        /// Same frame layout as MudItemRenderer3: MudItem at index, attributes from index+1, then
        /// ChildContent. Only the constructor takes content first and attributes second.
        /// </summary>
        internal sealed class MudItemWithContent2 {
            public Fun.Blazor.NodeRenderFragment Content;
            public Fun.Blazor.AttrRenderFragment attributes;
            public MudItemWithContent2(Fun.Blazor.NodeRenderFragment content, Fun.Blazor.AttrRenderFragment attributes) {
                this.Content = content;
                this.attributes = attributes;
            }
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudBlazor.MudItem>(index);
                int next = this.attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new AnalysisFragments.ChildContentInvoker2(this.Content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }
        internal sealed partial class FragmentSequence2 {
            /// <summary>
            /// The node fragments held as one sequence.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments;
            public FragmentSequence2(System.Collections.Generic.IEnumerable<Fun.Blazor.NodeRenderFragment> fragments) {
                this.fragments = fragments;
            }
        }
        internal sealed partial class ComponentRenderer2 {
            /// <summary>
            /// A node fragment paired with an optional component; the option is None when no
            /// component is set.
            /// </summary>
            public Fun.Blazor.NodeRenderFragment fragment;
            public Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;
        }
    }
}
