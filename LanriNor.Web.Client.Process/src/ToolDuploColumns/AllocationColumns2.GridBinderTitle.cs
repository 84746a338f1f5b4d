/*
 * Connects the allocation grid to adaptive state and supplies small render callbacks for dialog
 * titles, close buttons and message content. GridRefreshBuilder takes a refresh key and maps the
 * allocations loading state through LoadingStateSplitter into an items-and-reloading pair. It
 * binds that pair to an AllocationGridBinder, which in turn binds the showAffectedToolsOnly flag
 * to an AffectedToolsFragmentFactory, so a change to either cell rebuilds the fragment. The render
 * helpers take a component, a RenderTreeBuilder and a sequence number and return the next free
 * number, so they can be chained. The click handlers pass the F# unit value to an onClose
 * function.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Process.MachiningToolLean;

namespace ToolDuploColumns;

internal static partial class AllocationColumns2
{
    /// <summary>
    /// Binds the allocation list and its reloading flag to the affected-tools filter.
    /// </summary>
    internal sealed partial class AllocationGridBinder : FSharpFunc<Tuple<FSharpList<Allocation>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Keeps every dependency and the refresh key so that each Invoke can pass them, together
        /// with the current items and reloading flag, to a new AffectedToolsFragmentFactory.
        /// </summary>
        internal AllocationGridBinder(
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            I18n i18n,
            bool useRealDuplo,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<bool> showAffectedToolsOnly,
            ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Allocation, object> dataGrid,
            FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation,
            string gridRefreshKey)
        {
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.i18n = i18n;
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.showAffectedToolsOnly = showAffectedToolsOnly;
            this.gridRef = gridRef;
            this.job = job;
            this.toolCartId = toolCartId;
            this.dataGrid = dataGrid;
            this.swapAllocation = swapAllocation;
            this.gridRefreshKey = gridRefreshKey;
        }

        /// <summary>
        /// Receives the pair produced by LoadingStateSplitter. When the allocations state changes,
        /// the outer bind replaces this result. Within one state, bind rebuilds the fragment each
        /// time showAffectedToolsOnly flips, so every factory sees items and a flag taken from the
        /// same state.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Allocation>, bool> state)
        {
            bool isReloading = state.Item2;
            FSharpList<Allocation> items = state.Item1;
            return AValModule.bind<bool, NodeRenderFragment>(
                new AffectedToolsFragmentFactory(hook, processApi, dialog, i18n, useRealDuplo, allocations, gridRef, job, toolCartId, dataGrid, swapAllocation, gridRefreshKey, isReloading, items),
                showAffectedToolsOnly);
        }
    }

    /// <summary>
    /// Splits a loading state into the current items and whether a load is in progress.
    /// </summary>
    internal sealed class LoadingStateSplitter : FSharpFunc<LoadingState<FSharpList<Allocation>>, Tuple<FSharpList<Allocation>, bool>>
    {
        /// <summary>
        /// List returned for any state other than Loaded or Reloading; GridRefreshBuilder supplies
        /// the empty list.
        /// </summary>
        public FSharpList<Allocation> defaultValue;

        internal LoadingStateSplitter(FSharpList<Allocation> defaultValue)
        {
            this.defaultValue = defaultValue;
        }

        public override Tuple<FSharpList<Allocation>, bool> Invoke(LoadingState<FSharpList<Allocation>> state)
        {
            // Loaded and Reloading both carry a list, so the previous rows stay available during a
            // reload and only the flag differs. For example, Reloading with three allocations
            // gives (those three, true), and Loaded with them gives (those three, false).
            switch (state)
            {
                case LoadingState<FSharpList<Allocation>>.Loaded loaded:
                    return new Tuple<FSharpList<Allocation>, bool>(loaded.Item, false);
                case LoadingState<FSharpList<Allocation>>.Reloading reloading:
                    return new Tuple<FSharpList<Allocation>, bool>(reloading.Item, true);
                default:
                    // Any other case carries no list, so the default list is paired with the
                    // state's own IsLoading. With the empty default, a state reporting IsLoading
                    // yields (empty, true).
                    return new Tuple<FSharpList<Allocation>, bool>(defaultValue, state.IsLoading);
            }
        }
    }

    /// <summary>
    /// Builds the allocation grid for a given refresh key.
    /// </summary>
    internal sealed class GridRefreshBuilder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
        /// <summary>
        /// Dependencies copied from the constructor and forwarded unchanged to each
        /// AllocationGridBinder that Invoke creates.
        /// </summary>
        public IComponentHook hook;
        public ProcessApi processApi;
        public IDialogService dialog;
        public I18n i18n;
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public ChangeableValue<bool> showAffectedToolsOnly;
        public ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef;
        public ChangeableValue<FSharpOption<Job>> job;
        public IAdaptiveValue<FSharpOption<int>> toolCartId;
        public global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Allocation, object> dataGrid;
        public FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation;

        internal GridRefreshBuilder(
            IComponentHook hook,
            ProcessApi processApi,
            IDialogService dialog,
            I18n i18n,
            bool useRealDuplo,
            ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
            ChangeableValue<bool> showAffectedToolsOnly,
            ChangeableValue<FSharpOption<MudDataGrid<Allocation>>> gridRef,
            ChangeableValue<FSharpOption<Job>> job,
            IAdaptiveValue<FSharpOption<int>> toolCartId,
            global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<Allocation, object> dataGrid,
            FSharpFunc<Allocation, FSharpFunc<Allocation, Unit>> swapAllocation)
        {
            this.hook = hook;
            this.processApi = processApi;
            this.dialog = dialog;
            this.i18n = i18n;
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.showAffectedToolsOnly = showAffectedToolsOnly;
            this.gridRef = gridRef;
            this.job = job;
            this.toolCartId = toolCartId;
            this.dataGrid = dataGrid;
            this.swapAllocation = swapAllocation;
        }

        /// <summary>
        /// Each call builds a new adaptive chain around the same shared allocations and flag cells.
        /// The key is only passed through to the binder and on to the factory.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
        {
            var binder = new AllocationGridBinder(hook, processApi, dialog, i18n, useRealDuplo, allocations, showAffectedToolsOnly, gridRef, job, toolCartId, dataGrid, swapAllocation, gridRefreshKey);
            // Fallback for loading states that hold no data, so the binder then receives an empty
            // list.
            FSharpList<Allocation> empty = FSharpList<Allocation>.Empty;
            // map turns each loading state into an (items, reloading) pair, and bind swaps in the
            // binder's fragment value whenever that pair changes.
            return AValModule.bind<Tuple<FSharpList<Allocation>, bool>, NodeRenderFragment>(
                binder,
                AValModule.map<LoadingState<FSharpList<Allocation>>, Tuple<FSharpList<Allocation>, bool>>(new LoadingStateSplitter(empty), allocations));
        }
    }

    /// <summary>
    /// Adapts an F# unit function to the Action&lt;MouseEventArgs&gt; shape Blazor event callbacks
    /// need; the mouse arguments are ignored.
    /// </summary>
    internal sealed class CloseButtonClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseButtonClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            // F# represents the unit value as null, so this calls onClose with ().
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Renders the close icon button pinned to the top right corner.
    /// </summary>
    internal sealed class CloseIconButtonRenderer
    {
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        /// <summary>
        /// Uses four sequence numbers starting at index: one for the component and one for each of
        /// the three attributes. It returns the next free number; for example, index 5 writes 5 to
        /// 8 and returns 9.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            // Absolute top/right positioning places the button in the corner of its nearest
            // positioned ancestor, and the background colour stops content beneath it from showing
            // through.
            builder.AddAttribute(index + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            // The MudBlazor Icon parameter receives inline SVG path markup as a string.
            builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            // Creating the callback with comp as its receiver lets Blazor re-render that component
            // after the click is handled.
            builder.AddAttribute<MouseEventArgs>(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new CloseButtonClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            return index + 4;
        }
    }

    /// <summary>
    /// Runs a Fun.Blazor node fragment as a plain Blazor RenderFragment. That delegate receives
    /// only a builder, so the owning component is captured beforehand.
    /// </summary>
    internal sealed class TitleContentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public TitleContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // DefaultArg gives null only for None, and TitleContentRenderer always passes Some.
            // Numbering restarts at 0 because the fragment writes into its own child content.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class TitleContentRenderer
    {
        public NodeRenderFragment fragment;

        public TitleContentRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Adds an attribute to whichever component the caller has open, so it must run between
        /// OpenComponent and CloseComponent. It uses one sequence number.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new TitleContentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Wraps an attribute fragment as an instance method so it can become a delegate; the returned
    /// sequence number is whatever the fragment returns.
    /// </summary>
    internal sealed class AttributeRenderDelegate
    {
        public AttrRenderFragment render;

        public AttributeRenderDelegate(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    /// <summary>
    /// Holds any object to be added as content; Blazor renders it as text.
    /// </summary>
    internal sealed class ContentRenderer
    {
        public object content;

        public ContentRenderer(object content)
        {
            this.content = content;
        }

        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, content);
            return index + 1;
        }
    }

    /// <summary>
    /// Same adapter as CloseButtonClickHandler; the mouse arguments are ignored and onClose
    /// receives unit.
    /// </summary>
    internal sealed class DialogCloseClickHandler
    {
        public FSharpFunc<Unit, Unit> onClose;

        public DialogCloseClickHandler(FSharpFunc<Unit, Unit> onClose)
        {
            this.onClose = onClose;
        }

        internal void Invoke(MouseEventArgs args)
        {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// Renders a dialog title followed by a close icon button.
    /// </summary>
    internal sealed class DialogTitleRenderer
    {
        public FSharpFunc<Unit, Unit> onClose;
        public NodeRenderFragment title;

        public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
        {
            this.onClose = onClose;
            this.title = title;
        }

        /// <summary>
        /// Wraps the whole title in a region so the inner sequence numbers can restart at 0 without
        /// clashing with the caller's. The caller's counter advances by exactly one, however much
        /// the title emits.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dialog-title");
            // The title fragment starts at 2, after the div and its class. Its return value is
            // where the button numbering continues: a title writing one text node at 2 returns 3,
            // so the button uses 3 to 6.
            int next = title.Invoke(comp, builder, 2);
            builder.CloseElement();
            // The button is a sibling placed after the title div, not inside it.
            builder.OpenComponent<MudIconButton>(next);
            builder.AddAttribute(next + 1, "style", "position: absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ");
            builder.AddAttribute(next + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
            builder.AddAttribute<MouseEventArgs>(next + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new DialogCloseClickHandler(onClose).Invoke)));
            builder.CloseComponent();
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// Same adapter as TitleContentInvoker, used by DialogTitleContentRenderer.
    /// </summary>
    internal sealed class DialogTitleContentInvoker
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public DialogTitleContentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            // The option is always Some here because DialogTitleContentRenderer wraps the
            // component before passing it.
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class DialogTitleContentRenderer
    {
        public NodeRenderFragment fragment;

        public DialogTitleContentRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Sets TitleContent on the currently open component using one sequence number, so it must
        /// run while that component is open.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            var owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "TitleContent", new RenderFragment(new DialogTitleContentInvoker(fragment, owner).Invoke));
            return index + 1;
        }
    }

    /// <summary>
    /// Same pass-through wrapper as AttributeRenderDelegate; the fragment decides how many sequence
    /// numbers it uses.
    /// </summary>
    internal sealed class DialogAttributeDelegate
    {
        public AttrRenderFragment render;

        public DialogAttributeDelegate(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            return render.Invoke(comp, builder, index);
        }
    }

    internal static class SeverityRenderer
    {
        /// <summary>
        /// Sets Severity to Error on the component the caller has open, using one sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Severity", Severity.Error);
            return index + 1;
        }
    }

    internal sealed class MessageRenderer
    {
        public string msg;

        public MessageRenderer(string msg)
        {
            this.msg = msg;
        }

        /// <summary>
        /// Adds the stored message as a text node and returns the next sequence number.
        /// </summary>
        internal int Invoke(IComponent component, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, msg);
            return index + 1;
        }
    }
}
