/*
 * Builds a part-list toolbar as Blazor render fragments for Fun.Blazor and MudBlazor, centred on
 * one shared PartFilter value. The toolbar fragment mounts a DI component whose render function
 * takes a filter cell from the hook's share store and binds the store's i18n value, so labels are
 * rebuilt when that value changes. Each small renderer class writes one attribute or child. Most
 * of them wrap the previous step and pass on the next free sequence number. The text, page and
 * checkbox handlers all route changes through UpdateFilter, which maps the filter inside a
 * transaction and then signals the hook.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using FSharp.Data.Adaptive;

using Fun.Blazor;
using MudBlazor;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using LanriNor.Client.Share;

using I18nService = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Components.Part
{
    [AutoOpen]
    public static partial class Toolbar
    {
        /// <summary>
        /// Each render calls DIComponentRenderer, which gives the DI component a new key every
        /// time; the sequence numbers are traced there.
        /// </summary>
        public static NodeRenderFragment toolbar { get; } = new NodeRenderFragment(DIComponentRenderer.Invoke);

        /// <summary>
        /// A builder typed for the same DI component and dependency tuple that DIComponentRenderer
        /// opens.
        /// </summary>
        internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>> ToolbarBuilder { get; }
            = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>>();

        /// <summary>
        /// Stores map applied to the current filter inside a transaction, then returns the task of
        /// Hooks.hasChanged called on the hook with Some(true). The search, page and checkbox
        /// handlers in this class all go through here, so each of them changes the filter and
        /// signals the hook in that order.
        /// </summary>
        internal static Task<Unit> UpdateFilter(IComponentHook hook, ChangeableValue<PartFilter> filter, FSharpFunc<PartFilter, PartFilter> map)
        {
            // FSharp.Data.Adaptive expects changeable values to be set inside a transaction.
            // Dependents are marked when it ends, so they see a single change.
            TransactionModule.transact(new FilterMapAction(filter, map));

            return Hooks.hasChanged(hook, null, FSharpOption<bool>.Some(true));
        }

        /// <summary>
        /// Null and the empty string become None, which FSharpOption represents as null. Any other
        /// text, whitespace included, becomes Some, so emptying the field stores None as the search
        /// term.
        /// </summary>
        internal static FSharpOption<string> ToOptionalText(string text) => string.IsNullOrEmpty(text)
            ? (FSharpOption<string>)null
            : FSharpOption<string>.Some(text);

        /// <summary>
        /// Replaces only the search text through SearchFilter; the other filter fields are carried
        /// over.
        /// </summary>
        internal static Task<Unit> UpdateFilterText(IComponentHook hook, ChangeableValue<PartFilter> filter, FSharpOption<string> x)
            => UpdateFilter(hook, filter, new SearchFilter(x));

        /// <summary>
        /// Attribute step that sets the Blazor key of the open component. SetKey takes no sequence
        /// number, so Invoke returns index unchanged and the next step reuses it.
        /// </summary>
        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key) => Key = key;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Transaction body for UpdateFilter: it reads filter.Value once, maps it and writes the
        /// result back once.
        /// </summary>
        internal sealed class FilterMapAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<PartFilter> filter;
            public FSharpFunc<PartFilter, PartFilter> map;

            internal FilterMapAction(ChangeableValue<PartFilter> filter, FSharpFunc<PartFilter, PartFilter> map)
            {
                this.filter = filter;
                this.map = map;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                filter.Value = map.Invoke(filter.Value);
                return null;
            }
        }

        /// <summary>
        /// Adapts i18n.tran, called with no format arguments, to an F# function so it can be passed
        /// to Select over translation keys.
        /// </summary>
        internal sealed class TranslateKey : FSharpFunc<string, string>
        {
            public I18nService i18n;

            internal TranslateKey(I18nService i18n) => this.i18n = i18n;

            public override string Invoke(string key) => i18n.tran(key, Array.Empty<object>());
        }

        /// <summary>
        /// Writes generalLabel as the Text attribute at index and returns index + 1; it wraps no
        /// earlier step.
        /// </summary>
        internal sealed class TextAttribute
        {
            public string generalLabel;

            public TextAttribute(string generalLabel) => this.generalLabel = generalLabel;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Text", generalLabel);
                return index + 1;
            }
        }

        /// <summary>
        /// First link of the search-field chain. It wraps nothing, so it writes at the index it is
        /// given.
        /// </summary>
        internal sealed class LabelAttribute
        {
            public string Label;

            public LabelAttribute(string label) => Label = label;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", Label);
                return index + 1;
            }
        }

        /// <summary>
        /// Chain link that runs the wrapped step first, then writes at the sequence number that
        /// step returned. The wrapper classes down to VariantAttribute all work this way, so the
        /// innermost step's attribute is emitted first.
        /// </summary>
        internal sealed class PlaceholderAttribute
        {
            public string generalLabel;
            public AttrRenderFragment render;

            public PlaceholderAttribute(string generalLabel, AttrRenderFragment render)
            {
                this.generalLabel = generalLabel;
                this.render = render;
            }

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
            public string Value;

            public ValueAttribute(AttrRenderFragment render, string value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", Value);
                return next + 1;
            }
        }

        internal sealed partial class SearchFilter : FSharpFunc<PartFilter, PartFilter>
        {
            /// <summary>
            /// The search term to set. None means the field was emptied (see ToOptionalText).
            /// </summary>
            public FSharpOption<string> SearchText;

            internal SearchFilter(FSharpOption<string> searchText) => SearchText = searchText;

            /// <summary>The filter with the new search text; the type and site choice stay.</summary>
            public override PartFilter Invoke(PartFilter filter) => new PartFilter(filter.ToolType, SearchText, filter.CurrentSiteDataOnly);
        }

        /// <summary>
        /// Turns each new field text into an optional search term and sends it through
        /// UpdateFilter. ValueChanged awaits the returned task through TextChangeInvoker.
        /// </summary>
        internal sealed class TextChangeHandler : FSharpFunc<string, Task<Unit>>
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;

            internal TextChangeHandler(IComponentHook hook, ChangeableValue<PartFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Task<Unit> Invoke(string x) => UpdateFilterText(hook, filter, ToOptionalText(x));
        }

        /// <summary>
        /// Adapts the F# handler, which returns Task&lt;Unit&gt;, to the Func&lt;string, Task&gt;
        /// that EventCallback.Factory.Create accepts. A Task&lt;Unit&gt; is already a Task, so
        /// nothing is converted.
        /// </summary>
        internal sealed class TextChangeInvoker
        {
            public FSharpFunc<string, Task<Unit>> Handler;

            public TextChangeInvoker(FSharpFunc<string, Task<Unit>> handler) => Handler = handler;

            internal Task Invoke(string x) => Handler.Invoke(x);
        }

        internal sealed class ValueChangedAttribute
        {
            public AttrRenderFragment render;
            public FSharpFunc<string, Task<Unit>> Handler;

            public ValueChangedAttribute(AttrRenderFragment render, FSharpFunc<string, Task<Unit>> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is created with comp as receiver, so Blazor dispatches the event to
                // that component.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Func<string, Task>(new TextChangeInvoker(Handler).Invoke)));
                return next + 1;
            }
        }

        internal sealed class ImmediateAttribute
        {
            public AttrRenderFragment render;

            public ImmediateAttribute(AttrRenderFragment render) => this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // Immediate is false, so MudTextField raises ValueChanged when the edit is
                // committed rather than on every keystroke.
                builder.AddAttribute(next, "Immediate", false);
                return next + 1;
            }
        }

        internal sealed class AutoFocusAttribute
        {
            public AttrRenderFragment render;

            public AutoFocusAttribute(AttrRenderFragment render) => this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // AutoFocus puts the caret in the search field when it is first shown.
                builder.AddAttribute(next, "AutoFocus", true);
                return next + 1;
            }
        }

        internal sealed class MarginAttribute
        {
            public AttrRenderFragment render;

            public MarginAttribute(AttrRenderFragment render) => this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", Margin.Dense);
                return next + 1;
            }
        }

        internal sealed class VariantAttribute
        {
            public AttrRenderFragment render;

            public VariantAttribute(AttrRenderFragment render) => this.render = render;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", Variant.Outlined);
                return next + 1;
            }
        }

        /// <summary>
        /// Passes each key event as-is to Hooks.OnSearchKeyDown; this handler does not change the
        /// filter itself.
        /// </summary>
        internal sealed class KeyDownHandler
        {
            public IComponentHook hook;

            public KeyDownHandler(IComponentHook hook) => this.hook = hook;

            internal void Invoke(KeyboardEventArgs args)
            {
                Hooks.OnSearchKeyDown(hook, args);
            }
        }

        /// <summary>
        /// Renders the search box as one MudTextField&lt;string&gt; with its label, placeholder,
        /// current value, change handler and styling. A key-down hook is added after the chained
        /// attributes.
        /// </summary>
        internal sealed class SearchFieldRenderer
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;
            public I18nService i18n;
            public string generalLabel;
            public FSharpOption<string> searchText;

            public SearchFieldRenderer(IComponentHook hook, ChangeableValue<PartFilter> filter, I18nService i18n, string generalLabel, FSharpOption<string> searchText)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.searchText = searchText;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component takes index itself, which is why the attribute chain below starts
                // at index + 1.
                builder.OpenComponent<MudTextField<string>>(index);

                // Each step wraps the one built before it, so the attributes are written in the
                // order they are built here: Label first, Variant last.
                var label = new AttrRenderFragment(new LabelAttribute(i18n.tran("Common.BtnSearch", Array.Empty<object>())).Invoke);
                var placeholder = new AttrRenderFragment(new PlaceholderAttribute(generalLabel, label).Invoke);
                // None shows an empty field and Some shows its text.
                var value = new AttrRenderFragment(new ValueAttribute(placeholder, searchText is FSharpOption<string> s ? s.Value : "").Invoke);
                var valueChanged = new AttrRenderFragment(new ValueChangedAttribute(value, new TextChangeHandler(hook, filter)).Invoke);
                var immediate = new AttrRenderFragment(new ImmediateAttribute(valueChanged).Invoke);
                var autoFocus = new AttrRenderFragment(new AutoFocusAttribute(immediate).Invoke);
                var margin = new AttrRenderFragment(new MarginAttribute(autoFocus).Invoke);
                var variant = new AttrRenderFragment(new VariantAttribute(margin).Invoke);

                // With index 0: Label 1, Placeholder 2, Value 3, ValueChanged 4, Immediate 5,
                // AutoFocus 6, Margin 7 and Variant 8. That makes next 9, so OnKeyDown takes 9 and
                // the method returns 10.
                int next = variant.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Action<KeyboardEventArgs>(new KeyDownHandler(hook).Invoke)));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps a search-field renderer for the given text in a constant adaptive value. The
        /// result changes only when the factory is invoked again with other text.
        /// </summary>
        internal sealed class SearchFieldFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;
            public I18nService i18n;
            public string generalLabel;

            internal SearchFieldFactory(IComponentHook hook, ChangeableValue<PartFilter> filter, I18nService i18n, string generalLabel)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> searchText)
                => AValModule.constant(new NodeRenderFragment(new SearchFieldRenderer(hook, filter, i18n, generalLabel, searchText).Invoke));
        }

        /// <summary>
        /// Stateless projection of the search text from a filter. The shared Instance avoids
        /// allocating one selector per use.
        /// </summary>
        internal sealed class SearchTextSelector : FSharpFunc<PartFilter, FSharpOption<string>>
        {
            internal SearchTextSelector()
            {
            }

            public override FSharpOption<string> Invoke(PartFilter x) => x.generalSearchText;

            internal static readonly SearchTextSelector Instance = new SearchTextSelector();
        }

        /// <summary>
        /// Renders the wrapped fragment into the builder Blazor supplies for ChildContent.
        /// Numbering restarts at 0 because a child fragment has its own sequence space.
        /// </summary>
        internal sealed class ContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens MudTooltip at index, writes attrs from index + 1, then ChildContent at the number
        /// attrs returns. With index 4 and two attribute steps: the tooltip takes 4, the attributes
        /// 5 and 6, ChildContent 7, and the method returns 8.
        /// </summary>
        internal sealed class TooltipRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public TooltipRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTooltip>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Puts Page into the first PartFilter field, the one PageSelector reads as
        /// selectedToolType, and keeps the search text and site flag.
        /// </summary>
        internal sealed class PageUpdate : FSharpFunc<PartFilter, PartFilter>
        {
            public FSharpOption<int> Page;

            internal PageUpdate(FSharpOption<int> page) => Page = page;

            public override PartFilter Invoke(PartFilter f) => new PartFilter(Page, f.generalSearchText, f.currentSiteOnly);
        }

        internal sealed class PageChangedHandler : FSharpFunc<FSharpOption<int>, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;

            internal PageChangedHandler(IComponentHook hook, ChangeableValue<PartFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            /// <summary>
            /// The UpdateFilter task is not awaited, so the handler returns unit without waiting
            /// for the hook signal.
            /// </summary>
            public override Unit Invoke(FSharpOption<int> x)
            {
                _ = UpdateFilter(hook, filter, new PageUpdate(x));
                return null;
            }
        }

        /// <summary>
        /// Pairs a page value with a PageChangedHandler bound to the same hook and filter, giving a
        /// value-and-setter tuple. Each call allocates a new handler.
        /// </summary>
        internal sealed class PageTupleFactory : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;

            internal PageTupleFactory(IComponentHook hook, ChangeableValue<PartFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> page)
                => new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(page, new PageChangedHandler(hook, filter));
        }

        /// <summary>
        /// Stateless projection of selectedToolType. It is shared through Instance, like the other
        /// selectors.
        /// </summary>
        internal sealed class PageSelector : FSharpFunc<PartFilter, FSharpOption<int>>
        {
            internal PageSelector()
            {
            }

            public override FSharpOption<int> Invoke(PartFilter x) => x.selectedToolType;

            internal static readonly PageSelector Instance = new PageSelector();
        }

        /// <summary>
        /// Writes the checkbox state under Value, the bool parameter that MudCheckBox&lt;bool&gt;
        /// binds to. It wraps nothing, so it starts at index.
        /// </summary>
        internal sealed class CheckedAttribute
        {
            public bool Checked;

            public CheckedAttribute(bool isChecked) => Checked = isChecked;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", Checked);
                return index + 1;
            }
        }

        /// <summary>
        /// Always stores Some, so once the box is toggled the site flag is no longer None and the
        /// default of true in CurrentSiteCheckBoxFactory stops applying.
        /// </summary>
        internal sealed class CheckedUpdate : FSharpFunc<PartFilter, PartFilter>
        {
            public bool Checked;

            internal CheckedUpdate(bool isChecked) => Checked = isChecked;

            public override PartFilter Invoke(PartFilter f) => new PartFilter(f.selectedToolType, f.generalSearchText, FSharpOption<bool>.Some(Checked));
        }

        /// <summary>
        /// Bound as an Action&lt;bool&gt;, so the callback completes at once and the UpdateFilter
        /// task runs without being awaited.
        /// </summary>
        internal sealed class CheckedChangedHandler
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;

            public CheckedChangedHandler(IComponentHook hook, ChangeableValue<PartFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            internal void Invoke(bool x)
            {
                _ = UpdateFilter(hook, filter, new CheckedUpdate(x));
            }
        }

        internal sealed class CheckedChangedAttribute
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;
            public AttrRenderFragment render;

            public CheckedChangedAttribute(IComponentHook hook, ChangeableValue<PartFilter> filter, AttrRenderFragment render)
            {
                this.hook = hook;
                this.filter = filter;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The change callback goes right after Value, so both bound checkbox parameters
                // sit next to each other in the frame list.
                builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new CheckedChangedHandler(hook, filter).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Writes plain text as a single content frame. Here it supplies the checkbox caption.
        /// </summary>
        internal sealed class TextContent
        {
            public string Text;

            public TextContent(string text) => Text = text;

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Works the same as ContentRenderer; it fills the checkbox's ChildContent, again numbering
        /// from 0.
        /// </summary>
        internal sealed class ChildContentRenderer
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ChildContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens MudCheckBox&lt;bool&gt; at index, writes attrs from index + 1, then ChildContent.
        /// With index 0 and the two steps from CurrentSiteCheckBoxFactory: the box takes 0, Value
        /// 1, ValueChanged 2, ChildContent 3, and the method returns 4.
        /// </summary>
        internal sealed class CheckBoxRenderer
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public CheckBoxRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudCheckBox<bool>>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Builds the "current site only" checkbox for a given flag value and wraps it in a
        /// constant adaptive value.
        /// </summary>
        internal sealed class CurrentSiteCheckBoxFactory : FSharpFunc<FSharpOption<bool>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ChangeableValue<PartFilter> filter;
            public I18nService i18n;

            internal CurrentSiteCheckBoxFactory(IComponentHook hook, ChangeableValue<PartFilter> filter, I18nService i18n)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<bool> value)
            {
                // A missing flag shows as checked because DefaultArg falls back to true. None
                // gives true, Some(false) gives false and Some(true) gives true.
                var isChecked = new AttrRenderFragment(new CheckedAttribute(Operators.DefaultArg(value, true)).Invoke);
                var attrs = new AttrRenderFragment(new CheckedChangedAttribute(hook, filter, isChecked).Invoke);
                // The caption is translated once per factory call, so it follows the i18n service
                // that was passed in.
                var text = new NodeRenderFragment(new TextContent(i18n.tran("Domain.Part.CurrentSiteDataOnly", Array.Empty<object>())).Invoke);
                return AValModule.constant(new NodeRenderFragment(new CheckBoxRenderer(attrs, text).Invoke));
            }
        }

        /// <summary>
        /// Stateless projection of the current-site flag. It is None until CheckedUpdate first
        /// stores a value.
        /// </summary>
        internal sealed class SiteOnlySelector : FSharpFunc<PartFilter, FSharpOption<bool>>
        {
            internal SiteOnlySelector()
            {
            }

            public override FSharpOption<bool> Invoke(PartFilter x) => x.currentSiteOnly;

            internal static readonly SiteOnlySelector Instance = new SiteOnlySelector();
        }

        /// <summary>
        /// Groups the hook, tool component, filter cell, translator and translated label so they
        /// can travel together as one object.
        /// </summary>
        internal sealed class ToolbarContext
        {
            public IComponentHook hook;
            public IToolComponent toolComp;
            public ChangeableValue<PartFilter> filter;
            public I18nService i18n;
            public string generalLabel;

            public ToolbarContext(IComponentHook hook, IToolComponent toolComp, ChangeableValue<PartFilter> filter, I18nService i18n, string generalLabel)
            {
                this.hook = hook;
                this.toolComp = toolComp;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
            }
        }

        /// <summary>
        /// Emits one empty MudSpacer frame and returns index + 1.
        /// </summary>
        internal static class SpacerRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSpacer>(index);
                builder.CloseComponent();
                return index + 1;
            }
        }

        internal sealed partial class ToolbarState
        {
            public IComponentHook hook;
            public IShareStore store;
            public IToolComponent toolComp;
            public ISystemComponent sysComp;
            public ChangeableValue<PartFilter> filter;
            public I18nService i18n;
            public string generalLabel;

            /// <summary>
            /// Holds every input that ToolbarFactory gathered, including the label it translated. A
            /// new instance is built each time the factory runs.
            /// </summary>
            public ToolbarState(IComponentHook hook, IShareStore store, IToolComponent toolComp, ISystemComponent sysComp, ChangeableValue<PartFilter> filter, I18nService i18n, string generalLabel)
            {
                this.hook = hook;
                this.store = store;
                this.toolComp = toolComp;
                this.sysComp = sysComp;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
            }
        }

        /// <summary>
        /// Runs once per i18n value. It translates the combined label and builds the toolbar
        /// fragment from the captured dependencies and filter cell.
        /// </summary>
        internal sealed class ToolbarFactory : FSharpFunc<I18nService, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public IShareStore store;
            public IToolComponent toolComp;
            public ISystemComponent sysComp;
            public ChangeableValue<PartFilter> filter;

            internal ToolbarFactory(IComponentHook hook, IShareStore store, IToolComponent toolComp, ISystemComponent sysComp, ChangeableValue<PartFilter> filter)
            {
                this.hook = hook;
                this.store = store;
                this.toolComp = toolComp;
                this.sysComp = sysComp;
                this.filter = filter;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18nService i18n)
            {
                // The string is split on '/' into six keys; each key is translated and the results
                // are joined again with '/'. If the six translations were A to F, the label is
                // "A/B/C/D/E/F". This label serves as the search-field placeholder.
                var generalLabel = string.Join("/", "WT.Part.txtDescript/WT.Part.cmtUID/WTR.Commissions.txtMID/Adapt/Sort/WT.Tool.cmtDesign".Split('/').Select(new TranslateKey(i18n).Invoke));
                // The fragment itself is constant; it only changes when bind reruns this factory
                // with a new i18n value.
                return AValModule.constant(new NodeRenderFragment(new ToolbarState(hook, store, toolComp, sysComp, filter, i18n, generalLabel).Invoke));
            }
        }

        /// <summary>
        /// Render function for the DI component. It takes the injected hook, share store, tool
        /// component and system component and produces the toolbar fragment.
        /// </summary>
        internal sealed class ToolbarDIComponent : FSharpFunc<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>>
        {
            internal ToolbarDIComponent()
            {
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent> x)
            {
                var (hook, store, toolComp, sysComp) = x;
                // The filter cell comes from the share store reached through the hook. It is
                // created under the name part-PartsFilter and seeded with PartFilter.DefaultValue.
                var filter = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal("part-PartsFilter", PartFilter.DefaultValue);
                // bind reruns ToolbarFactory whenever the store's i18n value changes, and
                // adapt.Run turns the adaptive fragment into a plain NodeRenderFragment. Nothing
                // is awaited, so the task is already complete.
                return Task.FromResult(DslAdaptive.adapt.Run(AValModule.bind(new ToolbarFactory(hook, store, toolComp, sysComp, filter), ShareStore.GetI18n(store))));
            }

            internal static readonly ToolbarDIComponent Instance = new ToolbarDIComponent();
        }

        internal static class DIComponentRenderer
        {
            /// <summary>
            /// With index 0: the DI component takes 0, the key takes no number, RenderFn takes 1
            /// and IsStatic 2, and the method returns 3.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>>(index);
                // A new GUID on every call gives the component a different key on each render.
                // Blazor therefore drops the previous DI component instance and creates a new one
                // rather than updating it.
                var key = new AttrRenderFragment(new KeySetter("DIComponent-" + Guid.NewGuid().ToString()).Invoke);
                int next = key.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", ToolbarDIComponent.Instance);
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
