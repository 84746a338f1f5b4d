/*
 * Renders an allocation row's transfer icon button and wraps other content in a per-component
 * service scope, using small classes that hold captured values until Blazor renders or a click
 * fires. TransferButtonComponentRenderer opens a DIComponent whose RenderFn is a
 * TransferButtonFactory. When invoked with a hook, that factory returns a TransferButtonRenderer
 * fragment, which draws a MudIconButton wired to a TransferClickHandler2. DeferredNodeRenderer
 * follows the same pattern through ScopedNodeFactory, which creates an IServiceScope, ties its
 * disposal to the hook, and cascades the scoped provider around the wrapped node. Every renderer
 * takes a sequence number and returns the next free one, so the order of the builder calls fixes
 * the numbers. The allocations ChangeableValue is the same instance in each holder, so a change
 * made through any of them reaches all of them.
 */
using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using global::MudBlazor;
using global::System;
using global::System.Diagnostics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using Unit = Microsoft.FSharp.Core.Unit;

namespace ToolDuploColumns
{
    internal static partial class AllocationFragments
    {
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TransferClickHandler2
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            /// <summary>
            /// Adaptive cell holding the load state of the job's allocation list. Setting its value
            /// inside a transaction notifies anything that reads it adaptively.
            /// </summary>
            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            /// <summary>
            /// MudBlazor cell context for the grid row that owns this button. The clicked
            /// allocation is reached through it.
            /// </summary>
            public global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;

            public global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;

            /// <summary>
            /// Target location as a plain int. AllocationLoader and AllocationLoadContext keep it
            /// as a ChangeableValue of an option, so a value must already be present by the time
            /// the button is built.
            /// </summary>
            public int transferTargetLoc;

            /// <summary>
            /// Hook that DIComponent handed to TransferButtonFactory.Invoke, as distinct from the
            /// outer component's hook. It comes from the factory call, not from the enclosing
            /// component.
            /// </summary>
            public global::Fun.Blazor.IComponentHook scopedHook;

            /// <summary>
            /// Copies every captured value. The click callback at the OnClick attribute is built
            /// from this object's Invoke, so these fields are what the click sees.
            /// </summary>
            public TransferClickHandler2(global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc, global::Fun.Blazor.IComponentHook scopedHook)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allocations = allocations;
                this.ctx = ctx;
                this.duplo = duplo;
                this.transferTargetLoc = transferTargetLoc;
                this.scopedHook = scopedHook;
            }
        }

        /// <summary>
        /// Draws the transfer button itself. It is created fresh inside each TransferButtonFactory
        /// call, so every render gets the scopedHook from that call.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TransferButtonRenderer
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            /// <summary>
            /// When false, the button is rendered disabled, because the disabled fragment receives
            /// !allowEdit.
            /// </summary>
            public bool allowEdit;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;

            public global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;

            public int transferTargetLoc;

            public global::Fun.Blazor.IComponentHook scopedHook;

            public TransferButtonRenderer(global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc, global::Fun.Blazor.IComponentHook scopedHook)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.ctx = ctx;
                this.duplo = duplo;
                this.transferTargetLoc = transferTargetLoc;
                this.scopedHook = scopedHook;
            }

            /// <summary>
            /// Emits one MudIconButton and returns the next free sequence number. For example, with
            /// index 5 the component opens at 5 and the disabled fragment starts at 6. If that
            /// fragment adds one attribute, OnClick takes 7 and the method returns 8.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int result;
                builder.OpenComponent<MudIconButton>(index);
                int num = index + 1;
                // The disabled fragment gets the next number and returns the one after its own
                // attributes. Chaining num through it keeps the sequence numbers unique.
                num = new AttrRenderFragment(new DisabledAttributeFragment(!allowEdit).Invoke).Invoke(comp, builder, num);
                // The EventCallback is created with comp as its receiver, so Blazor re-renders
                // that component after the returned Task completes. A new handler object is built
                // on every render, carrying the current field values.
                builder.AddAttribute<MouseEventArgs>(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new TransferClickHandler2(hook, processApi, dialog, allocations, ctx, duplo, transferTargetLoc, scopedHook).Invoke)));
                // The attribute above consumed num, so the next free number is num + 1.
                result = num + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Turns a hook into a render fragment for the button. The Task is already complete when
        /// returned, because building the fragment needs no waiting.
        /// </summary>
        [Serializable]
        internal sealed class TransferButtonFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            public bool allowEdit;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;

            public global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;

            public int transferTargetLoc;

            [DebuggerNonUserCode]
            internal TransferButtonFactory(global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.ctx = ctx;
                this.duplo = duplo;
                this.transferTargetLoc = transferTargetLoc;
            }

            /// <summary>
            /// scopedHook is the argument DIComponent passes in. It is stored alongside the outer
            /// hook so that both reach the click handler.
            /// </summary>
            public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook)
            {
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new TransferButtonRenderer(hook, processApi, dialog, allowEdit, allocations, ctx, duplo, transferTargetLoc, scopedHook).Invoke));
            }
        }

        /// <summary>
        /// Hosts the transfer button inside a DIComponent, so the button is rendered through a hook
        /// of its own, with the factory as RenderFn.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TransferButtonComponentRenderer
        {
            public global::Fun.Blazor.IComponentHook hook;

            public global::LanriNor.Client.Components.ProcessApi processApi;

            public global::MudBlazor.IDialogService dialog;

            public bool allowEdit;

            public global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

            public global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx;

            public global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo;

            public int transferTargetLoc;

            public TransferButtonComponentRenderer(global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ProcessApi processApi, global::MudBlazor.IDialogService dialog, bool allowEdit, global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, global::MudBlazor.CellContext<global::LanriNor.Client.Process.MachiningToolLean.Allocation> ctx, global::LanriNor.Client.Process.MachiningToolLean.ToolDuplo duplo, int transferTargetLoc)
            {
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.ctx = ctx;
                this.duplo = duplo;
                this.transferTargetLoc = transferTargetLoc;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int result;
                // The generic argument selects the hook type that DIComponent passes to RenderFn.
                builder.OpenComponent<DIComponent<Fun.Blazor.IComponentHook>>(index);
                int num = index + 1;
                // A new GUID is appended on every call, so the id attribute is different on each
                // render of this fragment.
                num = new AttrRenderFragment(new IdAttributeFragment("DIComponent-" + Guid.NewGuid().ToString()).Invoke).Invoke(comp, builder, num);
                // The factory receives copies of the captured values. DIComponent later calls it
                // to obtain the actual button fragment.
                builder.AddAttribute(num, "RenderFn", (object)new TransferButtonFactory(hook, processApi, dialog, allowEdit, allocations, ctx, duplo, transferTargetLoc));
                int num2 = num + 1;
                // IsStatic is set to false, and the same value is used in DeferredNodeRenderer.
                builder.AddAttribute(num2, "IsStatic", false);
                result = num2 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Applies a Blazor key to the element or component currently open in the builder.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class KeyRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string KeyValue;

            public KeyRenderer(string keyValue)
            {
                this.KeyValue = keyValue;
            }

            /// <summary>
            /// SetKey adds no attribute or frame, so the incoming index is returned unchanged for
            /// the next attribute.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.SetKey(KeyValue);
                return index;
            }
        }

        /// <summary>
        /// Disposal callback for a service scope, registered on a hook's OnDispose.
        /// </summary>
        [Serializable]
        internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpValueOption<IServiceScope> scope;

            [DebuggerNonUserCode]
            internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
            {
                this.scope = scope;
            }

            /// <summary>
            /// Disposes the scope only when the option holds a value (Tag 1 is ValueSome).
            /// Returning null is the F# unit value.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                FSharpValueOption<IServiceScope> fSharpValueOption = scope;
                if (fSharpValueOption.Tag == 1)
                {
                    fSharpValueOption.Item.Dispose();
                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Supplies the attributes of the CascadingValue opened in CascadingServicesRenderer. It
        /// uses three sequence numbers: with index 1, Name takes 1, IsFixed takes 2, Value takes 3,
        /// and it returns 4.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ScopedServicesRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IServiceProvider Services;

            public ScopedServicesRenderer(IServiceProvider services)
            {
                this.Services = services;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                // Descendants reach this provider through a cascading parameter with this name.
                // The string must match the name they ask for.
                builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
                int num = index + 1;
                // IsFixed tells Blazor the cascaded value will not change, so it does not track
                // subscribers for updates.
                builder.AddAttribute(num, "IsFixed", true);
                int num2 = num + 1;
                builder.AddAttribute(num2, "Value", Services);
                return num2 + 1;
            }
        }

        /// <summary>
        /// Adapts a NodeRenderFragment into a plain Blazor RenderFragment for use as ChildContent.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class NodeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IComponent comp;

            public NodeRenderer(NodeRenderFragment node, IComponent comp)
            {
                this.node = node;
                this.comp = comp;
            }

            internal void Invoke(RenderTreeBuilder tb)
            {
                // Child content starts its own sequence numbering at 0. The returned next number
                // is not needed here.
                int num = node.Invoke(comp, tb, 0);
            }
        }

        /// <summary>
        /// Wraps node in a CascadingValue of IServiceProvider whose attributes come from attrs. For
        /// example, with index 0 the component takes 0, attrs use 1 to 3, ChildContent takes 4, and
        /// the method returns 5.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CascadingServicesRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment attrs;

            public CascadingServicesRenderer(NodeRenderFragment node, AttrRenderFragment attrs)
            {
                this.node = node;
                this.attrs = attrs;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
                // attrs returns the first number it did not use, and ChildContent takes that
                // number.
                int result = attrs.Invoke(comp, builder, index + 1);
                // The child fragment is rendered against the same comp that renders this wrapper.
                builder.AddAttribute(result, "ChildContent", (RenderFragment)new NodeRenderer(node, comp).Invoke);
                builder.CloseComponent();
                return result + 1;
            }
        }

        /// <summary>
        /// For each hook it is invoked with, creates a service scope that lives as long as that
        /// hook, and renders node with the scoped provider cascaded to it.
        /// </summary>
        [Serializable]
        internal sealed class ScopedNodeFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;

            [DebuggerNonUserCode]
            internal ScopedNodeFactory(NodeRenderFragment node)
            {
                this.node = node;
            }

            public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
            {
                // Resolves IServiceScopeFactory from the hook's provider and opens a new scope.
                // The option is always ValueSome here.
                FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
                // Registers disposal with the hook's OnDispose, so the scope and its scoped
                // services are released when the hook is disposed.
                CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));
                // Because scope was created as ValueSome just above, this always picks the scope's
                // provider. The hook.ServiceProvider branch is taken only when the option is
                // empty.
                IServiceProvider services = scope.Tag == 0 ? hook.ServiceProvider : scope.Item.ServiceProvider;
                // Nests the pieces so that the cascaded Value is the scoped provider and node
                // renders as the CascadingValue's child.
                return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new CascadingServicesRenderer(node, new AttrRenderFragment(new ScopedServicesRenderer(services).Invoke)).Invoke));
            }
        }

        /// <summary>
        /// Renders node inside a DIComponent whose RenderFn is a ScopedNodeFactory, so node gets
        /// its own hook and service scope.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DeferredNodeRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment node;

            public DeferredNodeRenderer(NodeRenderFragment node)
            {
                this.node = node;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DIComponent<Fun.Blazor.IComponentHook>>(index);
                int num = index + 1;
                // A fresh GUID key on each render matches no previous key. Blazor's diff therefore
                // discards the previous DIComponent and creates a new one, which runs
                // ScopedNodeFactory again and opens a new scope.
                num = new AttrRenderFragment(new KeyRenderer("DIComponent-" + Guid.NewGuid().ToString()).Invoke).Invoke(comp, builder, num);
                // The factory is invoked with the DIComponent's hook, which is the hook whose
                // OnDispose ends the scope.
                builder.AddAttribute(num, "RenderFn", (object)new ScopedNodeFactory(node));
                int num2 = num + 1;
                builder.AddAttribute(num2, "IsStatic", false);
                int result = num2 + 1;
                builder.CloseComponent();
                return result;
            }
        }

        /// <summary>
        /// Renders render1 followed by the location card for toolCartId, side by side within the
        /// same builder.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class LocationCardRenderer
        {
            public int toolCartId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;

            public LocationCardRenderer(int toolCartId, NodeRenderFragment render1)
            {
                this.toolCartId = toolCartId;
                this.render1 = render1;
            }

            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int p = render1.Invoke(comp, builder, index);
                // The card continues numbering from where render1 stopped, so the two fragments
                // never share sequence numbers.
                return ViewUtils.locationCard(toolCartId).Invoke(comp, builder, p);
            }
        }

        /// <summary>
        /// Callback that starts a reload of the job's allocations using the captured ids, services
        /// and adaptive cells.
        /// </summary>
        [Serializable]
        internal sealed class AllocationLoader : FSharpFunc<Unit, Unit>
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
            internal AllocationLoader(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc)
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
            /// Returns immediately. The reload Task is not awaited, so Invoke returns before
            /// ReloadJobAllocations finishes, and its completion and errors are not observed here.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                // The final null is passed as ReloadJobAllocations' last parameter. The results
                // reach the UI through the adaptive cells passed in, such as allocations, job and
                // transferTargetLoc.
                Task<Unit> oTask = AllocationFragments.ReloadJobAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, null);
                return null;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class AllocationLoadContext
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

            /// <summary>
            /// The only value this holder keeps that AllocationLoader does not. It is passed on as
            /// the duplo of the transfer button holders.
            /// </summary>
            public ToolDuplo duplo;

            /// <summary>
            /// Holds the same reload inputs as AllocationLoader plus duplo. Keeping the same
            /// ChangeableValue instances means reloads and transfers read and write the same state.
            /// </summary>
            public AllocationLoadContext(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, ChangeableValue<FSharpOption<Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, ToolDuplo duplo)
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
                this.duplo = duplo;
            }
        }
    }
}
