/*
 * Builds the right end of the allocation dialogs' toolbars from the allocation list's loading
 * state. Each renderer is an F# function from that state to a constant adaptive fragment, bound
 * over the list so that a new state rebuilds the buttons. A Loading or Reloading state counts as
 * busy, and that, together with a missing edit right, goes into the confirm button's style or
 * disabled piece. The setup variant (AllocationFragments) also needs a tool cart before
 * confirming, the machine setup variant (RenderFragments) adds a refresh button between transfer
 * and confirm, and the offloader variant (AllocationColumns) shows only transfer and confirm.
 * Every piece returns the next free sequence number, and the next piece starts from it.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace ToolDuploColumns
{
    // The right end of the setup, machine setup and offloader dialogs' toolbar, bound to the
    // allocation list's state (the first commit kept the closures' fields and the pieces they
    // chain, not the bodies): the manual transfer button (with the transfer right), the refresh
    // button, and the confirm button that closes the dialog and reports it finished; both buttons
    // wait while the list loads, and confirming needs the edit right.
    internal static partial class AllocationColumns
    {
        internal sealed partial class AllocationsRenderer
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<Allocation>> state)
            {
                // Both a first load and a reload count as busy; Loaded and every other state do
                // not.
                bool busy = state.IsLoading || state.IsReloading;
                // The transfer piece gets the current state as well as the shared cells.
                NodeRenderFragment transfer = new NodeRenderFragment(new TransferDialogFragment(mlocationId, jobId, hook, processApi, dialog, i18n, hasDuploTransferRight, allocations0, job, toolCartId, transferTargetLoc, state).Invoke);
                // The click piece receives onClose and the optional onFinished, and the style
                // piece gets busy || !allowEdit, so without the edit right that flag stays set
                // even when the list is idle.
                NodeRenderFragment confirm = new NodeRenderFragment(new ButtonWithChildFragment(
                    new AttrRenderFragment(new ClickableFragment(onClose, onFinished, new AttrRenderFragment(new ButtonStyleFragment(busy || !allowEdit).Invoke)).Invoke),
                    new NodeRenderFragment(new TextFragment(i18n.tran("Common.BtnConfirm", Array.Empty<object>())).Invoke)).Invoke);
                // constant is enough because the state is already this function's input; a new
                // state calls Invoke again and builds a new fragment.
                return AValModule.constant(new NodeRenderFragment(new SequenceFragment(transfer, confirm).Invoke));
            }
        }
    }

    internal static partial class RenderFragments
    {
        internal sealed partial class AllocationsViewState
        {
            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<Allocation>> state)
            {
                bool busy = state.IsLoading || state.IsReloading;
                // The same kind of transfer piece as the offloader's, built from the same captured
                // values and the current state.
                NodeRenderFragment transfer = new NodeRenderFragment(new TransferContext(mlocationId, jobId, hook, processApi, dialog, i18n, hasDuploTransferRight, allocations0, job, toolCartId, transferTargetLoc, state).Invoke);
                // The refresh button takes the reload's arguments but not the state.
                NodeRenderFragment refresh = new NodeRenderFragment(new TransferIconButton(mlocationId, jobId, hook, processApi, dialog, allocations0, job, toolCartId, transferTargetLoc).Invoke);
                // Here the flag passes through a start-icon piece before reaching the click piece,
                // and it is the same busy || !allowEdit.
                NodeRenderFragment confirm = new NodeRenderFragment(new ButtonComponentFragment(
                    new AttrRenderFragment(new ClickableRenderFragment(onClose, onFinished, new AttrRenderFragment(new StartIconRenderFragment(new AttrRenderFragment(new ButtonStyleAttributes(busy || !allowEdit).Invoke)).Invoke)).Invoke),
                    new NodeRenderFragment(new TextContentFragment(i18n.tran("Common.BtnConfirm", Array.Empty<object>())).Invoke)).Invoke);
                // The nested sequence renders transfer, then refresh, then confirm, each starting
                // from the index the previous one returned.
                return AValModule.constant(new NodeRenderFragment(new SequenceFragment(new NodeRenderFragment(new SequenceFragment(transfer, refresh).Invoke), confirm).Invoke));
            }
        }
    }

    internal static partial class AllocationFragments
    {
        /// <summary>AllocationViewFactory: the toolbar's end for the current tool cart; confirming needs a tool cart to set up on.</summary>
        [Serializable]
        internal sealed class AllocationViewFactory : FSharpFunc<LoadingState<FSharpList<Allocation>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            /// <summary>
            /// onClose and the optional onFinished are handed to the close piece of the confirm
            /// button.
            /// </summary>
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public bool allowEdit;
            public bool hasDuploTransferRight;
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            public ChangeableValue<FSharpOption<Job>> job;
            /// <summary>
            /// toolCartId0 is the adaptive tool cart cell handed to the transfer piece, while
            /// toolCartId below is the value given when this factory was built and is used only to
            /// gate the confirm button.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId0;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            public FSharpOption<int> toolCartId;

            /// <summary>
            /// Stores every argument as given, with no checks.
            /// </summary>
            internal AllocationViewFactory(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, IComponentHook hook, ProcessApi processApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, bool hasDuploTransferRight, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId0, ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> toolCartId)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.hasDuploTransferRight = hasDuploTransferRight;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc = transferTargetLoc;
                this.toolCartId = toolCartId;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<Allocation>> state)
            {
                // Uses the same busy rule as the other two toolbars.
                bool busy = state.IsLoading || state.IsReloading;
                NodeRenderFragment transfer = new NodeRenderFragment(new TransferButtonsRenderer(mlocationId, jobId, hook, processApi, dialog, i18n, hasDuploTransferRight, allocations, job, toolCartId0, transferTargetLoc, state).Invoke);
                NodeRenderFragment confirm = new NodeRenderFragment((comp, builder, index) =>
                {
                    // The button opens at index, and the close piece writes its attributes from
                    // index + 1 and returns the next free number.
                    builder.OpenComponent<MudButton>(index);
                    // Confirm is disabled while busy, without the edit right, or when no tool cart
                    // is known. Example: allowEdit true, state Loaded and toolCartId None give a
                    // disabled button.
                    int next = new CloseButtonRenderer(onClose, onFinished, new AttrRenderFragment(new DisabledButtonAttributes(busy || !allowEdit || toolCartId == null).Invoke)).Invoke(comp, builder, index + 1);
                    string text = i18n.tran("Common.BtnConfirm", Array.Empty<object>());
                    // The child text is its own fragment with sequence 0; it takes the number
                    // after the close piece's attributes.
                    builder.AddAttribute(next, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
                    builder.CloseComponent();
                    // next was used for ChildContent, so the following piece starts at next + 1.
                    return next + 1;
                });
                // Transfer renders first from index, and the confirm button starts at whatever
                // index the transfer piece returned.
                return AValModule.constant(new NodeRenderFragment((comp, builder, index) => confirm.Invoke(comp, builder, transfer.Invoke(comp, builder, index))));
            }
        }
    }
}
