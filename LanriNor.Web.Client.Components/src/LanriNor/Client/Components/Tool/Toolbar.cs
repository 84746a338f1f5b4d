/*
 * Builds a tool-filter toolbar of MudBlazor search fields whose edits all write into one shared
 * ChangeableValue<ToolFilter>. ToolbarRenderFactory gets that filter from the share store and
 * binds the I18n value to I18nToolbarFactory, so every language change yields a fresh fragment
 * with translated labels. Each field renderer opens a MudTextField and builds its attributes from
 * a chain of writer objects, each running the previous writer and then adding one attribute at the
 * next sequence number. Edits go from a ValueChanged callback through a handler and a Set*Filter
 * copy function into ApplyFilterUpdate, which commits inside an adaptive transaction and then
 * calls Hooks.Update.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;

namespace LanriNor.Client.Components.Tool
{
    [AutoOpen]
    public static partial class Toolbar
    {
        /// <summary>
        /// Expression-bodied, so every read fetches Toolbar.Content from the type under the global
        /// d.o namespace again; nothing is cached here.
        /// </summary>
        public static NodeRenderFragment toolbar => global::d.o.Client.Components.Tool.Toolbar.Content;

        /// <summary>
        /// Also expression-bodied: each read returns ComponentBuilder from the same d.o type, typed
        /// as a DIComponent builder over the same four-service tuple that ToolbarRenderFactory
        /// takes apart.
        /// </summary>
        internal static ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>> DiToolbarComponent =>
            global::d.o.Client.Components.Tool.Toolbar.ComponentBuilder;

        /// <summary>
        /// Shared commit path for every filter edit in this file: map receives the current
        /// ToolFilter and returns a replacement, which becomes the new value of filter.
        /// </summary>
        internal static void ApplyFilterUpdate(IComponentHook hook, ChangeableValue<ToolFilter> filter, FSharpFunc<ToolFilter, ToolFilter> map)
        {
            // FSharp.Data.Adaptive only allows a changeable value to be changed inside a
            // transaction, so the read-modify-write in FilterUpdate runs within transact;
            // dependents of filter are marked out of date when it ends.
            TransactionModule.transact<Unit>(new FilterUpdate(filter, map));
            _ = Hooks.Update(hook, null, FSharpOption<bool>.Some(true)); // update state
        }

        /// <summary>
        /// Turns box text into an F# option, where None is null: both null and "" give None, so
        /// clearing the box removes the general text filter. A single space is not empty and gives
        /// Some(" ").
        /// </summary>
        internal static FSharpOption<string> NonEmptyText(string text) =>
            string.IsNullOrEmpty(text) ? null : FSharpOption<string>.Some(text);

        /// <summary>
        /// Replaces only the general search text of the filter; the tool type, machine type and
        /// part text are copied across unchanged by SetGeneralTextFilter.
        /// </summary>
        internal static void ApplyTextFilter(IComponentHook hook, ChangeableValue<ToolFilter> filter, FSharpOption<string> x) =>
            ApplyFilterUpdate(hook, filter, new SetGeneralTextFilter(x));

        /// <summary>
        /// Same rule as NonEmptyText, used for the part search box: null or "" gives None, anything
        /// else, whitespace included, is wrapped in Some.
        /// </summary>
        internal static FSharpOption<string> NonEmptyPartText(string text) =>
            string.IsNullOrEmpty(text) ? null : FSharpOption<string>.Some(text);

        /// <summary>
        /// Replaces only the part search text; SetPartTextFilter copies the other three ToolFilter
        /// fields from the current value.
        /// </summary>
        internal static void ApplyPartTextFilter(IComponentHook hook, ChangeableValue<ToolFilter> filter, FSharpOption<string> x) =>
            ApplyFilterUpdate(hook, filter, new SetPartTextFilter(x));

        /// <summary>
        /// Attribute writer that sets the component key. Its Invoke has the same (component,
        /// builder, index) shape as the other writers, so it can be used as an AttrRenderFragment.
        /// </summary>
        internal sealed class KeyAttributeWriter
        {
            public string Key;

            public KeyAttributeWriter(string key)
            {
                Key = key;
            }

            /// <summary>
            /// SetKey does not use a sequence number, so index is returned unchanged and the next
            /// attribute reuses it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// Transaction body passed to transact: it closes over the target value and the update
        /// function so the read and the write both happen inside the same transaction.
        /// </summary>
        internal sealed class FilterUpdate : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<ToolFilter> filter;
            public FSharpFunc<ToolFilter, ToolFilter> map;

            internal FilterUpdate(ChangeableValue<ToolFilter> filter, FSharpFunc<ToolFilter, ToolFilter> map)
            {
                this.filter = filter;
                this.map = map;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // Reads the current value, applies map and stores the result; map must return a
                // whole ToolFilter because the value is replaced, not patched.
                filter.Value = map.Invoke(filter.Value);
                // Unit is represented as null in F# interop, so returning null means the body has
                // finished.
                return null;
            }
        }

        /// <summary>
        /// Maps a tool resource key to its translated text with no format arguments;
        /// I18nToolbarFactory maps this over the tool keys to build the general placeholder.
        /// </summary>
        internal sealed class ToolLabelTranslator : FSharpFunc<string, string>
        {
            public I18n i18n;

            internal ToolLabelTranslator(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key) => i18n.tran(key, Array.Empty<object>());
        }

        /// <summary>
        /// Same translation as ToolLabelTranslator, applied to the part keys that form the part
        /// search placeholder.
        /// </summary>
        internal sealed class PartLabelTranslator : FSharpFunc<string, string>
        {
            public I18n i18n;

            internal PartLabelTranslator(I18n i18n)
            {
                this.i18n = i18n;
            }

            public override string Invoke(string key) => i18n.tran(key, Array.Empty<object>());
        }

        /// <summary>
        /// Writes the captured text as a "Text" attribute at the given index and takes up one
        /// sequence number.
        /// </summary>
        internal sealed class TextAttributeWriter
        {
            public string generalLabel;

            public TextAttributeWriter(string generalLabel)
            {
                this.generalLabel = generalLabel;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Text", (object)generalLabel);
                return index + 1;
            }
        }

        /// <summary>
        /// First link of the general search field's attribute chain: it adds "Label" at the
        /// starting index and returns index + 1, where the next writer continues.
        /// </summary>
        internal sealed class LabelAttributeWriter
        {
            public string Label;

            public LabelAttributeWriter(string label)
            {
                Label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)Label);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the slash-joined translated labels as the placeholder text of the general search
        /// box.
        /// </summary>
        internal sealed class PlaceholderAttributeWriter
        {
            public string generalLabel;
            public AttrRenderFragment render;

            public PlaceholderAttributeWriter(string generalLabel, AttrRenderFragment render)
            {
                this.generalLabel = generalLabel;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner chain runs first, so earlier attributes keep lower sequence numbers,
                // and this attribute goes at whatever index the chain returns.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Placeholder", (object)generalLabel);
                return next + 1;
            }
        }

        /// <summary>
        /// Puts the current filter text into the box; GeneralSearchFieldRenderer passes "" when the
        /// filter holds None, so the box never gets a null Value.
        /// </summary>
        internal sealed class ValueAttributeWriter
        {
            public AttrRenderFragment render;
            public string Value;

            public ValueAttributeWriter(AttrRenderFragment render, string value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)Value);
                return next + 1;
            }
        }

        internal sealed partial class SetGeneralTextFilter : FSharpFunc<ToolFilter, ToolFilter>
        {
            public FSharpOption<string> Text;

            internal SetGeneralTextFilter(FSharpOption<string> text)
            {
                Text = text;
            }

            /// <summary>
            /// Copies the tool type, machine type and part text from f and puts Text in the general
            /// text slot.
            /// </summary>
            public override ToolFilter Invoke(ToolFilter f) =>
                new ToolFilter(f.toolTypeOption, f.machineTypeOption, Text, f.partGeneralSearchText);
        }

        /// <summary>
        /// ValueChanged target for the general search box: it normalises the raw string with
        /// NonEmptyText and commits it through ApplyTextFilter.
        /// </summary>
        internal sealed class TextFilterHandler : FSharpFunc<string, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal TextFilterHandler(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Unit Invoke(string x)
            {
                ApplyTextFilter(hook, filter, NonEmptyText(x));
                return null;
            }
        }

        /// <summary>
        /// Wraps the F# handler as a void method so it can back an Action&lt;string&gt; for
        /// EventCallback.Factory.Create; the Unit result of the handler is discarded.
        /// </summary>
        internal sealed class ChangeHandlerAdapter
        {
            public FSharpFunc<string, Unit> Handler;

            public ChangeHandlerAdapter(FSharpFunc<string, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(string value)
            {
                Handler.Invoke(value);
            }
        }

        /// <summary>
        /// Wires the box's ValueChanged to the given handler.
        /// </summary>
        internal sealed class ValueChangedAttributeWriter
        {
            public AttrRenderFragment render;
            public FSharpFunc<string, Unit> Handler;

            public ValueChangedAttributeWriter(AttrRenderFragment render, FSharpFunc<string, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The callback is created with comp as its receiver, so Blazor treats comp as the
                // owner of the event and re-renders it after the handler returns.
                builder.AddAttribute<string>(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new ChangeHandlerAdapter(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Immediate = false to the text field, so ValueChanged is not raised on each
        /// keystroke and the filter is not rewritten while typing.
        /// </summary>
        internal sealed class ImmediateAttributeWriter
        {
            public AttrRenderFragment render;

            public ImmediateAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Immediate", false);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds AutoFocus = true so the general search box asks for focus when it is first shown.
        /// </summary>
        internal sealed class AutoFocusAttributeWriter
        {
            public AttrRenderFragment render;

            public AutoFocusAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "AutoFocus", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the dense MudBlazor margin to the general search box.
        /// </summary>
        internal sealed class MarginAttributeWriter
        {
            public AttrRenderFragment render;

            public MarginAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)Margin.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Adds the outlined MudBlazor variant; in the general box this is the last writer in the
        /// chain.
        /// </summary>
        internal sealed class VariantAttributeWriter
        {
            public AttrRenderFragment render;

            public VariantAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)Variant.Outlined);
                return next + 1;
            }
        }

        /// <summary>
        /// Forwards key presses from the general search box to Hooks.OnKeyDown together with the
        /// component hook.
        /// </summary>
        internal sealed class KeyDownHandler
        {
            public IComponentHook hook;

            public KeyDownHandler(IComponentHook hook)
            {
                this.hook = hook;
            }

            internal void Invoke(KeyboardEventArgs args)
            {
                Hooks.OnKeyDown(hook, args);
            }
        }

        /// <summary>
        /// Renders the general search MudTextField for one filter text. All values are captured at
        /// construction, so a new renderer is built each time the text or the labels change.
        /// </summary>
        internal sealed class GeneralSearchFieldRenderer
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string generalLabel;
            public FSharpOption<string> field;

            public GeneralSearchFieldRenderer(IComponentHook hook, ChangeableValue<ToolFilter> filter, I18n i18n, string generalLabel, FSharpOption<string> field)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.field = field;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The component frame takes index; its attributes start at index + 1.
                builder.OpenComponent<MudTextField<string>>(index);

                // This translated key supplies the field's Label, while generalLabel supplies the
                // placeholder.
                string searchLabel = i18n.tran("Common.BtnSearch", Array.Empty<object>());
                // None is null, so a missing filter text shows as an empty box.
                string text = field != null ? field.Value : "";

                // Chain order sets sequence numbers. With index 0 the component is at 0, then
                // Label 1, Placeholder 2, Value 3, ValueChanged 4, Immediate 5, AutoFocus 6,
                // Margin 7, Variant 8; OnKeyDown takes 9 and the method returns 10.
                AttrRenderFragment attrs = new LabelAttributeWriter(searchLabel).Invoke;
                attrs = new PlaceholderAttributeWriter(generalLabel, attrs).Invoke;
                attrs = new ValueAttributeWriter(attrs, text).Invoke;
                attrs = new ValueChangedAttributeWriter(attrs, new TextFilterHandler(hook, filter)).Invoke;
                attrs = new ImmediateAttributeWriter(attrs).Invoke;
                attrs = new AutoFocusAttributeWriter(attrs).Invoke;
                attrs = new MarginAttributeWriter(attrs).Invoke;
                attrs = new VariantAttributeWriter(attrs).Invoke;

                // Calling only the outermost writer runs the whole chain, because each writer
                // calls the one it wraps before adding its own attribute.
                int next = attrs.Invoke(comp, builder, index + 1);
                var onKeyDown = EventCallback.Factory.Create<KeyboardEventArgs>(comp, new Action<KeyboardEventArgs>(new KeyDownHandler(hook).Invoke));
                builder.AddAttribute<KeyboardEventArgs>(next, "OnKeyDown", onKeyDown);
                // CloseComponent ends the attribute list, so no attribute may be added after this
                // call.
                builder.CloseComponent();
                // The returned value is the first free sequence number, letting a following
                // sibling start there.
                return next + 1;
            }
        }

        /// <summary>
        /// Turns an optional general search text into a constant adaptive fragment for the general
        /// box; the other values it needs are fixed when the factory is built.
        /// </summary>
        internal sealed class GeneralSearchFieldFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string generalLabel;

            internal GeneralSearchFieldFactory(IComponentHook hook, ChangeableValue<ToolFilter> filter, I18n i18n, string generalLabel)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
            }

            /// <summary>
            /// A constant never changes on its own, so a new text value reaches the screen only
            /// when this factory is called again with it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> field) =>
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new GeneralSearchFieldRenderer(hook, filter, i18n, generalLabel, field).Invoke));
        }

        /// <summary>
        /// Reads the general search text out of a ToolFilter; it holds no state, so one shared
        /// instance is enough.
        /// </summary>
        internal sealed class GetGeneralTextFilter : FSharpFunc<ToolFilter, FSharpOption<string>>
        {
            internal GetGeneralTextFilter()
            {
            }

            public override FSharpOption<string> Invoke(ToolFilter x) => x.generalSearchText;

            internal static readonly GetGeneralTextFilter Instance = new GetGeneralTextFilter();
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's void RenderFragment so it can be passed as
        /// ChildContent.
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
                // Numbering restarts at 0 inside the child fragment, and the returned next index
                // is dropped because RenderFragment returns nothing.
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Renders a MudTooltip with the given attributes and wraps content as its ChildContent.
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
                // With index 0 the tooltip frame is at 0 and its attributes start at 1;
                // ChildContent takes the next free number and the method returns one past it.
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ChildContentRenderer(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// First link of the part search field's chain: "Label" at the starting index, returning
        /// index + 1.
        /// </summary>
        internal sealed class PartLabelAttributeWriter
        {
            public string Label;

            public PartLabelAttributeWriter(string label)
            {
                Label = label;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Label", (object)Label);
                return index + 1;
            }
        }

        /// <summary>
        /// Writes the six translated part labels, joined by slashes, as the part box's placeholder.
        /// </summary>
        internal sealed class PartPlaceholderAttributeWriter
        {
            public string partGeneralLabel;
            public AttrRenderFragment render;

            public PartPlaceholderAttributeWriter(string partGeneralLabel, AttrRenderFragment render)
            {
                this.partGeneralLabel = partGeneralLabel;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Placeholder", (object)partGeneralLabel);
                return next + 1;
            }
        }

        /// <summary>
        /// Places the adornment at the start of the part search box.
        /// </summary>
        internal sealed class AdornmentAttributeWriter
        {
            public AttrRenderFragment render;

            public AdornmentAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Adornment", (object)Adornment.Start);
                return next + 1;
            }
        }

        /// <summary>
        /// Supplies the icon markup for the part box's start adornment.
        /// </summary>
        internal sealed class AdornmentIconAttributeWriter
        {
            public AttrRenderFragment render;

            public AdornmentIconAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                // The markup string is passed with one substring replaced before it is written.
                builder.AddAttribute(next, "AdornmentIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.990 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>".Replace("11.990", "11.99"));
                return next + 1;
            }
        }

        /// <summary>
        /// Current part search text, "" when the filter holds None.
        /// </summary>
        internal sealed class PartValueAttributeWriter
        {
            public AttrRenderFragment render;
            public string Value;

            public PartValueAttributeWriter(AttrRenderFragment render, string value)
            {
                this.render = render;
                Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Value", (object)Value);
                return next + 1;
            }
        }

        internal sealed partial class SetPartTextFilter : FSharpFunc<ToolFilter, ToolFilter>
        {
            public FSharpOption<string> Text;

            internal SetPartTextFilter(FSharpOption<string> text)
            {
                Text = text;
            }

            /// <summary>
            /// Keeps the tool type, machine type and general text of f and replaces only the part
            /// text; f itself is not changed.
            /// </summary>
            public override ToolFilter Invoke(ToolFilter f) =>
                new ToolFilter(f.toolTypeOption, f.machineTypeOption, f.generalSearchText, Text);
        }

        /// <summary>
        /// ValueChanged target for the part search box: empty input becomes None, so clearing the
        /// box removes the part filter.
        /// </summary>
        internal sealed class PartTextFilterHandler : FSharpFunc<string, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal PartTextFilterHandler(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Unit Invoke(string x)
            {
                ApplyPartTextFilter(hook, filter, NonEmptyPartText(x));
                return null;
            }
        }

        /// <summary>
        /// Same void wrapper as ChangeHandlerAdapter, used for the part box.
        /// </summary>
        internal sealed class PartChangeHandlerAdapter
        {
            public FSharpFunc<string, Unit> Handler;

            public PartChangeHandlerAdapter(FSharpFunc<string, Unit> handler)
            {
                Handler = handler;
            }

            internal void Invoke(string value)
            {
                Handler.Invoke(value);
            }
        }

        /// <summary>
        /// Wires the part box's ValueChanged to the part handler, with comp as the receiver so comp
        /// re-renders after each change.
        /// </summary>
        internal sealed class PartValueChangedAttributeWriter
        {
            public AttrRenderFragment render;
            public FSharpFunc<string, Unit> Handler;

            public PartValueChangedAttributeWriter(AttrRenderFragment render, FSharpFunc<string, Unit> handler)
            {
                this.render = render;
                Handler = handler;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute<string>(next, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(new PartChangeHandlerAdapter(Handler).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Dense margin for the part search box.
        /// </summary>
        internal sealed class PartMarginAttributeWriter
        {
            public AttrRenderFragment render;

            public PartMarginAttributeWriter(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Margin", (object)Margin.Dense);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the part search MudTextField. Unlike the general box it sets no Immediate, no
        /// AutoFocus and no key handler, and it adds the start adornment.
        /// </summary>
        internal sealed class PartSearchFieldRenderer
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string partGeneralLabel;
            public FSharpOption<string> field;

            public PartSearchFieldRenderer(IComponentHook hook, ChangeableValue<ToolFilter> filter, I18n i18n, string partGeneralLabel, FSharpOption<string> field)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.partGeneralLabel = partGeneralLabel;
                this.field = field;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTextField<string>>(index);

                // This translated key is the Label, while partGeneralLabel is the placeholder.
                string searchLabel = i18n.tran("Widgets.Toolassembly.SearchByPartInfo", Array.Empty<object>());
                string text = field != null ? field.Value : "";

                // With index 0: component 0, Label 1, Placeholder 2, Adornment 3, AdornmentIcon 4,
                // Value 5, ValueChanged 6, Margin 7; Variant is written directly at 8 and the
                // method returns 9.
                AttrRenderFragment attrs = new PartLabelAttributeWriter(searchLabel).Invoke;
                attrs = new PartPlaceholderAttributeWriter(partGeneralLabel, attrs).Invoke;
                attrs = new AdornmentAttributeWriter(attrs).Invoke;
                attrs = new AdornmentIconAttributeWriter(attrs).Invoke;
                attrs = new PartValueAttributeWriter(attrs, text).Invoke;
                attrs = new PartValueChangedAttributeWriter(attrs, new PartTextFilterHandler(hook, filter)).Invoke;
                attrs = new PartMarginAttributeWriter(attrs).Invoke;

                int next = attrs.Invoke(comp, builder, index + 1);
                // Variant is added here rather than by a chain writer, at the index the chain
                // returned.
                builder.AddAttribute(next, "Variant", (object)Variant.Outlined);
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Turns an optional part text into a constant fragment for the part box, built on each
        /// call with the captured hook, filter, i18n and placeholder.
        /// </summary>
        internal sealed class PartSearchFieldFactory : FSharpFunc<FSharpOption<string>, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string partGeneralLabel;

            internal PartSearchFieldFactory(IComponentHook hook, ChangeableValue<ToolFilter> filter, I18n i18n, string partGeneralLabel)
            {
                this.hook = hook;
                this.filter = filter;
                this.i18n = i18n;
                this.partGeneralLabel = partGeneralLabel;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<string> field) =>
                AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PartSearchFieldRenderer(hook, filter, i18n, partGeneralLabel, field).Invoke));
        }

        /// <summary>
        /// Reads the part search text out of a ToolFilter; stateless, so it is shared as one
        /// instance.
        /// </summary>
        internal sealed class GetPartTextFilter : FSharpFunc<ToolFilter, FSharpOption<string>>
        {
            internal GetPartTextFilter()
            {
            }

            public override FSharpOption<string> Invoke(ToolFilter x) => x.partGeneralSearchText;

            internal static readonly GetPartTextFilter Instance = new GetPartTextFilter();
        }

        /// <summary>
        /// Sets the first ToolFilter argument, toolTypeOption, to x and copies the other three
        /// fields.
        /// </summary>
        internal sealed class SetFirstNumberFilter : FSharpFunc<ToolFilter, ToolFilter>
        {
            public FSharpOption<int> x;

            internal SetFirstNumberFilter(FSharpOption<int> x)
            {
                this.x = x;
            }

            public override ToolFilter Invoke(ToolFilter f) =>
                new ToolFilter(x, f.machineTypeOption, f.generalSearchText, f.partGeneralSearchText);
        }

        /// <summary>
        /// Commits a new optional integer into toolTypeOption through ApplyFilterUpdate; None
        /// clears that filter.
        /// </summary>
        internal sealed class FirstNumberHandler : FSharpFunc<FSharpOption<int>, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal FirstNumberHandler(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Unit Invoke(FSharpOption<int> x)
            {
                ApplyFilterUpdate(hook, filter, new SetFirstNumberFilter(x));
                return null;
            }
        }

        /// <summary>
        /// Pairs the current optional value with a handler that writes toolTypeOption, giving a
        /// value and setter for two-way binding.
        /// </summary>
        internal sealed class FirstNumberBinder : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal FirstNumberBinder(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> field) =>
                new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(field, new FirstNumberHandler(hook, filter));
        }

        /// <summary>
        /// Reads toolTypeOption, the same field that SetFirstNumberFilter writes.
        /// </summary>
        internal sealed class GetSecondNumber : FSharpFunc<ToolFilter, FSharpOption<int>>
        {
            internal GetSecondNumber()
            {
            }

            public override FSharpOption<int> Invoke(ToolFilter x) => x.toolTypeOption;

            internal static readonly GetSecondNumber Instance = new GetSecondNumber();
        }

        /// <summary>
        /// Sets the second ToolFilter argument, machineTypeOption, to x and copies the other three
        /// fields.
        /// </summary>
        internal sealed class SetSecondNumberFilter : FSharpFunc<ToolFilter, ToolFilter>
        {
            public FSharpOption<int> x;

            internal SetSecondNumberFilter(FSharpOption<int> x)
            {
                this.x = x;
            }

            public override ToolFilter Invoke(ToolFilter f) =>
                new ToolFilter(f.toolTypeOption, x, f.generalSearchText, f.partGeneralSearchText);
        }

        /// <summary>
        /// Commits a new optional integer into machineTypeOption; None clears it.
        /// </summary>
        internal sealed class SecondNumberHandler : FSharpFunc<FSharpOption<int>, Unit>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal SecondNumberHandler(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Unit Invoke(FSharpOption<int> x)
            {
                ApplyFilterUpdate(hook, filter, new SetSecondNumberFilter(x));
                return null;
            }
        }

        /// <summary>
        /// Value and setter pair for machineTypeOption: the given value comes back unchanged
        /// alongside a fresh SecondNumberHandler.
        /// </summary>
        internal sealed class SecondNumberBinder : FSharpFunc<FSharpOption<int>, Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>>
        {
            public IComponentHook hook;
            public ChangeableValue<ToolFilter> filter;

            internal SecondNumberBinder(IComponentHook hook, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.filter = filter;
            }

            public override Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>> Invoke(FSharpOption<int> field) =>
                new Tuple<FSharpOption<int>, FSharpFunc<FSharpOption<int>, Unit>>(field, new SecondNumberHandler(hook, filter));
        }

        /// <summary>
        /// Reads machineTypeOption, the field that SetSecondNumberFilter writes.
        /// </summary>
        internal sealed class GetFirstNumber : FSharpFunc<ToolFilter, FSharpOption<int>>
        {
            internal GetFirstNumber()
            {
            }

            public override FSharpOption<int> Invoke(ToolFilter x) => x.machineTypeOption;

            internal static readonly GetFirstNumber Instance = new GetFirstNumber();
        }

        internal sealed partial class ToolbarContext
        {
            /// <summary>
            /// Holds everything a toolbar render needs: the hook, the two component services, the
            /// shared filter, the current I18n and the two joined placeholder labels.
            /// </summary>
            public IComponentHook hook;
            public IToolComponent toolComp;
            public ISystemComponent sysComp;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string generalLabel;
            public string partGeneralLabel;

            public ToolbarContext(IComponentHook hook, IToolComponent toolComp, ISystemComponent sysComp, ChangeableValue<ToolFilter> filter, I18n i18n, string generalLabel, string partGeneralLabel)
            {
                this.hook = hook;
                this.toolComp = toolComp;
                this.sysComp = sysComp;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.partGeneralLabel = partGeneralLabel;
            }
        }

        /// <summary>
        /// Renders an empty MudSpacer with no attributes, taking up one sequence number.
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

        /// <summary>
        /// Renders nothing and hands the index back unchanged, so a following sibling reuses it.
        /// </summary>
        internal static class EmptyRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => index;
        }

        internal sealed partial class NumberListRenderer : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            internal NumberListRenderer()
            {
            }

            /// <summary>
            /// Single shared instance; the type has no fields.
            /// </summary>
            internal static readonly NumberListRenderer Instance = new NumberListRenderer();
        }

        internal sealed partial class HookStoreContext
        {
            /// <summary>
            /// Keeps the hook, the share store and the system component together for later use.
            /// </summary>
            public IComponentHook hook;
            public IShareStore store;
            public ISystemComponent sysComp;

            public HookStoreContext(IComponentHook hook, IShareStore store, ISystemComponent sysComp)
            {
                this.hook = hook;
                this.store = store;
                this.sysComp = sysComp;
            }
        }

        internal sealed partial class FullToolbarContext
        {
            /// <summary>
            /// Like ToolbarContext but also carries the share store; I18nToolbarFactory builds one
            /// per I18n value and renders from its Invoke.
            /// </summary>
            public IComponentHook hook;
            public IShareStore store;
            public IToolComponent toolComp;
            public ISystemComponent sysComp;
            public ChangeableValue<ToolFilter> filter;
            public I18n i18n;
            public string generalLabel;
            public string partGeneralLabel;

            public FullToolbarContext(IComponentHook hook, IShareStore store, IToolComponent toolComp, ISystemComponent sysComp, ChangeableValue<ToolFilter> filter, I18n i18n, string generalLabel, string partGeneralLabel)
            {
                this.hook = hook;
                this.store = store;
                this.toolComp = toolComp;
                this.sysComp = sysComp;
                this.filter = filter;
                this.i18n = i18n;
                this.generalLabel = generalLabel;
                this.partGeneralLabel = partGeneralLabel;
            }
        }

        /// <summary>
        /// Called again each time the I18n value changes, recomputing both placeholder labels in
        /// the new language and returning a constant fragment for them.
        /// </summary>
        internal sealed class I18nToolbarFactory : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
        {
            public IComponentHook hook;
            public IShareStore store;
            public IToolComponent toolComp;
            public ISystemComponent sysComp;
            public ChangeableValue<ToolFilter> filter;

            internal I18nToolbarFactory(IComponentHook hook, IShareStore store, IToolComponent toolComp, ISystemComponent sysComp, ChangeableValue<ToolFilter> filter)
            {
                this.hook = hook;
                this.store = store;
                this.toolComp = toolComp;
                this.sysComp = sysComp;
                this.filter = filter;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
            {
                // The three tool keys are translated and joined with "/"; translations A, B and C
                // give the placeholder "A/B/C".
                var toolKeys = ListModule.OfArray(new[] { "WT.Tool.cmtDescript", "WT.Tool.cmtDesign", "WT.Tool.cmtSort" });
                string generalLabel = string.Join("/", ListModule.Map<string, string>(new ToolLabelTranslator(i18n), toolKeys));

                // Six part keys give a placeholder with five slashes; the order of the list is the
                // order shown in the box.
                var partKeys = ListModule.OfArray(new[] { "WT.Part.txtDescript", "WT.Part.cmtUID", "WTR.Commissions.txtMID", "Adapt", "Sort", "WT.Tool.cmtDesign" });
                string partGeneralLabel = string.Join("/", ListModule.Map<string, string>(new PartLabelTranslator(i18n), partKeys));

                // The filter and services are the same on every call, so a language change
                // rebuilds the labels but keeps the current filter state.
                var context = new FullToolbarContext(hook, store, toolComp, sysComp, filter, i18n, generalLabel, partGeneralLabel);
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(context.Invoke));
            }
        }

        /// <summary>
        /// RenderFn handed to the DIComponent: it receives the four injected services and returns
        /// the toolbar fragment.
        /// </summary>
        internal sealed class ToolbarRenderFactory : FSharpFunc<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>>
        {
            internal ToolbarRenderFactory()
            {
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent> x)
            {
                IComponentHook hook = x.Item1;
                IShareStore store = x.Item2;
                IToolComponent toolComp = x.Item3;
                ISystemComponent sysComp = x.Item4;

                // The filter comes from the store reached through the hook and cast to
                // IStoreManager, while the I18n value comes from the store passed in the tuple.
                var storeManager = (IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook);
                // The key is "tool-" joined with "ToolsFilter", that is "tool-ToolsFilter";
                // ToolFilter.DefaultValue is the starting value passed along with it.
                ChangeableValue<ToolFilter> filter = storeManager.CreateCVal<ToolFilter>("tool-" + "ToolsFilter", ToolFilter.DefaultValue);

                IAdaptiveValue<I18n> i18n = LanriNor.Client.Share.ShareStore.GetI18n(store);
                // bind makes the toolbar depend on the I18n value, so a new language swaps in the
                // fragment returned for it.
                var content = AValModule.bind<I18n, NodeRenderFragment>(new I18nToolbarFactory(hook, store, toolComp, sysComp, filter), i18n);
                // adapt.Run turns the adaptive fragment into a plain NodeRenderFragment; nothing
                // is awaited, so the task is already complete.
                return Task.FromResult(Fun.Blazor.DslAdaptive.adapt.Run(content));
            }

            internal static readonly ToolbarRenderFactory Instance = new ToolbarRenderFactory();
        }

        /// <summary>
        /// Mounts the toolbar as a DIComponent that uses ToolbarRenderFactory as its render
        /// function.
        /// </summary>
        internal static class DiComponentRenderer
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>>(index);

                // A new Guid is drawn on every render, so the key differs each time and Blazor's
                // diff does not match the component with the earlier one.
                AttrRenderFragment key = new KeyAttributeWriter("DIComponent-" + Guid.NewGuid().ToString()).Invoke;
                // The key uses no sequence number, so next is still index + 1 here.
                int next = key.Invoke(comp, builder, index + 1);
                // RenderFn gets index + 1 and IsStatic gets index + 2; the method returns index +
                // 3.
                builder.AddAttribute(next, "RenderFn", (object)ToolbarRenderFactory.Instance);
                builder.AddAttribute(next + 1, "IsStatic", (object)false);

                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
