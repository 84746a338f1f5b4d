/*
 * Renders the configuration editor for a duplicate-tool widget as hand-built Blazor render
 * fragments. A keyed DIComponent runs a render function that parses the stored JSON config,
 * falling back to a default when parsing fails. That function wraps the config in an adaptive form
 * and stores a JSON getter back on the props. Inside a div, the adaptive file-loading state and
 * the value/setter pair of one optional-string form field are bound into a MudAutocomplete. Its
 * attributes are added by a chain of small fragment classes, each writing one attribute and
 * returning the next sequence number.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using System.Text.Json;
using LanriNor.Client.Components;
namespace ToolDuploColumns
{
    using LanriNor.Client.Process.ToolDuplo;
    static partial class ConfigFormRenderers
    {
        /// <summary>
        /// Supplies autocomplete suggestions from the current loading state. Only the Reloading and
        /// Loaded states carry a usable list; every other state yields an empty list, so the
        /// dropdown shows nothing until files arrive. Results are wrapped in an already-completed
        /// task because the search delegate must be asynchronous.
        /// </summary>
        internal static Task<IEnumerable<string>> FilterFiles(LoadingState<FSharpList<string>> files, string q)
        {
            FSharpOption<FSharpList<string>> f00;
            switch (files)
            {
                case LoadingState<FSharpList<string>>.Reloading reloading: f00 = FSharpOption<FSharpList<string>>.Some(reloading.Item); break;
                case LoadingState<FSharpList<string>>.Loaded loaded: f00 = FSharpOption<FSharpList<string>>.Some(loaded.Item); break;
                // A null FSharpOption is F#'s None, so the fallback two lines below picks the
                // empty list.
                default: f00 = null; break;
            }
            FSharpOption<FSharpList<string>> l0 = f00;
            FSharpList<string> l1 = FSharpList<string>.Empty;
            FSharpOption<FSharpList<string>> l2 = l0;
            FSharpList<string> l3;
            l3 = (l2 == null ? l1 : l2.Value);
            FSharpList<string> items = l3;
            // A null or empty query returns every file unfiltered, e.g. when the autocomplete
            // opens before anything is typed.
            if (string.IsNullOrEmpty(q))
            {
                return Task.FromResult<IEnumerable<string>>(items);
            }
            // SeqModule.Filter is lazy, so the containment test runs when the autocomplete
            // enumerates the results, not here.
            return System.Threading.Tasks.Task.FromResult<IEnumerable<string>>(SeqModule.Filter<string>(new ConfigFormRenderers.ContainsFilter(q), items));
        }
        internal sealed class KeyFragment
        {
            public string Key;
            public KeyFragment(string key)
            {
                this.Key = key;
            }
            /// <summary>
            /// Setting a key writes no attribute frame and uses no sequence number, so the incoming
            /// index is returned unchanged.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }
        internal sealed class ConfigJsonProvider : FSharpFunc<Unit, string>
        {
            public AdaptiveForm<ToolDuploWidgetConfig, string> configForm;
            internal ConfigJsonProvider(AdaptiveForm<ToolDuploWidgetConfig, string> configForm)
            {
                this.configForm = configForm;
            }
            /// <summary>
            /// The form value is read at call time, not at construction, so the JSON reflects every
            /// edit made since the form was created.
            /// </summary>
            public override string Invoke(Unit unitVar0)
            {
                return JsonSerializer.Serialize<ToolDuploWidgetConfig>(configForm.GetValue(), AppHttpClientExtensions.jsonOptions);
            }
        }
        internal sealed class ValueAttributeFragment
        {
            public string Value;
            public ValueAttributeFragment(string value)
            {
                this.Value = value;
            }
            /// <summary>
            /// Innermost link of the attribute chain; it writes Value at the given index and hands
            /// index + 1 to the next link.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", Value);
                index = index + 1;
                return index;
            }
        }
        internal sealed class ValueChangedHandler
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;
            public ValueChangedHandler(FSharpFunc<FSharpOption<string>, Unit> setV)
            {
                this.setV = setV;
            }
            /// <summary>
            /// Null or empty input text maps to None (F# None is null) and any other text maps to
            /// Some(text). Clearing the box therefore unsets the field rather than storing an empty
            /// string.
            /// </summary>
            internal void Invoke(string delegateArg0)
            {
                FSharpChoice<Unit, string> f0;
                if (string.IsNullOrEmpty(delegateArg0))
                {
                    f0 = FSharpChoice<Unit, string>.NewChoice1Of2(null);
                }
                else
                {
                    f0 = FSharpChoice<Unit, string>.NewChoice2Of2(delegateArg0);
                }
                FSharpChoice<Unit, string> l0 = f0;
                if (l0 is FSharpChoice<Unit, string>.Choice1Of2)
                {
                    setV.Invoke(null);
                    return;
                }
                string v = delegateArg0;
                setV.Invoke(FSharpOption<string>.Some(v));
            }
        }
        internal sealed class ValueChangedFragment
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;
            public AttrRenderFragment render;
            public ValueChangedFragment(FSharpFunc<FSharpOption<string>, Unit> setV, AttrRenderFragment render)
            {
                this.setV = setV;
                this.render = render;
            }
            /// <summary>
            /// Runs the inner fragment first so its attributes keep their lower sequence numbers,
            /// then adds ValueChanged at the index it returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int l0 = render.Invoke(comp, builder, index);
                // EventCallback.Factory.Create with the component as receiver makes Blazor
                // re-render that component after the callback runs.
                builder.AddAttribute(l0, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ConfigFormRenderers.ValueChangedHandler(setV).Invoke)));
                int index2 = l0 + 1;
                return index2;
            }
        }
        internal sealed class LabelFragment
        {
            public AttrRenderFragment render;
            public string Label;
            public LabelFragment(AttrRenderFragment render, string label)
            {
                this.render = render;
                this.Label = label;
            }
            /// <summary>
            /// Same wrapping pattern: inner attributes first, then Label at the next index,
            /// returning one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int l0 = render.Invoke(comp, builder, index);
                builder.AddAttribute(l0, "Label", Label);
                int index2 = l0 + 1;
                return index2;
            }
        }
        internal sealed class ClearableFragment
        {
            public AttrRenderFragment render;
            public ClearableFragment(AttrRenderFragment render)
            {
                this.render = render;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int l0 = render.Invoke(comp, builder, index);
                builder.AddAttribute(l0, "Clearable", true);
                int index2 = l0 + 1;
                return index2;
            }
        }
        internal sealed class ClearButtonHandler
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;
            public ClearButtonHandler(FSharpFunc<FSharpOption<string>, Unit> setV)
            {
                this.setV = setV;
            }
            /// <summary>
            /// The mouse event details are ignored; any click on the clear button unsets the field
            /// by passing None.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                setV.Invoke(null);
            }
        }
        internal sealed class ClearButtonFragment
        {
            public FSharpFunc<FSharpOption<string>, Unit> setV;
            public AttrRenderFragment render;
            public ClearButtonFragment(FSharpFunc<FSharpOption<string>, Unit> setV, AttrRenderFragment render)
            {
                this.setV = setV;
                this.render = render;
            }
            /// <summary>
            /// Outermost attribute link; it adds OnClearButtonClick after everything the wrapped
            /// chain wrote.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int l0 = render.Invoke(comp, builder, index);
                builder.AddAttribute(l0, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ConfigFormRenderers.ClearButtonHandler(setV).Invoke)));
                int index2 = l0 + 1;
                return index2;
            }
        }
        internal sealed class ContainsFilter : FSharpFunc<string, bool>
        {
            public string Query;
            internal ContainsFilter(string query)
            {
                this.Query = query;
            }
            /// <summary>
            /// Uses ordinal, case-insensitive containment, so the query "dup" matches
            /// "Presets/DUP_rules.json".
            /// </summary>
            public override bool Invoke(string x)
            {
                return x.Contains(Query, StringComparison.OrdinalIgnoreCase);
            }
        }
        internal sealed class FileSearchHandler
        {
            public LoadingState<FSharpList<string>> files;
            public FileSearchHandler(LoadingState<FSharpList<string>> files)
            {
                this.files = files;
            }
            /// <summary>
            /// The file list is captured at construction, so each new loading state needs a new
            /// handler for searches to see fresh data.
            /// </summary>
            internal Task<IEnumerable<string>> Invoke(string delegateArg0)
            {
                return ConfigFormRenderers.FilterFiles(files, delegateArg0);
            }
        }
        internal sealed class AutocompleteFragment
        {
            public I18n i18n;
            public LoadingState<FSharpList<string>> files;
            public FSharpOption<string> SelectedValue;
            public FSharpFunc<FSharpOption<string>, Unit> setV;
            public AutocompleteFragment(I18n i18n, LoadingState<FSharpList<string>> files, FSharpOption<string> selectedValue, FSharpFunc<FSharpOption<string>, Unit> setV)
            {
                this.i18n = i18n;
                this.files = files;
                this.SelectedValue = selectedValue;
                this.setV = setV;
            }
            /// <summary>
            /// Builds the attribute chain from the inside out, so when invoked the attributes are
            /// written in this order: Value, ValueChanged, Label, Clearable, OnClearButtonClick,
            /// then SearchFunc. Worked example with index 0: the component opens at 0, the
            /// attributes take 1 through 6, and 7 is returned for the caller's next frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudAutocomplete<string>>(index);
                int l4;
                int index2 = index + 1;
                // An unset field (None) becomes a null Value, which shows an empty input.
                string x3 = Microsoft.FSharp.Core.Operators.DefaultArg<string>(SelectedValue, null);
                var li71 = new ConfigFormRenderers.ValueAttributeFragment(x3);
                AttrRenderFragment l0 = new AttrRenderFragment(li71.Invoke);
                AttrRenderFragment render5 = l0;
                var li72 = new ConfigFormRenderers.ValueChangedFragment(setV, render5);
                AttrRenderFragment l1 = new AttrRenderFragment(li72.Invoke);
                AttrRenderFragment render3 = l1;
                // The variable is reused here to hold the translated label text; the Value
                // fragment has already captured the earlier value.
                x3 = i18n.tran("Widgets.DuplicatesManager.PresettingFileForAutoRun", new Object[] { });
                var li73 = new ConfigFormRenderers.LabelFragment(render3, x3);
                AttrRenderFragment l2 = new AttrRenderFragment(li73.Invoke);
                AttrRenderFragment render2 = l2;
                var li74 = new ConfigFormRenderers.ClearableFragment(render2);
                AttrRenderFragment l3 = new AttrRenderFragment(li74.Invoke);
                AttrRenderFragment render1 = l3;
                var li75 = new ConfigFormRenderers.ClearButtonFragment(setV, render1);
                AttrRenderFragment l5 = new AttrRenderFragment(li75.Invoke);
                // MudBlazor 7's SearchFunc takes the text and a cancellation token.
                Func<string, Task<IEnumerable<string>>> search = new Func<string, Task<IEnumerable<string>>>(new ConfigFormRenderers.FileSearchHandler(files).Invoke);
                // The cancellation token is dropped, and the file filter always finishes
                // synchronously.
                var T = new Func<string, System.Threading.CancellationToken, Task<IEnumerable<string>>>((text, _) => search(text));
                int index3 = l5.Invoke(comp, builder, index2);
                builder.AddAttribute(index3, "SearchFunc", T);
                l4 = index3 + 1;
                // All attributes must be added before CloseComponent, which is why SearchFunc is
                // added after the chain has run.
                builder.CloseComponent();
                return l4;
            }
        }
        internal static class EmptyFragment
        {
            /// <summary>
            /// A no-op fragment that writes nothing and passes the sequence number through
            /// unchanged.
            /// </summary>
            internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
            {
                return i;
            }
        }
        internal sealed class SequenceFragment
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;
            public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }
            /// <summary>
            /// Renders the two fragments back to back, feeding the index returned by the first into
            /// the second so their sequence numbers do not overlap.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int index2 = render1.Invoke(comp, builder, index);
                int index3 = render2.Invoke(comp, builder, index2);
                return index3;
            }
        }
        internal sealed class SequenceBuilder : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;
            internal SequenceBuilder(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }
            /// <summary>
            /// Curried form of SequenceFragment: the first fragment is fixed and the second is
            /// supplied later.
            /// </summary>
            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new ConfigFormRenderers.SequenceFragment(render1, render2).Invoke);
            }
        }
        internal sealed class AdaptiveMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;
            internal AdaptiveMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                this.Source = source;
            }
            /// <summary>
            /// Maps the adaptive source so that each of its values is rendered after the fixed
            /// render1. The result changes whenever Source changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ConfigFormRenderers.SequenceBuilder(render1), Source);
            }
        }
        internal sealed partial class AutocompleteBinder : FSharpFunc<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Holds the translator and the file-loading state captured when the outer bind fires.
            /// A new instance is created for each loading state.
            /// </summary>
            public I18n i18n;
            public LoadingState<FSharpList<string>> files;
            internal AutocompleteBinder(I18n i18n, LoadingState<FSharpList<string>> files)
            {
                this.i18n = i18n;
                this.files = files;
            }
        }
        internal sealed class AutocompleteAdaptiveBinder : FSharpFunc<LoadingState<FSharpList<string>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public I18n i18n;
            public AdaptiveForm<ToolDuploWidgetConfig, string> configForm;
            internal AutocompleteAdaptiveBinder(I18n i18n, AdaptiveForm<ToolDuploWidgetConfig, string> configForm)
            {
                this.i18n = i18n;
                this.configForm = configForm;
            }
            /// <summary>
            /// An inner bind over the form field's adaptive value/setter pair, rebuilt each time
            /// the file-loading state changes. The field is selected by an F# quotation,
            /// deserialized here and converted to a LINQ lambda because UseField takes an
            /// expression.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<string>> files)
            {
                return AValModule.bind<Tuple<FSharpOption<string>, FSharpFunc<FSharpOption<string>, Unit>>, NodeRenderFragment>(new ConfigFormRenderers.AutocompleteBinder(i18n, files), configForm.UseField<FSharpOption<string>>(LeafExpressionConverter.QuotationToLambdaExpression<Func<ToolDuploWidgetConfig, FSharpOption<string>>>(FSharpExpr.Cast<Func<ToolDuploWidgetConfig, FSharpOption<string>>>(FSharpExpr.Deserialize40(typeof(ConfigFormRenderers), new Type[] { typeof(ToolDuploWidgetConfig), typeof(Func<,>), typeof(FSharpOption<>), typeof(string), typeof(Tuple<,>), typeof(Tuple<,,,,>), typeof(int) }, new Type[] { }, new FSharpExpr[] { }, new byte[] { 1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 24, 80, 114, 101, 115, 101, 116, 116, 105, 110, 103, 70, 105, 108, 101, 70, 111, 114, 65, 117, 116, 111, 82, 117, 110, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 87, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 46, 80, 114, 111, 99, 101, 115, 115, 92, 84, 111, 111, 108, 68, 117, 112, 108, 111, 92, 67, 111, 110, 102, 105, 103, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 29, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 54, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 29, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 91, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0 })))));
            }
        }
        internal sealed class DivContainer
        {
            public IComponentHook hook;
            public I18n i18n;
            public AdaptiveForm<ToolDuploWidgetConfig, string> configForm;
            public DivContainer(IComponentHook hook, I18n i18n, AdaptiveForm<ToolDuploWidgetConfig, string> configForm)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.configForm = configForm;
            }
            /// <summary>
            /// Opens a div and renders the adaptive autocomplete inside it. It returns the index
            /// produced by the inner content, so the closing element consumes no sequence number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                int l0;
                int index2 = index + 1;
                // The presettings hook yields an adaptive loading state, which is bound to the
                // autocomplete binder. adapt.Run turns the resulting adaptive fragment into a
                // component that re-renders when either the loading state or the field changes.
                l0 = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpList<string>>, NodeRenderFragment>(new ConfigFormRenderers.AutocompleteAdaptiveBinder(i18n, configForm), Hooks_AppBasic.ToolPresettingsHook(hook, null))).Invoke(comp, builder, index2);
                builder.CloseElement();
                return l0;
            }
        }
        internal sealed class WidgetConfigRenderFn : FSharpFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>
        {
            public WidgetConfigViewProp props;
            internal WidgetConfigRenderFn(WidgetConfigViewProp props)
            {
                this.props = props;
            }
            /// <summary>
            /// Parses props.Config; on any parse error it falls back to a config built with null,
            /// and no error is surfaced. The form is created through the hook so it lives with the
            /// DIComponent.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore> x)
            {
                IComponentHook hook = x.Item1;
                // .Value unwraps the adaptive i18n value once, so a later language change does not
                // update this captured translator.
                I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                ToolDuploWidgetConfig config;
                FSharpOption<ToolDuploWidgetConfig> l0;
                FSharpResult<ToolDuploWidgetConfig, string> r0 = AppHttpClientExtensions.fromJson<ToolDuploWidgetConfig>(props.Config);
                FSharpResult<ToolDuploWidgetConfig, string> l1 = r0;
                FSharpOption<ToolDuploWidgetConfig> l2;
                if (l1.IsError)
                {
                    l2 = null!;
                }
                else
                {
                    l2 = FSharpOption<ToolDuploWidgetConfig>.Some(l1.ResultValue);
                }
                l0 = l2;
                ToolDuploWidgetConfig f63 = new ToolDuploWidgetConfig(null);
                ToolDuploWidgetConfig l3;
                l3 = (l0 == null ? f63 : l0.Value);
                config = l3;
                AdaptiveForm<ToolDuploWidgetConfig, string> configForm = AdaptiveFormExtensions.UseAdaptiveForm<ToolDuploWidgetConfig, string>(hook, config);
                // Mutates the shared props so the host can pull the edited config as JSON at any
                // later time by invoking GetConfig.
                props.GetConfig = new ConfigFormRenderers.ConfigJsonProvider(configForm);
                return Task.FromResult(new NodeRenderFragment(new ConfigFormRenderers.DivContainer(hook, i18n, configForm).Invoke));
            }
        }
        internal sealed class DIComponentRenderer
        {
            public WidgetConfigViewProp props;
            public DIComponentRenderer(WidgetConfigViewProp props)
            {
                this.props = props;
            }
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                int l3;
                int index2 = index + 1;
                // A fresh Guid gives the component a different key on every render of this
                // fragment. Blazor's diff therefore creates a new instance, with a newly parsed
                // form, instead of reusing the previous one.
                string x3 = "DIComponent-" + global::System.Guid.NewGuid().ToString();
                var li71 = new ConfigFormRenderers.KeyFragment(x3);
                AttrRenderFragment l0 = new AttrRenderFragment(li71.Invoke);
                int index3 = l0.Invoke(comp, builder, index2);
                builder.AddAttribute(index3, "RenderFn", new ConfigFormRenderers.WidgetConfigRenderFn(props));
                int index4 = index3 + 1;
                // IsStatic false keeps the DIComponent responsive to re-renders rather than
                // rendering once.
                builder.AddAttribute(index4, "IsStatic", false);
                l3 = index4 + 1;
                builder.CloseComponent();
                return l3;
            }
        }
    }
}
