/*
 * Supports a tool-duplo view with four kinds of pieces: a MudSwitch toggle for "show affected
 * tools only", two filters over allocations, a loading indicator, and holders that carry the
 * values a job-allocation reload needs. The switch is built in stages. PairWithSetter pairs the
 * current flag with a setter. AffectedToolsSwitchFactory turns that pair into a fragment built
 * from SwitchAttributes, TextContentRenderer and MudSwitchRenderer. A toggle then flows back
 * through BoolSetterAdapter and AffectedToolsOnlyToggle into a transacted write of the shared
 * ChangeableValue. Each render piece takes a starting sequence index and returns the next free
 * one, so pieces can be chained in order.
 */
using LanriNor.Client.Components;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        [global::System.Serializable]
        internal sealed partial class LoadAllocationsTask : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task>
        {
            /// <summary>
            /// Captures the same nine values that StartTransferClosure passes on: the location and
            /// job ids, the component hook, the API and dialog services, and the shared adaptive
            /// cells. As an FSharpFunc from Unit to Task, it yields a Task when invoked.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadAllocationsTask(int mlocationId, int jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> transferTargetLoc)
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
            /// <summary>
            /// The location id against which allocations are compared elsewhere in this type
            /// family, as in AllocationNotAtLocation.
            /// </summary>
            public int mlocationId;

            public int jobId;

            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            /// <summary>
            /// A shared cell holding the allocation list wrapped in a LoadingState; every holder
            /// that got this same instance sees the same value.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;

            /// <summary>
            /// Typed as a read-only IAdaptiveValue, unlike the other cells, so nothing holding this
            /// field can assign it; it can only be read or observed.
            /// </summary>
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> toolCartId;

            /// <summary>
            /// A writable optional location id; None means no target is set.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> transferTargetLoc;
        }

    }
}
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        /// <summary>
        /// Builds an inline CSS rule for a centred, left-packed flex row whose gap is the captured
        /// value.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FlexStyleBuilder
        {
            public FlexStyleBuilder(global::System.String value)
            {
                // The gap is stored as raw text and appended unchanged, so it must already carry
                // its unit, for example "8px".
                this.value = value;
            }
            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String value;

            /// <summary>
            /// Appends four declarations, each ending in "; ". With value "8px" the output is
            /// "display: flex; align-items: center; justify-content: flex-start; gap: 8px; ". The
            /// builder passed in is returned so further appends can chain on it. An empty value
            /// still emits "gap: ; ".
            /// </summary>
            internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb) => sb.Append("display").Append(": ").Append("flex").Append("; ").Append("align-items").Append(": ").Append("center").Append("; ").Append("justify-content").Append(": ").Append("flex-start").Append("; ").Append("gap").Append(": ").Append(this.value).Append("; ");
        }
    }
}
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        /// <summary>
        /// Wraps an F# bool-to-unit function so it can be passed as a System.Action&lt;bool&gt;,
        /// which EventCallback.Factory.Create accepts.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class BoolSetterAdapter
        {
            public BoolSetterAdapter(global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit> setV)
            {
                this.setV = setV;
            }
            public global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit> setV;

            /// <summary>
            /// Forwards the new switch state unchanged to the wrapped setter and drops the Unit
            /// result.
            /// </summary>
            internal void Invoke(global::System.Boolean delegateArg0) => this.setV.Invoke(delegateArg0);
        }
        /// <summary>
        /// Emits the three attributes a bound MudSwitch needs: the current value, the change
        /// callback and the colour.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SwitchAttributes
        {
            /// <summary>
            /// Captures the current checked state, the setter that receives toggles, and the colour
            /// that was already chosen from that state.
            /// </summary>
            public SwitchAttributes(global::System.Boolean isChecked, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit> setV, global::MudBlazor.Color switchColor)
            {
                this.IsChecked = isChecked;
                this.setV = setV;
                this.SwitchColor = switchColor;
            }
            public global::System.Boolean IsChecked;

            public global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit> setV;

            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::MudBlazor.Color SwitchColor;

            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index) {
                {
                    // Uses the starting index for the current value. Sequence numbers must stay
                    // fixed from render to render so Blazor can diff attributes.
                    builder.AddAttribute(index, "Value", (object)this.IsChecked);
                    // The name must come out as "ValueChanged" so it pairs with "Value" (MudBlazor 7) for
                    // two-way binding on the switch. The callback is created against comp, so a
                    // toggle re-renders that component.
                    builder.AddAttribute<bool>(index + 1, string.Concat("Value", "Changed"), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)comp, new global::System.Action<bool>(new global::ToolDuploColumns.RenderFragments.BoolSetterAdapter(this.setV).Invoke)));
                    // Value and ValueChanged have taken index and index + 1, so Color goes at
                    // index + 2.
                    var nextIndex = index + 2;
                    builder.AddAttribute(nextIndex, "Color", (object)this.SwitchColor);
                    // Returns one past the last used slot. Starting at index 1, the attributes
                    // land on 1, 2 and 3, and 4 is returned for the next caller.
                    return nextIndex + 1;
                }
            }
        }
    }
}
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        /// <summary>
        /// Renders one localized or literal string as a text frame.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TextContentRenderer
        {
            public TextContentRenderer(global::System.String text)
            {
                this.Text = text;
            }
            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.String Text;

            /// <summary>
            /// Uses exactly one sequence slot: with index 0 the text lands at 0 and 1 is returned.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index) { builder.AddContent(index, this.Text); return index + 1; }
        }
        /// <summary>
        /// Adapts a Fun.Blazor node fragment, which needs the owning component and a start index,
        /// into a plain Blazor RenderFragment that only takes a builder.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class NodeFragmentRenderer
        {
            public NodeFragmentRenderer(global::Fun.Blazor.NodeRenderFragment childContent, global::Microsoft.AspNetCore.Components.IComponent comp)
            {
                this.childContent = childContent;
                this.comp = comp;
            }
            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childContent;

            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.AspNetCore.Components.IComponent comp;

            /// <summary>
            /// Starts at 0 because a RenderFragment supplied as ChildContent is rendered into its
            /// own child frame sequence. The returned next index has no further use here, so it is
            /// dropped.
            /// </summary>
            internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) { var nextIndex = this.childContent.Invoke(this.comp, tb, 0); }
        }
        /// <summary>
        /// Opens a MudSwitch&lt;bool&gt; component, lets the captured attribute fragment fill in
        /// its parameters, and then adds the label as ChildContent.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MudSwitchRenderer
        {
            public MudSwitchRenderer(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment childContent)
            {
                this.attributes = attributes;
                this.childContent = childContent;
            }
            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment attributes;

            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment childContent;

            /// <summary>
            /// Traced from index 0: the component opens at 0, SwitchAttributes writes 1 to 3 and
            /// returns 4, ChildContent goes at 4, and 5 is returned. All attributes must be added
            /// between OpenComponent and CloseComponent, and ChildContent must come after them,
            /// because Blazor requires attributes before any child frames.
            /// </summary>
            internal global::System.Int32 Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, global::System.Int32 index) {
                {
                    builder.OpenComponent<global::MudBlazor.MudSwitch<System.Boolean>>(index);
                    var nextIndex = this.attributes.Invoke(comp, builder, index + 1);
                    // The child fragment is bound to the same comp that rendered the switch, so
                    // the label renders in that component's context.
                    builder.AddAttribute(nextIndex, "ChildContent", (global::System.MulticastDelegate)new global::Microsoft.AspNetCore.Components.RenderFragment(new global::ToolDuploColumns.RenderFragments.NodeFragmentRenderer(this.childContent, comp).Invoke));
                    builder.CloseComponent();
                    return nextIndex + 1;
                }
            }
        }
        /// <summary>
        /// Maps a (current flag, setter) pair to a ready-to-render switch labelled with the
        /// translated "show affected tools only" text.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AffectedToolsSwitchFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<System.Boolean, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AffectedToolsSwitchFactory(global::Fun.Blazor.I18n.I18n i18n)
            {
                this.i18n = i18n;
            }
            /// <summary>
            /// The colour follows the flag: true gives Primary and false gives Default. The result
            /// is wrapped in AValModule.constant, so the fragment never changes on its own; a
            /// different look only appears when Invoke is called again with a new pair.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<System.Boolean, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>> args) {
                var b = args.Item1;
                var setV = args.Item2;
                var builder = new global::MudBlazor.DslCE.SwitchDslBuilder<System.Boolean>();
                // Picks the switch colour here, once per pair, so SwitchAttributes just writes
                // what it is given.
                var value = args.Item1 ? global::MudBlazor.Color.Primary : global::MudBlazor.Color.Default;
                global::Fun.Blazor.AttrRenderFragment attributes = new global::Fun.Blazor.AttrRenderFragment(new global::ToolDuploColumns.RenderFragments.SwitchAttributes(args.Item1, args.Item2, value).Invoke);
                // The label is translated once, when the fragment is built; a later language
                // change is not reflected until Invoke runs again.
                global::Fun.Blazor.NodeRenderFragment childContent = new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.RenderFragments.TextContentRenderer(this.i18n.tran("Domain.MachiningLean.ShowAffectedToolsOnly", System.Array.Empty<global::System.Object>())).Invoke);
                return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new global::ToolDuploColumns.RenderFragments.MudSwitchRenderer(attributes, childContent).Invoke));
            }
            /// <summary>
            /// The localizer used to resolve the switch label key.
            /// </summary>
            public global::Fun.Blazor.I18n.I18n i18n;
        }
        /// <summary>
        /// Sets the shared flag to one captured value; AffectedToolsOnlyToggle runs it through
        /// transact so the write happens inside an adaptive transaction.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SetAffectedToolsOnlyAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SetAffectedToolsOnlyAction(global::FSharp.Data.Adaptive.ChangeableValue<System.Boolean> showAffectedToolsOnly, System.Boolean newValue)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.NewValue = newValue;
            }
            /// <summary>
            /// Assigns the ChangeableValue, which marks anything depending on the flag as out of
            /// date. The null return is F# Unit. Writing the value it already holds is allowed.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
                this.showAffectedToolsOnly.Value = this.NewValue;
                return null;
            }
            public global::FSharp.Data.Adaptive.ChangeableValue<System.Boolean> showAffectedToolsOnly;

            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Boolean NewValue;
        }
        /// <summary>
        /// The setter handed to the switch: each call turns the incoming bool into a
        /// SetAffectedToolsOnlyAction and runs it inside TransactionModule.transact.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AffectedToolsOnlyToggle : global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AffectedToolsOnlyToggle(global::FSharp.Data.Adaptive.ChangeableValue<System.Boolean> showAffectedToolsOnly)
            {
                this.showAffectedToolsOnly = showAffectedToolsOnly;
            }
            /// <summary>
            /// A new action object is created per toggle, so each call writes exactly the value it
            /// received, not a value captured earlier.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(System.Boolean x) =>
                global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(
               new global::ToolDuploColumns.RenderFragments.SetAffectedToolsOnlyAction(this.showAffectedToolsOnly, x));
            public global::FSharp.Data.Adaptive.ChangeableValue<System.Boolean> showAffectedToolsOnly;
        }
        /// <summary>
        /// Pairs a flag value with the captured setter to produce the tuple shape that
        /// AffectedToolsSwitchFactory takes as input.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PairWithSetter : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Boolean, global::System.Tuple<System.Boolean, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PairWithSetter(global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit> setValue)
            {
                this.setValue = setValue;
            }
            /// <summary>
            /// The setter is the same object in every pair; only the bool changes from call to
            /// call.
            /// </summary>
            public override global::System.Tuple<System.Boolean, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>> Invoke(
               global::System.Boolean x) =>
                new global::System.Tuple<System.Boolean, global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit>>(x, this.setValue);
            [global::System.Diagnostics.DebuggerBrowsable(
               global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<System.Boolean, global::Microsoft.FSharp.Core.Unit> setValue;
        }
        /// <summary>
        /// A predicate over allocations that is false only when the needed tool duplo exists, has
        /// an up location, and that location's id equals mlocationId.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AllocationNotAtLocation : global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, System.Boolean>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AllocationNotAtLocation(global::System.Int32 mlocationId)
            {
                this.mlocationId = mlocationId;
            }
            /// <summary>
            /// Worked case with mlocationId 5: a duplo whose up location is 5 gives false, one at 7
            /// gives true, and a missing duplo or missing up location gives true. So "unknown"
            /// counts as "not here".
            /// </summary>
            public override global::System.Boolean Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x) {
                global::Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.ToolDuplo> duplo = x.neededToolDuplo;
                // An F# option None is represented as null, so this null check is the Some/None
                // test for the needed duplo.
                if ((object)duplo != null) {
                    // The same None test, applied to the duplo's current up location, before its
                    // id is read.
                    if ((object)duplo.Value.curLocation.upLocationValue != null) {
                        var loc = duplo.Value.curLocation.upLocationValue;
                        var locationId = loc.Value.locationIdValue;
                        return (bool)(locationId != this.mlocationId);
                    }
                    else return true;
                }
                else return true;
            }
            /// <summary>
            /// The location compared against; it is fixed when the predicate is built.
            /// </summary>
            public int mlocationId;
        }
        /// <summary>
        /// A stateless predicate that is true when the allocation's neededTool option is Some.
        /// </summary>
        [global::System.Serializable]
        internal sealed class HasCartAllocation : global::Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Process.MachiningToolLean.Allocation, System.Boolean>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal HasCartAllocation()
            {
            }
            /// <summary>
            /// A null reference is how None appears, so any non-null neededTool counts as present
            /// regardless of its contents.
            /// </summary>
            public override global::System.Boolean Invoke(LanriNor.Client.Process.MachiningToolLean.Allocation x) =>
                 (object)x.neededTool != null;

            /// <summary>
            /// A single shared instance, since the predicate captures nothing.
            /// </summary>
            internal static readonly HasCartAllocation Instance = new global::ToolDuploColumns.RenderFragments.HasCartAllocation();
        }
    }
}
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        /// <summary>
        /// Renders the circular loader while the allocation list is loading or reloading, and
        /// renders nothing in any other state.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LoadingStateRenderer
        {
            /// <summary>
            /// A snapshot of the loading state taken when this renderer was built, not the live
            /// cell, so it reflects only that moment.
            /// </summary>
            public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations;

            public LoadingStateRenderer(global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations) =>
                this.allocations = allocations;

            /// <summary>
            /// Wraps its output in a region so that the loader's own numbering, which starts at 0,
            /// cannot collide with the caller's sequence numbers.
            /// </summary>
            internal global::System.Int32 Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, System.Int32 sequence) {
                builder.OpenRegion(sequence);
                // Loading and Reloading are treated alike; the other LoadingState cases fall
                // through and leave the region empty.
                if (this.allocations.Tag == Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Tags.Loading || this.allocations.Tag == Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.Tags.Reloading) {
                    int nextIndex = LanriNor.Client.Share.Loader.circularLoader.Invoke(comp, builder, 0);
                }
                builder.CloseRegion();
                // Takes one outer slot whether or not the loader was drawn, which keeps the
                // caller's sequence numbers stable across state changes.
                return sequence + 1;
            }
        }
    }
}
namespace ToolDuploColumns {
    internal static partial class RenderFragments {
        [global::System.Serializable]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::Microsoft.FSharp.Core.CompilationMapping(
           global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class TransferContext
        {
            /// <summary>
            /// Groups the values a transfer action works with: ids, services, the localizer,
            /// whether the user holds the duplo-transfer right, the shared cells, and a second
            /// allocation value.
            /// </summary>
            public TransferContext(global::System.Int32 mlocationId, global::System.Int32 jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::Fun.Blazor.I18n.I18n localizer, global::System.Boolean hasDuploTransferRight, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> transferTargetLoc, global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations0)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.Localizer = localizer;
                this.hasDuploTransferRight = hasDuploTransferRight;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                // allocations0 is a plain LoadingState value captured at construction, while
                // allocations is the live cell. The two can differ once the cell is written again.
                this.allocations0 = allocations0;
            }
            public int mlocationId;

            public int jobId;

            public Fun.Blazor.IComponentHook hook;

            public LanriNor.Client.Components.ProcessApi processApi;

            public MudBlazor.IDialogService dialog;

            public Fun.Blazor.I18n.I18n Localizer;

            /// <summary>
            /// Captured once at construction; a change in rights is not picked up by an existing
            /// context.
            /// </summary>
            public bool hasDuploTransferRight;

            public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

            public FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;

            /// <summary>
            /// The writable optional target location shared with the other holders that got the
            /// same cell.
            /// </summary>
            public FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

            public Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>> allocations0;
        }
        /// <summary>
        /// A Unit-to-Unit action that starts a reload of the job's allocations using the captured
        /// values.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StartTransferClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Takes the same nine values as LoadAllocationsTask, in the same order, and
            /// ReloadJobAllocations receives them in that order too.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal StartTransferClosure(global::System.Int32 mlocationId, global::System.Int32 jobId, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>>allocations, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>>job, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>>toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>>transferTargetLoc)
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
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit x) {
                // The unit argument is passed through as the last parameter of
                // ReloadJobAllocations.
                global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> arg = global::ToolDuploColumns.RenderFragments.ReloadJobAllocations(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc, x);
                // The returned Task is kept in a local and never awaited, so Invoke returns before
                // the reload finishes, and anything the Task reports is not seen here.
                return null;
            }
            public int mlocationId;

            public int jobId;

            /// <summary>
            /// The component hook passed through to ReloadJobAllocations.
            /// </summary>
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            /// <summary>
            /// The live allocation cell passed through, so the reload works on the same state the
            /// loader reads from.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::LanriNor.Client.Process.MachiningToolLean.Job>> job;

            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> toolCartId;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<global::System.Int32>> transferTargetLoc;
        }
    }
}
