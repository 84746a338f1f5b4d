/*
 * Builds the "current tool" column of an allocation table as Blazor render fragments.
 * AllocationColumnRenderer opens a DynamicColumn<Allocation>, chains its header attribute
 * fragments and supplies a cell template through AllocationCellFactory, which creates one
 * AllocationCellRenderer per row. A cell shows either the row's current tool card, followed by a
 * target-location component and a location card when editing is allowed and both ids are known, or
 * a dialog button for the row's place whose callback is TransferAction. The target-location
 * component is hosted by DiComponentRenderer and ScopedRenderFactory, so it runs inside its own DI
 * service scope that is cascaded as IServiceProvider and disposed with the hook. Each class is a
 * closure: it stores captured values in fields and exposes Invoke, and it passes the shared
 * adaptive state (allocations, job, tool cart, transfer target) down the chain without changing
 * it.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static partial class AllocationColumns
{
    /// <summary>
    /// Attribute fragment that only sets the diff key of the frame that is currently open. SetKey
    /// uses no sequence number, so the incoming index is returned unchanged and the next attribute
    /// can take it.
    /// </summary>
    internal sealed class KeySetter
    {
        public string Key;

        public KeySetter(string key)
        {
            this.Key = key;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Callback registered on the hook's OnDispose stream. It disposes the scope created in
    /// ScopedRenderFactory when the hook is disposed, so scoped services do not outlive the
    /// component.
    /// </summary>
    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
        public FSharpValueOption<IServiceScope> scope;

        internal ScopeDisposer(FSharpValueOption<IServiceScope> scope)
        {
            this.scope = scope;
        }

        public override Unit Invoke(Unit _)
        {
            if (scope.IsSome)
            {
                scope.Item.Dispose();
            }
            // F# represents unit as null, so returning null is the unit result.
            return null;
        }
    }

    /// <summary>
    /// Writes the three attributes of the CascadingValue opened by CascadingServicesRenderer: the
    /// name a cascading parameter must use to receive the provider, IsFixed, and the provider
    /// itself.
    /// </summary>
    internal sealed class CascadeServicesRenderer
    {
        public IServiceProvider ServiceProvider;

        public CascadeServicesRenderer(IServiceProvider serviceProvider)
        {
            this.ServiceProvider = serviceProvider;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Name", "fun-blazor-scoped-services");
            // IsFixed true tells Blazor the value never changes, so it does not track subscribers
            // for updates.
            builder.AddAttribute(index + 1, "IsFixed", true);
            builder.AddAttribute(index + 2, "Value", ServiceProvider);
            // Three sequence numbers are consumed, e.g. index 5 writes at 5, 6 and 7 and returns
            // 8.
            return index + 3;
        }
    }

    /// <summary>
    /// Adapts a Fun.Blazor NodeRenderFragment to a plain RenderFragment for use as ChildContent.
    /// </summary>
    internal sealed class NodeRenderer
    {
        public NodeRenderFragment node;
        public IComponent comp;

        public NodeRenderer(NodeRenderFragment node, IComponent comp)
        {
            this.node = node;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // Child content is a separate fragment, so its sequence numbering restarts at 0.
            node.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Wraps a node in CascadingValue&lt;IServiceProvider&gt;; the attribute fragment supplies the
    /// cascaded name and value.
    /// </summary>
    internal sealed class CascadingServicesRenderer
    {
        public NodeRenderFragment node;
        public AttrRenderFragment attributes;

        public CascadingServicesRenderer(NodeRenderFragment node, AttrRenderFragment attributes)
        {
            this.node = node;
            this.attributes = attributes;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
            // Attributes start right after the component frame; the index they return is where
            // ChildContent goes.
            int next = attributes.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new NodeRenderer(node, comp).Invoke));
            builder.CloseComponent();
            // next + 1 accounts for the ChildContent slot, so a caller continues after it.
            return next + 1;
        }
    }

    /// <summary>
    /// Used as RenderFn of a DIComponent; it turns the hook into the fragment to render.
    /// </summary>
    internal sealed class ScopedRenderFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
        public NodeRenderFragment node;

        internal ScopedRenderFactory(NodeRenderFragment node)
        {
            this.node = node;
        }

        public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
        {
            FSharpValueOption<IServiceScope> scope = FSharpValueOption<IServiceScope>.NewValueSome(
                hook.ServiceProvider.GetService<IServiceScopeFactory>().CreateScope());
            // Disposal is tied to the hook's OnDispose before the fragment is returned, so the
            // scope is released together with the component.
            CommonExtensions.AddToObservable<Unit>(hook.OnDispose, new ScopeDisposer(scope));

            IServiceProvider serviceProvider = scope.IsSome ? scope.Item.ServiceProvider : hook.ServiceProvider;
            AttrRenderFragment attributes = new AttrRenderFragment(new CascadeServicesRenderer(serviceProvider).Invoke);
            // Nothing here awaits, so the result is wrapped in an already completed task.
            return Task.FromResult(new NodeRenderFragment(new CascadingServicesRenderer(node, attributes).Invoke));
        }
    }

    /// <summary>
    /// Hosts a node in a DIComponent&lt;IComponentHook&gt; whose RenderFn is ScopedRenderFactory,
    /// giving the node its own service scope.
    /// </summary>
    internal sealed class DiComponentRenderer
    {
        public NodeRenderFragment node;

        public DiComponentRenderer(NodeRenderFragment node)
        {
            this.node = node;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A new GUID is made on each call, so the key differs on every render pass; the diff
            // then cannot match the earlier instance and creates a new DIComponent, and with it a
            // new scope, each time.
            string key = "DIComponent-" + Guid.NewGuid().ToString();
            AttrRenderFragment keyAttribute = new AttrRenderFragment(new KeySetter(key).Invoke);
            int next = keyAttribute.Invoke(comp, builder, index + 1);
            // The attribute index continues after the key setter, which returned its input
            // unchanged.
            builder.AddAttribute(next, "RenderFn", new ScopedRenderFactory(node));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            // Two attributes were written after the key, so the next free index is next + 2.
            return next + 2;
        }
    }

    /// <summary>
    /// Unit callback given to DialogBtn. It captures the page's ids and adaptive state and forwards
    /// them, with its unit argument, to ReloadAllocations.
    /// </summary>
    internal sealed class TransferAction : FSharpFunc<Unit, Unit>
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

        internal TransferAction(
            int mlocationId,
            int jobId,
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            ChangeableValue<FSharpOption<int>> transferTargetLoc)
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
            AllocationColumns.ReloadAllocations(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc, x);
            return null;
        }
    }

    /// <summary>
    /// Renders one row's cell of the current-tool column inside a flex div.
    /// </summary>
    internal sealed class AllocationCellRenderer
    {
        public int mlocationId;
        public int jobId;
        public IComponentHook hook;
        public ProcessApi processApi;
        public IDialogService dialog;
        public bool allowEdit;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public ChangeableValue<FSharpOption<Job>> job;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public ChangeableValue<FSharpOption<int>> transferTargetLoc;
        /// <summary>
        /// Plain option values given to the constructor, as opposed to the adaptive cells in the
        /// fields above; the cell decides what to show from these.
        /// </summary>
        public FSharpOption<int> toolCartId0;
        public FSharpOption<int> transferTargetLoc0;
        public CellContext<Allocation> ctx;
        public FSharpOption<IComponent> comp;

        public AllocationCellRenderer(
            int mlocationId,
            int jobId,
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            bool allowEdit,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            ChangeableValue<FSharpOption<int>> transferTargetLoc,
            FSharpOption<int> toolCartId0,
            FSharpOption<int> transferTargetLoc0,
            CellContext<Allocation> ctx,
            FSharpOption<IComponent> comp)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.allowEdit = allowEdit;
            this.allocations = allocations;
            this.job = job;
            this.toolCartId = toolCartId;
            this.transferTargetLoc = transferTargetLoc;
            this.toolCartId0 = toolCartId0;
            this.transferTargetLoc0 = transferTargetLoc0;
            this.ctx = ctx;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // comp is an F# option, where null means None, so component is null when no component
            // was given.
            IComponent component = comp?.Value;
            tb.OpenElement(0, "div");
            tb.AddAttribute(1, "style", "display: flex; align-items: center; gap: 12px; ");
            // Sequence 0 is the div and 1 its style, so child fragments start at 2.
            int index = 2;

            FSharpOption<ToolDuplo> currentToolDuplo = ctx.Item.currentToolDuplo;
            // None is represented as null, so this null check is the "row has a current tool"
            // test.
            if (currentToolDuplo != null)
            {
                ToolDuplo duplo = currentToolDuplo.Value;
                // The card gets the tool number, Some(id), a label built from the duplo number
                // (duploNr 3 gives "#3") and the tool life; the last three optional arguments are
                // None. It returns the next free sequence number.
                int next = ViewUtils.ToolCard
                    .Create(
                        duplo.toolNrNav, FSharpOption<int>.Some(duplo.id),
                        FSharpOption<string>.Some($"#{duplo.duploNr}"),
                        duplo.toolLife, null, null, null)
                    .Invoke(component, tb, index);
                tb.OpenComponent<MudSpacer>(next);
                tb.CloseComponent();
                // The spacer frame used one sequence number.
                next++;

                // All three must hold: a cart id, a transfer target and edit rights. If any is
                // missing, only the tool card and spacer are shown.
                if (toolCartId0 != null && transferTargetLoc0 != null && allowEdit)
                {
                    int targetLocation = transferTargetLoc0.Value;
                    int cartId = toolCartId0.Value;

                    // 目标点位
                    NodeRenderFragment targetFragment =
                        new NodeRenderFragment(new DIComponentFragment(hook, allocations, ctx, duplo, targetLocation).Invoke);
                    // DIComponentFragment receives the hook, the allocations cell, the row
                    // context, the duplo and the target id. Routing it through DiComponentRenderer
                    // runs it inside its own DI scope.
                    next = new NodeRenderFragment(new DiComponentRenderer(targetFragment).Invoke).Invoke(component, tb, next);

                    // 当前点位
                    ViewUtils.locationCard(cartId).Invoke(component, tb, next);
                }
            }
            else
            {
                // With no current tool, the row's place is the fallback; a row with neither
                // renders an empty div.
                FSharpOption<LocationPlace> place = ctx.Item.place;
                if (place != null)
                {
                    // No tool card was rendered in this branch, so the button starts at index 2.
                    // It gets Some(placeId), TransferAction as callback, a text variant, the
                    // default color, a large size, an SVG fragment string and a true flag; every
                    // other optional argument is None.
                    LanriNor.Client.Process.ToolDuplo.ToolDuploManager.DialogBtn(
                        null, null, null, null, FSharpOption<int>.Some(place.Value.placeId), null, null,
                        FSharpOption<FSharpFunc<Unit, Unit>>.Some(
                            new TransferAction(mlocationId, jobId, hook, processApi, dialog, allocations, job, toolCartId, transferTargetLoc)),
                        null, null, null, null,
                        FSharpOption<Variant>.Some(Variant.Text),
                        null, FSharpOption<Color>.Some(Color.Default), null, FSharpOption<Size>.Some(Size.Large),
                        FSharpOption<string>.Some("<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M6.83,11l1.59,1.59L7,14l-4-4l4-4l1.41,1.41L6.83,9L15,9c1.1,0,2,0.9,2,2v9h-2v-9L6.83,11z\"/></g>"),
                        FSharpOption<bool>.Some(true))
                        .Invoke(component, tb, index);
                }
            }

            // Closes the div opened at sequence 0 in both branches.
            tb.CloseElement();
        }
    }

    /// <summary>
    /// Supplied as CellTemplate. DynamicColumn calls Invoke for each row with that row's
    /// CellContext.
    /// </summary>
    internal sealed class AllocationCellFactory
    {
        public int mlocationId;
        public int jobId;
        public IComponentHook hook;
        public ProcessApi processApi;
        public IDialogService dialog;
        public bool allowEdit;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public ChangeableValue<FSharpOption<Job>> job;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public ChangeableValue<FSharpOption<int>> transferTargetLoc;
        public FSharpOption<int> toolCartId0;
        public FSharpOption<int> transferTargetLoc0;
        public FSharpOption<IComponent> comp;

        public AllocationCellFactory(
            int mlocationId,
            int jobId,
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            bool allowEdit,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            ChangeableValue<FSharpOption<int>> transferTargetLoc,
            FSharpOption<int> toolCartId0,
            FSharpOption<int> transferTargetLoc0,
            FSharpOption<IComponent> comp)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.allowEdit = allowEdit;
            this.allocations = allocations;
            this.job = job;
            this.toolCartId = toolCartId;
            this.transferTargetLoc = transferTargetLoc;
            this.toolCartId0 = toolCartId0;
            this.transferTargetLoc0 = transferTargetLoc0;
            this.comp = comp;
        }

        /// <summary>
        /// Each call builds a new AllocationCellRenderer around the given ctx, so every row reads
        /// its own Allocation.
        /// </summary>
        internal RenderFragment Invoke(CellContext<Allocation> ctx)
        {
            // Re-wraps the component in Some even when comp was None, giving Some(null); the
            // renderer's comp?.Value then yields null either way.
            IComponent component = comp?.Value;
            return new RenderFragment(new AllocationCellRenderer(
                mlocationId, jobId, hook, processApi, dialog, allowEdit, allocations, job,
                toolCartId, transferTargetLoc, toolCartId0, transferTargetLoc0, ctx,
                FSharpOption<IComponent>.Some(component)).Invoke);
        }
    }

    /// <summary>
    /// Entry fragment for the column. It holds every value the cells need and passes them down
    /// unchanged.
    /// </summary>
    internal sealed class AllocationColumnRenderer
    {
        public int mlocationId;
        public int jobId;
        public IComponentHook hook;
        public ProcessApi processApi;
        public IDialogService dialog;
        public Fun.Blazor.I18n.I18n i18n;
        public bool allowEdit;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public ChangeableValue<FSharpOption<Job>> job;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public ChangeableValue<FSharpOption<int>> transferTargetLoc;
        public FSharpOption<int> toolCartId0;
        public FSharpOption<int> transferTargetLoc0;

        public AllocationColumnRenderer(
            int mlocationId,
            int jobId,
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            Fun.Blazor.I18n.I18n i18n,
            bool allowEdit,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            ChangeableValue<FSharpOption<int>> transferTargetLoc,
            FSharpOption<int> toolCartId0,
            FSharpOption<int> transferTargetLoc0)
        {
            this.mlocationId = mlocationId;
            this.jobId = jobId;
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.i18n = i18n;
            this.allowEdit = allowEdit;
            this.allocations = allocations;
            this.job = job;
            this.toolCartId = toolCartId;
            this.transferTargetLoc = transferTargetLoc;
            this.toolCartId0 = toolCartId0;
            this.transferTargetLoc0 = transferTargetLoc0;
        }

        /// <summary>
        /// Opens the DynamicColumn&lt;Allocation&gt;, writes the header attributes, then the cell
        /// template, and closes the column.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<Allocation>>(index);

            // 抬头
            string title = i18n.tran("Domain.MachiningLean.CurrentTool", Array.Empty<object>());
            // Attribute chain: each fragment is constructed with the previous one, so only the
            // outermost, hideable, is invoked and its return value is the next free index.
            AttrRenderFragment titled = new AttrRenderFragment(new AllocationFragments.CurrentToolFieldFragment(title).Invoke);
            AttrRenderFragment filterable = new AttrRenderFragment(new AllocationFragments.FilterableFragment(titled, false).Invoke);
            AttrRenderFragment sortable = new AttrRenderFragment(new AllocationFragments.SortableFragment(filterable, false).Invoke);
            AttrRenderFragment hideable = new AttrRenderFragment(new AllocationFragments.HideableFragment(sortable, false).Invoke);
            int next = hideable.Invoke(comp, builder, index + 1);

            // The cell factory captures the column's component so that each cell can pass it to
            // its child fragments.
            builder.AddAttribute(next, "CellTemplate", new RenderFragment<CellContext<Allocation>>(new AllocationCellFactory(
                mlocationId, jobId, hook, processApi, dialog, allowEdit, allocations, job,
                toolCartId, transferTargetLoc, toolCartId0, transferTargetLoc0,
                FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            // next + 1 skips the CellTemplate slot for the caller.
            return next + 1;
        }
    }
}
