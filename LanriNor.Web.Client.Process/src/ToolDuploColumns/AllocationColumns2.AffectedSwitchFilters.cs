/*
 * Provides the function objects behind a tool-allocation view: updates to shared adaptive cells,
 * render fragments for a MudBlazor switch and a loading spinner, a flex style string and
 * allocation predicates. Every state change goes through TransactionModule.transact.
 * AllocationMoveHandler chains a per-allocation function into a LoadingState mapper, and
 * AllocationUpdater applies that mapper to the allocations cell; ShowAffectedToolsSetter writes a
 * bool cell the same way. ShowAffectedSwitchFactory turns a value-and-setter pair into attribute
 * and content fragments and wraps them in SwitchComponentRenderer. Each render method takes a
 * sequence index and returns the next free one, so the methods can be chained.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Fun.Result;

namespace ToolDuploColumns
{
    internal static partial class AllocationColumns2
    {
        [Serializable]
        internal sealed class AllocationUpdater : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Shared cell whose current value is read, transformed and written back by Invoke.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> fn;

            [DebuggerNonUserCode]
            internal AllocationUpdater(ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> fn)
            {
                this.allocations = allocations;
                this.fn = fn;
            }

            /// <summary>
            /// Meant to run as the body of transact, as at the call in AllocationMoveHandler, so
            /// that dependents of the cell are marked stale when the transaction ends.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // Read, apply, write happens in one step inside the transaction, so the transform
                // always sees the value that it replaces. The returned null is F# unit.
                this.allocations.Value = this.fn.Invoke(this.allocations.Value);
                return null;
            }
        }

        [Serializable]
        internal sealed class AllocationMoveHandler : OptimizedClosures.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation, Unit>
        {
            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            /// <summary>
            /// Adaptive option holding a cart id; it is only handed on to the per-allocation move
            /// closure.
            /// </summary>
            public IAdaptiveValue<FSharpOption<int>> toolCartId;

            [DebuggerNonUserCode]
            internal AllocationMoveHandler(MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, IAdaptiveValue<FSharpOption<int>> toolCartId)
            {
                this.dialog = dialog;
                this.i18n = i18n;
                this.allocations = allocations;
                this.toolCartId = toolCartId;
            }

            /// <summary>
            /// Two-argument form of the closure, so callers can pass both allocations without
            /// building a curried intermediate.
            /// </summary>
            public override Unit Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation sourceAllocation, LanriNor.Client.Process.MachiningToolLean.Allocation targetAllocation)
            {
                FSharpFunc<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> updateState;
                FSharpFunc<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>, FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> mapList;
                // Captures both allocations and the services for each call. The function it builds
                // maps one Allocation to another; the chain below lifts it to a list and then to a
                // LoadingState.
                FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, LanriNor.Client.Process.MachiningToolLean.Allocation> moveAllocation = new AllocationColumns2.AllocationMoveClosure(dialog, i18n, toolCartId, sourceAllocation, targetAllocation);
                mapList = new AllocationColumns2.AllocationListMapper2(moveAllocation);
                updateState = new AllocationColumns2.LoadingListMapper(mapList);
                // The lifted function is applied to the allocations cell inside a single
                // transaction, so observers see one change for the whole move.
                return TransactionModule.transact<Unit>(new AllocationColumns2.AllocationUpdater(allocations, updateState));
            }
        }

        [Serializable]
        internal sealed partial class JobLoadStarter : FSharpFunc<Unit, System.Threading.Tasks.Task>
        {
            /// <summary>
            /// Each constructor argument is stored unchanged in a public field of the same name.
            /// The three ChangeableValue fields hold references, so writes through them reach every
            /// other holder of those cells.
            /// </summary>
            public int mlocationId;

            public int jobId;

            public FSharpFunc<Unit, Unit> onClose;

            public Fun.Blazor.IComponentHook hook;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n i18n;

            public bool useRealDuplo;

            /// <summary>
            /// Changeable cells shared with the rest of the view: the allocation list under load,
            /// an optional warning text and the optional loaded job.
            /// </summary>
            public ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public ChangeableValue<FSharpOption<string>> jobWarningMessage;

            public ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            [DebuggerNonUserCode]
            internal JobLoadStarter(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, Fun.Blazor.IComponentHook hook, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<string>> jobWarningMessage, ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.onClose = onClose;
                this.hook = hook;
                this.dialog = dialog;
                this.i18n = i18n;
                this.useRealDuplo = useRealDuplo;
                this.allocations = allocations;
                this.jobWarningMessage = jobWarningMessage;
                this.job = job;
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class FlexGapStyle
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string value;

            public FlexGapStyle(string value)
            {
                this.value = value;
            }

            /// <summary>
            /// Appends to the given builder and returns that same builder, so callers can keep
            /// chaining. For example, value "8px" appends "display: flex; align-items: center;
            /// justify-content: flex-start; gap: 8px; ".
            /// </summary>
            internal StringBuilder Invoke(StringBuilder sb)
            {
                return sb.Append("display").Append(": ").Append("flex").Append("; ")
                    .Append("align-items").Append(": ").Append("center").Append("; ")
                    .Append("justify-content").Append(": ").Append("flex-start").Append("; ")
                    .Append("gap").Append(": ").Append(this.value).Append("; ");
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class BoolSetterAdapter
        {
            public FSharpFunc<bool, Unit> setV;

            public BoolSetterAdapter(FSharpFunc<bool, Unit> setV)
            {
                this.setV = setV;
            }

            /// <summary>
            /// Exposes the F# setter as a plain method so that it can become an Action&lt;bool&gt;,
            /// which EventCallback.Factory.Create accepts.
            /// </summary>
            internal void Invoke(bool delegateArg0)
            {
                this.setV.Invoke(delegateArg0);
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class CheckedSwitchRenderer
        {
            /// <summary>
            /// Current switch state written to the Value attribute; the setter receives the new
            /// state when the user toggles.
            /// </summary>
            public bool v;

            public FSharpFunc<bool, Unit> setV;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public MudBlazor.Color x;

            public CheckedSwitchRenderer(bool v, FSharpFunc<bool, Unit> setV, MudBlazor.Color x)
            {
                this.v = v;
                this.setV = setV;
                this.x = x;
            }

            /// <summary>
            /// Uses three consecutive sequence numbers. With index 5: Value goes at 5, the callback
            /// at 6 and Color at 7, and the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Value", (object)this.v);
                // The name must come out as "ValueChanged" (MudBlazor 7's name) so that it binds to the switch's
                // two-way callback. The callback is created with comp as its receiver, so the
                // owning component re-renders after a change.
                builder.AddAttribute<bool>(index + 1, "Value" + "Changed", EventCallback.Factory.Create<bool>(comp, new Action<bool>(new AllocationColumns2.BoolSetterAdapter(this.setV).Invoke)));
                int next = index + 2;
                builder.AddAttribute(next, "Color", (object)this.x);
                return next + 1;
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class TextContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string x;

            public TextContentRenderer(string x)
            {
                this.x = x;
            }

            /// <summary>
            /// Adds one text frame and takes one sequence number.
            /// </summary>
            internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, this.x);
                return index + 1;
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class NodeContentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment content;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeContentRenderer(NodeRenderFragment content, IComponent comp)
            {
                this.content = content;
                this.comp = comp;
            }

            /// <summary>
            /// The child content is its own RenderFragment, so its numbering starts again at 0 and
            /// does not clash with the enclosing component's numbers.
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                this.content.Invoke(this.comp, tb, 0);
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class SwitchComponentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attributes;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment childContent;

            public SwitchComponentRenderer(AttrRenderFragment attributes, NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }

            /// <summary>
            /// The component frame takes index, and the attributes start at index + 1. ChildContent
            /// takes whatever index the attributes return. With index 0 and CheckedSwitchRenderer:
            /// open at 0, attributes at 1–3, ChildContent at 4, and the method returns 5.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudSwitch<bool>>(index);
                int next = this.attributes.Invoke(comp, builder, index + 1);
                // ChildContent must come after all other attributes, because its index depends on
                // how many numbers the attribute fragment used.
                builder.AddAttribute(next, "ChildContent", new RenderFragment(new AllocationColumns2.NodeContentRenderer(this.childContent, comp).Invoke));
                builder.CloseComponent();
                return next + 1;
            }
        }

        [Serializable]
        internal sealed class ShowAffectedSwitchFactory : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, IAdaptiveValue<NodeRenderFragment>>
        {
            public Fun.Blazor.I18n.I18n i18n;

            [DebuggerNonUserCode]
            internal ShowAffectedSwitchFactory(Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }

            /// <summary>
            /// The state is a (value, setter) pair, which is the shape that ValueAndSetterPairer
            /// produces. With true, the switch is rendered checked with Color.Primary; with false,
            /// it is unchecked with Color.Default.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<bool, FSharpFunc<bool, Unit>> state)
            {
                bool value = state.Item1;
                FSharpFunc<bool, Unit> setValue = state.Item2;
                MudBlazor.Color color;
                if (value)
                {
                    color = MudBlazor.Color.Primary;
                }
                else
                {
                    color = MudBlazor.Color.Default;
                }
                AttrRenderFragment attributes;
                attributes = new AttrRenderFragment(new AllocationColumns2.CheckedSwitchRenderer(value, setValue, color).Invoke);
                NodeRenderFragment content;
                // The label is looked up through the translation service on each call, so it
                // follows the active language whenever the factory is re-run.
                string label = this.i18n.tran("Domain.MachiningLean.ShowAffectedToolsOnly", Array.Empty<object>());
                content = new NodeRenderFragment(new AllocationColumns2.TextContentRenderer(label).Invoke);
                // Wrapped as a constant adaptive value: it never changes by itself, and a new
                // fragment appears only when this factory is invoked again with new state.
                return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new AllocationColumns2.SwitchComponentRenderer(attributes, content).Invoke));
            }
        }

        [Serializable]
        internal sealed class ShowAffectedSetValueAction : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<bool> showAffectedToolsOnly;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool x;

            [DebuggerNonUserCode]
            internal ShowAffectedSetValueAction(ChangeableValue<bool> showAffectedToolsOnly, bool x)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.x = x;
            }

            /// <summary>
            /// Must run inside transact; ShowAffectedToolsSetter is its only caller shown here.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                this.showAffectedToolsOnly.Value = this.x;
                return null;
            }
        }

        [Serializable]
        internal sealed class ShowAffectedToolsSetter : FSharpFunc<bool, Unit>
        {
            public ChangeableValue<bool> showAffectedToolsOnly;

            [DebuggerNonUserCode]
            internal ShowAffectedToolsSetter(ChangeableValue<bool> showAffectedToolsOnly)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
            }

            /// <summary>
            /// Wraps each write in its own transaction, so every toggle notifies dependents of
            /// showAffectedToolsOnly once.
            /// </summary>
            public override Unit Invoke(bool x)
            {
                return TransactionModule.transact<Unit>(new AllocationColumns2.ShowAffectedSetValueAction(this.showAffectedToolsOnly, x));
            }
        }

        [Serializable]
        internal sealed class ValueAndSetterPairer : FSharpFunc<bool, Tuple<bool, FSharpFunc<bool, Unit>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<bool, Unit> setValue;

            [DebuggerNonUserCode]
            internal ValueAndSetterPairer(FSharpFunc<bool, Unit> setValue)
            {
                this.setValue = setValue;
            }

            /// <summary>
            /// Pairs the current bool with the fixed setter. The output matches the tuple that
            /// ShowAffectedSwitchFactory takes.
            /// </summary>
            public override Tuple<bool, FSharpFunc<bool, Unit>> Invoke(bool x)
            {
                return new Tuple<bool, FSharpFunc<bool, Unit>>(x, this.setValue);
            }
        }

        [Serializable]
        internal sealed class HasEceOnlyFilter : FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, bool>
        {
            [DebuggerNonUserCode]
            internal HasEceOnlyFilter()
            {
            }

            /// <summary>
            /// True when neededTool is Some; an F# None option is null at runtime, hence the
            /// reference check.
            /// </summary>
            public override bool Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x)
            {
                return (object)x.neededTool != null;
            }

            /// <summary>
            /// Stateless, so one shared instance serves every use.
            /// </summary>
            internal static readonly AllocationColumns2.HasEceOnlyFilter Instance = new AllocationColumns2.HasEceOnlyFilter();
        }

        [Serializable]
        internal sealed class LacksCompleteEceFilter : FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, bool>
        {
            [DebuggerNonUserCode]
            internal LacksCompleteEceFilter()
            {
            }

            /// <summary>
            /// An allocation counts as complete when neededTool and neededToolDuplo are both set,
            /// or when it is an offload with offloadLocationId set. The predicate returns the
            /// negation. For example, neededTool set, neededToolDuplo None, offload true and
            /// offloadLocationId Some 7 gives complete, so false. neededTool None and offload false
            /// gives true.
            /// </summary>
            public override bool Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x)
            {
                bool complete;
                // The tool pair is checked first, so the offload flag is only consulted when that
                // pair is incomplete.
                if ((object)x.neededTool != null && (object)x.neededToolDuplo != null)
                {
                    complete = true;
                }
                else if (x.offload)
                {
                    complete = (object)x.offloadLocationId != null;
                }
                else
                {
                    complete = false;
                }
                return !complete;
            }

            internal static readonly AllocationColumns2.LacksCompleteEceFilter Instance = new AllocationColumns2.LacksCompleteEceFilter();
        }

        [Serializable]
        internal sealed class HasEceFilter : FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, bool>
        {
            [DebuggerNonUserCode]
            internal HasEceFilter()
            {
            }

            /// <summary>
            /// Same test as HasEceOnlyFilter: keeps allocations whose neededTool is Some.
            /// </summary>
            public override bool Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x)
            {
                return (object)x.neededTool != null;
            }

            internal static readonly AllocationColumns2.HasEceFilter Instance = new AllocationColumns2.HasEceFilter();
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class AllocationsLoadingRegion
        {
            public LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations;

            public AllocationsLoadingRegion(LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations)
            {
                this.allocations = allocations;
            }

            /// <summary>
            /// The region gives the loader its own sequence-number scope, so the loader can start
            /// at 0 without colliding with the caller's numbers. The method always consumes exactly
            /// one number, whether or not the loader is drawn.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
            {
                builder.OpenRegion(sequence);
                int tag = this.allocations.Tag;
                // The circular loader appears only for tags 1 and 3; for any other state the
                // region stays empty.
                bool isLoading = tag == 1 || tag == 3;
                if (isLoading)
                {
                    LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class DisabledButtonAttributes
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool x;

            public DisabledButtonAttributes(bool x)
            {
                this.x = x;
            }

            /// <summary>
            /// Three attributes on consecutive numbers. With index 2: Color at 2, Variant at 3,
            /// Disabled at 4, and the method returns 5. The button is always filled Primary; only
            /// the disabled flag varies.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.AddAttribute(index, "Color", MudBlazor.Color.Primary);
                int next = index + 1;
                builder.AddAttribute(next, "Variant", MudBlazor.Variant.Filled);
                next++;
                builder.AddAttribute(next, "Disabled", this.x);
                return next + 1;
            }
        }

        [Serializable]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed partial class JobDialogState
        {
            /// <summary>
            /// Fields are stored as given. allocations is a LoadingState snapshot rather than a
            /// cell, so it does not follow later changes. onFinished is optional and may be None.
            /// </summary>
            public int jobId;

            public FSharpFunc<Unit, Unit> onClose;

            public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

            public Fun.Blazor.IComponentHook hook;

            public LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations;

            public JobDialogState(int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, Fun.Blazor.IComponentHook hook, LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations)
            {
                this.jobId = jobId;
                this.onClose = onClose;
                this.onFinished = onFinished;
                this.hook = hook;
                this.allocations = allocations;
            }
        }
    }
}
