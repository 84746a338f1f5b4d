/*
 * Builds Blazor render fragments for a dialog that picks a number. It does this with small closure
 * classes, each holding its inputs in fields and exposing an Invoke that matches the Fun.Blazor
 * fragment delegates. Attribute fragments (AttrRenderFragment) add attributes to whatever
 * component the caller has opened, while node fragments (NodeRenderFragment) open and close
 * components such as MudPaper, MudButton and MudIconButton. Most of them take a starting sequence
 * number and return the next free one, so they chain by passing that result on.
 * DialogSelectBuilder mounts a DIComponent whose render function, SelectRenderFactoryHook, reads
 * the shared store and may subscribe to the selected tool numbers so the first one is reported
 * through onSelect. SelectRenderFactory and SelectClickHandler build a select button that reports
 * the chosen number and then calls onClose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components.Tool;

namespace RenderFragments
{
    internal static partial class SelectHelpers
    {
        /// <summary>
        /// Shared by CloseIconButton and DialogTitle so both close buttons sit in the top-right
        /// corner of their positioned parent, with the palette background behind them.
        /// </summary>
        private const string CloseButtonStyle =
            "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ";

        /// <summary>
        /// SVG path markup handed to MudIconButton as its Icon value by both close buttons.
        /// </summary>
        private const string CloseIcon =
            "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

        /// <summary>
        /// Written by StyleFillAttribute; makes the element a column flex box that fills its
        /// parent's height and clips its overflow.
        /// </summary>
        private const string FillStyle =
            "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ";

        /// <summary>
        /// Returns Some of the list's head, or None when the list is empty; for example [7; 3]
        /// gives Some 7 and [] gives None.
        /// </summary>
        internal static FSharpOption<int> TryFirst(FSharpList<int> source)
        {
            return SeqModule.TryHead<int>(source);
        }

        internal static void InvokeIfSome(FSharpFunc<int, Unit> onSelect, FSharpOption<int> option)
        {
            // F# represents None as null, so an empty option returns here and onSelect is never
            // called.
            if (option == null)
            {
                return;
            }
            onSelect.Invoke(option.Value);
        }

        /// <summary>
        /// Attribute fragment that sets the Blazor key of the component or element currently open
        /// on the builder.
        /// </summary>
        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// SetKey takes no sequence number, so the incoming index is returned unchanged for the
            /// next fragment in the chain.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// F# function over a list of numbers that reports only the first number through onSelect
        /// and ignores the rest; an empty list does nothing. SelectRenderFactoryHook uses it as the
        /// change callback for the selected tool numbers.
        /// </summary>
        internal sealed class FirstSelectionHandler : FSharpFunc<FSharpList<int>, Unit>
        {
            public FSharpFunc<int, Unit> onSelect;

            internal FirstSelectionHandler(FSharpFunc<int, Unit> onSelect)
            {
                this.onSelect = onSelect;
            }

            public override Unit Invoke(FSharpList<int> x)
            {
                InvokeIfSome(onSelect, TryFirst(x));
                // null is how F# represents the unit return value.
                return null;
            }
        }

        /// <summary>
        /// Adapts the F# close function to a Blazor click handler; the mouse arguments are dropped
        /// and unit, as null, is passed on.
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

        /// <summary>
        /// Node fragment that renders a standalone MudIconButton which calls onClose when clicked.
        /// </summary>
        internal sealed class CloseIconButton
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// Uses four consecutive sequence numbers: the component at index and its three
            /// attributes after it. For example, index 5 uses 5 to 8 and returns 9 for the next
            /// frame.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", CloseButtonStyle);
                builder.AddAttribute(index + 2, "Icon", CloseIcon);
                // comp is the event receiver, so Blazor dispatches the click through that
                // component; a new CloseHandler is created on every render.
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Turns a Fun.Blazor NodeRenderFragment into a plain Blazor RenderFragment so it can be
        /// passed as a component parameter.
        /// </summary>
        internal sealed class FragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A None component becomes null; the nested fragment writes into its own builder
                // frame, so its numbering restarts at 0.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Attribute fragment that sets the open component's TitleContent parameter to the given
        /// node fragment, bound to the current component.
        /// </summary>
        internal sealed class TitleContentBuilder
        {
            public NodeRenderFragment fragment;

            public TitleContentBuilder(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new FragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes straight through to the wrapped attribute fragment and returns that fragment's
        /// next sequence number.
        /// </summary>
        internal sealed class RenderForwarder
        {
            public AttrRenderFragment render;

            public RenderForwarder(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes one value as text content, using a single sequence number.
        /// </summary>
        internal sealed class ContentWriter
        {
            public object Value;

            public ContentWriter(object value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Behaves the same as CloseHandler; DialogTitle uses it.
        /// </summary>
        internal sealed class CloseButtonHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseButtonHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs args)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Node fragment for a dialog title: the title sits inside a div with class dialog-title
        /// and is followed by a close button.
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
                // The region gives its contents a private numbering that starts at 0, so the title
                // fragment's variable length cannot clash with numbers outside it. The whole
                // region counts as one outer slot, which is why the method returns sequence + 1.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div and its class, and the number it returns is
                // where the close button begins. For example, a one-frame title returns 3 and the
                // button then uses 3 to 6.
                int next = title.Invoke(comp, builder, 2);
                // Closing the div before opening the button makes the button a sibling of the
                // title div rather than its child.
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", CloseButtonStyle);
                builder.AddAttribute(next + 2, "Icon", CloseIcon);
                builder.AddAttribute(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseButtonHandler(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Does the same conversion as FragmentInvoker; ContentWrapper uses it.
        /// </summary>
        internal sealed class FallbackFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FallbackFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Like TitleContentBuilder, this sets TitleContent on the open component, not a content
        /// parameter.
        /// </summary>
        internal sealed class ContentWrapper
        {
            public NodeRenderFragment fragment;

            public ContentWrapper(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new FallbackFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Does the same pass-through as RenderForwarder.
        /// </summary>
        internal sealed class RenderForwarder2
        {
            public AttrRenderFragment render;

            public RenderForwarder2(AttrRenderFragment render)
            {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Stateless attribute fragment that adds FillStyle as the style attribute at one sequence
        /// number.
        /// </summary>
        internal static class StyleFillAttribute
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "style", FillStyle);
                return index + 1;
            }
        }

        /// <summary>
        /// Node fragment that renders the Explorer component; only the enableMutiSelect flag
        /// varies, and the other Props arguments are fixed.
        /// </summary>
        internal sealed class ExplorerHost
        {
            public bool enableMutiSelect;

            public ExplorerHost(bool enableMutiSelect)
            {
                this.enableMutiSelect = enableMutiSelect;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The Explorer fragment is created anew on each render and given the caller's
                // component, builder and index, so its return value is this fragment's next
                // number.
                return Explorer.create(new Explorer.Props(false, enableMutiSelect, false, true)).Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Binds a node fragment to a fixed component so it can serve as a plain ChildContent
        /// RenderFragment; it starts at 0 in its own builder frame.
        /// </summary>
        internal sealed class ComponentContentWriter
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ComponentContentWriter(NodeRenderFragment content, IComponent comp)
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
        /// Node fragment that renders a MudPaper with attributes and child content supplied by the
        /// caller.
        /// </summary>
        internal sealed class PaperBuilder
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public PaperBuilder(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                // The attributes are numbered from index + 1 and report where they stop, and
                // ChildContent takes that slot. With StyleFillAttribute as the attributes and
                // index 0, the paper is at 0, style at 1 and ChildContent at 2, and the method
                // returns 3.
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentContentWriter(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Does the same conversion as FragmentInvoker; DialogBuilder uses it for DialogContent.
        /// </summary>
        internal sealed class DialogFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Attribute fragment that applies the given attributes and then sets DialogContent on the
        /// component the caller has open; it opens no component itself.
        /// </summary>
        internal sealed class DialogBuilder
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogBuilder(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The supplied attributes go first, so DialogContent takes the number after them.
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "DialogContent", new RenderFragment(new DialogFragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds a fixed Primary color, a fixed Filled variant and the Disabled flag, using three
        /// sequence numbers.
        /// </summary>
        internal sealed class DisabledFlagAttributes
        {
            public bool IsDisabled;

            public DisabledFlagAttributes(bool isDisabled)
            {
                this.IsDisabled = isDisabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Disabled", IsDisabled);
                return index + 3;
            }
        }

        /// <summary>
        /// Click handler for the select button: it reports the chosen number if there is one, then
        /// closes.
        /// </summary>
        internal sealed class SelectClickHandler
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<int> selectedNr;

            public SelectClickHandler(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, FSharpOption<int> selectedNr)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.selectedNr = selectedNr;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // With None only onClose runs; otherwise onSelect runs first, so the selection is
                // reported before the close callback.
                if (selectedNr != null)
                {
                    onSelect.Invoke(selectedNr.Value);
                }
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Attribute fragment that adds the wrapped attributes followed by an OnClick bound to a
        /// fresh SelectClickHandler.
        /// </summary>
        internal sealed class SelectButtonBuilder
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<int> selectedNr;
            public AttrRenderFragment render;

            public SelectButtonBuilder(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, FSharpOption<int> selectedNr, AttrRenderFragment render)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.selectedNr = selectedNr;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickHandler(onSelect, onClose, selectedNr).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a string as text content at one sequence number; it carries the translated button
        /// label.
        /// </summary>
        internal sealed class ValueContentWriter
        {
            public string Value;

            public ValueContentWriter(string value)
            {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Does the same binding as ComponentContentWriter; MudButton's ChildContent uses it.
        /// </summary>
        internal sealed class ComponentChildWriter
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ComponentChildWriter(NodeRenderFragment content, IComponent comp)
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
        /// Node fragment that renders a MudButton with attributes and child content supplied by the
        /// caller, numbered the same way as PaperBuilder.
        /// </summary>
        internal sealed class ButtonBuilder
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment content;

            public ButtonBuilder(AttrRenderFragment attributes, NodeRenderFragment content)
            {
                this.attributes = attributes;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentChildWriter(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// F# function that maps an optional selected number to a constant adaptive fragment
        /// holding the select button.
        /// </summary>
        internal sealed class SelectRenderFactory : FSharpFunc<FSharpOption<int>, FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public Fun.Blazor.I18n.I18n I18n;

            internal SelectRenderFactory(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, Fun.Blazor.I18n.I18n i18n)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.I18n = i18n;
            }

            /// <summary>
            /// Traced from index i: MudButton at i, Color, Variant and Disabled at i+1 to i+3,
            /// OnClick at i+4 and ChildContent at i+5, returning i+6.
            /// </summary>
            public override FSharp.Data.Adaptive.IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedNr)
            {
                // None leaves the button disabled; Some 4 enables it, and a click then calls
                // onSelect with 4 and afterwards onClose.
                bool disabled = selectedNr == null;
                AttrRenderFragment flags = new AttrRenderFragment(new DisabledFlagAttributes(disabled).Invoke);
                AttrRenderFragment buttonAttributes = new AttrRenderFragment(new SelectButtonBuilder(onSelect, onClose, selectedNr, flags).Invoke);
                // The label is translated each time this runs, under the key Common.BtnSelect,
                // with no format arguments.
                string label = I18n.tran("Common.BtnSelect", Array.Empty<object>());
                NodeRenderFragment content = new NodeRenderFragment(new ValueContentWriter(label).Invoke);
                // The fragment is wrapped in a constant adaptive value, so it never changes on its
                // own; a new selection needs another call to this function.
                return FSharp.Data.Adaptive.AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonBuilder(buttonAttributes, content).Invoke));
            }
        }

        /// <summary>
        /// Stateless F# function that returns a list's head as an option, the same as TryFirst; one
        /// shared Instance is kept.
        /// </summary>
        internal sealed class FirstValueSelector : FSharpFunc<FSharpList<int>, FSharpOption<int>>
        {
            internal FirstValueSelector()
            {
            }

            public override FSharpOption<int> Invoke(FSharpList<int> source)
            {
                return SeqModule.TryHead<int>(source);
            }

            internal static readonly FirstValueSelector Instance = new FirstValueSelector();
        }

        internal sealed partial class FragmentsHolder
        {
            /// <summary>
            /// Holds the sequence exactly as the constructor received it.
            /// </summary>
            public IEnumerable<NodeRenderFragment> fragments;

            public FragmentsHolder(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Does the same conversion as FragmentInvoker.
        /// </summary>
        internal sealed class OptionalFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class SelectSettings
        {
            /// <summary>
            /// Inputs captured for the select view; SelectRenderFactoryHook returns this class's
            /// Invoke as its node fragment.
            /// </summary>
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public IComponentHook hook;
            public Fun.Blazor.I18n.I18n I18n;
            /// <summary>
            /// Holds the resolved flag, after the default of true has been applied, not the raw
            /// option.
            /// </summary>
            public bool autoSelect;

            public SelectSettings(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
                this.I18n = i18n;
                this.autoSelect = autoSelect;
            }
        }

        /// <summary>
        /// F# function that DIComponent runs with the component hook; it resolves shared services
        /// and returns the fragment to render.
        /// </summary>
        internal sealed class SelectRenderFactoryHook : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public FSharpOption<bool> autoSelect;

            internal SelectRenderFactoryHook(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, FSharpOption<bool> autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.autoSelect = autoSelect;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // The translator is read from the shared store, which is reached through the hook.
                Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
                // When the caller gave no autoSelect, it counts as on.
                bool autoSelect = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(this.autoSelect, true);

                if (autoSelect)
                {
                    // 获取当前选中项
                    var selectedToolNrs = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("tool-" + "SelectedToolNrs", FSharpList<int>.Empty);
                    // The value lives under the key "tool-SelectedToolNrs" with an empty list as
                    // its initial value. Each change calls onSelect with the list's first number.
                    // The returned disposable is handed to the hook, so the subscription ends when
                    // the hook's component is disposed.
                    hook.AddDispose(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<FSharpList<int>>(selectedToolNrs, new FirstSelectionHandler(onSelect)));
                }

                // Task.FromResult returns an already completed task, since no asynchronous work is
                // done here.
                return Task.FromResult(new NodeRenderFragment(new SelectSettings(onSelect, onClose, enableMutiSelect, hook, i18n, autoSelect).Invoke));
            }
        }

        /// <summary>
        /// Node fragment that mounts a DIComponent whose render function is
        /// SelectRenderFactoryHook.
        /// </summary>
        internal sealed class DialogSelectBuilder
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public FSharpOption<bool> autoSelect;

            public DialogSelectBuilder(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, FSharpOption<bool> autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.autoSelect = autoSelect;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new GUID on every call gives the component a different key on each render, so
                // Blazor replaces it instead of reusing it; the hook and any subscription are
                // rebuilt.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeySetter(key).Invoke);
                // KeySetter uses no number, so next equals index + 1. RenderFn and IsStatic then
                // take index + 1 and index + 2, and the method returns index + 3.
                int next = keyAttribute.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "RenderFn", new SelectRenderFactoryHook(onSelect, onClose, enableMutiSelect, autoSelect));
                builder.AddAttribute(next + 1, "IsStatic", false);
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
