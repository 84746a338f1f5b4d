/*
 * Builds a function that, once given the dialog's props, renders a MudDialog with a title, a
 * revision form bound to a change-reason cell, and a Save action. The Save button is rebuilt
 * adaptively whenever the comment-required flag or the reason text changes. Each rebuild
 * recomputes its disabled state and wires a new ChangeStateHandler holding the reason as it stood
 * then. On a successful post the handler closes the dialog, calls onClose and reloads the
 * histories. The remaining small classes hold the close function for the title area.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using static LanriNor.Client.Share.Dialogs;
using LanriNor.Share;

namespace RenderFragments;

static partial class DialogFragmentFactory {
    /// <summary>
    /// Nothing renders here; the returned function must be applied to the dialog props before a
    /// fragment exists.
    /// </summary>
    public static FSharpFunc<FunDialogProps, NodeRenderFragment> renderChangeRCStateDialog(RCStateTarget rcStateTarget, RCStateApi rcStateApi, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, IAdaptiveValue<bool> isCommentRequired, string dialogTitle, NodeRenderFragment rcTargetView, short changeToState, FSharpFunc<Unit, Unit> onClose) {
        return FuncConvert.FromFunc<FunDialogProps, NodeRenderFragment>((ctx) =>
        {
            // Created once per application to ctx, not inside the render fragment, so the typed
            // reason survives re-renders; moving it inward would reset it to empty each render.
            var changeReason = new ChangeableValue<string>("");

            // Fragments follow one convention: write starting at the given sequence number and
            // return the next free one.
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<MudBlazor.MudDialog>(index);
                // The index itself is used by OpenComponent, so attributes start one after it.
                int num = index + 1;
                FSharpFunc<Unit, Unit> close = ctx.Close;
                AttrRenderFragment renderDialogTitle;
                AttrRenderFragment tmpValue2;
                // A null or empty title leaves only a close button in the title slot; otherwise
                // the text goes through dialog together with the close function.
                if (string.IsNullOrEmpty(dialogTitle)) {
                    NodeRenderFragment f1_0 = new NodeRenderFragment(new CloseButton(close).Invoke);
                    AttrRenderFragmentWrapper tmpValue3 = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment(new TitleContentFragment(f1_0).Invoke));
                    renderDialogTitle = tmpValue3.Item;
                    tmpValue2 = new AttrRenderFragment(new AttrRenderDelegator(renderDialogTitle).Invoke);
                }
                else {
                    NodeRenderFragment titleContent = ContentFragment(dialogTitle);
                    NodeRenderFragment f1_2 = dialog(close, titleContent);
                    AttrRenderFragmentWrapper tmpValue5 = AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(TitleContent(f1_2));
                    renderDialogTitle = tmpValue5.Item;
                    tmpValue2 = new AttrRenderFragment(new AttrRenderForwarder(renderDialogTitle).Invoke);
                }
                AttrRenderFragment f1_4 = tmpValue2;
                // The form gets the same changeReason cell the Save button reads, so typing in the
                // form is what re-enables Save.
                NodeRenderFragment f1_5 = RevisionTrackingForm(i18n, rcTargetView, isCommentRequired, changeReason);
                AttrRenderFragment f1 = DialogContent(f1_4, f1_5);
                // Outer bind on isCommentRequired, inner bind on changeReason; the lambda
                // parameters shadow the outer names with plain current values, and a change to
                // either input recomputes the button.
                NodeRenderFragment f = DslAdaptive.adapt.Run(AValModule.bind<bool, NodeRenderFragment>(FuncConvert.FromFunc<bool, IAdaptiveValue<NodeRenderFragment>>((bool isCommentRequired) =>
                    AValModule.bind<string, NodeRenderFragment>(FuncConvert.FromFunc<string, IAdaptiveValue<NodeRenderFragment>>((string changeReason) =>
                    {
                        // Example: required true with reason "  " gives disabled; required false
                        // gives enabled even with an empty reason.
                        bool isDisabled = isCommentRequired && string.IsNullOrWhiteSpace(changeReason);
                        AttrRenderFragment disabledAttr = ColoredDisabledFragment(isDisabled);
                        AttrRenderFragment f_0 = new AttrRenderFragment((comp, builder, index) =>
                        {
                            int a = disabledAttr.Invoke(comp, builder, index);
                            // The handler receives the plain string from this recomputation, not
                            // the cell, so the posted reason is the one current when the button
                            // was last rebuilt.
                            builder.AddAttribute<MouseEventArgs>(a, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new ChangeStateHandler(rcStateTarget, rcStateApi, rcHistories, changeToState, onClose, ctx, changeReason).Invoke)));
                            return a + 1;
                        });
                        string saveText = i18n.tran("Common.BtnSave", Array.Empty<object>());
                        NodeRenderFragment saveContent = new NodeRenderFragment((_, src, index) =>
                        {
                            src.AddContent(index, saveText);
                            return index + 1;
                        });
                        // Constant because all changing inputs are already handled by the two
                        // binds above.
                        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment((comp, builder, index) =>
                        {
                            builder.OpenComponent<MudBlazor.MudButton>(index);
                            // Attributes begin at index + 1; a is the number after the disabled
                            // attributes, used for OnClick.
                            int a = f_0.Invoke(comp, builder, index + 1);
                            // ChildContent is a separate RenderFragment with its own builder, so
                            // its numbering restarts at 0.
                            builder.AddAttribute(a, "ChildContent", new RenderFragment(tb => saveContent.Invoke(comp, tb, 0)));
                            builder.CloseComponent();
                            return a + 1;
                        }));
                    }), changeReason)), isCommentRequired));
                // DialogContent attributes are written from num; DialogActions takes the number
                // returned after them.
                int next = f1.Invoke(comp, builder, num);
                builder.AddAttribute(next, "DialogActions", new RenderFragment(tb => f.Invoke(comp, tb, 0)));
                int result = next + 1;
                builder.CloseComponent();
                return result;
            });
        });
    }

    internal sealed partial class ChangeStateHandler {
        public RCStateTarget rcStateTarget;
        public RCStateApi rcStateApi;
        public ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories;
        public short changeToState;
        public FSharpFunc<Unit, Unit> onClose;
        public FunDialogProps ctx;
        public string changeReason;

        public ChangeStateHandler(RCStateTarget rcStateTarget, RCStateApi rcStateApi, ChangeableValue<LoadingState<FSharpList<RCHistory>>> rcHistories, short changeToState, FSharpFunc<Unit, Unit> onClose, FunDialogProps ctx, string changeReason) {
            this.rcStateTarget = rcStateTarget;
            this.rcStateApi = rcStateApi;
            this.rcHistories = rcHistories;
            this.changeToState = changeToState;
            this.onClose = onClose;
            this.ctx = ctx;
            this.changeReason = changeReason;
        }

        /// <summary>
        /// Sends the change with its reason; once it is stored the history is loaded again (the
        /// old rows stay shown meanwhile) and both dialogs close. A refused change leaves the
        /// dialog open (the http helper reports the error).
        /// </summary>
        internal async Task Invoke(MouseEventArgs args) {
            // The DTO carries the target, the requested state and the captured reason.
            var change = new RCStateChangeDto(rcStateTarget, changeToState, changeReason);
            FSharpResult<Unit, AppHttpClientExtensions.HttpError> result = await rcStateApi.http.Post<RCStateChangeDto, Unit>("/api/v1/RCStates", change, null, null);
            if (result.IsOk) {
                // The dialog is closed through its props before onClose runs, and the history
                // reload is awaited only after both.
                ctx.Close.Invoke(null);
                onClose.Invoke(null);
                await ReloadRcHistories(rcStateTarget, rcStateApi, rcHistories, true);
            }
        }
    }

    /// <summary>
    /// Ignores the mouse event and only invokes the stored close function.
    /// </summary>
    internal sealed class CloseClickHandler3 {
        public FSharpFunc<Unit, Unit> close;

        public CloseClickHandler3(FSharpFunc<Unit, Unit> close) {
            this.close = close;
        }

        internal void Invoke(MouseEventArgs args) {
            close.Invoke(null);
        }
    }

    internal sealed partial class CloseButtonContent {
        /// <summary>
        /// Holds the close function supplied at construction.
        /// </summary>
        public FSharpFunc<Unit, Unit> close;

        public CloseButtonContent(FSharpFunc<Unit, Unit> close) {
            this.close = close;
        }
    }
}
