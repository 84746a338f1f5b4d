/*
 * Builds the Blazor render fragments for the job-allocation tool view, and wires their clicks to
 * adaptive state and to allocation reloads. The toggle is built in steps: PairWithSetter pairs a
 * bool with a setter, AffectedToolsToggleBuilder turns that pair into a labelled MudSwitch, and
 * AffectedToolsSetter writes the new value inside a transaction. The transfer button, the icon
 * button and the dialog action all capture the same location, job, API, dialog and adaptive-cell
 * values. Each of them hands those values to AllocationFragments.ReloadJobAllocations.
 * TargetLocationFilter picks allocations by where their needed tool duplo currently sits. Every
 * render method takes a starting sequence number and returns the next free one, so that callers
 * can chain fragments.
 */
namespace ToolDuploColumns
{
    using LanriNor.Client.Components;
    using LanriNor.Client.Process.MachiningToolLean;
    using LanriNor.Client.Share;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Fun.Result;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using MudBlazor;
    using System;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using ToolDuploManager = LanriNor.Client.Process.ToolDuplo.ToolDuploManager;

    internal static partial class AllocationFragments
    {
        internal sealed partial class RenderFragmentPair
        {
            /// <summary>
            /// Renders a MudSwitch whose attributes come from _arg1_0, starting one past the
            /// component's own sequence. Its ChildContent is _arg1_1 wrapped with the same
            /// component. The returned index is the one after the ChildContent attribute, so a
            /// following sibling does not reuse sequence numbers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSwitch<bool>>(index);
                // Attributes must be added right after OpenComponent and before the ChildContent
                // attribute. The index returned by the attribute fragment is used as the next free
                // sequence.
                int arg00_ = this._arg1_0.Invoke(comp, builder, index + 1);
                builder.AddAttribute(arg00_, "ChildContent", new RenderFragment(new ComponentRenderer(this._arg1_1, comp).Invoke));
                builder.CloseComponent();
                return arg00_ + 1;
            }
        }

        /// <summary>
        /// Turns a (checked, setter) pair into a labelled switch fragment for the
        /// affected-tools-only option.
        /// </summary>
        [Serializable]
        internal sealed class AffectedToolsToggleBuilder : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            /// <summary>
            /// Used to translate the switch label key on every Invoke.
            /// </summary>
            public Fun.Blazor.I18n.I18n I18n;

            [DebuggerNonUserCode]
            internal AffectedToolsToggleBuilder(Fun.Blazor.I18n.I18n i18n)
            {
                this.I18n = i18n;
            }

            /// <summary>
            /// The result is wrapped in AValModule.constant, so the adaptive value never changes by
            /// itself. A new checked state needs a new call that builds a new fragment. For
            /// example, with isChecked true the switch uses Color.Primary, and with false it uses
            /// Color.Default.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> _arg7)
            {
                bool isChecked = _arg7.Item1;
                FSharpFunc<bool, Unit> setValue = _arg7.Item2;
                Color color = isChecked ? Color.Primary : Color.Default;
                // CheckboxRenderer receives the setter, so toggling the switch reports the new
                // bool through setValue rather than changing state here.
                AttrRenderFragment switchAttrs = new AttrRenderFragment(new CheckboxRenderer(isChecked, setValue, color).Invoke);
                NodeRenderFragment label = new NodeRenderFragment(new TextRenderer(I18n.tran("Domain.MachiningLean.ShowAffectedToolsOnly")).Invoke);
                return AValModule.constant(new NodeRenderFragment(new RenderFragmentPair(switchAttrs, label).Invoke));
            }
        }

        /// <summary>
        /// Stores one captured bool into the showAffectedToolsOnly cell when invoked. It is meant
        /// to run as the body of a transaction.
        /// </summary>
        [Serializable]
        internal sealed class SetAffectedToolsOnly : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> showAffectedToolsOnly;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool x;

            [DebuggerNonUserCode]
            internal SetAffectedToolsOnly(ChangeableValue<bool> showAffectedToolsOnly, bool x)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.x = x;
            }

            /// <summary>
            /// Returns null, which is how F# Unit is represented.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                showAffectedToolsOnly.Value = x;
                return null;
            }
        }

        /// <summary>
        /// Setter handed to the toggle. Each call opens an adaptive transaction and performs the
        /// write inside it, so dependents of showAffectedToolsOnly see the change once the
        /// transaction ends.
        /// </summary>
        [Serializable]
        internal sealed class AffectedToolsSetter : FSharpFunc<bool, Unit>
        {
            public ChangeableValue<bool> showAffectedToolsOnly;

            [DebuggerNonUserCode]
            internal AffectedToolsSetter(ChangeableValue<bool> showAffectedToolsOnly)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
            }

            public override Unit Invoke(bool x)
            {
                return FSharp.Data.Adaptive.TransactionModule.transact<Unit>(new SetAffectedToolsOnly(showAffectedToolsOnly, x));
            }
        }

        /// <summary>
        /// Pairs an incoming bool with one fixed setter. This produces the tuple shape that
        /// AffectedToolsToggleBuilder takes as input.
        /// </summary>
        [Serializable]
        internal sealed class PairWithSetter : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, Unit> setValue;

            [DebuggerNonUserCode]
            internal PairWithSetter(FSharpFunc<bool, Unit> setValue)
            {
                this.setValue = setValue;
            }

            public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
            {
                return new Tuple<bool, FSharpFunc<bool, Unit>>(x, setValue);
            }
        }

        /// <summary>
        /// Predicate over allocations for the given machine location and tool cart. It is true only
        /// when all of these hold: the allocation has a needed duplo, that duplo's current location
        /// has an up location, the up location's id differs from mlocationId, the current
        /// location's id differs from toolCartId, and the up location's id also differs from
        /// toolCartId. Worked example with mlocationId 5 and toolCartId 9: current id 3 and up id 7
        /// gives true, up id 5 gives false, and current id 9 gives false.
        /// </summary>
        [Serializable]
        internal sealed class TargetLocationFilter : FSharpFunc<Allocation, bool>
        {
            public int mlocationId;

            public int toolCartId;

            [DebuggerNonUserCode]
            internal TargetLocationFilter(int mlocationId, int toolCartId)
            {
                this.mlocationId = mlocationId;
                this.toolCartId = toolCartId;
            }

            public override bool Invoke(Allocation x)
            {
                FSharpOption<ToolDuplo> neededToolDuplo = x.neededToolDuplo;
                // A null FSharpOption is None, so allocations with no needed duplo are excluded.
                if (neededToolDuplo == null)
                {
                    return false;
                }
                FSharpOption<ToolDuplo> duplo = neededToolDuplo;
                // A duplo that is already under the machine location is excluded. When there is no
                // up location, this check is skipped, and the later branch returns false for that
                // duplo anyway.
                if (duplo.Value.curLocation.upLocationValue != null)
                {
                    FSharpOption<Location> upLocation = duplo.Value.curLocation.upLocationValue;
                    if (upLocation.Value.locationIdValue == mlocationId)
                    {
                        return false;
                    }
                }
                // The duplo must be neither directly at the tool cart nor under it to pass.
                if (duplo.Value.curLocation.locationIdValue != toolCartId)
                {
                    FSharpOption<Location> upLocation2 = duplo.Value.curLocation.upLocationValue;
                    if (upLocation2 != null)
                    {
                        FSharpOption<Location> targetLocation = upLocation2;
                        return targetLocation.Value.locationIdValue != toolCartId;
                    }
                    return false;
                }
                return false;
            }
        }

        /// <summary>
        /// Shows a circular loader while the allocations are loading or reloading, and renders
        /// nothing otherwise.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class AllocationsLoader
        {
            public LoadingState<FSharpList<Allocation>> allocations;

            public AllocationsLoader(LoadingState<FSharpList<Allocation>> allocations)
            {
                this.allocations = allocations;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                // The region gives the loader its own sequence space, which is why it can start at
                // 0. The method always consumes exactly one sequence number, whether or not the
                // loader is shown.
                builder.OpenRegion(sequence);
                if (allocations.IsLoading || allocations.IsReloading)
                {
                    Loader.circularLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Unit-to-Unit action that starts ReloadJobAllocations with the captured context. It is
        /// passed as the click action of the dialog button.
        /// </summary>
        [Serializable]
        internal sealed class TransferDialogAction : FSharpFunc<Unit, Unit>
        {
            public int mlocationId;

            public int jobId;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

            public ChangeableValue<FSharpOption<Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            [DebuggerNonUserCode]
            internal TransferDialogAction(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }

            public override Unit Invoke(Unit x)
            {
                // The task is not awaited, so Invoke returns before the reload finishes and its
                // outcome is not observed here.
                Task<Unit> result = AllocationFragments.ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, x);
                return null;
            }
        }

        /// <summary>
        /// Renders the manual-transfer dialog button followed by a vertical divider, but only when
        /// hasDuploTransferRight is true. Otherwise the region stays empty.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class TransferButtonsRenderer
        {
            public int mlocationId;

            public int jobId;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool hasDuploTransferRight;

            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

            public ChangeableValue<FSharpOption<Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            /// <summary>
            /// Snapshot of the loading state at render time. It decides whether the button is
            /// disabled, while the allocations cell itself is passed on to the reload.
            /// </summary>
            public LoadingState<FSharpList<Allocation>> allocations0;

            public TransferButtonsRenderer(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool hasDuploTransferRight, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, LoadingState<FSharpList<Allocation>> allocations0)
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

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                if (hasDuploTransferRight)
                {
                    // Only the arguments given as Some are set: the click action, the translated
                    // label, Variant.Text, and a bool that is true while allocations0 is loading
                    // or reloading. Every other optional argument of DialogBtn is None.
                    NodeRenderFragment arg00_ = ToolDuploManager.DialogBtn(null, null, null, null, null, null, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new TransferDialogAction(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc)), null, null, null, null, FSharpOption<string>.Some(i18n.tran("Domain.MachiningLean.TransferManually")), FSharpOption<Variant>.Some(Variant.Text), null, null, FSharpOption<bool>.Some(allocations0.IsLoading || allocations0.IsReloading), null, null, null);
                    // The button starts at sequence 0 inside the region. The divider then uses the
                    // indices the button returns, so the two never collide.
                    int arg00_2 = arg00_.Invoke(comp, builder, 0);
                    builder.OpenComponent<MudDivider>(arg00_2);
                    builder.AddAttribute(arg00_2 + 1, "FlexItem", true);
                    builder.AddAttribute(arg00_2 + 1 + 1, "Vertical", true);
                    builder.CloseComponent();
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Mouse-click handler that starts ReloadJobAllocations with the captured context and
        /// passes null as the Unit argument.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class TransferClickHandler
        {
            public int mlocationId;

            public int jobId;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

            public ChangeableValue<FSharpOption<Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            public TransferClickHandler(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                // The handler returns as soon as the task is started. Because the EventCallback is
                // built from a synchronous Action, any re-render after the click does not wait for
                // the reload to finish.
                Task<Unit> result = AllocationFragments.ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, (Unit)null);
            }
        }

        /// <summary>
        /// Renders a MudIconButton that uses inline SVG markup as its icon. Clicking it runs
        /// TransferClickHandler with the same captured context as the dialog action.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class TransferIconButton
        {
            public int mlocationId;

            public int jobId;

            public IComponentHook hook;

            public ProcessApi processApi;

            public IDialogService dialog;

            public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

            public ChangeableValue<FSharpOption<Job>> job;

            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            public ChangeableValue<FSharpOption<int>> transferTargetLoc;

            public TransferIconButton(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudIconButton>(index);
                int arg00_ = index + 1;
                builder.AddAttribute(arg00_, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
                int arg00_2 = arg00_ + 1;
                // Using comp as the EventCallback receiver lets Blazor notify that component after
                // the handler runs. A new handler instance is created on each render.
                builder.AddAttribute<MouseEventArgs>(arg00_2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new TransferClickHandler(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc).Invoke)));
                int result = arg00_2 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Attribute-only fragment that styles a button as primary and filled, with a captured
        /// disabled flag. It must be applied directly after the button's OpenComponent and before
        /// any child content, and it consumes three sequence numbers.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class DisabledButtonAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool disabled;

            public DisabledButtonAttributes(bool disabled)
            {
                this.disabled = disabled;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", Color.Primary);
                int arg00_ = index + 1;
                builder.AddAttribute(arg00_, "Variant", Variant.Filled);
                int arg00_2 = arg00_ + 1;
                builder.AddAttribute(arg00_2, "Disabled", this.disabled);
                return arg00_2 + 1;
            }
        }

        /// <summary>
        /// On click it runs onClose first. It then runs onFinished, but only when onFinished is
        /// Some, so callers can depend on the close happening before the finish step.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CloseHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public CloseHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
            {
                this.onClose = onClose;
                this.onFinished = onFinished;
            }

            internal void Invoke(MouseEventArgs delegateArg0)
            {
                onClose.Invoke((Unit)null);
                if (onFinished != null)
                {
                    FSharpOption<FSharpFunc<Unit, Unit>> finished = onFinished;
                    finished.Value.Invoke((Unit)null);
                }
            }
        }

        /// <summary>
        /// Attribute fragment for a close button. It applies the wrapped attributes first, then
        /// adds OnClick at the index they return, which keeps the sequence numbers contiguous.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class CloseButtonRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;

            public CloseButtonRenderer(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, AttrRenderFragment render)
            {
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.render = render;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // The wrapped render fragment decides where OnClick lands. The OnClick attribute
                // is written after whatever attributes render adds.
                int arg00_ = this.render.Invoke(comp, builder, index);
                builder.AddAttribute<MouseEventArgs>(arg00_, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseHandler(onClose, onFinished).Invoke)));
                return arg00_ + 1;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class RenderHolder
        {
            /// <summary>
            /// Attribute fragment held so it can be applied to a builder at a later point.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
        }
    }
}
