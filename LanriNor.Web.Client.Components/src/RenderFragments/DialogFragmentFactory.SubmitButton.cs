/*
 * Builds MudBlazor dialog pieces for Fun.Blazor render trees from small classes. Each class holds
 * captured values and has an Invoke that writes frames into a RenderTreeBuilder. Attribute and
 * node writers take a starting sequence number and return the next free one, so they chain: one
 * writer's return value is where the next writer starts. RcStateDialogState renders a row of state
 * buttons by wrapping attribute writers inside each other (variant and size, then Disabled, then
 * OnClick), and it renders each button's body through ComponentBodyRenderer. The title writers
 * turn a NodeRenderFragment into a Blazor RenderFragment, which starts its own numbering at 0.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Client.Components;

namespace RenderFragments
{
    internal static partial class DialogFragmentFactory
    {
        internal sealed partial class CloseButtonContent
        {
            /// <summary>
            /// Writes a close icon button pinned to the top-right corner. It uses four sequence
            /// numbers (the component plus three attributes), so an index of 10 returns 14 for the
            /// caller's next frame. The click callback has comp as its receiver and reaches the
            /// captured close through CloseClickHandler3.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(index + 2, "Icon", Icons.Material.Filled.Close);
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseClickHandler3(close).Invoke)));
                builder.CloseComponent();
                return index + 4;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate so it can be passed as a
        /// component parameter.
        /// </summary>
        internal sealed class ContentFragmentRenderer
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentFragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // DefaultArg unwraps the option and passes null as the component when it is None.
                // Numbering starts at 0 because a RenderFragment builds its own frame sequence.
                fragment.Invoke(Operators.DefaultArg(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes a single TitleContent attribute whose value renders the captured fragment; no
        /// button frames are written here.
        /// </summary>
        internal sealed class CloseButtonWrapper
        {
            public NodeRenderFragment fragment;

            public CloseButtonWrapper(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Wrapping comp in Some makes the title fragment render later with this same
                // component.
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new ContentFragmentRenderer(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes the call through unchanged and returns whatever next sequence number the captured
        /// attribute fragment returns.
        /// </summary>
        internal sealed class AttrRenderDelegator
        {
            public AttrRenderFragment render2;

            public AttrRenderDelegator(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// Holds arbitrary content that is written as a single content frame.
        /// </summary>
        internal sealed class ContentAdder
        {
            public object content;

            public ContentAdder(object content)
            {
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Consumes exactly one sequence number, so index 5 returns 6.
                builder.AddContent(index, content);
                return index + 1;
            }
        }

        /// <summary>
        /// Click handler that ignores the mouse event.
        /// </summary>
        internal sealed class CloseHandler
        {
            public FSharpFunc<Unit, Unit> close;

            public CloseHandler(FSharpFunc<Unit, Unit> close)
            {
                this.close = close;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Null is passed as the unit argument that the F# function takes.
                close.Invoke(null);
            }
        }

        internal sealed class DialogTitleWithClose
        {
            public FSharpFunc<Unit, Unit> close;
            public NodeRenderFragment title;

            public DialogTitleWithClose(FSharpFunc<Unit, Unit> close, NodeRenderFragment title)
            {
                this.close = close;
                this.title = title;
            }

            /// <summary>
            /// Writes a titled header followed by a top-right close button.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the inner frames their own numbering from 0. The outer tree
                // sees only one sequence number, so the method returns sequence + 1 however many
                // numbers the title consumes.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2, after the div (0) and its class (1). Its return value is
                // where the close button's numbers begin.
                int next = title.Invoke(comp, builder, 2);
                builder.CloseElement();
                // The button is a sibling placed after the title div, not a child of it, and
                // absolute positioning puts it in the top-right corner.
                builder.OpenComponent<MudIconButton>(next);
                builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
                builder.AddAttribute(next + 2, "Icon", Icons.Material.Filled.Close);
                builder.AddAttribute(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(close).Invoke)));
                builder.CloseComponent();
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Behaves the same as ContentFragmentRenderer: the option becomes the component or null,
        /// and the fragment renders from sequence 0.
        /// </summary>
        internal sealed class ContentFragmentWriter
        {
            public NodeRenderFragment fragment;
            public FSharpOption<IComponent> comp;

            public ContentFragmentWriter(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                fragment.Invoke(Operators.DefaultArg(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Produces the same output as CloseButtonWrapper: one TitleContent attribute, then index +
        /// 1.
        /// </summary>
        internal sealed class DialogTitleAttributes
        {
            public NodeRenderFragment fragment;

            public DialogTitleAttributes(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
                builder.AddAttribute(index, "TitleContent", new RenderFragment(new ContentFragmentWriter(fragment, someComp).Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Pure pass-through, identical in effect to AttrRenderDelegator.
        /// </summary>
        internal sealed class AttrRenderForwarder
        {
            public AttrRenderFragment render2;

            public AttrRenderForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, index);
            }
        }

        /// <summary>
        /// The size is always Small; only the captured variant changes. Two sequence numbers are
        /// consumed.
        /// </summary>
        internal sealed class VariantSizeAttributes
        {
            public Variant variant3;

            public VariantSizeAttributes(Variant variant3)
            {
                this.variant3 = variant3;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", Size.Small);
                builder.AddAttribute(index + 1, "Variant", variant3);
                return index + 2;
            }
        }

        /// <summary>
        /// Click handler for one state button. It ignores the mouse event and forwards every
        /// captured value to OpenRcStateDialog, together with the clicked state's Id.
        /// </summary>
        internal sealed class RcStateSubmitHandler
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;
            public FSharpFunc<Unit, Unit> close;
            public Rcstate rcState;

            public RcStateSubmitHandler(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, FSharpFunc<Unit, Unit> close, Rcstate rcState)
            {
                this.rcStateTarget = rcStateTarget;
                this.rcStateApi = rcStateApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.rcHistories = rcHistories;
                this.isCommentRequired = isCommentRequired;
                this.dialogTitle = dialogTitle;
                this.rcTargetView = rcTargetView;
                this.close = close;
                this.rcState = rcState;
            }

            internal void Invoke(MouseEventArgs args)
            {
                OpenRcStateDialog(rcStateTarget, rcStateApi, dialog, i18n, rcHistories, isCommentRequired, dialogTitle, rcTargetView, rcState.Id, close);
            }
        }

        /// <summary>
        /// Decorator that adds OnClick after the attributes of the wrapped render fragment.
        /// </summary>
        internal sealed class RcStateClickRenderer
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;
            public FSharpFunc<Unit, Unit> close;
            public Rcstate rcState;
            public AttrRenderFragment render;

            public RcStateClickRenderer(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, FSharpFunc<Unit, Unit> close, Rcstate rcState, AttrRenderFragment render)
            {
                this.rcStateTarget = rcStateTarget;
                this.rcStateApi = rcStateApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.rcHistories = rcHistories;
                this.isCommentRequired = isCommentRequired;
                this.dialogTitle = dialogTitle;
                this.rcTargetView = rcTargetView;
                this.close = close;
                this.rcState = rcState;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The inner attributes are written first, and OnClick takes the number they
                // return, so the chain leaves no gaps.
                int next = render.Invoke(comp, builder, index);
                // A new RcStateSubmitHandler is created on each render, so every callback holds
                // its own button's rcState.
                builder.AddAttribute(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RcStateSubmitHandler(rcStateTarget, rcStateApi, dialog, i18n, rcHistories, isCommentRequired, dialogTitle, rcTargetView, close, rcState).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Decorator that writes the wrapped attributes first and then a Disabled flag, consuming
        /// one extra sequence number.
        /// </summary>
        internal sealed class DisabledAttributeRenderer
        {
            public AttrRenderFragment render;
            public bool disabled;

            public DisabledAttributeRenderer(AttrRenderFragment render, bool disabled)
            {
                this.render = render;
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Disabled", disabled);
                return next + 1;
            }
        }

        /// <summary>
        /// Renders a button's body with the enclosing component, numbering from 0 inside its own
        /// RenderFragment.
        /// </summary>
        internal sealed class ComponentBodyRenderer
        {
            public IComponent comp;
            public NodeRenderFragment content;

            public ComponentBodyRenderer(IComponent comp, NodeRenderFragment content)
            {
                this.comp = comp;
                this.content = content;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Captures everything the state buttons and their click handlers need. One instance
        /// renders the whole row of buttons.
        /// </summary>
        internal sealed class RcStateDialogState
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public bool canEdit;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;
            public FSharpFunc<Unit, Unit> close;
            public FSharpList<Rcstate> rcStates;
            public short currentState;

            public RcStateDialogState(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, FSharpFunc<Unit, Unit> close, FSharpList<Rcstate> rcStates, short currentState)
            {
                this.rcStateTarget = rcStateTarget;
                this.rcStateApi = rcStateApi;
                this.hook = hook;
                this.dialog = dialog;
                this.i18n = i18n;
                this.rcHistories = rcHistories;
                this.canEdit = canEdit;
                this.isCommentRequired = isCommentRequired;
                this.dialogTitle = dialogTitle;
                this.rcTargetView = rcTargetView;
                this.close = close;
                this.rcStates = rcStates;
                this.currentState = currentState;
            }

            /// <summary>
            /// One button per state, the current one filled. A click on another state opens the
            /// change dialog for it; without the edit right every button stays disabled.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                // A wrapping flex row with 8px gaps, so long state lists continue on further
                // lines.
                builder.AddAttribute(index + 1, "style", "display: flex; flex-wrap: wrap; gap: 8px; ");
                int next = index + 2;
                // When rcStates is empty, only the empty div is written and index + 2 is returned.
                foreach (Rcstate rcState in rcStates)
                {
                    // The current state's button is both filled and disabled, so it cannot be
                    // chosen again even by a user who can edit.
                    bool isCurrent = rcState.Id == currentState;
                    AttrRenderFragment attrs = new AttrRenderFragment(new VariantSizeAttributes(isCurrent ? Variant.Filled : Variant.Outlined).Invoke);
                    attrs = new AttrRenderFragment(new DisabledAttributeRenderer(attrs, !canEdit || isCurrent).Invoke);
                    // The order of wrapping sets the order of the attributes: Size, Variant,
                    // Disabled, then OnClick.
                    attrs = new AttrRenderFragment(new RcStateClickRenderer(rcStateTarget, rcStateApi, dialog, i18n, rcHistories, isCommentRequired, dialogTitle, rcTargetView, close, rcState, attrs).Invoke);
                    NodeRenderFragment content = BuildRcStateView(hook, rcState.Id, false);
                    builder.OpenComponent<MudButton>(next);
                    // Attributes start one number past the component. With index 0: div 0, style
                    // 1, button 2, Size 3, Variant 4, Disabled 5, OnClick 6, ChildContent 7, and
                    // the next button starts at 8.
                    int after = attrs.Invoke(comp, builder, next + 1);
                    // ChildContent takes the number after the last attribute, so each button uses
                    // six sequence numbers in total.
                    builder.AddAttribute(after, "ChildContent", new RenderFragment(new ComponentBodyRenderer(comp, content).Invoke));
                    builder.CloseComponent();
                    next = after + 1;
                }
                builder.CloseElement();
                // The value returned is the number after the last button, not a number reserved
                // for the closed div; callers continue from there.
                return next;
            }
        }
    }
}
