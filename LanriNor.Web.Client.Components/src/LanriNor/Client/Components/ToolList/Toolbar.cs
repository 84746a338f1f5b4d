/*
 * Builds a Blazor toolbar for a tool list out of chained render-fragment objects, including
 * fragments for two MudBlazor text fields whose placeholders come from translated column names.
 * Each attribute class first runs the fragment it wraps, then adds its own attribute at the
 * sequence number that fragment returned, so a chain writes its attributes in construction order
 * with consecutive numbers. An edit flows from a field's ValueChanged callback to a handler that
 * turns empty text into None, then to a map that replaces one field of ToolListFilter, and finally
 * to UpdateToolListFilter, which applies the map in a transaction on the share-store cell keyed
 * "toolist-ToolListsFilter". At the top, DIComponentRenderer mounts a keyed DIComponent whose
 * render function binds to the store's adaptive I18n value and rebuilds the labels when that value
 * changes.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Components.ToolList
{
    [AutoOpen]
    public static partial class Toolbar
    {
        public static NodeRenderFragment toolbar => global::d.o.Client.Components.ToolList.Toolbar.Content;

        /// <summary>
        /// Its type fixes the DIComponent's dependency tuple as hook, share store and system
        /// component, which is the same tuple DslRenderTask unpacks and DIComponentRenderer opens.
        /// </summary>
        internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>> ToolbarComponentBuilder =>
            global::d.o.Client.Components.ToolList.Toolbar.ComponentBuilder;

        /// <summary>
        /// This is the shared write path for every filter edit in this class. It looks up the share
        /// store through the hook, gets the filter cell seeded with ToolListFilter.DefaultValue,
        /// and applies map to the cell's current value. The search, tool-name and count handlers
        /// each pass a map that replaces exactly one field, so editing one field keeps the other
        /// two as they are.
        /// </summary>
        internal static Task<Unit> UpdateToolListFilter(IComponentHook hook, FSharpFunc<ToolListFilter, ToolListFilter> map)
        {
            IStoreManager storeManager = LanriNor.Client.Share.Hooks.GetShareStore(hook);
            // Every updater here passes this same key, so they all read and write one filter
            // value.
            ChangeableValue<ToolListFilter> filterValue = storeManager.CreateCVal("toolist-ToolListsFilter", ToolListFilter.DefaultValue);
            // FSharp.Data.Adaptive requires a changeable value to be set inside a transaction.
            // Dependents see the new filter once transact has committed.
            TransactionModule.transact(new ApplyFilterMap(map, filterValue));
            return Hooks.ChangeState(hook, null, FSharpOption<bool>.Some(true));
        }

        /// <summary>
        /// Maps null and "" to None, which F# represents as null, and maps any other text to Some
        /// of that text. Whitespace such as " " counts as text. Example: "" gives None, and "abc"
        /// gives Some "abc".
        /// </summary>
        internal static FSharpOption<string> NonEmptyToOption(string text)
        {
            return string.IsNullOrEmpty(text) ? null : FSharpOption<string>.Some(text);
        }

        /// <summary>
        /// Passing None clears the general search in the filter.
        /// </summary>
        internal static Task<Unit> SetSearchText(IComponentHook hook, FSharpOption<string> x)
        {
            return UpdateToolListFilter(hook, new SetSearchFilter(x));
        }

        /// <summary>
        /// Follows the same rule as NonEmptyToOption. ToolTextHandler uses it for the tool-name
        /// field.
        /// </summary>
        internal static FSharpOption<string> NonEmptyToOptionOrNull(string text)
        {
            return string.IsNullOrEmpty(text) ? null : FSharpOption<string>.Some(text);
        }

        /// <summary>
        /// Replaces only the tool-name search of the filter, through SetToolFilter and the shared
        /// update path.
        /// </summary>
        internal static Task<Unit> SetToolNameFilter(IComponentHook hook, FSharpOption<string> x)
        {
            return UpdateToolListFilter(hook, new SetToolFilter(x));
        }

        /// <summary>
        /// Sets a Blazor key on the component that was opened just before this fragment runs.
        /// </summary>
        internal sealed class KeyedFragment
        {
            public string Key;

            public KeyedFragment(string key)
            {
                Key = key;
            }

            /// <summary>
            /// SetKey adds no frame that takes a sequence number, so index is returned unchanged.
            /// It has to run while the component is open, which is why DIComponentRenderer calls it
            /// right after OpenComponent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        internal sealed partial class ApplyFilterMap : FSharpFunc<Unit, Unit>
        {
            public FSharpFunc<ToolListFilter, ToolListFilter> map;
            public ChangeableValue<ToolListFilter> @this;

            /// <summary>
            /// Runs inside transact. It reads the current filter, passes it through map and stores
            /// the result, so the map works on the value that is current at commit time.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                @this.Value = map.Invoke(@this.Value);
                return null;
            }
        }

        /// <summary>
        /// Turns a resource key into text in the current language, with no format arguments.
        /// I18nRenderer maps it over the tool-list column keys.
        /// </summary>
        internal sealed class ToolListTranslator : FSharpFunc<string, string>
        {
            public I18n i18n;

            internal ToolListTranslator(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key)
            {
                return i18n.tran(key, Array.Empty<object>());
            }
        }

        /// <summary>
        /// Does the same translation as ToolListTranslator. I18nRenderer applies it to the tool
        /// column keys.
        /// </summary>
        internal sealed class ToolTranslator : FSharpFunc<string, string>
        {
            public I18n i18n;

            internal ToolTranslator(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key)
            {
                return i18n.tran(key, Array.Empty<object>());
            }
        }

        internal sealed class TextAttributeFragment
        {
            public string generalLabel;

            public TextAttributeFragment(string generalLabel)
            {
                this.generalLabel = generalLabel;
            }

            /// <summary>
            /// Nothing is wrapped here, so index is this fragment's own slot and index + 1 is the
            /// next free number.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Text", generalLabel);
                return index + 1;
            }
        }

        /// <summary>
        /// Starts the general search field's attribute chain by writing Label at the first sequence
        /// number it is given.
        /// </summary>
        internal sealed class SearchLabelAttribute
        {
            public string x;

            public SearchLabelAttribute(string x)
            {
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", x);
                return index + 1;
            }
        }

        internal sealed class PlaceholderAttribute
        {
            public string generalLabel;
            public AttrRenderFragment render;

            public PlaceholderAttribute(string generalLabel, AttrRenderFragment render)
            {
                this.generalLabel = generalLabel;
                this.render = render;
            }

            /// <summary>
            /// Runs the wrapped fragment first so its attributes take the lower numbers, then
            /// writes Placeholder at the number it returned. Example: an inner chain started at 1
            /// that writes one attribute returns 2, so Placeholder goes at 2 and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Placeholder", generalLabel);
                return next + 1;
            }
        }

        internal sealed class ValueAttribute
        {
            public AttrRenderFragment render;
            public string x;

            public ValueAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            /// <summary>
            /// x is the field's current text. SearchFieldComponent passes "" when the filter holds
            /// None.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", x);
                return next + 1;
            }
        }

        internal sealed partial class SetSearchFilter : FSharpFunc<ToolListFilter, ToolListFilter>
        {
            public FSharpOption<string> x;

            internal SetSearchFilter(FSharpOption<string> x)
            {
                this.x = x;
            }

            /// <summary>
            /// Replaces the general search with x and copies the tool search and machine type
            /// unchanged.
            /// </summary>
            public override ToolListFilter Invoke(ToolListFilter f) => new ToolListFilter(x, f.ToolGeneralSearch, f.MachineType);
        }

        internal sealed class SearchTextHandler : FSharpFunc<string, Task<Unit>>
        {
            public IComponentHook hook;

            internal SearchTextHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Empty text from the field becomes None, so clearing the box removes the general
            /// search from the filter.
            /// </summary>
            public override Task<Unit> Invoke(string x)
            {
                return SetSearchText(hook, NonEmptyToOption(x));
            }
        }

        internal sealed class SearchTextCallback
        {
            public FSharpFunc<string, Task<Unit>> Handler;

            public SearchTextCallback(FSharpFunc<string, Task<Unit>> handler)
            {
                Handler = handler;
            }

            /// <summary>
            /// Adapts the F# handler to Func&lt;string, Task&gt;. Because Task&lt;Unit&gt; is a
            /// Task, the filter update's task is handed back to Blazor as it is.
            /// </summary>
            internal Task Invoke(string x)
            {
                return Handler.Invoke(x);
            }
        }

        internal sealed class ValueChangedAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<string, Task<Unit>> fn;

            public ValueChangedAttribute(AttrRenderFragment render, FSharpFunc<string, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // comp is passed as the callback's receiver, so Blazor dispatches the change event
                // through that component.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Func<string, Task>(new SearchTextCallback(fn).Invoke)));
                return next + 1;
            }
        }

        internal sealed class ImmediateAttribute
        {
            public AttrRenderFragment render;

            public ImmediateAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // With Immediate set to false, MudBlazor reports the value when the input commits
                // it rather than on every keystroke. This keeps the filter from being rewritten on
                // each key.
                builder.AddAttribute(next, "Immediate", false);
                return next + 1;
            }
        }

        internal sealed class AutoFocusAttribute
        {
            public AttrRenderFragment render;

            public AutoFocusAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Focus goes to this field when it is first rendered.
                builder.AddAttribute(next, "AutoFocus", true);
                return next + 1;
            }
        }

        internal sealed class MarginAttribute
        {
            public AttrRenderFragment render;

            public MarginAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Uses a dense margin. ToolMarginAttribute sets the same value on the tool field,
                // so both fields match.
                builder.AddAttribute(next, "Margin", Margin.Dense);
                return next + 1;
            }
        }

        internal sealed class KeyDownHandler
        {
            public IComponentHook hook;

            public KeyDownHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Forwards each key press in the search field to Hooks.OnKeyDown with the same hook.
            /// </summary>
            internal void Invoke(KeyboardEventArgs args)
            {
                Hooks.OnKeyDown(hook, args);
            }
        }

        internal sealed class OnKeyDownAttribute
        {
            public IComponentHook hook;
            public AttrRenderFragment render;

            public OnKeyDownAttribute(IComponentHook hook, AttrRenderFragment render)
            {
                this.hook = hook;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Created with comp as receiver, like the ValueChanged callback.
                builder.AddAttribute(next, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Action<KeyboardEventArgs>(new KeyDownHandler(hook).Invoke)));
                return next + 1;
            }
        }

        internal sealed class SearchFieldComponent
        {
            public IComponentHook hook;
            public I18n i18n;
            public string generalLabel;
            public FSharpOption<string> text;

            public SearchFieldComponent(IComponentHook hook, I18n i18n, string generalLabel, FSharpOption<string> text)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.text = text;
            }

            /// <summary>
            /// Opens a MudTextField&lt;string&gt; at index and builds its attributes as one chain,
            /// innermost first, starting at index + 1. For index 0 the numbers are: Label 1,
            /// Placeholder 2, Value 3, ValueChanged 4, Immediate 5, AutoFocus 6, Margin 7,
            /// OnKeyDown 8. The chain then returns 9, Variant goes at 9, and 10 is returned to the
            /// parent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTextField<string>>(index);
                // The label is the translated search-button text, while the placeholder is
                // generalLabel, the joined column names.
                string searchLabel = i18n.tran("Common.BtnSearch", Array.Empty<object>());
                AttrRenderFragment attributes = new AttrRenderFragment(new SearchLabelAttribute(searchLabel).Invoke);
                attributes = new AttrRenderFragment(new PlaceholderAttribute(generalLabel, attributes).Invoke);
                // None is null in F#, so this null check shows an empty box when no general search
                // is set.
                string value = text != null ? text.Value : "";
                attributes = new AttrRenderFragment(new ValueAttribute(attributes, value).Invoke);
                attributes = new AttrRenderFragment(new ValueChangedAttribute(attributes, new SearchTextHandler(hook)).Invoke);
                attributes = new AttrRenderFragment(new ImmediateAttribute(attributes).Invoke);
                attributes = new AttrRenderFragment(new AutoFocusAttribute(attributes).Invoke);
                attributes = new AttrRenderFragment(new MarginAttribute(attributes).Invoke);
                attributes = new AttrRenderFragment(new OnKeyDownAttribute(hook, attributes).Invoke);
                // Nothing is written to the builder until this call. Each constructor above only
                // wraps the previous chain.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Variant", Variant.Outlined);
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class SearchFieldRenderer : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public I18n i18n;
            public string generalLabel;

            internal SearchFieldRenderer(IComponentHook hook, I18n i18n, string generalLabel)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
            }

            /// <summary>
            /// Wraps a fragment for the given text in a constant adaptive value. The fragment does
            /// not react to later filter changes by itself, so new text only shows when Invoke is
            /// called again with it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> text)
            {
                return AValModule.constant(new NodeRenderFragment(new SearchFieldComponent(hook, i18n, generalLabel, text).Invoke));
            }
        }

        internal sealed class SearchTextSelector : FSharpFunc<ToolListFilter, FSharpOption<string>>
        {
            internal SearchTextSelector()
            {
            }

            /// <summary>
            /// Reads the general search from the filter. One shared instance serves every use
            /// because the selector holds no state.
            /// </summary>
            public override FSharpOption<string> Invoke(ToolListFilter x)
            {
                return x.generalSearch;
            }

            internal static readonly SearchTextSelector SearchTextSelectorInstance = new SearchTextSelector();
        }

        internal sealed class TooltipContentFragment
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public TooltipContentFragment(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// A ChildContent RenderFragment receives a builder of its own, so its sequence numbers
            /// restart at 0 regardless of the outer index.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        internal sealed class TooltipComponent
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public TooltipComponent(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            /// <summary>
            /// Opens MudTooltip at index, writes its attributes from index + 1, then writes
            /// ChildContent at the number the attributes return. With one attribute at index 0, the
            /// tooltip is at 0, the attribute at 1 and ChildContent at 2, and 3 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTooltip>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new TooltipContentFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class LabelAttribute
        {
            public string x;

            public LabelAttribute(string x)
            {
                this.x = x;
            }

            /// <summary>
            /// Starts the tool search field's attribute chain by writing Label at the first number
            /// it is given.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", x);
                return index + 1;
            }
        }

        internal sealed class ToolPlaceholderAttribute
        {
            public string toolGeneralLabel;
            public AttrRenderFragment render;

            public ToolPlaceholderAttribute(string toolGeneralLabel, AttrRenderFragment render)
            {
                this.toolGeneralLabel = toolGeneralLabel;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Placeholder", toolGeneralLabel);
                return next + 1;
            }
        }

        internal sealed class AdornmentAttribute
        {
            public AttrRenderFragment render;

            public AdornmentAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Adornment.Start places the adornment before the text.
                builder.AddAttribute(next, "Adornment", Adornment.Start);
                return next + 1;
            }
        }

        internal sealed class AdornmentIconAttribute
        {
            public AttrRenderFragment render;

            public AdornmentIconAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The icon attribute receives the SVG markup string built on this line.
                builder.AddAttribute(next, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.090-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>".Replace("3.090-.59", "3.09-.59"));
                return next + 1;
            }
        }

        internal sealed class ToolValueAttribute
        {
            public AttrRenderFragment render;
            public string x;

            public ToolValueAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.x = x;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // x is the tool field's text, or "" when the tool-name filter is None.
                builder.AddAttribute(next, "Value", x);
                return next + 1;
            }
        }

        internal sealed partial class SetToolFilter : FSharpFunc<ToolListFilter, ToolListFilter>
        {
            public FSharpOption<string> x;

            internal SetToolFilter(FSharpOption<string> x)
            {
                this.x = x;
            }

            /// <summary>
            /// Replaces the tool-name search with x and copies the general search and machine type
            /// unchanged.
            /// </summary>
            public override ToolListFilter Invoke(ToolListFilter f) => new ToolListFilter(f.GeneralSearch, x, f.MachineType);
        }

        internal sealed class ToolTextHandler : FSharpFunc<string, Task<Unit>>
        {
            public IComponentHook hook;

            internal ToolTextHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            public override Task<Unit> Invoke(string x)
            {
                // Empty text becomes None, so clearing the tool box removes the tool-name search.
                return SetToolNameFilter(hook, NonEmptyToOptionOrNull(x));
            }
        }

        internal sealed class ToolTextCallback
        {
            public FSharpFunc<string, Task<Unit>> Handler;

            public ToolTextCallback(FSharpFunc<string, Task<Unit>> handler)
            {
                Handler = handler;
            }

            /// <summary>
            /// Hands the update's Task&lt;Unit&gt; back as a Task, the same way SearchTextCallback
            /// does for the general field.
            /// </summary>
            internal Task Invoke(string x)
            {
                return Handler.Invoke(x);
            }
        }

        internal sealed class ToolValueChangedAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<string, Task<Unit>> fn;

            public ToolValueChangedAttribute(AttrRenderFragment render, FSharpFunc<string, Task<Unit>> fn)
            {
                this.render = render;
                this.fn = fn;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Created with comp as receiver, so the change event is dispatched through that
                // component.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Func<string, Task>(new ToolTextCallback(fn).Invoke)));
                return next + 1;
            }
        }

        internal sealed class ToolMarginAttribute
        {
            public AttrRenderFragment render;

            public ToolMarginAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", Margin.Dense);
                return next + 1;
            }
        }

        internal sealed class ToolSearchFieldComponent
        {
            public IComponentHook hook;
            public I18n i18n;
            public string toolGeneralLabel;
            public FSharpOption<string> text;

            public ToolSearchFieldComponent(IComponentHook hook, I18n i18n, string toolGeneralLabel, FSharpOption<string> text)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.toolGeneralLabel = toolGeneralLabel;
                this.text = text;
            }

            /// <summary>
            /// Builds the tool field the same way as SearchFieldComponent, but with an adornment
            /// and without Immediate, AutoFocus or OnKeyDown. For index 0 the numbers are: open 0,
            /// Label 1, Placeholder 2, Adornment 3, AdornmentIcon 4, Value 5, ValueChanged 6,
            /// Margin 7. The chain returns 8, Variant goes at 8, and 9 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTextField<string>>(index);
                // The label is the translated tool-search text, while the placeholder is
                // toolGeneralLabel, the joined tool column names.
                string searchLabel = i18n.tran("Widgets.Toollist.SearchByTool", Array.Empty<object>());
                AttrRenderFragment attributes = new AttrRenderFragment(new LabelAttribute(searchLabel).Invoke);
                attributes = new AttrRenderFragment(new ToolPlaceholderAttribute(toolGeneralLabel, attributes).Invoke);
                attributes = new AttrRenderFragment(new AdornmentAttribute(attributes).Invoke);
                attributes = new AttrRenderFragment(new AdornmentIconAttribute(attributes).Invoke);
                // A None tool filter is null, so this check shows an empty box.
                string value = text != null ? text.Value : "";
                attributes = new AttrRenderFragment(new ToolValueAttribute(attributes, value).Invoke);
                attributes = new AttrRenderFragment(new ToolValueChangedAttribute(attributes, new ToolTextHandler(hook)).Invoke);
                attributes = new AttrRenderFragment(new ToolMarginAttribute(attributes).Invoke);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "Variant", Variant.Outlined);
                builder.CloseComponent();
                return next + 1;
            }
        }

        internal sealed class ToolSearchFieldRenderer : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public I18n i18n;
            public string toolGeneralLabel;

            internal ToolSearchFieldRenderer(IComponentHook hook, I18n i18n, string toolGeneralLabel)
            {
                this.hook = hook;
                this.i18n = i18n;
                this.toolGeneralLabel = toolGeneralLabel;
            }

            /// <summary>
            /// Like SearchFieldRenderer, this returns a constant. Reactivity has to come from
            /// whatever calls it with new text.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> text)
            {
                return AValModule.constant(new NodeRenderFragment(new ToolSearchFieldComponent(hook, i18n, toolGeneralLabel, text).Invoke));
            }
        }

        internal sealed class ToolFilterSelector : FSharpFunc<ToolListFilter, FSharpOption<string>>
        {
            internal ToolFilterSelector()
            {
            }

            public override FSharpOption<string> Invoke(ToolListFilter x)
            {
                // Reads the tool-name search that SetToolFilter writes. The single instance is
                // shared because the selector is stateless.
                return x.toolGeneralSearchText;
            }

            internal static readonly ToolFilterSelector ToolFilterSelectorInstance = new ToolFilterSelector();
        }

        internal sealed class WithCountFilter : FSharpFunc<ToolListFilter, ToolListFilter>
        {
            public FSharpOption<int> x;

            internal WithCountFilter(FSharpOption<int> x)
            {
                this.x = x;
            }

            /// <summary>
            /// Replaces machineTypeFilter with x and keeps both search texts. Passing None clears
            /// that field.
            /// </summary>
            public override ToolListFilter Invoke(ToolListFilter filter)
            {
                return new ToolListFilter(filter.generalSearch, filter.toolGeneralSearchText, x);
            }
        }

        internal sealed class CountChangedHandler : FSharpFunc<FSharpOption<int>, Unit>
        {
            public IComponentHook hook;

            internal CountChangedHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Acts as the setter for the count and applies WithCountFilter through
            /// UpdateToolListFilter.
            /// </summary>
            public override Unit Invoke(FSharpOption<int> x)
            {
                UpdateToolListFilter(hook, new WithCountFilter(x));
                return null;
            }
        }

        internal sealed class CountStateFactory : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
        {
            public IComponentHook hook;

            internal CountStateFactory(IComponentHook hook)
            {
                this.hook = hook;
            }

            /// <summary>
            /// Pairs the given value with the setter above, giving a (current value, setter) tuple.
            /// The setter ignores the paired value and always writes through the hook's filter
            /// cell.
            /// </summary>
            public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> value)
            {
                return new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(value, new CountChangedHandler(hook));
            }
        }

        internal sealed class CountSelector : FSharpFunc<ToolListFilter, FSharpOption<int>>
        {
            internal CountSelector()
            {
            }

            public override FSharpOption<int> Invoke(ToolListFilter x)
            {
                // This is the same field that WithCountFilter writes, so a value set through
                // CountStateFactory reads back here.
                return x.machineTypeFilter;
            }

            internal static readonly CountSelector CountSelectorInstance = new CountSelector();
        }

        /// <summary>
        /// Holds what toolbar fragments need, so nested fragments share one hook, system component,
        /// translator and both labels.
        /// </summary>
        internal sealed class ToolbarContext
        {
            public IComponentHook hook;
            public ISystemComponent sysComp;
            public I18n i18n;
            public string generalLabel;
            public string toolGeneralLabel;

            public ToolbarContext(IComponentHook hook, ISystemComponent sysComp, I18n i18n, string generalLabel, string toolGeneralLabel)
            {
                this.hook = hook;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.toolGeneralLabel = toolGeneralLabel;
            }
        }

        internal static class SpacerComponent
        {
            /// <summary>
            /// Emits an empty MudSpacer with no attributes and uses a single sequence number.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSpacer>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        internal static class IdentityRender
        {
            /// <summary>
            /// Emits nothing and returns index unchanged, so it can stand wherever a fragment is
            /// required but no output is wanted.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        internal sealed partial class ListIndexRenderer : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal ListIndexRenderer()
            {
            }

            /// <summary>
            /// A single shared instance, since the class carries no fields.
            /// </summary>
            internal static readonly ListIndexRenderer ListIndexRendererInstance = new ListIndexRenderer();
        }

        internal sealed class StoreContext
        {
            public IComponentHook hook;
            public IShareStore store;
            public ISystemComponent sysComp;

            /// <summary>
            /// Bundles the three dependencies that DslRenderTask unpacks from the DIComponent
            /// tuple.
            /// </summary>
            public StoreContext(IComponentHook hook, IShareStore store, ISystemComponent sysComp)
            {
                this.hook = hook;
                this.store = store;
                this.sysComp = sysComp;
            }
        }

        internal sealed partial class ToolbarRenderContext
        {
            public IComponentHook hook;
            public IShareStore store;
            public ISystemComponent sysComp;
            public I18n i18n;
            public string generalLabel;
            public string toolGeneralLabel;

            /// <summary>
            /// Carries the DI dependencies together with the I18n in effect and the two labels
            /// derived from it. I18nRenderer builds a new one each time it runs.
            /// </summary>
            public ToolbarRenderContext(IComponentHook hook, IShareStore store, ISystemComponent sysComp, I18n i18n, string generalLabel, string toolGeneralLabel)
            {
                this.hook = hook;
                this.store = store;
                this.sysComp = sysComp;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.toolGeneralLabel = toolGeneralLabel;
            }
        }

        internal sealed class I18nRenderer : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public IShareStore store;
            public ISystemComponent sysComp;

            internal I18nRenderer(IComponentHook hook, IShareStore store, ISystemComponent sysComp)
            {
                this.hook = hook;
                this.store = store;
                this.sysComp = sysComp;
            }

            /// <summary>
            /// Computes both placeholder labels from the current I18n and wraps the toolbar
            /// fragment in a constant. Because DslRenderTask binds this to the store's I18n value,
            /// a language change reruns Invoke and rebuilds the labels.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                FSharpList<string> listColumns = ListModule.OfArray(new[] { "WT.ToolList.cmtIdent", "WT.ToolList.cmtDescript", "WT.ToolList.cmtNCP" });
                // Example: if the three keys translate to A, B and C, generalLabel is "A/B/C". An
                // empty translation still keeps its slash, as in "A//C".
                string generalLabel = string.Join("/", ListModule.Map<string, string>(new ToolListTranslator(i18n), listColumns));
                FSharpList<string> toolColumns = ListModule.OfArray(new[] { "WT.Tool.cmtDescript", "WT.Tool.cmtDesign", "WT.Tool.cmtSort" });
                // Built the same way from the tool column keys, and used as the tool field's
                // placeholder.
                string toolGeneralLabel = string.Join("/", ListModule.Map<string, string>(new ToolTranslator(i18n), toolColumns));
                return AValModule.constant(new NodeRenderFragment(new ToolbarRenderContext(hook, store, sysComp, i18n, generalLabel, toolGeneralLabel).Invoke));
            }
        }

        internal sealed class DslRenderTask : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent>, Task<NodeRenderFragment>>
        {
            internal DslRenderTask()
            {
            }

            /// <summary>
            /// Unpacks the dependency tuple that DIComponent supplies and builds the toolbar
            /// content from it.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ISystemComponent> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                ISystemComponent sysComp = x.Item3;
                // I18n is adaptive, so the content bound below follows language changes instead of
                // keeping a snapshot.
                IAdaptiveValue<I18n> i18n = LanriNor.Client.Share.ShareStore.GetI18n(store);
                IAdaptiveValue<NodeRenderFragment> content = AValModule.bind<I18n, NodeRenderFragment>(new I18nRenderer(hook, store, sysComp), i18n);
                // adapt.Run turns the adaptive fragment into one NodeRenderFragment. The task is
                // already complete because nothing here awaits.
                return Task.FromResult(DslAdaptive.adapt.Run(content));
            }

            internal static readonly DslRenderTask RenderFnInstance = new DslRenderTask();
        }

        internal static class DIComponentRenderer
        {
            /// <summary>
            /// For index 0, the DIComponent opens at 0, the key fragment adds no frame and returns
            /// 1, RenderFn goes at 1 and IsStatic at 2, and 3 is returned.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>>(index);
                // The key is the same on every render, so Blazor keeps the same DIComponent
                // instance and its state.
                string key = "DIComponent-Toolbar";
                AttrRenderFragment keyFragment = new AttrRenderFragment(new KeyedFragment(key).Invoke);
                int next = keyFragment.Invoke(comp, builder, index + 1);
                // Passes the same shared DslRenderTask instance on every render.
                builder.AddAttribute(next, "RenderFn", DslRenderTask.RenderFnInstance);
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
