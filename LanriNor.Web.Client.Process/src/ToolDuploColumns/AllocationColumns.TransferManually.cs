/*
 * Builds the render pieces behind the manual transfer button and the allocation dialog's buttons,
 * as small objects whose Invoke writes frames into a Blazor RenderTreeBuilder. Each node Invoke
 * takes a starting sequence number and returns the next free one, so pieces are joined by feeding
 * one piece's return value into the next, as SequenceFragment and ChainedFragment do. The mapper
 * classes lift that joining into FSharp.Data.Adaptive values, so a combined fragment is recomputed
 * whenever its adaptive source changes. TransferDialogFragment, AllocationsRenderer and
 * DialogMarkupRenderer hold the state the rendering reads: ids, services, translation, permission
 * flags and changeable values for allocations, job, tool cart and transfer target.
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
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using LanriNor.Client.Process.ToolDuplo;

namespace ToolDuploColumns
{
    internal static partial class AllocationColumns
    {
        /// <summary>
        /// Renders the manual transfer button followed by a vertical divider, but only when the
        /// user holds the transfer right; otherwise its region stays empty. The stored ids,
        /// services and changeable values go unchanged into RunTransferJob, which becomes the
        /// button's onClose action.
        /// </summary>
        internal sealed class TransferDialogFragment
        {
            public int mlocationId;
            public int jobId;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public bool hasDuploTransferRight;
            /// <summary>
            /// Changeable allocation state handed on to RunTransferJob; allocations0 below has the
            /// same content type but is a plain value, read once per render to set the button's
            /// loading flag.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            public ChangeableValue<FSharpOption<Job>> job;
            /// <summary>
            /// Only readable here, unlike transferTargetLoc, which is a ChangeableValue.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            public LoadingState<FSharpList<Allocation>> allocations0;

            public TransferDialogFragment(
                int mlocationId,
                int jobId,
                IComponentHook hook,
                ProcessApi processApi,
                IDialogService dialog,
                Fun.Blazor.I18n.I18n i18n,
                bool hasDuploTransferRight,
                ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
                ChangeableValue<FSharpOption<Job>> job,
                IAdaptiveValue<FSharpOption<int>> toolCartId,
                ChangeableValue<FSharpOption<int>> transferTargetLoc,
                LoadingState<FSharpList<Allocation>> allocations0)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.hasDuploTransferRight = hasDuploTransferRight;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.allocations0 = allocations0;
            }

            /// <summary>
            /// Writes everything inside one region opened at sequence, so the frames inside number
            /// from 0 regardless of the caller, and returns sequence + 1 because the region takes
            /// one slot in the caller's numbering. Example: called with 7, it returns 8 whether or
            /// not the button was drawn.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                // Without the right, the region is opened and closed empty, which still uses the
                // caller's one slot.
                if (hasDuploTransferRight)
                {
                    // RunTransferJob is wrapped in Some so DialogBtn receives it as the action to
                    // run on close; it carries every id and changeable value it needs.
                    var onClose = FSharpOption<FSharpFunc<Unit, Unit>>.Some(
                        new RunTransferJob(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc));
                    // The label is looked up by translation key with no format arguments.
                    var label = FSharpOption<string>.Some(i18n.tran("Domain.MachiningLean.TransferManually", Array.Empty<object>()));
                    // The loading flag is true when the allocation state's union tag is 1 or 3,
                    // and false for any other case.
                    var isLoading = allocations0.Tag == 1 || allocations0.Tag == 3;

                    // Only the arguments for onClose, label, variant (Text) and the loading flag
                    // are set; every other optional argument is passed as null, which F# reads as
                    // None.
                    NodeRenderFragment button = ToolDuploManager.DialogBtn(
                        null, null, null, null, null, null,
                        onClose, null, null, null, null,
                        label,
                        FSharpOption<Variant>.Some(Variant.Text),
                        null,
                        null,
                        FSharpOption<bool>.Some(isLoading),
                        null, null, null);

                    // The button starts at 0 within the region and returns the next free number,
                    // from which the divider and its two attributes take three consecutive slots.
                    int next = button.Invoke(comp, builder, 0);
                    builder.OpenComponent<MudDivider>(next);
                    // FlexItem and Vertical make the divider stand upright as an item in the
                    // surrounding flex row.
                    builder.AddAttribute(next + 1, "FlexItem", true);
                    builder.AddAttribute(next + 2, "Vertical", true);
                    builder.CloseComponent();
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Adds a filled primary style and a disabled flag to whatever component is currently open;
        /// it opens no component itself, so it must run right after an OpenComponent, as the attrs
        /// of ButtonWithChildFragment do.
        /// </summary>
        internal sealed class ButtonStyleFragment
        {
            public bool IsDisabled;

            public ButtonStyleFragment(bool isDisabled)
            {
                IsDisabled = isDisabled;
            }

            /// <summary>
            /// Uses three slots: called with 5 it writes Color at 5, Variant at 6, Disabled at 7
            /// and returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                builder.AddAttribute(index + 1, "Variant", Variant.Filled);
                builder.AddAttribute(index + 2, "Disabled", IsDisabled);
                return index + 3;
            }
        }

        /// <summary>
        /// Click action that runs onClose first and then onFinished if one was given.
        /// </summary>
        internal sealed class CloseHandler
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public CloseHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
            {
                this.onClose = onClose;
                this.onFinished = onFinished;
            }

            internal void Invoke(MouseEventArgs args)
            {
                // Unit is passed as null, the F# runtime form of the unit value.
                onClose.Invoke(null);
                // F# represents None as null, so this check skips onFinished when none was
                // supplied; since onClose has already run, onFinished sees its effects.
                if (onFinished != null)
                {
                    onFinished.Value.Invoke(null);
                }
            }
        }

        /// <summary>
        /// Wraps an attribute fragment and appends an OnClick handler after its attributes, so a
        /// click runs CloseHandler.
        /// </summary>
        internal sealed class ClickableFragment
        {
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public AttrRenderFragment render;

            public ClickableFragment(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, AttrRenderFragment render)
            {
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped attributes go first and report the next free index, which OnClick
                // then takes; the result is one past it.
                int next = render.Invoke(comp, builder, index);
                // Creating the callback with comp as receiver ties it to that component, so Blazor
                // re-renders the component after the handler runs.
                builder.AddAttribute<MouseEventArgs>(
                    next,
                    "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose, onFinished).Invoke)));
                return next + 1;
            }
        }

        /// <summary>
        /// Writes one text node and uses one sequence slot.
        /// </summary>
        internal sealed class TextFragment
        {
            public string Text;

            public TextFragment(string text)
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
        /// Adapts a node fragment to Blazor's RenderFragment delegate so it can be passed as
        /// ChildContent.
        /// </summary>
        internal sealed class ContentFragment
        {
            public NodeRenderFragment content;
            public IComponent comp;

            public ContentFragment(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder builder)
            {
                // Child content is rendered into its own builder scope, so numbering restarts at 0
                // and the returned next index is not needed.
                content.Invoke(comp, builder, 0);
            }
        }

        /// <summary>
        /// Renders a MudButton whose attributes come from attrs and whose body comes from content.
        /// </summary>
        internal sealed class ButtonWithChildFragment
        {
            public AttrRenderFragment attrs;
            public NodeRenderFragment content;

            public ButtonWithChildFragment(AttrRenderFragment attrs, NodeRenderFragment content)
            {
                this.attrs = attrs;
                this.content = content;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example with index 10: the button opens at 10, attrs start at 11, and if attrs
                // use three slots as ButtonStyleFragment does, ChildContent lands at 14 and the
                // method returns 15.
                builder.OpenComponent<MudButton>(index);
                int next = attrs.Invoke(comp, builder, index + 1);
                // Attributes have to follow OpenComponent directly, so attrs and ChildContent are
                // both added before CloseComponent.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new ContentFragment(content, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        /// <summary>
        /// Renders nothing and returns index unchanged, a neutral piece for joining: placing it
        /// before or after another piece leaves that piece's frames and numbering as they were.
        /// </summary>
        internal static class EmptyFragment
        {
            internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return index;
            }
        }

        /// <summary>
        /// Renders render1 then render2, threading the index so render2 starts where render1
        /// stopped.
        /// </summary>
        internal sealed class SequenceFragment
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Example: called with 0, if render1 uses two slots it returns 2, render2 starts
                // at 2 and, using one slot, the result is 3.
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Fixes render1 and, given any render2, returns their SequenceFragment as a new fragment;
        /// in this function form it can be passed to AValModule.map.
        /// </summary>
        internal sealed class SequenceFragmentMapper : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal SequenceFragmentMapper(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new SequenceFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Given render1, maps the adaptive Source so each current value of Source is rendered
        /// after render1; the result changes whenever Source changes, while render1 stays fixed.
        /// </summary>
        internal sealed class AdaptiveSequenceFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal AdaptiveSequenceFragmentMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new SequenceFragmentMapper(render1), Source);
            }
        }

        /// <summary>
        /// Same joining as SequenceFragment: render1 then render2, with the index render1 returns
        /// passed on to render2.
        /// </summary>
        internal sealed class ChainedFragment
        {
            public NodeRenderFragment render1;
            public NodeRenderFragment render2;

            public ChainedFragment(NodeRenderFragment render1, NodeRenderFragment render2)
            {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Pairs a fixed render1 with each render2 it receives, giving a ChainedFragment.
        /// </summary>
        internal sealed class ChainedFragmentMapper : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
        {
            public NodeRenderFragment render1;

            internal ChainedFragmentMapper(NodeRenderFragment render1)
            {
                this.render1 = render1;
            }

            public override NodeRenderFragment Invoke(NodeRenderFragment render2)
            {
                return new NodeRenderFragment(new ChainedFragment(render1, render2).Invoke);
            }
        }

        /// <summary>
        /// Same shape as AdaptiveSequenceFragmentMapper but built on ChainedFragment; both produce
        /// fragments that write the same frames in the same order.
        /// </summary>
        internal sealed class AdaptiveChainedFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
        {
            public IAdaptiveValue<NodeRenderFragment> Source;

            internal AdaptiveChainedFragmentMapper(IAdaptiveValue<NodeRenderFragment> source)
            {
                Source = source;
            }

            public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
            {
                return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainedFragmentMapper(render1), Source);
            }
        }

        internal sealed partial class AllocationsRenderer : FSharpFunc<LoadingState<FSharpList<Allocation>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            /// <summary>
            /// F# option, null when no finishing action was given.
            /// </summary>
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public bool allowEdit;
            public bool hasDuploTransferRight;
            /// <summary>
            /// Here allocations0 is the changeable allocation state, not a plain value as in
            /// TransferDialogFragment, even though the two share the name.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations0;
            public ChangeableValue<FSharpOption<Job>> job;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            /// <summary>
            /// Only stores the ids, callbacks, services, permission flags and changeable values the
            /// renderer reads; nothing is computed here.
            /// </summary>
            internal AllocationsRenderer(
                int mlocationId,
                int jobId,
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                IComponentHook hook,
                ProcessApi processApi,
                IDialogService dialog,
                Fun.Blazor.I18n.I18n i18n,
                bool allowEdit,
                bool hasDuploTransferRight,
                ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations0,
                ChangeableValue<FSharpOption<Job>> job,
                IAdaptiveValue<FSharpOption<int>> toolCartId,
                ChangeableValue<FSharpOption<int>> transferTargetLoc)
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
                this.allocations0 = allocations0;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }
        }

        internal sealed partial class DialogMarkupRenderer
        {
            public int mlocationId;
            public int jobId;
            public FSharpFunc<Unit, Unit> onClose;
            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
            public IComponentHook hook;
            public ProcessApi processApi;
            public IDialogService dialog;
            public Fun.Blazor.I18n.I18n i18n;
            public bool allowEdit;
            public bool hasDuploTransferRight;
            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
            /// <summary>
            /// The one field this renderer holds that AllocationsRenderer does not; all other
            /// inputs match, with the allocation state named allocations instead of allocations0.
            /// </summary>
            public ChangeableValue<bool> showAffectedToolsOnly;
            public ChangeableValue<FSharpOption<Job>> job;
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            /// <summary>
            /// Only stores its inputs; like AllocationsRenderer's constructor, it reads no
            /// changeable value.
            /// </summary>
            public DialogMarkupRenderer(
                int mlocationId,
                int jobId,
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
                IComponentHook hook,
                ProcessApi processApi,
                IDialogService dialog,
                Fun.Blazor.I18n.I18n i18n,
                bool allowEdit,
                bool hasDuploTransferRight,
                ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
                ChangeableValue<bool> showAffectedToolsOnly,
                ChangeableValue<FSharpOption<Job>> job,
                IAdaptiveValue<FSharpOption<int>> toolCartId,
                ChangeableValue<FSharpOption<int>> transferTargetLoc)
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
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }
        }
    }
}
