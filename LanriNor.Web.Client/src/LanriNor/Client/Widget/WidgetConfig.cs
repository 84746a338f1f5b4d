/*
 * Builds the Blazor render tree for a dashboard widget's configuration dialog out of small closure
 * classes. Each class has an Invoke that writes attributes, content or components starting at a
 * given sequence number and returns the next free number. widgetConfigDialog mounts a keyed
 * DIComponent whose DialogStoreFunc finds the item's WidgetDef, wraps the item's name and stored
 * configuration in a WidgetConfigViewProp, and rebuilds the content whenever the share store's
 * I18n changes. AsyncConfigRender seeds an editable title, backs it with a ChangeableValue and
 * points the prop's GetTitle at it. SaveHandler later reads the title and config through the
 * prop's getters, calls onSave, then onClose. Attribute fragments compose by wrapping one another:
 * the inner fragment writes first and the outer one continues from the number it returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Dashboard;
using I18n = Fun.Blazor.I18n.I18n;

namespace LanriNor.Client.Widget;

[AutoOpen]
public static partial class WidgetConfig
{
    /// <summary>
    /// Shared by CloseIconButton and DialogTitle. Pins the close button to the top-right corner of
    /// its positioned container and paints it with the MudBlazor palette background.
    /// </summary>
    private const string CloseButtonStyle =
        "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

    /// <summary>
    /// SVG path markup passed as the MudIconButton Icon value by both close buttons.
    /// </summary>
    private const string CloseIconSvg =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

    /// <summary>
    /// Entry point: returns a node fragment that opens the keyed DIComponent built by
    /// DIComponentRender. onClose takes Unit, and onSave receives the config and the title together
    /// as a ConfigValuePair.
    /// </summary>
    public static NodeRenderFragment widgetConfigDialog(
        DashboardItem item,
        FSharpFunc<Unit, Unit> onClose,
        FSharpFunc<ConfigValuePair<string, string>, Unit> onSave)
    {
        // The fragment holds a bound Invoke delegate, so item and both callbacks are captured when
        // this is called, not when it renders.
        return new NodeRenderFragment(new DIComponentRender(item, onClose, onSave).Invoke);
    }

    internal sealed class WidthAttribute
    {
        /// <summary>
        /// A null value is still written, as a null attribute value, so the attribute frame always
        /// exists.
        /// </summary>
        public int? WidthValue;

        public WidthAttribute(int? widthValue)
        {
            WidthValue = widthValue;
        }

        /// <summary>
        /// Writes one attribute and uses one sequence number: index 5 writes Width at 5 and returns
        /// 6.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Width", (object)WidthValue);
            return index + 1;
        }
    }

    internal sealed class HeightAttribute
    {
        public AttrRenderFragment render;
        public int? Height;

        /// <summary>
        /// render is the fragment written before Height, so chained fragments share one increasing
        /// run of sequence numbers.
        /// </summary>
        public HeightAttribute(AttrRenderFragment render, int? height)
        {
            this.render = render;
            Height = height;
        }

        /// <summary>
        /// Delegates first, then writes Height at the number the inner fragment returned. Wrapping
        /// WidthAttribute at index 1 writes Width at 1 and Height at 2, then returns 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Height", (object)Height);
            return next + 1;
        }
    }

    internal sealed class MudImageWidget
    {
        public WidgetDef widget;

        public MudImageWidget(WidgetDef widget)
        {
            this.widget = widget;
        }

        /// <summary>
        /// Trace with index 0: MudImage opens at 0, the size chain writes Width 50 at 1 and Height
        /// 50 at 2, Src takes 3, and 4 is returned for the next sibling.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudImage>(index);
            var width = new AttrRenderFragment(new WidthAttribute(50).Invoke);
            var size = new AttrRenderFragment(new HeightAttribute(width, 50).Invoke);
            string iconUrl = widget.IconUrl;
            // The chain starts at index + 1 because index itself is taken by the component frame.
            // Attributes must come after OpenComponent and before CloseComponent.
            int next = size.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Src", (object)iconUrl);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class HrefAttribute
    {
        public string Href;

        public HrefAttribute(string href)
        {
            Href = href;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Href", (object)Href);
            return index + 1;
        }
    }

    /// <summary>
    /// Decorator that appends Target "_blank" after whatever the wrapped fragment writes; wrapping
    /// HrefAttribute gives a link that opens in a new tab.
    /// </summary>
    internal sealed class TargetBlankAttribute
    {
        public AttrRenderFragment render;

        public TargetBlankAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Target", (object)"_blank");
            return next + 1;
        }
    }

    /// <summary>
    /// Same decorator pattern as TargetBlankAttribute, appending MudBlazor Color.Dark after the
    /// wrapped attributes.
    /// </summary>
    internal sealed class ColorAttribute
    {
        public AttrRenderFragment render;

        public ColorAttribute(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Color", (object)Color.Dark);
            return next + 1;
        }
    }

    /// <summary>
    /// Holds no state, so it is a static class whose Invoke is passed as a method group.
    /// </summary>
    internal static class Typo5Attribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.h5);
            return index + 1;
        }
    }

    internal sealed class TextContent
    {
        public string Text;

        public TextContent(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The string overload of AddContent renders the value as encoded text, unlike
        /// MarkupContent.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a node fragment to Blazor's Action&lt;RenderTreeBuilder&gt; shape. It always starts
    /// the fragment at sequence 0, with the captured component as event receiver.
    /// </summary>
    internal sealed class NodeRunnerA
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeRunnerA(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Plain pair of an attribute fragment and a child node fragment; it carries data only.
    /// </summary>
    internal sealed class AttrNodeHolderA
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrNodeHolderA(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Same adapter shape as NodeRunnerA: runs the node from sequence 0 against the captured
    /// component.
    /// </summary>
    internal sealed class NodeRunnerB
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeRunnerB(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AttrNodeHolderB
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrNodeHolderB(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// Carries the translator together with the widget definition; holds data only.
    /// </summary>
    internal sealed class I18nWidgetHolder
    {
        public I18n i18n;
        public WidgetDef widget;

        public I18nWidgetHolder(I18n i18n, WidgetDef widget)
        {
            this.i18n = i18n;
            this.widget = widget;
        }
    }

    /// <summary>
    /// Static like Typo5Attribute, writing MudBlazor Typo.body1 instead of h5.
    /// </summary>
    internal static class Typo9Attribute
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Typo", (object)Typo.body1);
            return index + 1;
        }
    }

    /// <summary>
    /// AddMarkupContent inserts the string into the DOM as raw HTML without encoding, so whatever
    /// markup it holds is rendered as is.
    /// </summary>
    internal sealed class MarkupContent
    {
        public string Markup;

        public MarkupContent(string markup)
        {
            Markup = markup;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddMarkupContent(index, Markup);
            return index + 1;
        }
    }

    internal sealed class NodeRunnerC
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeRunnerC(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AttrNodeHolderC
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrNodeHolderC(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    /// <summary>
    /// F# function that reads the title cell at call time. AsyncConfigRender installs it as the
    /// prop's GetTitle, so SaveHandler sees the latest edit rather than the initial title.
    /// </summary>
    internal sealed class TitleGetter : FSharpFunc<Unit, string>
    {
        public ChangeableValue<string> title;

        internal TitleGetter(ChangeableValue<string> title)
        {
            this.title = title;
        }

        public override string Invoke(Unit unitVar0)
        {
            return title.Value;
        }
    }

    internal sealed class LabelAttribute
    {
        public string Label;

        public LabelAttribute(string label)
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
    /// Bridges an F# string-to-Unit function to the Action&lt;string&gt; that EventCallback.Factory
    /// accepts; the Unit result is discarded.
    /// </summary>
    internal sealed class StringCallbackInvoker
    {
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
    /// Renders the title text field from a (current value, setter) pair produced by BindingTupler.
    /// </summary>
    internal sealed class TitleFieldView
    {
        public I18n i18n;
        public Tuple<string, FSharpFunc<string, Unit>> binding;

        public TitleFieldView(I18n i18n, Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            this.i18n = i18n;
            this.binding = binding;
        }

        /// <summary>
        /// Trace with index 10: MudTextField opens at 10, Label at 11, Value at 12, ValueChanged at
        /// 13, and 14 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudTextField<string>>(index);
            // The label is translated each time this fragment is built, from the key
            // "Extension.Title".
            var label = new AttrRenderFragment(new LabelAttribute(i18n.tran("Extension.Title", Array.Empty<object>())).Invoke);
            string value = binding.Item1;
            FSharpFunc<string, Unit> setValue = binding.Item2;
            int next = label.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Value", (object)value);
            // Value plus ValueChanged form a manual two-way binding. The field shows Item1, and
            // each edit goes to the setter, which writes the ChangeableValue; the adaptive chain
            // then yields a new TitleFieldView. comp is the callback receiver, so Blazor
            // re-renders that component after the handler.
            builder.AddAttribute<string>(
                next + 1,
                "ValueChanged",
                EventCallback.Factory.Create<string>(comp, new Action<string>(new StringCallbackInvoker(setValue).Invoke)));
            builder.CloseComponent();
            return next + 2;
        }
    }

    /// <summary>
    /// Bind callback: each new binding tuple becomes a constant adaptive fragment, so the bound
    /// result changes exactly when the title changes.
    /// </summary>
    internal sealed class BindingToNodeMapper : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
        public I18n i18n;

        internal BindingToNodeMapper(I18n i18n)
        {
            this.i18n = i18n;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new TitleFieldView(i18n, binding).Invoke));
        }
    }

    /// <summary>
    /// Run inside the transaction created by TitleSetterFunc. FSharp.Data.Adaptive requires
    /// changeable values to be set inside a transaction so that dependents are marked out of date.
    /// </summary>
    internal sealed class TitleSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> title;
        public string Value;

        internal TitleSetter(ChangeableValue<string> title, string value)
        {
            this.title = title;
            Value = value;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            title.Value = Value;
            // Compiled F# code represents Unit as null.
            return null;
        }
    }

    /// <summary>
    /// Setter handed to the text field; every new value from the field is written through transact.
    /// </summary>
    internal sealed class TitleSetterFunc : FSharpFunc<string, Unit>
    {
        public ChangeableValue<string> title;

        internal TitleSetterFunc(ChangeableValue<string> title)
        {
            this.title = title;
        }

        public override Unit Invoke(string x)
        {
            return TransactionModule.transact<Unit>(new TitleSetter(title, x));
        }
    }

    /// <summary>
    /// Pairs each title value with the fixed setter; mapping it over the title cell yields a new
    /// tuple whenever the title changes.
    /// </summary>
    internal sealed class BindingTupler : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
        public FSharpFunc<string, Unit> setValue;

        internal BindingTupler(FSharpFunc<string, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
        {
            return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
        }
    }

    internal sealed partial class NodesHolder
    {
        /// <summary>
        /// The title field, spacer and widget config view built by AsyncConfigRender, in that
        /// order.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public NodesHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// RenderFn for the DIComponent in WidgetConfigDiv. It builds the title editor and the widget's
    /// own config view over one shared WidgetConfigViewProp.
    /// </summary>
    internal sealed class AsyncConfigRender : FSharpFunc<Unit, Task<NodeRenderFragment>>
    {
        public I18n i18n;
        public WidgetDef widget;
        public WidgetConfigViewProp widgetConfig;

        internal AsyncConfigRender(I18n i18n, WidgetDef widget, WidgetConfigViewProp widgetConfig)
        {
            this.i18n = i18n;
            this.widget = widget;
            this.widgetConfig = widgetConfig;
        }

        public override Task<NodeRenderFragment> Invoke(Unit x)
        {
            // A null or empty saved title falls back to the translated widget.Title; a saved
            // "Sales" is kept as "Sales".
            string savedTitle = widgetConfig.Title;
            string initialTitle = string.IsNullOrEmpty(savedTitle)
                ? i18n.tran(widget.Title, Array.Empty<object>())
                : savedTitle;
            // A new cell is made on every Invoke, so an unsaved edit lasts only as long as this
            // render result; a rerun resets it to initialTitle.
            var title = new ChangeableValue<string>(initialTitle);
            // Mutates the shared prop. From now on, GetTitle in SaveHandler reads this cell
            // instead of the empty-string default.
            widgetConfig.GetTitle = new TitleGetter(title);

            var builder = DslAdaptive.adapt;
            var mapper = new BindingToNodeMapper(i18n);
            FSharpFunc<string, Unit> setTitle = new TitleSetterFunc(title);
            // Chain: title cell, then BindingTupler, giving a tuple, then BindingToNodeMapper,
            // giving a fragment. adapt.Run turns that adaptive fragment into a node that
            // re-renders whenever the title changes.
            NodeRenderFragment titleField = builder.Run(
                AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(
                    mapper,
                    AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new BindingTupler(setTitle), (IAdaptiveValue<string>)title)));

            // Fixed order: title field, then vertical spacer, then the widget-specific config
            // view, which is given the same prop.
            IEnumerable<NodeRenderFragment> nodes =
                FSharpList<NodeRenderFragment>.Cons(titleField,
                    FSharpList<NodeRenderFragment>.Cons(BasicControls.spaceV3,
                        FSharpList<NodeRenderFragment>.Cons(widget.ConfigView.Invoke(widgetConfig),
                            FSharpList<NodeRenderFragment>.Empty)));

            return Task.FromResult(new NodeRenderFragment(new NodesHolder(nodes).Invoke));
        }
    }

    /// <summary>
    /// Flex-filling, vertically scrolling container for the DIComponent that runs
    /// AsyncConfigRender.
    /// </summary>
    internal sealed class WidgetConfigDiv
    {
        public I18n i18n;
        public WidgetDef widget;
        public WidgetConfigViewProp widgetConfig;

        public WidgetConfigDiv(I18n i18n, WidgetDef widget, WidgetConfigViewProp widgetConfig)
        {
            this.i18n = i18n;
            this.widget = widget;
            this.widgetConfig = widgetConfig;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1,
                "style",
                "flex: 1; height: 100%; width: 100%; position: relative; overflow-x: hidden; overflow-y: auto; ");

            int componentIndex = index + 2;
            // The key combines the widget Id and the stored config string. If either differs,
            // Blazor drops the old instance and creates a new one, rerunning AsyncConfigRender and
            // resetting the title; equal values keep the instance.
            var key = new Tuple<Guid, string>(widget.Id, widgetConfig.Config);
            builder.OpenComponent<DIComponent<Unit>>(componentIndex);
            // SetKey applies to the most recently opened frame, so it must follow OpenComponent,
            // and it takes no sequence number.
            builder.SetKey(key);
            builder.AddAttribute(componentIndex + 1, "RenderFn", (object)new AsyncConfigRender(i18n, widget, widgetConfig));
            builder.AddAttribute(componentIndex + 2, "IsStatic", (object)true);
            builder.CloseComponent();
            builder.CloseElement();
            // Trace with index 0: div at 0, style at 1, component at 2, RenderFn at 3, IsStatic at
            // 4, and 5 is returned.
            return componentIndex + 3;
        }
    }

    internal sealed class FragmentsHolder
    {
        /// <summary>
        /// Holds a sequence of node fragments; data only.
        /// </summary>
        public IEnumerable<NodeRenderFragment> nodes;

        public FragmentsHolder(IEnumerable<NodeRenderFragment> nodes)
        {
            this.nodes = nodes;
        }
    }

    /// <summary>
    /// Key setter in attribute-fragment form. It returns index unchanged because setting a key
    /// writes no frame of its own.
    /// </summary>
    internal sealed class KeySetter
    {
        public string Key;

        public KeySetter(string key)
        {
            Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Predicate for SeqModule.Find: matches the definition whose Id equals the item's WidgetGuid,
    /// compared by Guid value.
    /// </summary>
    internal sealed class WidgetFinder : FSharpFunc<WidgetDef, bool>
    {
        public DashboardItem item;

        internal WidgetFinder(DashboardItem item)
        {
            this.item = item;
        }

        public override bool Invoke(WidgetDef x)
        {
            return x.Id == item.WidgetGuid;
        }
    }

    /// <summary>
    /// Default getter returning an empty string until replaced; a single shared instance serves
    /// every dialog.
    /// </summary>
    internal sealed class EmptyStringGetter : FSharpFunc<Unit, string>
    {
        internal static readonly EmptyStringGetter Instance = new EmptyStringGetter();

        internal EmptyStringGetter()
        {
        }

        public override string Invoke(Unit unitVar0)
        {
            return "";
        }
    }

    /// <summary>
    /// Same behaviour as EmptyStringGetter, with its own single shared instance.
    /// </summary>
    internal sealed class EmptyStringGetterB : FSharpFunc<Unit, string>
    {
        internal static readonly EmptyStringGetterB Instance = new EmptyStringGetterB();

        internal EmptyStringGetterB()
        {
        }

        public override string Invoke(Unit unitVar0)
        {
            return "";
        }
    }

    /// <summary>
    /// Ignores the mouse arguments and calls onClose with Unit, passed as null.
    /// </summary>
    internal sealed class CloseHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    internal sealed class CloseIconButton
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Trace with index 0: MudIconButton opens at 0, style at 1, Icon at 2, OnClick at 3, and 4
        /// is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            builder.AddAttribute(index + 1, "style", CloseButtonStyle);
            builder.AddAttribute(index + 2, "Icon", (object)CloseIconSvg);
            builder.AddAttribute<MouseEventArgs>(
                index + 3,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Like the NodeRunner classes, except the receiver is an F# option. None compiles to null, so
    /// the check maps None to a null component and Some c to c.
    /// </summary>
    internal sealed class DefaultArgFragment
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DefaultArgFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp == null ? null : comp.Value, tb, 0);
        }
    }

    internal sealed class FragmentHolderA
    {
        public NodeRenderFragment fragment;

        public FragmentHolderA(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Passes straight through to the wrapped fragment, returning its next sequence number
    /// unchanged.
    /// </summary>
    internal sealed class AttrForwarderA
    {
        public AttrRenderFragment render2;

        public AttrForwarderA(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    internal sealed class ContentObject
    {
        public object Content;

        public ContentObject(object content)
        {
            Content = content;
        }

        /// <summary>
        /// The object overload of AddContent, for content that is not already a string.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    internal sealed class CloseHandlerB
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseHandlerB(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Dialog header: a div holding the title fragment, followed by the close button.
    /// </summary>
    internal sealed class DialogTitle
    {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public DialogTitle(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            // OpenRegion uses one number from the caller and restarts numbering at 0 inside.
            // However many numbers the title uses, they cannot collide with the caller's, which is
            // why sequence + 1 is returned.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // Title starts at 2, after the div and its class. If it uses 2 and 3, it returns 4:
            // the button opens at 4 and its attributes take 5 to 7.
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();

            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", CloseButtonStyle);
            builder.AddAttribute(next + 2, "Icon", (object)CloseIconSvg);
            builder.AddAttribute<MouseEventArgs>(
                next + 3,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandlerB(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    internal sealed class DefaultArgFragmentB
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DefaultArgFragmentB(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp == null ? null : comp.Value, tb, 0);
        }
    }

    internal sealed class FragmentHolderB
    {
        public NodeRenderFragment fragment;

        public FragmentHolderB(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    internal sealed class AttrForwarderB
    {
        public AttrRenderFragment render2;

        public AttrForwarderB(AttrRenderFragment render2)
        {
            this.render2 = render2;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render2.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Padded, size-bounded outer box (350px minimum width, 560px maximum height, vertical scroll)
    /// around a column flex box holding the widget definition view.
    /// </summary>
    internal sealed class WidgetDefDiv
    {
        public WidgetDef widget;
        public WidgetConfigViewProp widgetConfig;
        public I18n i18n;

        public WidgetDefDiv(WidgetDef widget, WidgetConfigViewProp widgetConfig, I18n i18n)
        {
            this.widget = widget;
            this.widgetConfig = widgetConfig;
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1,
                "style",
                "padding: 10px; min-width: 350px; min-height: 200px; max-height: 560px; overflow-y: auto; ");

            builder.OpenElement(index + 2, "div");
            builder.AddAttribute(index + 3,
                "style",
                "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ");
            // Content starts at index + 4 because the two divs and their styles use index through
            // index + 3. Its result becomes this fragment's result, since CloseElement uses no
            // numbers.
            int next = widgetDefView(i18n, widget, widgetConfig).Invoke(comp, builder, index + 4);
            builder.CloseElement();
            builder.CloseElement();
            return next;
        }
    }

    internal sealed class DefaultArgFragmentC
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DefaultArgFragmentC(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp == null ? null : comp.Value, tb, 0);
        }
    }

    internal sealed class AttrFragmentPair
    {
        public AttrRenderFragment render;
        public NodeRenderFragment fragment;

        public AttrFragmentPair(AttrRenderFragment render, NodeRenderFragment fragment)
        {
            this.render = render;
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Save click handler: gathers the edited values from the shared prop and hands them out.
    /// </summary>
    internal sealed class SaveHandler
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;
        public WidgetConfigViewProp widgetConfig;

        public SaveHandler(
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave,
            WidgetConfigViewProp widgetConfig)
        {
            this.onClose = onClose;
            this.onSave = onSave;
            this.widgetConfig = widgetConfig;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // Both getters are called at click time, so they return what the editors hold now, not
            // what they held when the dialog opened.
            string title = widgetConfig.GetTitle.Invoke(null);
            // ConfigValuePair carries the config first and the title second.
            onSave.Invoke(new ConfigValuePair<string, string>(widgetConfig.GetConfig.Invoke(null), title));
            // onClose runs only after onSave returns; if onSave throws, onClose is not reached.
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Writes attributes only, with no OpenComponent, so the caller must already have opened the
    /// button component these attributes belong to.
    /// </summary>
    internal sealed class SaveButton
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;
        public WidgetConfigViewProp widgetConfig;

        public SaveButton(
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave,
            WidgetConfigViewProp widgetConfig)
        {
            this.onClose = onClose;
            this.onSave = onSave;
            this.widgetConfig = widgetConfig;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Trace with index 0: Color at 0, Variant at 1, OnClick at 2, and 3 is returned.
            builder.AddAttribute(index, "Color", (object)Color.Primary);
            builder.AddAttribute(index + 1, "Variant", (object)Variant.Filled);
            builder.AddAttribute<MouseEventArgs>(
                index + 2,
                "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SaveHandler(onClose, onSave, widgetConfig).Invoke)));
            return index + 3;
        }
    }

    internal sealed class ContentText
    {
        public string Text;

        public ContentText(string text)
        {
            Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Same adapter as NodeRunnerA, running the node from sequence 0 against the captured
    /// component.
    /// </summary>
    internal sealed class NodeRunnerD
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeRunnerD(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            node.Invoke(comp, tb, 0);
        }
    }

    internal sealed class AttrNodeHolderD
    {
        public AttrRenderFragment attrs;
        public NodeRenderFragment node;

        public AttrNodeHolderD(AttrRenderFragment attrs, NodeRenderFragment node)
        {
            this.attrs = attrs;
            this.node = node;
        }
    }

    internal sealed class FragmentsHolderB
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentsHolderB(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }
    }

    internal sealed class DefaultArgFragmentD
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DefaultArgFragmentD(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(comp == null ? null : comp.Value, tb, 0);
        }
    }

    internal sealed partial class WidgetConfigCapture
    {
        /// <summary>
        /// Captures everything the dialog body needs, including the I18n that was current when
        /// WidgetConfigAdaptive ran.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;
        public WidgetDef widget;
        public WidgetConfigViewProp widgetConfig;
        public I18n i18n;

        public WidgetConfigCapture(
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave,
            WidgetDef widget,
            WidgetConfigViewProp widgetConfig,
            I18n i18n)
        {
            this.onClose = onClose;
            this.onSave = onSave;
            this.widget = widget;
            this.widgetConfig = widgetConfig;
            this.i18n = i18n;
        }
    }

    /// <summary>
    /// Bind callback over the store's I18n. Each language value yields a new constant fragment that
    /// captures it, so a language change rebuilds the dialog body.
    /// </summary>
    internal sealed class WidgetConfigAdaptive : FSharpFunc<I18n, IAdaptiveValue<NodeRenderFragment>>
    {
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;
        public WidgetDef widget;
        public WidgetConfigViewProp widgetConfig;

        internal WidgetConfigAdaptive(
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave,
            WidgetDef widget,
            WidgetConfigViewProp widgetConfig)
        {
            this.onClose = onClose;
            this.onSave = onSave;
            this.widget = widget;
            this.widgetConfig = widgetConfig;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(I18n i18n)
        {
            return AValModule.constant<NodeRenderFragment>(
                new NodeRenderFragment(new WidgetConfigCapture(onClose, onSave, widget, widgetConfig, i18n).Invoke));
        }
    }

    /// <summary>
    /// RenderFn of the outer DIComponent, receiving the share store from it.
    /// </summary>
    internal sealed class DialogStoreFunc : FSharpFunc<IShareStore, Task<NodeRenderFragment>>
    {
        public DashboardItem item;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;

        internal DialogStoreFunc(
            DashboardItem item,
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave)
        {
            this.item = item;
            this.onClose = onClose;
            this.onSave = onSave;
        }

        public override Task<NodeRenderFragment> Invoke(IShareStore store)
        {
            // SeqModule.Find throws KeyNotFoundException when nothing matches, so item.WidgetGuid
            // must name a widget in Widgets.widgets.
            WidgetDef widget = SeqModule.Find<WidgetDef>(new WidgetFinder(item), Widgets.widgets);

            // The title comes from item.Name and the config from item.WidgetConfiguration. Both
            // getters start as empty-string defaults; AsyncConfigRender replaces GetTitle.
            var widgetConfig = new WidgetConfigViewProp(
                item.Name,
                item.WidgetConfiguration,
                EmptyStringGetter.Instance,
                EmptyStringGetterB.Instance);

            // All work is synchronous, so the result is wrapped with Task.FromResult. Binding on
            // GetI18n reruns WidgetConfigAdaptive whenever the language value changes.
            return Task.FromResult(
                DslAdaptive.adapt.Run(
                    AValModule.bind<I18n, NodeRenderFragment>(
                        new WidgetConfigAdaptive(onClose, onSave, widget, widgetConfig),
                        ShareStore.GetI18n(store))));
        }
    }

    /// <summary>
    /// Opens the outer DIComponent&lt;IShareStore&gt; for the dialog, passing IsStatic false,
    /// whereas WidgetConfigDiv passes true for its inner one.
    /// </summary>
    internal sealed class DIComponentRender
    {
        public DashboardItem item;
        public FSharpFunc<Unit, Unit> onClose;
        public FSharpFunc<ConfigValuePair<string, string>, Unit> onSave;

        public DIComponentRender(
            DashboardItem item,
            FSharpFunc<Unit, Unit> onClose,
            FSharpFunc<ConfigValuePair<string, string>, Unit> onSave)
        {
            this.item = item;
            this.onClose = onClose;
            this.onSave = onSave;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IShareStore>>(index);
            // The key follows the item only, so a render of the parent while the dialog is open
            // keeps the instance and the title and config the user is editing.
            string key = "DIComponent-WidgetConfig-" + item.Id;
            var keyAttr = new AttrRenderFragment(new KeySetter(key).Invoke);
            // KeySetter uses no number, so next equals index + 1. Trace with index 0: component at
            // 0, RenderFn at 1, IsStatic at 2, and 3 is returned.
            int next = keyAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", (object)new DialogStoreFunc(item, onClose, onSave));
            builder.AddAttribute(next + 1, "IsStatic", (object)false);
            builder.CloseComponent();
            return next + 2;
        }
    }
}
