/*
 * Builds Blazor render-tree pieces for a dialog that lets the user pick one number and then
 * reports it to the caller. Most pieces are small closure classes whose Invoke takes a component,
 * a RenderTreeBuilder and a sequence number, writes attributes or elements, and returns the next
 * free sequence number, so the pieces can be chained one after another. The entry point,
 * DIComponentBuilder, mounts a DIComponent whose RenderFn (SelectRenderFactory) reads I18n from
 * the share store. When auto-select is on, that RenderFn also subscribes to the shared
 * "part-SelectedPartIds" list and forwards the list's first id to onSelect. The select button
 * passes the chosen number to onSelect and then calls onClose, while the close icons call onClose
 * directly.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using MudBlazor;
using LanriNor.Client.Share;

namespace RenderFragments
{
    internal static partial class SelectRenderers
    {
        /// <summary>
        /// Returns Some of the list's head, or None when the list is empty; for example, [7; 3]
        /// gives Some 7.
        /// </summary>
        internal static FSharpOption<int> FirstOrNone(FSharpList<int> source)
        {
            return SeqModule.TryHead<int>(source);
        }

        /// <summary>
        /// F# represents None as null in .NET, so the null check alone tells "no value" apart from
        /// "some value"; for an empty selection, onSelect is never called.
        /// </summary>
        internal static void InvokeIfSome(FSharpFunc<int, Unit> onSelect, FSharpOption<int> option)
        {
            if (option == null)
            {
                return;
            }

            onSelect.Invoke(option.Value);
        }

        internal sealed class KeySetter
        {
            public string Key;

            public KeySetter(string key)
            {
                this.Key = key;
            }

            /// <summary>
            /// SetKey does not use up a sequence number, so the incoming index is returned
            /// unchanged for the next attribute.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(Key);
                return index;
            }
        }

        /// <summary>
        /// An F# function object used as the change callback on the shared id list; it forwards
        /// only the first id, so a list of [4; 9] calls onSelect with 4, and an empty list calls
        /// nothing.
        /// </summary>
        internal sealed class FirstIdHandler : FSharpFunc<FSharpList<int>, Unit>
        {
            public FSharpFunc<int, Unit> onSelect;

            internal FirstIdHandler(FSharpFunc<int, Unit> onSelect)
            {
                this.onSelect = onSelect;
            }

            public override Unit Invoke(FSharpList<int> ids)
            {
                InvokeIfSome(onSelect, FirstOrNone(ids));
                // F# Unit is represented as null in .NET, so null is the unit return value here.
                return null;
            }
        }

        /// <summary>
        /// Adapts a MouseEventArgs click to the unit-taking onClose function; the event arguments
        /// are ignored.
        /// </summary>
        internal sealed class CloseClickHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // Null stands for the F# unit value ().
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders an absolutely positioned MudIconButton at the top-right corner; clicking it
        /// calls onClose.
        /// </summary>
        internal sealed class CloseIconButton
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconButton(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// Uses four consecutive sequence numbers: the component, then the style, Icon and
            /// OnClick attributes. With index 10, these are 10, 11, 12 and 13, and the method
            /// returns 14.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int styleIndex = index + 1;
                // Builds a pooled string that reads "position: absolute; top: 0px; right: 0px;
                // background-color: var(--mud-palette-background); ". ToString runs before the
                // builder is returned to the pool, so the attribute value does not depend on later
                // reuse of that builder.
                System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(styleIndex, "style", (object)style
                        .Append("position").Append(": ").Append("absolute").Append("; ")
                        .Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                        .ToString());
                }
                finally
                {
                    // The finally block returns the builder to the pool even if AddAttribute
                    // throws.
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                // The callback is created against comp, so Blazor treats comp as the receiver of
                // the event when the click fires.
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                return clickIndex + 1;
            }
        }

        /// <summary>
        /// Wraps a node fragment as a plain Blazor RenderFragment; the fragment's own sequence
        /// numbering restarts at 0 inside the child content.
        /// </summary>
        internal sealed class NodeFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public NodeFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg passes null as the component when the option is None; the
                // constructors in this class always receive Some.
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Supplies the TitleContent parameter as a RenderFragment that renders the given node
        /// fragment with the current component.
        /// </summary>
        internal sealed class TitleContentWrapper
        {
            public NodeRenderFragment fragment;

            public TitleContentWrapper(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            /// <summary>
            /// Takes one sequence number for the attribute itself; the nested fragment numbers its
            /// own frames from 0.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new NodeFragmentInvoker(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes sequence numbering straight through to the wrapped attribute fragment.
        /// </summary>
        internal sealed class AttrFragmentWrapper
        {
            public AttrRenderFragment render2;

            public AttrFragmentWrapper(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes an arbitrary object as a single content frame and uses one sequence number.
        /// </summary>
        internal sealed class ContentWrapper
        {
            public object Content;

            public ContentWrapper(object content)
            {
                this.Content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Content);
                return index + 1;
            }
        }

        /// <summary>
        /// Click adapter for the close button inside DialogHeader; the mouse arguments are ignored
        /// and onClose receives unit.
        /// </summary>
        internal sealed class IconCloseHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public IconCloseHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders the title inside a div with the class "dialog-title", followed by the same
        /// top-right close button that CloseIconButton renders.
        /// </summary>
        internal sealed class DialogHeader
        {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogHeader(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            /// <summary>
            /// The whole header sits inside a region, so it uses only the single outer sequence
            /// number and always returns sequence + 1, however many frames the title writes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // Inside the region, numbering restarts at 0. The div is 0 and its class is 1, and
                // the title starts at 2.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(1, "class", "dialog-title");
                // The title's returned index becomes the button's sequence number. For example, a
                // title that writes one frame at 2 returns 3, so the button takes 3, style 4, Icon
                // 5 and OnClick 6.
                int buttonIndex = title.Invoke(comp, builder, 2);
                builder.CloseElement();

                builder.OpenComponent<MudIconButton>(buttonIndex);
                int styleIndex = buttonIndex + 1;
                System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(styleIndex, "style", (object)style
                        .Append("position").Append(": ").Append("absolute").Append("; ")
                        .Append("top").Append(": ").Append(0).Append("px; ")
                        .Append("right").Append(": ").Append(0).Append("px; ")
                        .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                int iconIndex = styleIndex + 1;
                builder.AddAttribute(iconIndex, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                int clickIndex = iconIndex + 1;
                builder.AddAttribute<MouseEventArgs>(clickIndex, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new IconCloseHandler(onClose).Invoke)));
                builder.CloseComponent();
                // The region must be closed after the component and before returning, or later
                // frames from the caller would fall inside this region.
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same role as NodeFragmentInvoker: it renders the stored fragment from sequence 0 with
        /// the component taken out of the option.
        /// </summary>
        internal sealed class ComponentFragmentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Sets TitleContent from a node fragment and uses one sequence number at the caller's
        /// level.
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
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new ComponentFragmentInvoker(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Returns whatever index the wrapped attribute fragment returns.
        /// </summary>
        internal sealed class AttrFragmentPassthrough
        {
            public AttrRenderFragment render2;

            public AttrFragmentPassthrough(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        internal static class FlexColumnStyle
        {
            /// <summary>
            /// Writes a single style attribute that makes the element a full-height flex column
            /// with stretched items and hidden overflow, and returns index + 1.
            /// </summary>
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                System.Text.StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index, "style", (object)style
                        .Append("height").Append(": ").Append("100%").Append("; ")
                        .Append("display").Append(": ").Append("flex").Append("; ")
                        .Append("flex-direction").Append(": ").Append("column").Append("; ")
                        .Append("align-items").Append(": ").Append("stretch").Append("; ")
                        .Append("overflow").Append(": ").Append("hidden").Append("; ")
                        .ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
                }

                // Only the one style attribute was written, so the next free number is index + 1.
                return index + 1;
            }
        }

        /// <summary>
        /// Renders the Explorer part; only the second Props argument varies, taking the
        /// enableMutiSelect flag, while the other three arguments are fixed.
        /// </summary>
        internal sealed class ExplorerPart
        {
            public bool enableMutiSelect;

            public ExplorerPart(bool enableMutiSelect)
            {
                this.enableMutiSelect = enableMutiSelect;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The Explorer fragment decides how many sequence numbers it uses, and its
                // returned index is passed back unchanged.
                return LanriNor.Client.Components.Part.Explorer.create(new LanriNor.Client.Components.Part.Explorer.Props(true, enableMutiSelect, false, true)).Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Child content for MudPaper; it renders the body fragment from sequence 0 with the
        /// paper's owning component.
        /// </summary>
        internal sealed class BodyFragmentInvoker
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public BodyFragmentInvoker(NodeRenderFragment content, IComponent comp)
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
        /// Opens a MudPaper, applies the caller's attributes, and then supplies the content
        /// fragment as ChildContent.
        /// </summary>
        internal sealed class PaperBuilder
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public PaperBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            /// <summary>
            /// The component takes index, the attributes start at index + 1, and ChildContent takes
            /// the number the attributes return. With index 0 and two attributes, the component is
            /// 0, the attributes are 1 and 2, ChildContent is 3, and the method returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudPaper>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // ChildContent must be added after the other attributes and before CloseComponent,
                // because attributes can only be added while the component frame is open.
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new BodyFragmentInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders the dialog body fragment as a RenderFragment with numbering from 0.
        /// </summary>
        internal sealed class DialogContentInvoker
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public DialogContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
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
        /// Applies the caller's attributes first and then adds DialogContent at the next free
        /// number.
        /// </summary>
        internal sealed class DialogContentBuilder
        {
            public AttrRenderFragment render;
            public NodeRenderFragment fragment;

            public DialogContentBuilder(AttrRenderFragment render, NodeRenderFragment fragment)
            {
                this.render = render;
                this.fragment = fragment;
            }

            /// <summary>
            /// With index 5 and attributes that return 7, DialogContent takes 7 and the method
            /// returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(new DialogContentInvoker(fragment, someComp).Invoke));
                return next + 1;
            }
        }

        /// <summary>
        /// Attribute set for the select button: Primary color and Filled variant, plus a Disabled
        /// flag fixed when the fragment is built.
        /// </summary>
        internal sealed class ButtonStateAttrs
        {
            public bool IsDisabled;

            public ButtonStateAttrs(bool isDisabled)
            {
                this.IsDisabled = isDisabled;
            }

            /// <summary>
            /// Uses three consecutive numbers, for Color, Variant and Disabled, and returns index +
            /// 3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", (object)Color.Primary);
                int variantIndex = index + 1;
                builder.AddAttribute(variantIndex, "Variant", (object)Variant.Filled);
                int disabledIndex = variantIndex + 1;
                builder.AddAttribute(disabledIndex, "Disabled", IsDisabled);
                return disabledIndex + 1;
            }
        }

        /// <summary>
        /// Click handler for the select button; it reports the chosen number, if there is one, and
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

            /// <summary>
            /// onSelect runs only when a number is held, but onClose runs on every click, so
            /// clicking with no selection still closes the dialog.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                if (selectedNr != null)
                {
                    onSelect.Invoke(selectedNr.Value);
                }

                // Close is called after select, so onSelect sees the dialog still open.
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Adds OnClick after the state attributes, so the handler comes last in the button's
        /// attribute list.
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

            /// <summary>
            /// The OnClick attribute takes the index returned by render, and the method returns
            /// that index + 1.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new SelectClickHandler(onSelect, onClose, selectedNr).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Writes a fixed text as one content frame; used for the translated button label.
        /// </summary>
        internal sealed class TextContentWrapper
        {
            public string Text;

            public TextContentWrapper(string text)
            {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// ChildContent body for MudButton; it renders the label fragment from sequence 0.
        /// </summary>
        internal sealed class ButtonBodyInvoker
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ButtonBodyInvoker(NodeRenderFragment content, IComponent comp)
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
        /// Opens a MudButton, applies its attributes from index + 1, and adds the label as
        /// ChildContent at the next free number.
        /// </summary>
        internal sealed class ButtonBuilder
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public ButtonBuilder(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            /// <summary>
            /// Sequence layout is the same as PaperBuilder: component, then attributes, then
            /// ChildContent, returning the number after ChildContent.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ButtonBodyInvoker(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Maps the current selection option to the select button's fragment; a new button with a
        /// new click handler is built for each selection value passed in.
        /// </summary>
        internal sealed class SelectButtonFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public I18n i18n;

            internal SelectButtonFactory(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, I18n i18n)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.i18n = i18n;
            }

            /// <summary>
            /// With None, the button is disabled and a click only closes. With Some 12, the button
            /// is enabled and a click calls onSelect 12 and then onClose.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedNr)
            {
                // None is null in .NET, so a null option means nothing is selected.
                bool isDisabled = selectedNr == null;
                AttrRenderFragment leftAttrs = new AttrRenderFragment(new ButtonStateAttrs(isDisabled).Invoke);
                AttrRenderFragment attrs = new AttrRenderFragment(new SelectButtonBuilder(onSelect, onClose, selectedNr, leftAttrs).Invoke);
                // The label is looked up once per call through the "Common.BtnSelect" key with no
                // format arguments.
                string text = i18n.tran("Common.BtnSelect", Array.Empty<object>());
                NodeRenderFragment child = new NodeRenderFragment(new TextContentWrapper(text).Invoke);
                // The result is wrapped as a constant adaptive value, so it never changes by
                // itself; a new selection needs a new Invoke to get a new button.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ButtonBuilder(attrs, child).Invoke));
            }
        }

        /// <summary>
        /// Stateless function object that picks the first id of a list, or None for an empty list;
        /// the shared Instance avoids allocating one per use.
        /// </summary>
        internal sealed class FirstIdSelector : FSharpFunc<FSharpList<int>, FSharpOption<int>>
        {
            internal FirstIdSelector()
            {
            }

            public override FSharpOption<int> Invoke(FSharpList<int> source)
            {
                return SeqModule.TryHead<int>(source);
            }

            internal static readonly FirstIdSelector Instance = new FirstIdSelector();
        }

        internal sealed partial class FragmentsHolder
        {
            /// <summary>
            /// Sequence of node fragments stored for use by the rest of this partial class.
            /// </summary>
            public System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments;

            public FragmentsHolder(System.Collections.Generic.IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }

        /// <summary>
        /// Renders a stored node fragment as a RenderFragment with numbering from 0 and the
        /// component taken out of the option.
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
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        internal sealed partial class SelectDialogState
        {
            /// <summary>
            /// Captured values for the dialog body: the select and close callbacks, the
            /// multi-select flag, the hook, the resolved I18n, and whether auto-select is active.
            /// </summary>
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public IComponentHook hook;
            public I18n i18n;
            /// <summary>
            /// Holds the auto-select value after the default has been applied, so it is a plain
            /// bool and not an option.
            /// </summary>
            public bool autoSelect;

            public SelectDialogState(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, IComponentHook hook, I18n i18n, bool autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.hook = hook;
                this.i18n = i18n;
                this.autoSelect = autoSelect;
            }
        }

        /// <summary>
        /// RenderFn handed to DIComponent; it runs with the component's hook and finishes
        /// synchronously through Task.FromResult.
        /// </summary>
        internal sealed class SelectRenderFactory : FSharpFunc<IComponentHook, System.Threading.Tasks.Task<NodeRenderFragment>>
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public FSharpOption<bool> autoSelect;

            internal SelectRenderFactory(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, FSharpOption<bool> autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.autoSelect = autoSelect;
            }

            public override System.Threading.Tasks.Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // I18n is read from the share store reached through the hook and captured for the
                // rest of this render function.
                I18n i18n = ShareStore.GetI18n(Hooks.GetShareStore(hook)).Value;
                // A missing autoSelect counts as true, so auto-select is on unless the caller
                // passes Some false.
                bool autoSelectValue = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(autoSelect, true);
                if (autoSelectValue)
                {
                    // Obtains a list value from the share store under the key
                    // "part-SelectedPartIds", with an empty list as its initial value. The
                    // subscription below is created only when auto-select is on.
                    IAdaptiveValue<FSharpList<int>> selectedPartIds = ((IStoreManager)Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("part-" + "SelectedPartIds", FSharpList<int>.Empty);
                    // The callback sends the first id of each new list to onSelect. The
                    // subscription is registered with the hook, so it is disposed together with
                    // the component.
                    hook.AddDispose(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<FSharpList<int>>(selectedPartIds, new FirstIdHandler(onSelect)));
                }

                // The returned fragment is SelectDialogState's Invoke, which receives the same
                // callbacks, the hook, the I18n and the resolved auto-select flag.
                return System.Threading.Tasks.Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new SelectDialogState(onSelect, onClose, enableMutiSelect, hook, i18n, autoSelectValue).Invoke));
            }
        }

        /// <summary>
        /// Mounts a DIComponent keyed with a new GUID and gives it SelectRenderFactory as its
        /// render function.
        /// </summary>
        internal sealed class DIComponentBuilder
        {
            public FSharpFunc<int, Unit> onSelect;
            public FSharpFunc<Unit, Unit> onClose;
            public bool enableMutiSelect;
            public FSharpOption<bool> autoSelect;

            public DIComponentBuilder(FSharpFunc<int, Unit> onSelect, FSharpFunc<Unit, Unit> onClose, bool enableMutiSelect, FSharpOption<bool> autoSelect)
            {
                this.onSelect = onSelect;
                this.onClose = onClose;
                this.enableMutiSelect = enableMutiSelect;
                this.autoSelect = autoSelect;
            }

            /// <summary>
            /// With index 5, the component is 5, the key uses no number, RenderFn is 6, IsStatic is
            /// 7, and the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<IComponentHook>>(index);
                // A new GUID is generated on each call, so the key differs on every render, and
                // Blazor's diffing treats each render as a new component instance.
                string key = "DIComponent-" + Guid.NewGuid().ToString();
                AttrRenderFragment keyAttr = new AttrRenderFragment(new KeySetter(key).Invoke);
                // KeySetter returns its input unchanged, so RenderFn takes index + 1.
                int renderFnIndex = keyAttr.Invoke(comp, builder, index + 1);
                builder.AddAttribute(renderFnIndex, "RenderFn", (object)new SelectRenderFactory(onSelect, onClose, enableMutiSelect, autoSelect));
                int isStaticIndex = renderFnIndex + 1;
                // IsStatic is passed explicitly as false.
                builder.AddAttribute(isStaticIndex, "IsStatic", (object)false);
                builder.CloseComponent();
                return isStaticIndex + 1;
            }
        }
    }
}
