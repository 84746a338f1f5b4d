/*
 * Builds the adaptive render fragment for the allocation grid as a chain of nested adaptive binds,
 * and also holds small render closures for a dialog header with a close button and for a
 * TitleContent parameter. GridRefreshBinder takes the refresh key and binds over the tool cart id.
 * ToolCartFragmentFactory then binds over the transfer target location, and
 * TransferTargetFragmentFactory binds an AllocationGridBinder over the mapped allocation loading
 * state. Each stage copies all captured state forward and adds the one value it received, so a
 * change to an outer value rebuilds every stage below it, while a change to the allocations reruns
 * only the innermost bind. The render closures write into a RenderTreeBuilder with explicit
 * sequence numbers and return the next free number for the caller to continue from.
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Operators = Microsoft.FSharp.Core.Operators;
using Microsoft.FSharp.Control;
using System.Text;
using System.Text.Json;
using Fun.Blazor;
using MudBlazor;
using Diag = System.Diagnostics;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ByRefKinds;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators.Unchecked;
using FSharp.Data.Adaptive;
using Fun.Result;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Process;
using LanriNor.Client.Components;
using I18n = Fun.Blazor.I18n.I18n;
using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
using Job = LanriNor.Client.Process.MachiningToolLean.Job;

namespace ToolDuploColumns {
    internal static partial class AllocationColumns {
        /// <summary>
        /// Innermost stage of the bind chain. It is called with the transfer target location that
        /// the ToolCartFragmentFactory bind currently holds, and it hands that value and all
        /// captured state to a new AllocationGridBinder. ToolCartFragmentFactory creates a fresh
        /// instance whenever the tool cart id changes, so the fields stay fixed for the life of one
        /// instance.
        /// </summary>
        [Serializable]
        internal sealed class TransferTargetFragmentFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>> {

            internal int mlocationId;

            internal int jobId;

            internal IComponentHook hook;

            internal ProcessApi processApi;

            internal IDialogService dialog;

            internal I18n i18n;

            internal bool allowEdit;

            /// <summary>
            /// Allocation loading state, shared by reference with every stage; only this innermost
            /// stage reads it, through the mapped value built in Invoke.
            /// </summary>
            internal ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

            internal ChangeableValue<bool> showAffectedToolsOnly;

            internal ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;

            internal ChangeableValue<FSharpOption<Job>> job;

            /// <summary>
            /// The adaptive tool cart id, carried along for AllocationGridBinder; the value that
            /// the ToolCartFragmentFactory bind picked from it is kept separately in toolCartId0.
            /// </summary>
            internal IAdaptiveValue<FSharpOption<int>> toolCartId;

            /// <summary>
            /// The changeable transfer target location that ToolCartFragmentFactory binds over.
            /// Invoke receives its current value as the argument, and both the cell and that value
            /// go to AllocationGridBinder.
            /// </summary>
            internal ChangeableValue<FSharpOption<int>> transferTargetLoc0;

            internal DataGridContext<MachiningToolLean.Allocation, object> dataGrid;

            /// <summary>
            /// Refresh key that GridRefreshBinder received from the outermost bind; a new key
            /// rebuilds this whole chain.
            /// </summary>
            internal string gridRefreshKey;

            /// <summary>
            /// Current tool cart id chosen by the ToolCartFragmentFactory bind, as opposed to the
            /// adaptive toolCartId field above.
            /// </summary>
            internal FSharpOption<int> toolCartId0;

            /// <summary>
            /// Copies every captured value. The changeable cells are references, so all stages and
            /// the binder they build share the same cells rather than copies of them.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TransferTargetFragmentFactory(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly, ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc0, DataGridContext<MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey, FSharpOption<int> toolCartId0) {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.gridRef = gridRef;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc0 = transferTargetLoc0;
                this.dataGrid = dataGrid;
                this.gridRefreshKey = gridRefreshKey;
                this.toolCartId0 = toolCartId0;
            }

            /// <summary>
            /// Runs again for each new transfer target location. The allocations cell is first
            /// mapped through a LoadingStateSplitter, given an empty allocation list as its only
            /// argument, and the binder is bound over that mapped value. A change to the
            /// allocations therefore reruns only this innermost bind, without going back through
            /// the outer stages.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> transferTargetLoc) {
                AllocationGridBinder binder = new AllocationGridBinder(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc0, dataGrid, gridRefreshKey, toolCartId0, transferTargetLoc);
                var emptyAllocations = ListModule.Empty<MachiningToolLean.Allocation>();
                return AValModule.bind(binder, AValModule.map(new LoadingStateSplitter(emptyAllocations), allocations));
            }
        }

        /// <summary>
        /// Middle stage of the bind chain. It holds everything GridRefreshBinder captured plus the
        /// refresh key, and builds a TransferTargetFragmentFactory for each tool cart id value it
        /// is called with.
        /// </summary>
        [Serializable]
        internal sealed class ToolCartFragmentFactory : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>> {
            internal int mlocationId;

            internal int jobId;

            internal IComponentHook hook;

            internal ProcessApi processApi;

            internal IDialogService dialog;

            internal I18n i18n;

            internal bool allowEdit;

            internal ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

            internal ChangeableValue<bool> showAffectedToolsOnly;

            internal ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;

            internal ChangeableValue<FSharpOption<Job>> job;

            /// <summary>
            /// Adaptive tool cart id that GridRefreshBinder binds over. It is passed on as the
            /// toolCartId argument of TransferTargetFragmentFactory, while the value given to
            /// Invoke fills that factory's toolCartId0.
            /// </summary>
            internal IAdaptiveValue<FSharpOption<int>> toolCartId0;

            /// <summary>
            /// Changeable transfer target location that Invoke binds over; it is passed down as
            /// TransferTargetFragmentFactory's transferTargetLoc0.
            /// </summary>
            internal ChangeableValue<FSharpOption<int>> transferTargetLoc;

            internal DataGridContext<MachiningToolLean.Allocation, object> dataGrid;

            /// <summary>
            /// Refresh key received by GridRefreshBinder.Invoke, fixed for this instance.
            /// </summary>
            internal string gridRefreshKey;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ToolCartFragmentFactory(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly, ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId0, ChangeableValue<FSharpOption<int>> transferTargetLoc, DataGridContext<MachiningToolLean.Allocation, object> dataGrid, string gridRefreshKey) {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.gridRef = gridRef;
                this.job = job;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc = transferTargetLoc;
                this.dataGrid = dataGrid;
                this.gridRefreshKey = gridRefreshKey;
            }

            /// <summary>
            /// Called with the current tool cart id. Binding over transferTargetLoc means a new
            /// location rebuilds only the TransferTargetFragmentFactory stage. A new tool cart id
            /// instead makes GridRefreshBinder's bind call this method again and rebuild everything
            /// below it.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> toolCartId) {
                TransferTargetFragmentFactory factory = new TransferTargetFragmentFactory(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId0, transferTargetLoc, dataGrid, gridRefreshKey, toolCartId);
                return AValModule.bind(factory, transferTargetLoc);
            }
        }

        /// <summary>
        /// Outermost stage of the chain shown here. It is a function from the grid refresh key to
        /// the adaptive fragment, so whatever binds over the key rebuilds the whole chain each time
        /// the key changes.
        /// </summary>
        [Serializable]
        internal sealed class GridRefreshBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
            internal int mlocationId;

            internal int jobId;

            internal IComponentHook hook;

            internal ProcessApi processApi;

            internal IDialogService dialog;

            internal I18n i18n;

            internal bool allowEdit;

            internal ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;

            internal ChangeableValue<bool> showAffectedToolsOnly;

            internal ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;

            internal ChangeableValue<FSharpOption<Job>> job;

            /// <summary>
            /// Adaptive tool cart id that Invoke binds over; the next stage sees it as toolCartId0.
            /// </summary>
            internal IAdaptiveValue<FSharpOption<int>> toolCartId;

            /// <summary>
            /// Changeable transfer target location, passed through untouched to the stage that
            /// binds over it.
            /// </summary>
            internal ChangeableValue<FSharpOption<int>> transferTargetLoc;

            internal DataGridContext<MachiningToolLean.Allocation, object> dataGrid;

            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal GridRefreshBinder(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<bool> showAffectedToolsOnly, ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, DataGridContext<MachiningToolLean.Allocation, object> dataGrid) {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.showAffectedToolsOnly = showAffectedToolsOnly;
                this.gridRef = gridRef;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.dataGrid = dataGrid;
            }

            /// <summary>
            /// Adds the refresh key to the captured state and binds the tool cart stage over
            /// toolCartId. The tool cart and transfer target values are read only inside the nested
            /// binds, so each stage reruns only when its own input or an outer one changes.
            /// </summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
            {
                ToolCartFragmentFactory factory = new ToolCartFragmentFactory(mlocationId, jobId, hook, processApi, dialog, i18n, allowEdit, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, transferTargetLoc, dataGrid, gridRefreshKey);
                return AValModule.bind(factory, toolCartId);
            }
        }

        /// <summary>
        /// Adapts onClose to a mouse event handler. The event arguments are ignored and null is
        /// passed, because F# represents the unit value as null.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class IconCloseHandler
        {
            public FSharpFunc<Unit, Unit> onClose;

            public IconCloseHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders one MudIconButton at the caller's sequence number, pinned to the top right over
        /// the palette background, with an inline SVG path as its icon, and calls onClose when it
        /// is clicked.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class CloseIconRenderer
        {
            public FSharpFunc<Unit, Unit> onClose;

            public CloseIconRenderer(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            /// <summary>
            /// Uses four sequence numbers and returns the next free one. Called with index 10, the
            /// component opens at 10, style takes 11, Icon 12 and OnClick 13, and 14 is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudBlazor.MudIconButton>(index);
                int index00401 = index + 1;
                // The style text is built on a pooled StringBuilder. The finally block returns it
                // to the pool even if AddAttribute throws, so the pool does not lose the instance.
                StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index00401, "style", (object)styleBuilder.Append("position: absolute; ").Append("top: 0px; ").Append("right: 0px; ").Append("background-color: var(--mud-palette-background); ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                int index00402 = index00401 + 1;
                builder.AddAttribute(index00402, "Icon", ((object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>"));
                var curried = new IconCloseHandler(onClose);
                int index00403 = index00402 + 1;
                // The callback is created with comp as its receiver, so the click is dispatched
                // through that component's event handling before IconCloseHandler calls onClose.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(index00403, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(curried.Invoke)));
                int index00404 = index00403 + 1;
                builder.CloseComponent();
                return index00404;
            }
        }

        /// <summary>
        /// Wraps a NodeRenderFragment, which needs a component, builder and start index, in the
        /// one-argument RenderFragment delegate that Blazor expects for a fragment parameter.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class TitleFragmentInvoker
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public TitleFragmentInvoker(NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            /// <summary>
            /// Renders the fragment into whichever builder the delegate is given, numbering its
            /// frames from 0. When comp is None, null goes in as the component. The returned next
            /// index is not needed here and is discarded.
            /// </summary>
            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int index00403 = fragment(Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Sets the enclosing component's TitleContent parameter to the wrapped fragment, using one
        /// sequence number: called with index 5, it writes the attribute at 5 and returns 6.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class TitleContentWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public TitleContentWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb = builder;
                int seq = index;
                string attrName = "TitleContent";
                // The component that renders this attribute is captured as Some(comp), so the
                // fragment later runs with it as its component argument when the child renders
                // TitleContent.
                var curried = new TitleFragmentInvoker(fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp));
                tb.AddAttribute(seq, attrName, new Microsoft.AspNetCore.Components.RenderFragment(curried.Invoke));
                return index + 1;
            }
        }

        /// <summary>
        /// Passes the component, builder and index straight to render2 and returns its next index,
        /// so it uses exactly as many sequence numbers as render2 does.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class AttributeFragmentForwarder
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;

            public AttributeFragmentForwarder(AttrRenderFragment render2)
            {
                this.render2 = render2;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                return render2(comp, builder, index);
            }
        }

        /// <summary>
        /// Writes x as a single content frame through AddContent and ignores the component
        /// argument. It takes one sequence number and returns index + 1, so index 7 yields 8.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ContentAdder
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public object x;

            public ContentAdder(object x)
            {
                this.x = x;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent _arg7, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                builder.AddContent(index, x);
                return index + 1;
            }
        }


        /// <summary>
        /// Same adapter as IconCloseHandler, used by DialogHeaderRenderer: the click arguments are
        /// dropped and onClose is called with null, the F# unit value.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class HeaderCloseHandler 
        {
            public FSharpFunc<Unit, Unit> onClose;

            public HeaderCloseHandler(FSharpFunc<Unit, Unit> onClose)
            {
                this.onClose = onClose;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs delegateArg0)
            {
                onClose.Invoke(null);
            }
        }

        /// <summary>
        /// Renders a dialog header: a div with class dialog-title holding the title fragment,
        /// followed by the same absolutely positioned icon button as CloseIconRenderer, wired to
        /// onClose.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class DialogHeaderRenderer 
        {

            public FSharpFunc<Unit, Unit> onClose;

            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public NodeRenderFragment title;

            public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
            {
                this.onClose = onClose;
                this.title = title;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
            {
                // The region gives the frames inside it their own numbering, starting from 0. The
                // header therefore takes exactly one number in the caller's sequence whatever the
                // title renders, and returning sequence + 1 relies on this.
                builder.OpenRegion(sequence);
                builder.OpenElement(0, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);
                NodeRenderFragment f = title;
                Microsoft.AspNetCore.Components.IComponent arg_counter2 = comp;
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder arg_counter3 = builder;
                // The class attribute is added before the title fragment runs, because Blazor
                // accepts attributes on an element only before any child content is added to it.
                builder.AddAttribute(1, "class", "dialog-title");
                // The title starts at 2 and returns its next free number, and the button continues
                // from that number. If the title uses three numbers, it returns 5, so the button
                // opens at 5, style takes 6, Icon 7 and OnClick 8.
                int index = f(arg_counter2, arg_counter3, 2);
                builder.CloseElement();
                int index00401 = index;
                builder.OpenComponent<MudBlazor.MudIconButton>(index00401);
                int index00402 = index00401 + 1;
                // Pooled builder as in CloseIconRenderer, returned in the finally block whether or
                // not AddAttribute succeeds.
                StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
                try
                {
                    builder.AddAttribute(index00402, "style", (object)styleBuilder.Append("position: absolute; ").Append("top: 0px; ").Append("right: 0px; ").Append("background-color: var(--mud-palette-background); ").ToString());
                }
                finally
                {
                    Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
                }
                int index00403 = index00402 + 1;
                builder.AddAttribute(index00403, "Icon", ((object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>"));
                var curried = new HeaderCloseHandler(onClose);
                int index00404 = index00403 + 1;
                // Clicks go through an EventCallback whose receiver is comp, and
                // HeaderCloseHandler forwards them to onClose.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(index00404, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(curried.Invoke)));
                int index00405 = index00404 + 1;
                builder.CloseComponent();
                index = index00405;
                builder.CloseRegion();
                return sequence + 1;
            }
        }

        /// <summary>
        /// Same wrapping as TitleFragmentInvoker, used by DefaultTitleContentWriter. It renders the
        /// fragment from sequence 0 with comp, or with null when comp is None, and drops the
        /// returned index.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class ContentFragmentInvoker
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

            public ContentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }

            internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
            {
                int index00403 = fragment(Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
            }
        }

        /// <summary>
        /// Writes the TitleContent parameter like TitleContentWriter, but wraps the fragment in
        /// ContentFragmentInvoker. It takes one sequence number and returns index + 1.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        internal sealed class DefaultTitleContentWriter
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(Diag.DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;

            public DefaultTitleContentWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }

            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb = builder;
                int seq = index;
                string attrName = "TitleContent";
                // As in TitleContentWriter, the rendering component is captured as Some(comp), so
                // ContentFragmentInvoker never falls back to null for fragments built here.
                var curried = new ContentFragmentInvoker(fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp));
                tb.AddAttribute(seq, attrName, new Microsoft.AspNetCore.Components.RenderFragment(curried.Invoke));
                return index + 1;
            }
        }
    }
}
