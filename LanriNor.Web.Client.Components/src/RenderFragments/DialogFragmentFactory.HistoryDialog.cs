/*
 * Renders a revision-state button for a revision-tracking target and opens a history dialog from
 * it. RCStateRenderFn is the entry point: it creates one ChangeableValue of loading state that
 * starts as Loading and is shared by every closure built here. It then schedules a first load
 * after the first render and returns an adaptive node rebuilt whenever that value changes.
 * Clicking the button starts another reload and shows a wide dialog whose content is built from
 * the same value, so the button and the dialog read one shared history list. Each class captures
 * its arguments as fields and exposes an Invoke that the Fun.Blazor or MudBlazor pipelines call.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace RenderFragments
{
    internal static partial class DialogFragmentFactory
    {
        internal sealed partial class RevisionDialogRenderer
        {
            /// <summary>
            /// Emits a MudDialog frame at sequence index, then the title attributes starting at
            /// index + 1, then DialogContent at whatever sequence the title fragment returns. It
            /// returns the next free sequence number, so a caller can keep appending after it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudDialog>(index);
                AttrRenderFragment titleAttributes;
                // With no title text, only a close button is placed in the title slot; otherwise
                // the translated title text and the close button are combined. Both branches
                // produce an AttrRenderFragment, so the code after this is the same either way.
                if (string.IsNullOrEmpty(dialogTitle))
                {
                    NodeRenderFragment closeButton = new NodeRenderFragment(new CloseButtonContent(close).Invoke);
                    Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new CloseButtonWrapper(closeButton).Invoke));
                    titleAttributes = new AttrRenderFragment(new AttrRenderDelegator(wrapper.Item).Invoke);
                }
                else
                {
                    NodeRenderFragment title = new NodeRenderFragment(new ContentAdder(dialogTitle).Invoke);
                    NodeRenderFragment titleWithClose = new NodeRenderFragment(new DialogTitleWithClose(close, title).Invoke);
                    Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new DialogTitleAttributes(titleWithClose).Invoke));
                    titleAttributes = new AttrRenderFragment(new AttrRenderForwarder(wrapper.Item).Invoke);
                }
                // The history view receives the same rcHistories cell and close callback as the
                // rest of the dialog, so actions inside it can reload the shared list and close
                // this dialog.
                HistoryViewFactory historyView = new HistoryViewFactory(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView, close);
                // The loading state is first mapped to a (histories, flag) tuple, with the empty
                // list passed to the mapper, and the view is then bound to that tuple. Each change
                // to rcHistories rebuilds the dialog body through adapt, without reopening the
                // dialog.
                NodeRenderFragment content = DslAdaptive.adapt.Run(
                    AValModule.bind<Tuple<FSharpList<RCHistory>, bool>, NodeRenderFragment>(
                        historyView,
                        AValModule.map<LoadingState<FSharpList<RCHistory>>, Tuple<FSharpList<RCHistory>, bool>>(
                            new HistoryTupleMapper(FSharpList<RCHistory>.Empty),
                            rcHistories)));
                // The title fragment writes its attributes from index + 1 and reports the first
                // sequence it did not use. DialogContent must take that number, or sequence
                // numbers inside this component would collide.
                int next = titleAttributes.Invoke(comp, builder, index + 1);
                // The content is hosted with the current component passed as Some(comp), so the
                // adaptive fragment renders in that component's context.
                builder.AddAttribute(next, "DialogContent", (object)new RenderFragment(new ComponentHost(content, FSharpOption<IComponent>.Some(comp)).Invoke));
                builder.CloseComponent();
                // Closing the component used no extra sequence, so next + 1 is the first number
                // left for the caller.
                return next + 1;
            }
        }

        /// <summary>
        /// Turns every new loading state into a call to the caller's state callback, passing what
        /// NotifyChangeToState is given from GetLoadedHistories for that state.
        /// </summary>
        internal sealed class LoadingStateChangeHandler : FSharpFunc<LoadingState<FSharpList<RCHistory>>, Unit>
        {
            public FSharpFunc<short, Unit> onStateChanged;

            internal LoadingStateChangeHandler(FSharpFunc<short, Unit> onStateChanged)
            {
                this.onStateChanged = onStateChanged;
            }

            public override Unit Invoke(LoadingState<FSharpList<RCHistory>> x)
            {
                NotifyChangeToState(onStateChanged, GetLoadedHistories(x));
                // F# Unit values are represented as null in C#, so returning null here is the
                // normal unit result.
                return null;
            }
        }

        /// <summary>
        /// Forwards a loading state unchanged to the wrapped function. It is used only to give
        /// AddLazyCallback the function type it expects.
        /// </summary>
        internal sealed class ActionAdapter : FSharpFunc<LoadingState<FSharpList<RCHistory>>, Unit>
        {
            public FSharpFunc<LoadingState<FSharpList<RCHistory>>, Unit> action;

            internal ActionAdapter(FSharpFunc<LoadingState<FSharpList<RCHistory>>, Unit> action)
            {
                this.action = action;
            }

            public override Unit Invoke(LoadingState<FSharpList<RCHistory>> x)
            {
                return action.Invoke(x);
            }
        }

        internal sealed partial class AfterRenderLoadTask : FSharpFunc<Unit, Task>
        {
            public RCStateTarget rcStateTarget;
            public FSharpOption<FSharpFunc<short, Unit>> onStateChanged;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;

            internal AfterRenderLoadTask(RCStateTarget rcStateTarget, FSharpOption<FSharpFunc<short, Unit>> onStateChanged, RCStateApi rcStateApi, IComponentHook hook, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories)
            {
                this.rcStateTarget = rcStateTarget;
                this.onStateChanged = onStateChanged;
                this.rcStateApi = rcStateApi;
                this.hook = hook;
                this.rcHistories = rcHistories;
            }

            /// <summary>
            /// After the first render: the caller's state callback follows every loaded history
            /// from now on, then the history is loaded.
            /// </summary>
            public override Task Invoke(Unit unitVar)
            {
                // An F# None option is null in C#, so the state callback is registered only when
                // the caller supplied one. The callback registration is handed to the hook, so it
                // is disposed together with the component.
                if (onStateChanged != null)
                {
                    hook.AddDispose(DslAdaptive.Extensions.AddLazyCallback<LoadingState<FSharpList<RCHistory>>>(
                        rcHistories, new ActionAdapter(new LoadingStateChangeHandler(onStateChanged.Value))));
                }
                // The callback is registered before the reload starts, so the state produced by
                // this first load also reaches it.
                return ReloadRcHistories(rcStateTarget, rcStateApi, rcHistories, false);
            }
        }

        /// <summary>
        /// Builds the dialog body once MudBlazor supplies the dialog props. Only ctx.Close is taken
        /// from the props, so the body can close its own dialog instance.
        /// </summary>
        internal sealed class DialogContentFactory : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public IDialogService dialog;
            public I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public bool canEdit;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;

            internal DialogContentFactory(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView)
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
            }

            public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
            {
                return RenderRcTargetDialog(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView, ctx.Close);
            }
        }

        /// <summary>
        /// Click handler for the state button. It holds the same shared cell and settings as the
        /// button, so the dialog it opens works on the histories the button shows.
        /// </summary>
        internal sealed class OpenDialogClickHandler
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public IDialogService dialog;
            public I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public bool canEdit;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;

            public OpenDialogClickHandler(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView)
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
            }

            internal void Invoke(MouseEventArgs args)
            {
                // The reload is started before the dialog opens and is not awaited here. The
                // dialog is shown at once, and its content follows rcHistories as the reload moves
                // it through its states.
                Task<Unit> reload = ReloadRcHistories(rcStateTarget, rcStateApi, rcHistories, false);
                // ExtraLarge with FullWidth makes the dialog take the widest standard MudBlazor
                // size instead of fitting its content.
                DialogOptions dialogOptions = new DialogOptions
                {
                    MaxWidth = MaxWidth.ExtraLarge,
                    FullWidth = true
                };
                Dialogs.ShowFunDialog(dialog, dialogOptions, new DialogContentFactory(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView));
            }
        }

        /// <summary>
        /// Supplies the MudButton attributes: size, variant and the click that opens the history
        /// dialog.
        /// </summary>
        internal sealed class ActionButtonRenderer
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public IDialogService dialog;
            public I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
            public Size btnSize;
            public Variant btnVariant;
            public bool canEdit;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;

            public ActionButtonRenderer(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, Size btnSize, Variant btnVariant, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView)
            {
                this.rcStateTarget = rcStateTarget;
                this.rcStateApi = rcStateApi;
                this.hook = hook;
                this.dialog = dialog;
                this.i18n = i18n;
                this.rcHistories = rcHistories;
                this.btnSize = btnSize;
                this.btnVariant = btnVariant;
                this.canEdit = canEdit;
                this.isCommentRequired = isCommentRequired;
                this.dialogTitle = dialogTitle;
                this.rcTargetView = rcTargetView;
            }

            /// <summary>
            /// Writes three attributes at index, index + 1 and index + 2, and returns index + 3.
            /// For example, called with index 1, it uses 1, 2 and 3 and returns 4.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Size", (object)btnSize);
                int next = index + 1;
                builder.AddAttribute(next, "Variant", (object)btnVariant);
                next = next + 1;
                // The component is passed as the EventCallback receiver, so Blazor routes the
                // click through that component's event handling. A new OpenDialogClickHandler is
                // built on each render, carrying the current field values.
                builder.AddAttribute<MouseEventArgs>(next, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenDialogClickHandler(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, canEdit, isCommentRequired, dialogTitle, rcTargetView).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment to the plain RenderFragment signature Blazor expects for
        /// ChildContent.
        /// </summary>
        internal sealed class ComponentBodyRenderer2
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ComponentBodyRenderer2(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // A child RenderFragment gets its own builder, so its sequence numbering starts
                // again at 0.
                content.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Opens a MudButton, lets the attribute fragment write its attributes from index + 1, and
        /// places the child content at the sequence the attributes return.
        /// </summary>
        internal sealed class MudButtonRenderer2
        {
            public AttrRenderFragment attributes;
            public NodeRenderFragment childContent;

            public MudButtonRenderer2(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudButton>(index);
                int next = attributes.Invoke(comp, builder, index + 1);
                // The child content is wrapped as a RenderFragment so MudButton can render it
                // inside its own render tree.
                builder.AddAttribute(next, "ChildContent", (MulticastDelegate)new RenderFragment(new ComponentBodyRenderer2(childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Chooses what the state button shows for a given loading state. AValModule.bind calls it
        /// again whenever the shared history cell changes.
        /// </summary>
        internal sealed class HistoryButtonFactory : FSharpFunc<LoadingState<FSharpList<RCHistory>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public RCStateTarget rcStateTarget;
            public RCStateApi rcStateApi;
            public IComponentHook hook;
            public IDialogService dialog;
            public I18n i18n;
            public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistoriesValue;
            public Size btnSize;
            public Variant btnVariant;
            public bool noLabel;
            public bool canEdit;
            public IAdaptiveValue<bool> isCommentRequired;
            public string dialogTitle;
            public NodeRenderFragment rcTargetView;

            internal HistoryButtonFactory(RCStateTarget rcStateTarget, RCStateApi rcStateApi, IComponentHook hook, IDialogService dialog, I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistoriesValue, Size btnSize, Variant btnVariant, bool noLabel, bool canEdit, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView)
            {
                this.rcStateTarget = rcStateTarget;
                this.rcStateApi = rcStateApi;
                this.hook = hook;
                this.dialog = dialog;
                this.i18n = i18n;
                this.rcHistoriesValue = rcHistoriesValue;
                this.btnSize = btnSize;
                this.btnVariant = btnVariant;
                this.noLabel = noLabel;
                this.canEdit = canEdit;
                this.isCommentRequired = isCommentRequired;
                this.dialogTitle = dialogTitle;
                this.rcTargetView = rcTargetView;
            }

            /// <summary>
            /// The attributes, and so the click handler, capture rcHistoriesValue, the shared cell.
            /// They do not capture the single snapshot passed in, so a click always reloads and
            /// shows the current cell.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<RCHistory>> rcHistories)
            {
                AttrRenderFragment buttonAttributes = new AttrRenderFragment(new ActionButtonRenderer(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistoriesValue, btnSize, btnVariant, canEdit, isCommentRequired, dialogTitle, rcTargetView).Invoke);
                NodeRenderFragment stateView;
                // A loaded list shows the state of its head entry, taken from its ChangeToState.
                // For example, if the first entry has ChangeToState 3, the button shows state 3.
                // An empty loaded list shows state 1.
                if (rcHistories.IsLoaded)
                {
                    FSharpList<RCHistory> histories = ((LoadingState<FSharpList<RCHistory>>.Loaded)rcHistories).Item;
                    stateView = histories.IsEmpty
                        ? BuildRcStateView(hook, 1, noLabel)
                        : BuildRcStateView(hook, histories.Head.ChangeToState, noLabel);
                }
                else if (rcHistories.IsLoading || rcHistories.IsReloading)
                {
                    // While the first load or a reload is running, the button holds a spinner
                    // instead of a state label.
                    stateView = Loader.circularLoader;
                }
                else
                {
                    // Every other loading state falls back to the same state 1 view used for an
                    // empty history.
                    stateView = BuildRcStateView(hook, 1, noLabel);
                }
                // The view is already fixed for this snapshot, so it is wrapped as a constant.
                // Changes come only from the outer bind on rcHistories.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudButtonRenderer2(buttonAttributes, stateView).Invoke));
            }
        }

        /// <summary>
        /// Entry function that takes the injected services tuple and produces the adaptive state
        /// button. It wires the shared history cell, defaults, rights and dialog settings into the
        /// factories above.
        /// </summary>
        internal sealed class RCStateRenderFn : FSharpFunc<Tuple<RCStateApi, IShareStore, IComponentHook, IDialogService>, Task<NodeRenderFragment>>
        {
            public RCStateTarget rcStateTarget;
            public FSharpOption<Size> size;
            public FSharpOption<Variant> variant;
            public FSharpOption<bool> noLabel;
            public FSharpOption<FSharpFunc<short, Unit>> onStateChanged;

            internal RCStateRenderFn(RCStateTarget rcStateTarget, FSharpOption<Size> size, FSharpOption<Variant> variant, FSharpOption<bool> noLabel, FSharpOption<FSharpFunc<short, Unit>> onStateChanged)
            {
                this.rcStateTarget = rcStateTarget;
                this.size = size;
                this.variant = variant;
                this.noLabel = noLabel;
                this.onStateChanged = onStateChanged;
            }

            public override Task<NodeRenderFragment> Invoke(Tuple<RCStateApi, IShareStore, IComponentHook, IDialogService> services)
            {
                RCStateApi rcStateApi = services.Item1;
                IShareStore shareStore = services.Item2;
                IComponentHook hook = services.Item3;
                IDialogService dialog = services.Item4;
                // The I18n instance is read once here. The title string below is translated at
                // this point and not followed afterwards.
                I18n i18n = ShareStore.GetI18n(shareStore).Value;
                // The cell starts as Loading, so the button shows the spinner until the
                // after-render task has loaded the histories.
                ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories = new ChangeableValue<LoadingState<FSharpList<RCHistory>>>(LoadingState<FSharpList<RCHistory>>.Loading);
                // Options left as None take defaults: Medium size, Outlined variant and a visible
                // label.
                Size btnSize = Microsoft.FSharp.Core.Operators.DefaultArg<Size>(size, Size.Medium);
                Variant btnVariant = Microsoft.FSharp.Core.Operators.DefaultArg<Variant>(variant, Variant.Outlined);
                bool hideLabel = Microsoft.FSharp.Core.Operators.DefaultArg<bool>(noLabel, false);
                // Edit permission is evaluated once when the button is built and passed as a plain
                // bool to the dialog.
                bool canEdit = Stores.HasRights(shareStore, new SystemRight[] { SystemRight.RCEdit });
                // Unlike canEdit, the comment requirement stays adaptive. It follows the
                // RCCommentMandatory app setting through CommentMandatoryMapper, so the dialog
                // sees changes to that flag.
                IAdaptiveValue<bool> isCommentRequired = AValModule.map<LoadingState<FSharpOption<bool>>, bool>(CommentMandatoryMapper.Instance, Hooks_AppBasic.AppSettingFlagHook(hook, "RCCommentMandatory"));
                string dialogTitle = i18n.tran("RCTool.RevisionTrackingForm.RevisionTrackingForm", Array.Empty<object>());
                NodeRenderFragment rcTargetView = new NodeRenderFragment(new RcStateTargetHeader(rcStateTarget, i18n).Invoke);
                // Loading is deferred until after the first render, and the hook runs this task
                // once. Rendering therefore never waits on the history request.
                hook.AddFirstAfterRenderTask(new AfterRenderLoadTask(rcStateTarget, onStateChanged, rcStateApi, hook, rcHistories));
                // The fragment is ready at once, so the task is already complete. The button is
                // rebuilt through HistoryButtonFactory each time rcHistories changes.
                return Task.FromResult<NodeRenderFragment>(DslAdaptive.adapt.Run(
                    AValModule.bind<LoadingState<FSharpList<RCHistory>>, NodeRenderFragment>(
                        new HistoryButtonFactory(rcStateTarget, rcStateApi, hook, dialog, i18n, rcHistories, btnSize, btnVariant, hideLabel, canEdit, isCommentRequired, dialogTitle, rcTargetView),
                        rcHistories)));
            }
        }
    }
}
