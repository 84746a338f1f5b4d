/*
 * Builds, as closure objects, a Blazor render tree for picking one tool list. A host places a
 * keyed DIComponent whose render function receives a component hook and a ToolApi, creates a
 * changeable selection that starts empty, and registers an after-render task holding that
 * selection. When disabled, the adaptive node is only the selected list's Identity text; otherwise
 * it is an Autocomplete inside a MudFocusTrap, rebuilt whenever the selection changes. Each
 * fragment writer takes the next free sequence number, writes its frames and returns the next free
 * one, so wrappers can be chained. Picking an entry stores the selection in a transaction and then
 * reports the list number through an optional callback, and two OData filter writers for the Nr
 * and Ident fields sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query.DslCE;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using static LanriNor.Client.Components.ToolList.QuickSearchModule;
using FSharpOperators = Microsoft.FSharp.Core.Operators;

namespace RenderFragments {
    internal static partial class RenderHelpers {
        /// <summary>
        /// Sets the key on the component opened just before it, so it must run directly after
        /// OpenComponent. A key takes no sequence number, so Invoke hands back the index it
        /// received: called with 1, it returns 1 and the next attribute also uses 1.
        /// </summary>
        [Serializable]
        internal sealed class KeyedFragment {
            public string Key;

            public KeyedFragment(string key) {
                Key = key;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Writes an equality filter comparing the Nr property with Number. getExpressionName turns
        /// the x =&gt; x.Nr lambda into the field name. The filter function that Builder.EQ returns
        /// is applied straight to the caller's StringBuilder, so its text is appended there.
        /// </summary>
        [Serializable]
        internal sealed class NumericFilterWriter {
            public int Number;
            public ODataAndFilterBuilder<ToolListBrief> Builder;

            public NumericFilterWriter(int number, ODataAndFilterBuilder<ToolListBrief> builder) {
                Number = number;
                Builder = builder;
            }

            internal StringBuilder Invoke(StringBuilder sb) {
                Expression<Func<ToolListBrief, int>> selector = x => x.Nr;
                string name = Fun.OData.Query.Internal.Utils.getExpressionName(selector);
                return Builder.EQ(Fun.OData.Query.DslCE.Internal.emptyFilterCombinator, name, Number).Invoke(sb);
            }
        }

        /// <summary>
        /// Replaces the selection held in the changeable value with Selection; the null it returns
        /// is how F# represents unit. It opens no transaction itself, unlike SelectionSetter, which
        /// runs the equivalent SetSelectionTransaction through transact.
        /// </summary>
        [Serializable]
        internal sealed class SetSelectedToolAction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList;
            public FSharpOption<ToolListBrief> Selection;

            internal SetSelectedToolAction(ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList, FSharpOption<ToolListBrief> selection) {
                this.selectedToolList = selectedToolList;
                Selection = selection;
            }

            public override Unit Invoke(Unit unitVar0) {
                selectedToolList.Value = Selection;
                return null;
            }
        }

        [Serializable]
        internal sealed partial class LoadToolListAfterRender : FSharpFunc<Unit, Task> {
            /// <summary>
            /// The after-render task holds the optional list number, the API and the changeable
            /// selection that ToolListRenderFactory's node reads, so a value stored into
            /// selectedToolList reaches the rendered text or Autocomplete.
            /// </summary>
            public FSharpOption<int> toolListNr;
            public ToolApi toolApi;
            public ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList;

            internal LoadToolListAfterRender(FSharpOption<int> toolListNr, ToolApi toolApi, ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList) {
                this.toolListNr = toolListNr;
                this.toolApi = toolApi;
                this.selectedToolList = selectedToolList;
            }
        }

        /// <summary>
        /// Emits Content as one content frame at the given sequence and returns the next number, so
        /// index 4 yields 5.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragment {
            public object Content;

            public ContentFragment(object content) {
                Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Maps the current selection to a constant text node: the Identity of the chosen list, or
        /// an empty string when the option is None, which is null in F#. It keeps no state, so the
        /// shared Instance serves every disabled picker; as a bind target it runs again each time
        /// the selection changes.
        /// </summary>
        [Serializable]
        internal sealed class ToolNameRenderer : FSharpFunc<FSharpOption<ToolListBrief>, IAdaptiveValue<NodeRenderFragment>> {
            internal ToolNameRenderer() {
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<ToolListBrief> toolList) {
                object text = toolList != null ? toolList.Value.Identity : string.Empty;
                return AValModule.constant(new NodeRenderFragment(new ContentFragment(text).Invoke));
            }

            internal static readonly ToolNameRenderer Instance = new ToolNameRenderer();
        }

        /// <summary>
        /// Writes three attributes for the MudFocusTrap: an inline width style, the Disabled flag
        /// and DefaultFocus set to the first child. It uses three sequence numbers, so index 1
        /// returns 4. ToolListRenderFactory builds it only in its enabled branch, so Disabled is
        /// false there.
        /// </summary>
        [Serializable]
        internal sealed class FullWidthStyle {
            public bool Disabled;
            public bool fullwidth;

            public FullWidthStyle(bool disabled, bool fullwidth) {
                Disabled = disabled;
                this.fullwidth = fullwidth;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                // The pooled builder is turned into a string before finally hands it back to the
                // pool. With fullwidth true the style is "width: 100%; ", otherwise "width: unset;
                // ".
                StringBuilder sb = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    string width = fullwidth ? "100%" : "unset";
                    builder.AddAttribute(index, "style", sb.Append("width").Append(": ").Append(width).Append("; ").ToString());
                } finally {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(sb);
                }
                builder.AddAttribute(index + 1, "Disabled", Disabled);
                builder.AddAttribute(index + 2, "DefaultFocus", (object)DefaultFocus.FirstChild);
                return index + 3;
            }
        }

        /// <summary>
        /// Innermost link of the Autocomplete attribute chain: it writes Disabled and Variant at
        /// index and index + 1 and returns index + 2.
        /// </summary>
        [Serializable]
        internal sealed class DisabledVariantAttributes {
            public bool Disabled;
            public Variant Variant;

            public DisabledVariantAttributes(bool disabled, Variant variant) {
                Disabled = disabled;
                Variant = variant;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Disabled", Disabled);
                builder.AddAttribute(index + 1, "Variant", (object)Variant);
                return index + 2;
            }
        }

        /// <summary>
        /// The wrapper classes that follow share one order: the wrapped fragment runs first and
        /// reports where it stopped, then the wrapper adds its own attribute at that number and
        /// returns one past it. As a result, attributes appear in the frame list innermost first.
        /// </summary>
        [Serializable]
        internal sealed class FullWidthAttribute {
            public bool fullwidth;
            public AttrRenderFragment render;

            public FullWidthAttribute(bool fullwidth, AttrRenderFragment render) {
                this.fullwidth = fullwidth;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "FullWidth", fullwidth);
                return next + 1;
            }
        }

        /// <summary>
        /// Sets AutoFocus to true in every case; no picker option controls it.
        /// </summary>
        [Serializable]
        internal sealed class AutoFocusAttribute {
            public AttrRenderFragment render;

            public AutoFocusAttribute(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "AutoFocus", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Margin arrives already resolved; ToolAutocompleteComponent substitutes Margin.Normal
        /// when no margin was given.
        /// </summary>
        [Serializable]
        internal sealed class MarginAttribute {
            public AttrRenderFragment render;
            public Margin Margin;

            public MarginAttribute(AttrRenderFragment render, Margin margin) {
                this.render = render;
                Margin = margin;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)Margin);
                return next + 1;
            }
        }

        /// <summary>
        /// Holds the search text and the AND builder whose Operator is written before the contains
        /// clause.
        /// </summary>
        [Serializable]
        internal sealed class ContainsFilter {
            public string str;
            public ODataAndFilterBuilder<ToolListBrief> Builder;

            public ContainsFilter(string str, ODataAndFilterBuilder<ToolListBrief> builder) {
                this.str = str;
                Builder = builder;
            }

            /// <summary>
            /// This emits "&lt;op&gt;contains(&lt;field&gt;, '&lt;text&gt;')". Single quotes are
            /// doubled for OData before URL-encoding. For example, O'Brien becomes
            /// contains(Ident, 'O%27%27Brien').
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb) {
                // The field name is taken from the Ident property through the expression, so
                // renaming that property changes the emitted name.
                Expression<Func<ToolListBrief, string>> selector = x => x.Ident;
                string name = Fun.OData.Query.Internal.Utils.getExpressionName(selector);
                // A null search text returns after only the combinator has run, with no operator
                // and no contains clause added.
                if (str == null) {
                    return Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(sb);
                }
                return Fun.OData.Query.DslCE.Internal.emptyFilterCombinator.Invoke(sb).Append(Builder.Operator).Append("contains(").Append(name).Append(", '").Append(HttpUtility.UrlEncode(str.Replace("'", "''"))).Append("')");
            }
        }

        [Serializable]
        internal sealed partial class SearchToolsFunc : FSharpFunc<string, Task<IEnumerable<ToolListBrief>>> {
            /// <summary>
            /// Its only state is the ToolApi it searches through. ToolAutocompleteComponent creates
            /// a new instance on every render and passes it as SearchFunc.
            /// </summary>
            public ToolApi toolApi;

            internal SearchToolsFunc(ToolApi toolApi) {
                this.toolApi = toolApi;
            }
        }

        /// <summary>
        /// Passes the search function through as the SearchFunc parameter. The cast to object
        /// selects the general AddAttribute overload, because an F# function is not a delegate.
        /// </summary>
        [Serializable]
        internal sealed class SearchFuncAttribute {
            public AttrRenderFragment render;
            public FSharpFunc<string, Task<IEnumerable<ToolListBrief>>> SearchFunc;

            public SearchFuncAttribute(AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<ToolListBrief>>> searchFunc) {
                this.render = render;
                SearchFunc = searchFunc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "SearchFunc", (object)SearchFunc);
                return next + 1;
            }
        }

        /// <summary>
        /// Supplies the text shown for each entry, which is the list's Identity. It keeps no state,
        /// so the one shared Instance is reused.
        /// </summary>
        [Serializable]
        internal sealed class ToolNameSelector : FSharpFunc<ToolListBrief, string> {
            internal ToolNameSelector() {
            }

            public override string Invoke(ToolListBrief x) {
                return x.Identity;
            }

            internal static readonly ToolNameSelector Instance = new ToolNameSelector();
        }

        /// <summary>
        /// Adds ToStringFunc, which the Autocomplete receives for turning each ToolListBrief into
        /// text; ToolAutocompleteComponent passes ToolNameSelector here.
        /// </summary>
        [Serializable]
        internal sealed class ToStringFuncAttribute {
            public AttrRenderFragment render;
            public FSharpFunc<ToolListBrief, string> ToStringFunc;

            public ToStringFuncAttribute(AttrRenderFragment render, FSharpFunc<ToolListBrief, string> toStringFunc) {
                this.render = render;
                ToStringFunc = toStringFunc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "ToStringFunc", (object)ToStringFunc);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the current selection as Value. The option is passed as it is, so None reaches the
        /// component as null.
        /// </summary>
        [Serializable]
        internal sealed class ValueAttribute {
            public FSharpOption<ToolListBrief> Value;
            public AttrRenderFragment render;

            public ValueAttribute(FSharpOption<ToolListBrief> value, AttrRenderFragment render) {
                Value = value;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)Value);
                return next + 1;
            }
        }

        /// <summary>
        /// Runs when the Autocomplete reports a new value. setV stores it first, and onSelect then
        /// gets the list's Number only if both the value and the callback are present. Picking a
        /// list with Number 7 calls setV with that list and then onSelect(7). Clearing the field
        /// calls setV(None) and skips onSelect.
        /// </summary>
        [Serializable]
        internal sealed class SelectionChangedHandler {
            public FSharpOption<FSharpFunc<int, Unit>> onSelect;
            public FSharpFunc<FSharpOption<ToolListBrief>, Unit> setV;

            public SelectionChangedHandler(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpFunc<FSharpOption<ToolListBrief>, Unit> setV) {
                this.onSelect = onSelect;
                this.setV = setV;
            }

            internal void Invoke(FSharpOption<ToolListBrief> toolList) {
                setV.Invoke(toolList);
                if (toolList != null && onSelect != null) {
                    onSelect.Value.Invoke(toolList.Value.Number);
                }
            }
        }

        /// <summary>
        /// Renders one Autocomplete&lt;ToolListBrief&gt; from a snapshot of the current value and
        /// its setter. With index 0, the component opens at 0, Disabled and Variant take 1 and 2,
        /// FullWidth 3, AutoFocus 4, Margin 5, SearchFunc 6, ToStringFunc 7, Value 8 and
        /// ValueChanged 9, and 10 is returned.
        /// </summary>
        [Serializable]
        internal sealed class ToolAutocompleteComponent {
            public FSharpOption<FSharpFunc<int, Unit>> onSelect;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> margin;
            public ToolApi toolApi;
            public bool Disabled;
            public bool fullwidth;
            public FSharpOption<ToolListBrief> Value;
            public FSharpFunc<FSharpOption<ToolListBrief>, Unit> setV;

            public ToolAutocompleteComponent(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<Variant> variant, FSharpOption<Margin> margin, ToolApi toolApi, bool disabled, bool fullwidth, FSharpOption<ToolListBrief> value, FSharpFunc<FSharpOption<ToolListBrief>, Unit> setV) {
                this.onSelect = onSelect;
                this.variant = variant;
                this.margin = margin;
                this.toolApi = toolApi;
                Disabled = disabled;
                this.fullwidth = fullwidth;
                Value = value;
                this.setV = setV;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<Autocomplete<ToolListBrief>>(index);
                // Options that were not given fall back to Variant.Text here and to Margin.Normal
                // further down.
                Variant variantValue = FSharpOperators.DefaultArg(variant, Variant.Text);
                AttrRenderFragment attributes = new AttrRenderFragment(new DisabledVariantAttributes(Disabled, variantValue).Invoke);
                attributes = new AttrRenderFragment(new FullWidthAttribute(fullwidth, attributes).Invoke);
                attributes = new AttrRenderFragment(new AutoFocusAttribute(attributes).Invoke);
                Margin marginValue = FSharpOperators.DefaultArg(margin, Margin.Normal);
                attributes = new AttrRenderFragment(new MarginAttribute(attributes, marginValue).Invoke);
                FSharpFunc<string, Task<IEnumerable<ToolListBrief>>> searchFunc = new SearchToolsFunc(toolApi);
                attributes = new AttrRenderFragment(new SearchFuncAttribute(attributes, searchFunc).Invoke);
                FSharpFunc<ToolListBrief, string> toStringFunc = ToolNameSelector.Instance;
                attributes = new AttrRenderFragment(new ToStringFuncAttribute(attributes, toStringFunc).Invoke);
                attributes = new AttrRenderFragment(new ValueAttribute(Value, attributes).Invoke);
                // The chain starts at index + 1 because index itself was used by OpenComponent.
                int next = attributes.Invoke(comp, builder, index + 1);
                // comp is the callback's receiver, so Blazor dispatches the event through the
                // outer component. The handler is wrapped in an Action so the factory can build a
                // typed EventCallback for the optional value.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<ToolListBrief>>(comp, new Action<FSharpOption<ToolListBrief>>(new SelectionChangedHandler(onSelect, setV).Invoke)));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Bind target for the enabled picker. It receives the current value paired with its setter
        /// and returns a constant node for that snapshot, so the Autocomplete is rebuilt only when
        /// the bound selection changes.
        /// </summary>
        [Serializable]
        internal sealed class ToolAutocompleteRenderer : FSharpFunc<Tuple<FSharpOption<ToolListBrief>, FSharpFunc<FSharpOption<ToolListBrief>, Unit>>, IAdaptiveValue<NodeRenderFragment>> {
            public FSharpOption<FSharpFunc<int, Unit>> onSelect;
            public FSharpOption<Variant> variant;
            public FSharpOption<Margin> margin;
            public ToolApi toolApi;
            public bool Disabled;
            public bool fullwidth;

            internal ToolAutocompleteRenderer(FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<Variant> variant, FSharpOption<Margin> margin, ToolApi toolApi, bool disabled, bool fullwidth) {
                this.onSelect = onSelect;
                this.variant = variant;
                this.margin = margin;
                this.toolApi = toolApi;
                Disabled = disabled;
                this.fullwidth = fullwidth;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpOption<ToolListBrief>, FSharpFunc<FSharpOption<ToolListBrief>, Unit>> state) {
                FSharpOption<ToolListBrief> value = state.Item1;
                FSharpFunc<FSharpOption<ToolListBrief>, Unit> setValue = state.Item2;
                return AValModule.constant(new NodeRenderFragment(new ToolAutocompleteComponent(onSelect, variant, margin, toolApi, Disabled, fullwidth, value, setValue).Invoke));
            }
        }

        /// <summary>
        /// Carries the assignment that SelectionSetter runs inside transact.
        /// </summary>
        [Serializable]
        internal sealed class SetSelectionTransaction : FSharpFunc<Unit, Unit> {
            public ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList;
            public FSharpOption<ToolListBrief> selection;

            internal SetSelectionTransaction(ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList, FSharpOption<ToolListBrief> selection) {
                this.selectedToolList = selectedToolList;
                this.selection = selection;
            }

            public override Unit Invoke(Unit unitVar0) {
                selectedToolList.Value = selection;
                return null;
            }
        }

        /// <summary>
        /// Setter given to the Autocomplete. Each call runs SetSelectionTransaction through
        /// transact, so the new value is committed within an adaptive transaction and the nodes
        /// bound to selectedToolList see the change.
        /// </summary>
        [Serializable]
        internal sealed class SelectionSetter : FSharpFunc<FSharpOption<ToolListBrief>, Unit> {
            public ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList;

            internal SelectionSetter(ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList) {
                this.selectedToolList = selectedToolList;
            }

            public override Unit Invoke(FSharpOption<ToolListBrief> x) {
                return TransactionModule.transact(new SetSelectionTransaction(selectedToolList, x));
            }
        }

        /// <summary>
        /// Pairs each selection value with the same setter. Mapping it over selectedToolList gives
        /// a (value, setter) tuple that changes whenever the selection does.
        /// </summary>
        [Serializable]
        internal sealed class SelectionTupleFactory : FSharpFunc<FSharpOption<ToolListBrief>, Tuple<FSharpOption<ToolListBrief>, FSharpFunc<FSharpOption<ToolListBrief>, Unit>>> {
            public FSharpFunc<FSharpOption<ToolListBrief>, Unit> setValue;

            internal SelectionTupleFactory(FSharpFunc<FSharpOption<ToolListBrief>, Unit> setValue) {
                this.setValue = setValue;
            }

            public override Tuple<FSharpOption<ToolListBrief>, FSharpFunc<FSharpOption<ToolListBrief>, Unit>> Invoke(FSharpOption<ToolListBrief> x) {
                return new Tuple<FSharpOption<ToolListBrief>, FSharpFunc<FSharpOption<ToolListBrief>, Unit>>(x, setValue);
            }
        }

        /// <summary>
        /// Renders the wrapped node as MudFocusTrap's child content. It starts at sequence 0
        /// because child content is written as its own fragment. It passes the comp captured at
        /// construction, because a RenderFragment receives only the builder.
        /// </summary>
        [Serializable]
        internal sealed class ChildContentRenderer {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment content, IComponent comp) {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudFocusTrap, writes its attributes from index + 1 and adds ChildContent at the
        /// number they return. With index 0 and the three FullWidthStyle attributes, the attributes
        /// take 1 to 3, ChildContent takes 4, and 5 is returned.
        /// </summary>
        [Serializable]
        internal sealed class FocusTrapComponent {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public FocusTrapComponent(AttrRenderFragment attributes, NodeRenderFragment content) {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudFocusTrap>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Render function for the DIComponent. It receives the hook and the ToolApi, fills in
        /// defaults of not disabled and full width, and builds the node. Each call creates its own
        /// changeable selection starting at None, so calls never share a selection.
        /// </summary>
        [Serializable]
        internal sealed class ToolListRenderFactory : FSharpFunc<Tuple<IComponentHook, ToolApi>, Task<NodeRenderFragment>> {
            public FSharpOption<int> toolListNr;
            public FSharpOption<FSharpFunc<int, Unit>> onSelect;
            public FSharpOption<bool> disabled;
            public FSharpOption<Variant> variant;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<Margin> margin;

            internal ToolListRenderFactory(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<bool> fullwidth, FSharpOption<Margin> margin) {
                this.toolListNr = toolListNr;
                this.onSelect = onSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.fullwidth = fullwidth;
                this.margin = margin;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ToolApi> x) {
                IComponentHook hook = x.Item1;
                ToolApi toolApi = x.Item2;
                bool isDisabled = FSharpOperators.DefaultArg(disabled, false);
                bool isFullwidth = FSharpOperators.DefaultArg(fullwidth, true);
                ChangeableValue<FSharpOption<ToolListBrief>> selectedToolList = new ChangeableValue<FSharpOption<ToolListBrief>>(null);
                // Registered before the node is built and given the same changeable value the node
                // reads, so whatever the task stores there flows into what is shown.
                hook.AddFirstAfterRenderTask(new LoadToolListAfterRender(toolListNr, toolApi, selectedToolList));
                NodeRenderFragment node;
                // A disabled picker skips the Autocomplete and focus trap and shows only the
                // selected list's Identity text.
                if (isDisabled) {
                    node = DslAdaptive.adapt.Run(AValModule.bind(ToolNameRenderer.Instance, selectedToolList));
                } else {
                    AttrRenderFragment focusAttributes = new AttrRenderFragment(new FullWidthStyle(isDisabled, isFullwidth).Invoke);
                    ToolAutocompleteRenderer renderer = new ToolAutocompleteRenderer(onSelect, variant, margin, toolApi, isDisabled, isFullwidth);
                    FSharpFunc<FSharpOption<ToolListBrief>, Unit> setter = new SelectionSetter(selectedToolList);
                    // map pairs the selection with the setter, bind runs the renderer again on
                    // each change, and adapt turns the resulting adaptive value into a node
                    // fragment.
                    NodeRenderFragment autocomplete = DslAdaptive.adapt.Run(AValModule.bind(renderer, AValModule.map(new SelectionTupleFactory(setter), selectedToolList)));
                    node = new NodeRenderFragment(new FocusTrapComponent(focusAttributes, autocomplete).Invoke);
                }
                // The work here is synchronous, so the node is returned as an already completed
                // task.
                return Task.FromResult(node);
            }
        }

        /// <summary>
        /// Places a DIComponent keyed by a new GUID on each Invoke. Because the key differs from
        /// the one in the previous render, Blazor's diff treats it as a new component instance
        /// instead of updating the old one. With index 0, the component takes 0 and the key takes
        /// no number, so RenderFn is 1, IsStatic is 2 and 3 is returned.
        /// </summary>
        [Serializable]
        internal sealed class ToolListHostComponent {
            public FSharpOption<int> toolListNr;
            public FSharpOption<FSharpFunc<int, Unit>> onSelect;
            public FSharpOption<bool> disabled;
            public FSharpOption<Variant> variant;
            public FSharpOption<bool> fullwidth;
            public FSharpOption<Margin> margin;

            public ToolListHostComponent(FSharpOption<int> toolListNr, FSharpOption<FSharpFunc<int, Unit>> onSelect, FSharpOption<bool> disabled, FSharpOption<Variant> variant, FSharpOption<bool> fullwidth, FSharpOption<Margin> margin) {
                this.toolListNr = toolListNr;
                this.onSelect = onSelect;
                this.disabled = disabled;
                this.variant = variant;
                this.fullwidth = fullwidth;
                this.margin = margin;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, ToolApi>>>(index);
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeyedFragment(key).Invoke);
                int next = keyAttribute.Invoke(comp, builder, index + 1);
                // RenderFn gets a factory that carries the raw options; their defaults are filled
                // in only when the factory runs.
                builder.AddAttribute(next, "RenderFn", new ToolListRenderFactory(toolListNr, onSelect, disabled, variant, fullwidth, margin));
                builder.AddAttribute(next + 1, "IsStatic", (object)false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
