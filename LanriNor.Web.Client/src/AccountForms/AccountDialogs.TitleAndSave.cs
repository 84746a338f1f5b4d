/*
 * Builds parts of the account dialogs' render tree as small closure classes. Each class holds
 * captured values and exposes an Invoke method. Attribute and node writers share one convention:
 * take the next free sequence number, write to the RenderTreeBuilder, and return the number after
 * the last one used. That lets them be chained, as the Variant, Color and OnClick writers do by
 * wrapping an inner attribute fragment. Runner classes turn a node fragment and a component into a
 * one-argument builder callback that starts at sequence 0, and click handlers bind captured close
 * and save state into EventCallbacks whose receiver is the rendering component.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Account;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

namespace AccountForms{
    internal static partial class AccountDialogs{
        /// <summary>
        /// Pinned to the top-right corner of the positioned parent. The palette background keeps
        /// title text from showing through behind the icon; the z-index keeps it over the form's
        /// first field, which reaches under it.
        /// </summary>
        private const string CloseButtonStyle = "position: absolute; top: 0px; right: 0px; z-index: 1; background-color: var(--mud-palette-background); ";

        /// <summary>
        /// Inner SVG markup handed to MudIconButton's Icon parameter; both close-button renderers
        /// use it, so they draw the same glyph.
        /// </summary>
        private const string CloseIconSvg = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";

        internal sealed partial class CloseButtonFragment {
            /// <summary>
            /// Writes one close button using four consecutive sequence numbers starting at index,
            /// and returns index + 4 as the next free number; for index 10 it uses 10 to 13 and
            /// returns 14. The EventCallback's receiver is comp, so Blazor dispatches the click
            /// through that component.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", (object)CloseButtonStyle);
                builder.AddAttribute(index + 2, "Icon", (object)CloseIconSvg);
                builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Adapts a node fragment to a single-argument builder callback. When comp is None,
        /// DefaultArg passes a null component, so the fragment must cope with a null comp; the
        /// sequence number it returns is discarded.
        /// </summary>
        [Serializable]
        internal sealed class FragmentRunner {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public FragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Defines no Invoke of its own; it only keeps the fragment reachable through its public
        /// field.
        /// </summary>
        [Serializable]
        internal sealed class NodeFragmentHolder {
            public NodeRenderFragment fragment;

            public NodeFragmentHolder(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
        }

        /// <summary>
        /// Passes the call straight to the wrapped attribute fragment, so the numbering is whatever
        /// render2 uses and returns.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentForwarder {
            public AttrRenderFragment render2;

            public AttrFragmentForwarder(AttrRenderFragment render2) {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes Value as a single content frame at index and returns index + 1; because Value is
        /// typed as object, AddContent's object overload formats it.
        /// </summary>
        [Serializable]
        internal sealed class ContentValueWriter {
            public object Value;

            public ContentValueWriter(object value) {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, Value);
                return index + 1;
            }
        }

        /// <summary>
        /// Ignores the mouse event and calls the captured F# close function with unit, which the F#
        /// runtime represents as null.
        /// </summary>
        [Serializable]
        internal sealed class CloseHandler {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseHandler(FSharpFunc<Unit, Unit> onClose) {
                this.onClose = onClose;
            }

            internal void Invoke(MouseEventArgs delegateArg0) {
                onClose.Invoke((Unit)null);
            }
        }

        [Serializable]
        internal sealed class DialogTitleFragment {
            public FSharpFunc<Unit, Unit> onClose;
            public NodeRenderFragment title;

            public DialogTitleFragment(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title) {
                this.onClose = onClose;
                this.title = title;
            }

            /// <summary>
            /// Wraps its output in a region, so the div, title and button number their frames from
            /// 0 regardless of the caller's sequence, and the outer sequence advances by only one,
            /// hence sequence + 1. Inside, the div takes 0 and its class 1, and the title starts at
            /// 2. The button takes the title's returned number and the three after it: if the title
            /// returns 3, the button uses 3 to 6.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                builder.AddAttribute(1, "class", "dialog-title");
                int next = title.Invoke(comp, builder, 2);
                // The div is closed before the button opens, so the button is a sibling of the
                // title div rather than its child, and its absolute style places it against the
                // positioned parent instead of the title.
                builder.CloseElement();
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", (object)CloseButtonStyle);
                builder.AddAttribute(next + 2, "Icon", (object)CloseIconSvg);
                builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same adaptation as FragmentRunner: a None component becomes null and the fragment starts
        /// at sequence 0.
        /// </summary>
        [Serializable]
        internal sealed class OptionalFragmentRunner {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public OptionalFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Stores a node fragment in a public field and defines no rendering of its own.
        /// </summary>
        [Serializable]
        internal sealed class ContentFragmentHolder {
            public NodeRenderFragment fragment;

            public ContentFragmentHolder(NodeRenderFragment fragment) {
                this.fragment = fragment;
            }
        }

        /// <summary>
        /// Same forwarding as AttrFragmentForwarder; the sequence numbers pass through untouched.
        /// </summary>
        [Serializable]
        internal sealed class AttrFragmentPassthrough {
            public AttrRenderFragment render2;

            public AttrFragmentPassthrough(AttrRenderFragment render2) {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Renders the captured form view from sequence 0 against the optional component, using
        /// null when it is None.
        /// </summary>
        [Serializable]
        internal sealed class FormViewRunner {
            public NodeRenderFragment formView;
            public FSharpOption<IComponent> comp;

            public FormViewRunner(NodeRenderFragment formView, FSharpOption<IComponent> comp) {
                this.formView = formView;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                formView.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Pairs the form view with an attribute fragment; it only stores the two and defines no
        /// Invoke.
        /// </summary>
        [Serializable]
        internal sealed class FormViewWithAttributes {
            public NodeRenderFragment formView;
            public AttrRenderFragment render;

            public FormViewWithAttributes(NodeRenderFragment formView, AttrRenderFragment render) {
                this.formView = formView;
                this.render = render;
            }
        }

        /// <summary>
        /// An F# function value from unit to a task. Each call builds a fresh user task from the
        /// captured user, close callback, hook and API client, passing null as BuildUserTask's
        /// final argument. It then hands that task to RunUserTask and returns the resulting task to
        /// the caller.
        /// </summary>
        [Serializable]
        internal sealed class SaveUserHandler : FSharpFunc<Unit, Task<Unit>> {
            public FSharpOption<AppUser> user;
            public FSharpFunc<Unit, Unit> onClose;
            public IComponentHook hook;
            public AccountApi accountApi;

            internal SaveUserHandler(FSharpOption<AppUser> user, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AccountApi accountApi) {
                this.user = user;
                this.onClose = onClose;
                this.hook = hook;
                this.accountApi = accountApi;
            }

            public override Task<Unit> Invoke(Unit x) {
                return AccountDialogs.RunUserTask(AccountDialogs.BuildUserTask(user, onClose, hook, accountApi, null));
            }
        }

        /// <summary>
        /// Sets MudBlazor's Disabled parameter from the captured flag at index and returns index +
        /// 1.
        /// </summary>
        [Serializable]
        internal sealed class DisabledAttributeWriter {
            public bool Value;

            public DisabledAttributeWriter(bool value) {
                this.Value = value;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddAttribute(index, "Disabled", Value);
                return index + 1;
            }
        }

        /// <summary>
        /// On click, starts SubmitUserForm with the captured form, profile flag, hook and API
        /// client, passing null as its final argument; the mouse event itself is not used.
        /// </summary>
        [Serializable]
        internal sealed class SaveFormClickHandler {
            public FSharpFunc<Unit, Unit> onClose;
            public IComponentHook hook;
            public AccountApi accountApi;
            public bool forMyProfile;
            public AdaptiveForm<UpsertUserDto, string> userForm;

            public SaveFormClickHandler(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AccountApi accountApi, bool forMyProfile, AdaptiveForm<UpsertUserDto, string> userForm) {
                this.onClose = onClose;
                this.hook = hook;
                this.accountApi = accountApi;
                this.forMyProfile = forMyProfile;
                this.userForm = userForm;
            }

            internal void Invoke(MouseEventArgs delegateArg0) {
                Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> pending = AccountDialogs.SubmitUserForm(onClose, hook, accountApi, forMyProfile, userForm, null);
            }
        }

        /// <summary>
        /// Lets the inner attribute fragment write first, then adds OnClick at the number it
        /// returned and returns one past it; if render returns 7, OnClick sits at 7 and 8 is
        /// returned. Each render creates a new SaveFormClickHandler, bound to comp as the event
        /// receiver.
        /// </summary>
        [Serializable]
        internal sealed class ClickableRenderer {
            public FSharpFunc<Unit, Unit> onClose;
            public IComponentHook hook;
            public AccountApi accountApi;
            public bool forMyProfile;
            public AdaptiveForm<UpsertUserDto, string> userForm;
            public AttrRenderFragment render;

            public ClickableRenderer(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AccountApi accountApi, bool forMyProfile, AdaptiveForm<UpsertUserDto, string> userForm, AttrRenderFragment render) {
                this.onClose = onClose;
                this.hook = hook;
                this.accountApi = accountApi;
                this.forMyProfile = forMyProfile;
                this.userForm = userForm;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new SaveFormClickHandler(onClose, hook, accountApi, forMyProfile, userForm).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adds Variant.Filled after the inner attributes, using the same chaining as
        /// ClickableRenderer. When it is stacked with the Color writer, each layer uses one more
        /// sequence number.
        /// </summary>
        [Serializable]
        internal sealed class VariantAttributeWriter {
            public AttrRenderFragment render;

            public VariantAttributeWriter(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Variant", (object)MudBlazor.Variant.Filled);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Color.Primary after whatever the wrapped fragment writes and returns the next
        /// free number.
        /// </summary>
        [Serializable]
        internal sealed class ColorAttributeWriter {
            public AttrRenderFragment render;

            public ColorAttributeWriter(AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Color", (object)MudBlazor.Color.Primary);
                return next + 1;
            }
        }

        /// <summary>
        /// Writes the string as one text frame; because Text is typed as string, AddContent's
        /// string overload is used.
        /// </summary>
        [Serializable]
        internal sealed class TextContentWriter {
            public string Text;

            public TextContentWriter(string text) {
                this.Text = text;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
                builder.AddContent(index, Text);
                return index + 1;
            }
        }

        /// <summary>
        /// Unlike the other runners, holds the component directly rather than as an option, so
        /// whatever was captured, null included, is passed through unchanged; rendering starts at
        /// sequence 0.
        /// </summary>
        [Serializable]
        internal sealed class ComponentFragmentRunner {
            public NodeRenderFragment fragment;
            public IComponent comp;

            public ComponentFragmentRunner(NodeRenderFragment fragment, IComponent comp) {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb) {
                fragment.Invoke(comp, tb, 0);
            }
        }

        [Serializable]
        internal sealed partial class FragmentPair {
            /// <summary>
            /// Holds an attribute fragment together with a node fragment in public fields.
            /// </summary>
            public AttrRenderFragment attrFragment;
            public NodeRenderFragment nodeFragment;

            public FragmentPair(AttrRenderFragment attrFragment, NodeRenderFragment nodeFragment) {
                this.attrFragment = attrFragment;
                this.nodeFragment = nodeFragment;
            }
        }

        [Serializable]
        internal sealed partial class AdaptiveFormFactory : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
            /// <summary>
            /// Captured state for an F# function from a bool to an adaptive node fragment. It keeps
            /// the close callback, component hook, API client, i18n instance, profile flag and user
            /// form that the produced fragment can draw on.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;
            public IComponentHook hook;
            public AccountApi accountApi;
            public Fun.Blazor.I18n.I18n i18n;
            public bool forMyProfile;
            public AdaptiveForm<UpsertUserDto, string> userForm;
        }
    }
}
