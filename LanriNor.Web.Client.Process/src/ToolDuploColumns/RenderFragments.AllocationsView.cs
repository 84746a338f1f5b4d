/*
 * Builds the Blazor render tree for an allocations panel: a header row with a toggle, a spacer and
 * a vertical divider, followed by a region that re-renders from a changeable allocations value.
 * Every fragment takes the component, the RenderTreeBuilder and a starting sequence number, and
 * returns the next free sequence number, which the caller hands to the next fragment. The chain,
 * sequence and pair helpers join two fragments into one. Their adaptive forms do the same join
 * against an FSharp.Data.Adaptive value, so the result recomputes when that value changes. The
 * small attribute wrappers each append one MudBlazor parameter after an inner attribute fragment.
 * A static filter keeps only allocations with a needed tool or an offload flag.
 */
using System;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;
using MudBlazor;
using Fun.Result;
using Fun.Blazor;
using Fun.Css;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Globalization;


namespace ToolDuploColumns {
    static partial class RenderFragments {
        /// <summary>
        /// Joins two node fragments into one, rendering render1 and then render2 on the same
        /// builder so their frames appear in that order.
        /// </summary>
        [Serializable]
        internal sealed class RenderChain {
            /// <summary>
            /// First fragment to render; it receives the caller's starting sequence number.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;
            /// <summary>
            /// Second fragment to render; it starts at whatever sequence number render1 returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render2;

            public RenderChain(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2) {
                this.render1 = render1;
                this.render2 = render2;
            }

            /// <summary>
            /// Has the NodeRenderFragment shape (component, builder, start index returning next
            /// index), so its method group can be wrapped directly in a NodeRenderFragment
            /// delegate.
            /// </summary>
            internal int Invoke(
                global::Microsoft.AspNetCore.Components.IComponent comp,
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            ) {
                // The inner call runs first and its return value becomes render2's start. For
                // example, starting at 4, if render1 writes two frames and returns 6, render2
                // starts at 6, and the index it returns is passed back to the caller.
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// F# function object that holds a fixed first fragment and, given a second one, returns
        /// their concatenation as a single NodeRenderFragment; it serves as the mapping function
        /// for AdaptiveRenderChain.
        /// </summary>
        [Serializable]
        internal sealed class RenderChainFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment> {
            /// <summary>
            /// Fragment placed first in every concatenation this function produces.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal RenderChainFunc(global::Fun.Blazor.NodeRenderFragment render1) {
                this.render1 = render1;
            }

            /// <summary>
            /// A new RenderChain is allocated per call, so each mapped value gets its own pair of
            /// fragments and no state is shared between results.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2) {
                return new global::Fun.Blazor.NodeRenderFragment(
                    (
                        new global::ToolDuploColumns.RenderFragments.RenderChain(this.render1, render2)
                    ).Invoke);
            }
        }

        /// <summary>
        /// F# function from a fixed leading fragment to an adaptive fragment that prefixes that
        /// leading fragment to the current value of an adaptive fragment.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveRenderChain : 
                global::Microsoft.FSharp.Core.FSharpFunc<
                    global::Fun.Blazor.NodeRenderFragment, 
                    global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>
                >
        {
            /// <summary>
            /// Adaptive fragment rendered second; when it changes, every value produced by Invoke
            /// recomputes.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Value;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AdaptiveRenderChain(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> value) {
                this.Value = value;
            }

            /// <summary>
            /// The fragment passed in stays constant, while only Value is observed for changes.
            /// </summary>
            public override global::FSharp.Data.Adaptive.IAdaptiveValue<
                global::Fun.Blazor.NodeRenderFragment> 
                Invoke(global::Fun.Blazor.NodeRenderFragment render1) { 
                // AValModule.map applies RenderChainFunc to the current fragment in Value, so the
                // argument of this method renders first and Value's fragment second.
                return global::FSharp.Data.Adaptive.AValModule.map(
                        new global::ToolDuploColumns.RenderFragments.RenderChainFunc(render1),
                        this.Value);
            }
        }

        /// <summary>
        /// Same two-step composition as RenderChain: render1 writes first and its returned index
        /// seeds render2.
        /// </summary>
        [Serializable]
        internal sealed class RenderSequence {
            /// <summary>
            /// Fragment written first, at the caller's start index.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;
            /// <summary>
            /// Fragment written second, starting at the index render1 returns.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render2;

            public RenderSequence(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2) {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(
                global::Microsoft.AspNetCore.Components.IComponent comp,
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
            ) {
                // The index that comes out is the one after render2's last frame. For example,
                // start 10, render1 returns 12, render2 returns 15, so the caller continues at 15.
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// F# function that binds a leading fragment and turns any following fragment into one
        /// RenderSequence delegate; it is the mapper used by AdaptiveRenderSequence.
        /// </summary>
        [Serializable]
        internal sealed class RenderSequenceFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment> {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal RenderSequenceFunc(global::Fun.Blazor.NodeRenderFragment render1) {
                this.render1 = render1;
            }

            /// <summary>
            /// Each call builds a fresh RenderSequence around the stored render1 and the given
            /// render2.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2) {
                return new global::Fun.Blazor.NodeRenderFragment(
                    (
                        new global::ToolDuploColumns.RenderFragments.RenderSequence(this.render1, render2)
                    ).Invoke);
            }
        }

        /// <summary>
        /// Maps an adaptive fragment so that a supplied fragment is rendered in front of its
        /// current value.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveRenderSequence : 
                global::Microsoft.FSharp.Core.FSharpFunc<
                    global::Fun.Blazor.NodeRenderFragment, 
                    global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>
                >
        {
            /// <summary>
            /// Observed adaptive fragment; a change here produces a new combined fragment.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Value;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AdaptiveRenderSequence(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> value) {
                this.Value = value;
            }

            public override global::FSharp.Data.Adaptive.IAdaptiveValue<
                global::Fun.Blazor.NodeRenderFragment
            > Invoke(global::Fun.Blazor.NodeRenderFragment render1) { 
                // The result changes only when Value changes; render1 is captured once per Invoke
                // call.
                return global::FSharp.Data.Adaptive.AValModule.map(
                        new global::ToolDuploColumns.RenderFragments.RenderSequenceFunc(render1),
                        this.Value);
            }
        }

        /// <summary>
        /// Another two-fragment concatenation with the same index threading as RenderChain and
        /// RenderSequence.
        /// </summary>
        [Serializable]
        internal sealed class RenderPair {
            /// <summary>
            /// Rendered first, at the incoming sequence number.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            /// <summary>
            /// Rendered second, continuing from render1's returned sequence number.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render2;

            public RenderPair(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2) {
                this.render1 = render1;
                this.render2 = render2;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                // render1 must run before render2, because render2's start index is not known
                // until render1 reports how many frames it wrote.
                return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
            }
        }

        /// <summary>
        /// Curried builder for RenderPair: it holds render1 and, when applied to render2, returns
        /// the pair as one NodeRenderFragment.
        /// </summary>
        [Serializable]
        internal sealed class RenderPairFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment> {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.NodeRenderFragment render1;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal RenderPairFunc(global::Fun.Blazor.NodeRenderFragment render1) {
                this.render1 = render1;
            }

            /// <summary>
            /// Wraps the bound Invoke of a new RenderPair, so the resulting delegate keeps both
            /// fragments alive.
            /// </summary>
            public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2) {
                return new global::Fun.Blazor.NodeRenderFragment
                    (
                            (
                                new global::ToolDuploColumns.RenderFragments.RenderPair(this.render1, render2)
                            )
                            .Invoke
                    );
            }
        }

        /// <summary>
        /// Produces an adaptive fragment that puts a fixed fragment in front of the current value
        /// of Value, used as a binder or mapper over adaptive content.
        /// </summary>
        [Serializable]
        internal sealed class AdaptiveRenderPair : 
                    global::Microsoft.FSharp.Core.FSharpFunc<
                        global::Fun.Blazor.NodeRenderFragment, 
                        global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>
                    >
        {
            /// <summary>
            /// Adaptive fragment that follows the fixed one; updates to it flow into the mapped
            /// result.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Value;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AdaptiveRenderPair(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> value) {
                this.Value = value;
            }

            public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1) {
                // Maps RenderPairFunc(render1) over Value, so render1 leads and Value's current
                // fragment follows.
                return global::FSharp.Data.Adaptive.AValModule.map(new global::ToolDuploColumns.RenderFragments.RenderPairFunc(render1), this.Value);
            }
        }

        [Serializable]
        internal sealed partial class AllocationsViewState : 
                        global::Microsoft.FSharp.Core.FSharpFunc<
                            global::Fun.Result.LoadingState<
                                global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>
                            >,
                            global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>
                        >
        {
            /// <summary>
            /// Captures the view's context as an F# function from the allocations loading state to
            /// an adaptive fragment; AllocationsView passes it to AValModule.bind so a new fragment
            /// is chosen each time the loading state changes. Numeric ids are copied in by value
            /// when it is built.
            /// </summary>
            public int mlocationId;
            public int jobId;
            /// <summary>
            /// F# callback that takes unit.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
            /// <summary>
            /// Optional callback: None means no callback was supplied, and Some holds an F#
            /// function taking unit.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished;
            public global::Fun.Blazor.IComponentHook hook;
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::MudBlazor.IDialogService dialog;
            public global::Fun.Blazor.I18n.I18n i18n;
            public bool allowEdit;
            public bool hasDuploTransferRight;
            /// <summary>
            /// Same changeable allocations cell that AllocationsView binds over, so this object can
            /// read or set the value that drives its own re-evaluation.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations0;
            /// <summary>
            /// Changeable holder for an optional job; None when no job is set.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;
            /// <summary>
            /// Read-only adaptive value here: it can be observed but not set through this
            /// reference.
            /// </summary>
            public global::FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
            /// <summary>
            /// Changeable optional location id; holders can set it, and adaptive readers of it
            /// update.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

            /// <summary>
            /// Only stores its arguments; the state object is built anew on every AllocationsView
            /// render.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AllocationsViewState(
                    int mlocationId, 
                    int jobId, 
                    global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, 
                    global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished, 
                    global::Fun.Blazor.IComponentHook hook, 
                    global::LanriNor.Client.Components.ProcessApi processApi, 
                    global::MudBlazor.IDialogService dialog, 
                    global::Fun.Blazor.I18n.I18n i18n, 
                    bool allowEdit, 
                    bool hasDuploTransferRight, 
                    global::FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations0, 
                    global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, 
                    global::FSharp.Data.Adaptive.IAdaptiveValue<Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, 
                    global::FSharp.Data.Adaptive.ChangeableValue<Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc) {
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

        /// <summary>
        /// Root fragment of the panel. It holds the inputs and adaptive cells and, in Invoke, emits
        /// the outer and inner divs, the header controls and the allocation-driven content with
        /// sequence numbers threaded through each step.
        /// </summary>
        [Serializable]
        internal sealed class AllocationsView {
            public int mlocationId;
            public int jobId;
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished;
            public global::Fun.Blazor.IComponentHook hook;
            public global::LanriNor.Client.Components.ProcessApi processApi;
            public global::MudBlazor.IDialogService dialog;
            public global::Fun.Blazor.I18n.I18n i18n;
            public bool allowEdit;
            public bool hasDuploTransferRight;
            /// <summary>
            /// Changeable loading state of the allocation list; setting it re-runs the bound
            /// AllocationsViewState and replaces the content fragment.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;
            /// <summary>
            /// Backs the toggle in the header; its setter is wrapped in AffectedToolsOnlyToggle,
            /// and it is the only cell here that AllocationsViewState does not receive.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;
            /// <summary>
            /// Observed only, never set through this reference; it is forwarded unchanged to
            /// AllocationsViewState.
            /// </summary>
            public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;

            public AllocationsView(
                int mlocationId, 
                int jobId, 
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, 
                global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished, 
                global::Fun.Blazor.IComponentHook hook, 
                global::LanriNor.Client.Components.ProcessApi processApi, 
                global::MudBlazor.IDialogService dialog, 
                global::Fun.Blazor.I18n.I18n i18n, 
                bool allowEdit, 
                bool hasDuploTransferRight, 
                global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, 
                global::FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, 
                global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, 
                global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, 
                global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc) {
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

            /// <summary>
            /// Returns the next free sequence number after all frames it writes. With index 0:
            /// outer div 0, inner div 1, style 2, toggle from 3; if the toggle returns 5, spacer 5,
            /// divider 6, FlexItem 7, Vertical 8, content from 9.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                // Reads the element name from the Fun.Blazor div builder, so both elements opened
                // below use that same tag.
                string divName = ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name;

                // The outer element stays open until the final CloseElement, so everything
                // rendered later becomes its descendant.
                builder.OpenElement(index, divName);
                // Sequence numbers rise by one per frame or attribute, so Blazor's diff can match
                // frames across renders.
                int headerIndex = index + 1;
                // The inner element is also not closed until the end, so the toggle, spacer,
                // divider and allocation content all sit inside it.
                builder.OpenElement(headerIndex, divName);

                // The style attribute must follow OpenElement directly, before any child frame,
                // because Blazor only accepts attributes right after the element is opened.
                int styleIndex = headerIndex + 1;
                // Pooled StringBuilder; it must be handed back in the finally block below.
                global::System.Text.StringBuilder styleBuilder =
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // Formats 8 with the invariant culture and appends "px", giving "8px"
                    // regardless of the user's locale.
                    string spacing = string.Concat(
                        8.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture), "px");
                    // FlexStyleBuilder receives the spacing string and writes its declarations
                    // into the builder passed to Invoke.
                    global::Fun.Css.Internal.CombineKeyValue flexStyle =
                        new global::Fun.Css.Internal.CombineKeyValue(
                            new global::ToolDuploColumns.RenderFragments.FlexStyleBuilder(spacing).Invoke);
                    // The returned builder is the one the padding declaration is appended to next.
                    global::System.Text.StringBuilder combined = flexStyle.Invoke(styleBuilder);
                    // ToString turns the style into a string before the builder goes back to the
                    // pool, so later reuse of the builder cannot change the attribute value.
                    builder.AddAttribute(styleIndex, "style",
                        combined.Append("padding").Append(": ").Append(10).Append("px; ").ToString());
                } finally {
                    // Returning inside finally keeps the pool intact even when AddAttribute or the
                    // style builder throws.
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }

                int switchIndex = styleIndex + 1;
                // Setter for the toggle; calling it with a bool stores that value in
                // showAffectedToolsOnly, and this object is paired with the current value before
                // the switch is created.
                global::Microsoft.FSharp.Core.FSharpFunc<bool, global::Microsoft.FSharp.Core.Unit> setShowAffectedToolsOnly =
                    new global::ToolDuploColumns.RenderFragments.AffectedToolsOnlyToggle(this.showAffectedToolsOnly);
                // Maps the current bool to a value-and-setter pair, then binds that pair to a
                // switch fragment built with i18n. adapt.Run turns the resulting adaptive fragment
                // into a plain NodeRenderFragment.
                global::Fun.Blazor.NodeRenderFragment affectedToolsSwitch = global::Fun.Blazor.DslAdaptive.adapt.Run(
                    global::FSharp.Data.Adaptive.AValModule.bind(
                        new global::ToolDuploColumns.RenderFragments.AffectedToolsSwitchFactory(this.i18n),
                        global::FSharp.Data.Adaptive.AValModule.map(
                            new global::ToolDuploColumns.RenderFragments.PairWithSetter(setShowAffectedToolsOnly),
                            (global::FSharp.Data.Adaptive.IAdaptiveValue<bool>)this.showAffectedToolsOnly)));
                // The toggle's frame count is not fixed here, so the following index is taken from
                // what the fragment returns rather than computed.
                int spacerIndex = affectedToolsSwitch.Invoke(comp, builder, switchIndex);

                // A MudSpacer with no parameters, opened and closed immediately; it takes up a
                // single sequence number.
                builder.OpenComponent<global::MudBlazor.MudSpacer>(spacerIndex);
                builder.CloseComponent();

                // Only one sequence number was used by the spacer, hence the plus one.
                int dividerIndex = spacerIndex + 1;
                builder.OpenComponent<global::MudBlazor.MudDivider>(dividerIndex);
                // FlexItem and Vertical take the two numbers after the divider, which is why the
                // next free index is dividerIndex plus three.
                builder.AddAttribute(dividerIndex + 1, "FlexItem", true);
                builder.AddAttribute(dividerIndex + 2, "Vertical", true);
                builder.CloseComponent();

                // Skips the three numbers used by the divider and its two parameters.
                int gridIndex = dividerIndex + 3;
                // Binds AllocationsViewState to the allocations cell: whenever the loading state
                // changes, the state object yields a new adaptive fragment, and adapt.Run renders
                // the current one. The state is rebuilt from this view's fields on each render.
                global::Fun.Blazor.NodeRenderFragment allocationsFragment = global::Fun.Blazor.DslAdaptive.adapt.Run(
                    global::FSharp.Data.Adaptive.AValModule.bind(
                        new global::ToolDuploColumns.RenderFragments.AllocationsViewState(this.mlocationId, 
                            this.jobId, 
                            this.onClose, 
                            this.onFinished, 
                            this.hook, 
                            this.processApi, 
                            this.dialog, 
                            this.i18n, 
                            this.allowEdit, 
                            this.hasDuploTransferRight, 
                            this.allocations, 
                            this.job, 
                            this.toolCartId, 
                            this.transferTargetLoc),
                        (global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>>)this.allocations));
                // The content fragment reports its own end index, which becomes the return value
                // of this method.
                int nextIndex = allocationsFragment.Invoke(comp, builder, gridIndex);

                // Closes the inner element, which therefore also contains the content fragment
                // rendered just before.
                builder.CloseElement();
                // Closes the outer element; closing takes no sequence number, so nextIndex is
                // returned unchanged.
                builder.CloseElement();
                return nextIndex;
            }
        }

        /// <summary>
        /// Predicate over allocations: it keeps those with a neededTool and, for the rest, those
        /// marked offload.
        /// </summary>
        [Serializable]
        internal sealed class AffectedToolFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Process.MachiningToolLean.Allocation, bool> {
            /// <summary>
            /// Single shared instance built in the static constructor; the filter has no state, so
            /// one object serves every caller.
            /// </summary>
            internal static readonly global::ToolDuploColumns.RenderFragments.AffectedToolFilter Instance;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            static AffectedToolFilter() {
                global::ToolDuploColumns.RenderFragments.AffectedToolFilter.Instance = new global::ToolDuploColumns.RenderFragments.AffectedToolFilter();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AffectedToolFilter() {
            }

            /// <summary>
            /// Returns true when neededTool is present, and otherwise returns the offload flag. For
            /// example, an allocation with no neededTool and offload false yields false.
            /// </summary>
            public override bool Invoke(
                        global::LanriNor.Client.Process.MachiningToolLean.Allocation x) {
                // The object cast compares the reference directly to null, so no equality overload
                // on the tool type takes part.
                if ((object)x.neededTool != null) {
                    return true;
                }

                return x.offload;
            }
        }

        /// <summary>
        /// Attribute fragment for a grid component: it writes an inline style, sets a render key
        /// and passes the allocations as the Items parameter.
        /// </summary>
        [Serializable]
        internal sealed class AllocationGrid {
            /// <summary>
            /// Used as the Blazor key; when it differs from the previous render, Blazor treats the
            /// component as a new one instead of updating the existing instance.
            /// </summary>
            public string gridRefreshKey;
            /// <summary>
            /// Sequence passed as Items without being copied, so it is enumerated by the receiving
            /// component when that component reads it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerable<global::LanriNor.Client.Process.MachiningToolLean.Allocation> Allocations;

            public AllocationGrid(string gridRefreshKey, global::System.Collections.Generic.IEnumerable<global::LanriNor.Client.Process.MachiningToolLean.Allocation> allocations) {
                this.gridRefreshKey = gridRefreshKey;
                this.Allocations = allocations;
            }

            /// <summary>
            /// Uses exactly two sequence numbers, one for style and one for Items, and returns
            /// index plus two.
            /// </summary>
            internal int Invoke(
                global::Microsoft.AspNetCore.Components.IComponent comp,
                global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder,
                int index
                ) {
                // Pooled builder, returned in the finally block after the style string has been
                // produced.
                global::System.Text.StringBuilder styleBuilder =
                        global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try {
                    // overflow-x and overflow-y are each declared twice; in CSS the later
                    // declaration of a property takes effect, so both end up as auto.
                    builder.AddAttribute(index, "style",
                        styleBuilder.Append("flex").Append(": ").Append("1").Append("; ").Append("height")
                            .Append(": ").Append("100%").Append("; ").Append("width").Append(": ")
                            .Append("100%")
                            .Append("; ").Append("position").Append(": ").Append("relative").Append("; ")
                            .Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                            .Append("overflow-y")
                            .Append(": ").Append("auto").Append("; ").Append("overflow-x").Append(": ")
                            .Append("auto")
                            .Append("; ").Append("overflow-y").Append(": ").Append("auto")
                            .Append("; ").ToString());
                } finally {
                    global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }

                // Items goes right after the style attribute.
                int itemsIndex = index + 1;
                // SetKey applies to the frame currently being built, so this call must come while
                // that component's attributes are being added.
                builder.SetKey(this.gridRefreshKey);
                // Passes the allocation sequence as the Items parameter.
                builder.AddAttribute(itemsIndex, "Items", this.Allocations);
                // Points past the Items attribute, for whatever attribute fragment runs next.
                return itemsIndex + 1;
            }
        }

        /// <summary>
        /// Runs an inner attribute fragment and then adds FixedHeader set to true at the index it
        /// returns.
        /// </summary>
        [Serializable]
        internal sealed class FixedHeaderWrapper {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public FixedHeaderWrapper(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            /// <summary>
            /// The inner fragment has to run first so its attributes come before this one and its
            /// returned index is known.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                // One attribute is added, so the index returned is one past it.
                builder.AddAttribute(next, "FixedHeader", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Wraps an attribute fragment and appends Hover set to true after it, taking one sequence
        /// number.
        /// </summary>
        [Serializable]
        internal sealed class GridSortAttribute {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public GridSortAttribute(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            /// <summary>
            /// For example, if the inner fragment starts at 3 and returns 5, Hover is written at 5
            /// and 6 is returned.
            /// </summary>
            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Hover", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Elevation set to 0 after the inner attribute fragment.
        /// </summary>
        [Serializable]
        internal sealed class ElevationWrapper {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public ElevationWrapper(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                // The value is boxed to object so AddAttribute's object overload is used for the
                // integer parameter.
                builder.AddAttribute(next, "Elevation", (object)0);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends Dense set to true after the inner attribute fragment, using one sequence number.
        /// </summary>
        [Serializable]
        internal sealed class DenseWrapper {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public DenseWrapper(global::Fun.Blazor.AttrRenderFragment render) {
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                builder.AddAttribute(next, "Dense", true);
                return next + 1;
            }
        }

        /// <summary>
        /// Appends a Loading parameter whose value is fixed when the wrapper is created.
        /// </summary>
        [Serializable]
        internal sealed class LoadingAttribute {
            /// <summary>
            /// Copied at construction; a later change in loading state needs a new wrapper to take
            /// effect.
            /// </summary>
            public bool isLoading;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;

            public LoadingAttribute(bool isLoading, global::Fun.Blazor.AttrRenderFragment render) {
                this.isLoading = isLoading;
                this.render = render;
            }

            internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
                int next = render.Invoke(comp, builder, index);
                // Written at the index the inner fragment returns, so it comes after every
                // attribute that fragment adds.
                builder.AddAttribute(next, "Loading", this.isLoading);
                return next + 1;
            }
        }

        [Serializable]
        internal sealed partial class GridStateAttribute {
            /// <summary>
            /// Inner attribute fragment held by this wrapper, hidden from the debugger like the
            /// other captured fragments.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Fun.Blazor.AttrRenderFragment render;
        }
    }
}
