/*
 * Builds the offload-suggestions column of an allocation grid as Blazor render fragments that
 * share one sequence counter. Attribute writers are nested: each calls the fragment it wraps, then
 * writes one more attribute at the sequence number that fragment returned, and returns the next
 * free number. The column's cell template works out, for each row, whether an offload applies and
 * hands the row to CellRenderState for rendering. A delete button on a row resets that allocation
 * in the shared ChangeableValue inside a transaction. The click does this by chaining a row
 * resetter, a list mapper, a loading-state mapper and an updater. OffloadColumnBuilder passes the
 * same ChangeableValue down to every cell and click handler, so they all act on one allocation
 * list.
 */
using System;
using System.Diagnostics;
using System.Text;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Process.MachiningToolLean;
using static LanriNor.Client.Share.Table;

namespace ToolDuploColumns;

internal static partial class AllocationColumns2
{
    [Serializable]
    internal static class EmptyFragment
    {
        /// <summary>
        /// Writes nothing and hands back the index unchanged, so it uses up no sequence numbers.
        /// Any fragment chained after it starts at the same index.
        /// </summary>
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            return index;
        }

    }
    [Serializable]
    internal sealed class SortableAttrWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? SortableValue;

        public SortableAttrWriter(AttrRenderFragment render, bool? SortableValue)
        {
            this.render = render;
            this.SortableValue = SortableValue;
        }

        /// <summary>
        /// Renders the wrapped fragment first, then writes Sortable at the number it returned. For
        /// example, if the inner fragment returns 4, Sortable goes at 4 and 5 is returned.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var rI = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(rI, "Sortable", this.SortableValue);
            var rI2 = rI + 1;
            return rI2;
        }
    }
    [Serializable]
    internal sealed class HideableAttrWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? HideableValue;

        public HideableAttrWriter(AttrRenderFragment render, bool? HideableValue)
        {
            this.render = render;
            this.HideableValue = HideableValue;
        }

        /// <summary>
        /// Same chaining as SortableAttrWriter, but it writes the Hideable attribute after the
        /// inner fragment.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var rI = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(rI, "Hideable", this.HideableValue);
            var rI2 = rI + 1;
            return rI2;
        }
    }
    [Serializable]
    internal sealed class AllocationRowResetter : FSharpFunc<Allocation, Allocation>
    {
        public Allocation row;

        [DebuggerNonUserCode]
        internal AllocationRowResetter(Allocation row) { this.row = row; }

        /// <summary>
        /// Rows that match by Equals are rebuilt with the first constructor argument set to false
        /// and the fourth set to null. Place, currentToolDuplo, neededTool and neededToolDuplo are
        /// copied over. Rows that don't match are returned as they are. If several rows are equal
        /// to the target, each of them is reset.
        /// </summary>
        public override Allocation Invoke(Allocation alloc)
        {
            return alloc.Equals(row) ? new Allocation(false, alloc.place, alloc.currentToolDuplo, null, alloc.neededTool, alloc.neededToolDuplo) : alloc;
        }

    }
    [Serializable]
    internal sealed class AllocationListMapper4 : FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Allocation, Allocation> mapping;

        [DebuggerNonUserCode]
        internal AllocationListMapper4(FSharpFunc<Allocation, Allocation> mapping)
        {
            this.mapping = mapping;
        }

        /// <summary>
        /// Applies the row mapping to every element. The result is a new list in the same order and
        /// of the same length.
        /// </summary>
        public override FSharpList<Allocation> Invoke(FSharpList<Allocation> list)
        {
            return ListModule.Map(this.mapping, list);
        }
    }
    [Serializable]
    internal sealed class LoadingStateMapper3 : FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> Transform;

        [DebuggerNonUserCode]
        internal LoadingStateMapper3(FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> Transform)
        {
            this.Transform = Transform;
        }

        /// <summary>
        /// Only the Loaded and Reloading cases carry a list. The transform runs on those, and the
        /// case itself is kept, so a reload in progress stays Reloading. NotStartYet and Loading
        /// are returned as fresh cases with nothing to map.
        /// </summary>
        public override LoadingState<FSharpList<Allocation>> Invoke(LoadingState<FSharpList<Allocation>> state)
        {
            if (state.IsNotStartYet)
            {
                return LoadingState<FSharpList<Allocation>>.NotStartYet;
            }

            if (state.IsLoading)
            {
                return LoadingState<FSharpList<Allocation>>.Loading;
            }

            if (state.IsLoaded)
            {
                LoadingState<FSharpList<Allocation>>.Loaded loaded = (LoadingState<FSharpList<Allocation>>.Loaded)state;
                var item = loaded.Item;
                return LoadingState<FSharpList<Allocation>>.NewLoaded(this.Transform.Invoke(item));
            }

            // Any state not matched above is cast as Reloading. The cast throws if the state is
            // some other case.
            LoadingState<FSharpList<Allocation>>.Reloading reloading = (LoadingState<FSharpList<Allocation>>.Reloading)state;
            var reloadingItem = reloading.Item;
            return LoadingState<FSharpList<Allocation>>.NewReloading(this.Transform.Invoke(reloadingItem));
        }

    }
    [Serializable]
    internal sealed class ApplyLoadingUpdate : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> Transform;

        [DebuggerNonUserCode]
        internal ApplyLoadingUpdate(
                  ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations,
                  FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> Transform)
        {
            this.allocations = allocations;
            this.Transform = Transform;
        }

        /// <summary>
        /// Reads the current state, transforms it and writes it back. This is meant to run inside
        /// TransactionModule.transact, because FSharp.Data.Adaptive only allows a ChangeableValue
        /// to be set in a transaction. Returning null is how F# unit is represented.
        /// </summary>
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            this.allocations.Value = this.Transform.Invoke(this.allocations.Value);
            return null;
        }
    }
    [Serializable]
    internal sealed class RowClickHandler
    {
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public Allocation row;

        public RowClickHandler(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, Allocation row)
        {
            this.allocations = allocations;
            this.row = row;
        }

        /// <summary>
        /// Builds the whole update pipeline for the captured row again on each click: reset that
        /// row, map it over the list, then lift that over the loading state. The
        /// read-transform-write then runs as one transaction, so dependents see a single change.
        /// </summary>
        internal void Invoke(MouseEventArgs delegateArg0)
        {
            FSharpFunc<LoadingState<FSharpList<Allocation>>, LoadingState<FSharpList<Allocation>>> fn;
            FSharpFunc<FSharpList<Allocation>, FSharpList<Allocation>> mapping;
            FSharpFunc<Allocation, Allocation> rowResetter = new AllocationColumns2.AllocationRowResetter(this.row);
            mapping = new AllocationColumns2.AllocationListMapper4(rowResetter);
            fn = new AllocationColumns2.LoadingStateMapper3(mapping);
            TransactionModule.transact<Microsoft.FSharp.Core.Unit>(new AllocationColumns2.ApplyLoadingUpdate(this.allocations, fn));
        }
    }
    [Serializable]
    internal sealed class DeleteButtonRenderer
    {
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public Allocation row;

        public DeleteButtonRenderer(ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, Allocation row)
        {
            this.allocations = allocations;
            this.row = row;
        }

        /// <summary>
        /// Uses three sequence numbers: the component opens at index, Icon goes at index+1 and
        /// OnClick at index+2, and index+3 is returned. The callback is created with comp as its
        /// receiver, so the event is dispatched through the owning component.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<MudIconButton>(index);
            var rI = index + 1;
            builder.AddAttribute(rI, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16 9v10H8V9h8m-1.5-6h-5l-1 1H5v2h14V4h-3.5l-1-1zM18 7H6v12c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7z\"/>");
            var rI2 = rI + 1;
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(rI2, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new Action<MouseEventArgs>(new AllocationColumns2.RowClickHandler(this.allocations, this.row).Invoke)));
            var rI3 = rI2 + 1;
            builder.CloseComponent();
            return rI3;
        }
    }
    [Serializable]
    internal sealed partial class CellRenderState
    {
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        public Allocation row;
        public bool needOffload;

        /// <summary>
        /// Carries everything one cell needs. Its Invoke is used at cell-template time as the
        /// cell's node fragment.
        /// </summary>
        public CellRenderState(bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, Allocation row, bool needOffload)
        {
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.row = row;
            this.needOffload = needOffload;
        }
    }
    [Serializable]
    internal sealed class ComponentFragmentWrapper
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NodeRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public ComponentFragmentWrapper(NodeRenderFragment render, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        /// <summary>
        /// Starts numbering at 0, because each RenderFragment gets its own builder region. A
        /// missing component becomes null through DefaultArg.
        /// </summary>
        internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
        {
            var rI = this.render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null), tb, 0);
        }
    }
    [Serializable]
    internal sealed class CellTemplateBuilder
    {
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

        public CellTemplateBuilder(bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
        {
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
            this.comp = comp;
        }

        /// <summary>
        /// Runs once for each row the grid renders. It decides needOffload before building the cell
        /// fragment.
        /// </summary>
        internal RenderFragment Invoke(CellContext<Allocation> ctx)
        {
            NodeRenderFragment? cellRender;
            Allocation item;
            item = ctx.Item;
            bool hasOffload;
            // needOffload is true when the offload flag is set, or otherwise when neededTool is
            // not null. For example, offload false with neededTool present gives true. Offload
            // false with neededTool null gives false.
            if (item.offload)
            {
                hasOffload = true;
            }
            else
            {
                hasOffload = item.neededTool != null;
            }

            bool needOffload = hasOffload;
            cellRender = new((new AllocationColumns2.CellRenderState(this.useRealDuplo, this.allocations, item, needOffload)).Invoke);
            // None becomes Some(null) here, so the wrapper always gets Some, which may hold null.
            FSharpOption<Microsoft.AspNetCore.Components.IComponent> component = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<Microsoft.AspNetCore.Components.IComponent>(this.comp, null));
            return new RenderFragment(new AllocationColumns2.ComponentFragmentWrapper(cellRender, component).Invoke);
        }
    }
    [Serializable]
    internal sealed class OffloadColumnBuilder
    {
        public Fun.Blazor.I18n.I18n i18n;
        public bool useRealDuplo;
        public ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations;

        public OffloadColumnBuilder(Fun.Blazor.I18n.I18n i18n, bool useRealDuplo, ChangeableValue<LoadingState<FSharpList<Allocation>>> allocations)
        {
            this.i18n = i18n;
            this.useRealDuplo = useRealDuplo;
            this.allocations = allocations;
        }

        /// <summary>
        /// Opens a DynamicColumn over Allocation at index. The column's attributes are built as
        /// nested writers: header title, then Filterable, Sortable and Hideable, each set to false.
        /// Calling the outermost writer, hideable, runs the header first and Hideable last. The
        /// number it returns is where CellTemplate goes.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<Allocation>>(index);
            var rI = index + 1;
            // The header fragment gets the translated title for the
            // Domain.MachiningLean.OffloadSuggestions key.
            AttrRenderFragment? header = new((new AllocationColumns2.OffloadSuggestionsHeaderFragment(this.i18n.tran("Domain.MachiningLean.OffloadSuggestions", Array.Empty<object>()))).Invoke);
            AttrRenderFragment? filterable = new((new AllocationColumns2.OffloadFilterableFragment(header, false)).Invoke);
            AttrRenderFragment? sortable = new((new AllocationColumns2.SortableAttrWriter(filterable, false)).Invoke);
            AttrRenderFragment? hideable = new((new AllocationColumns2.HideableAttrWriter(sortable, false)).Invoke);
            // Numbering starts at index+1, because index itself was used to open the component.
            var rI2 = hideable.Invoke(comp, builder, rI);
            // comp is wrapped in Some, so every cell fragment and every click callback is tied to
            // the component rendering this column.
            builder.AddAttribute(rI2, "CellTemplate", new RenderFragment<CellContext<Allocation>>(new AllocationColumns2.CellTemplateBuilder(this.useRealDuplo, this.allocations, FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp)).Invoke));
            var rI3 = rI2 + 1;
            builder.CloseComponent();
            // The return value is one past CellTemplate, so a caller can keep numbering after this
            // column.
            return rI3;
        }
    }
    [Serializable]
    internal sealed class UploadSuggestionsAttrWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Title;

        public UploadSuggestionsAttrWriter(string Title)
        {
            this.Title = Title;
        }

        /// <summary>
        /// Writes Field and then Title, which takes two numbers. Starting at index n, it returns
        /// n+2.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", "UploadSuggestions");
            var rI = index + 1;
            builder.AddAttribute(rI, "Title", this.Title);
            var rI2 = rI + 1;
            return rI2;
        }

    }
    [Serializable]
    internal sealed class FilterableAttrWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? FilterableValue;

        public FilterableAttrWriter(AttrRenderFragment render, bool? FilterableValue)
        {
            this.render = render;
            this.FilterableValue = FilterableValue;
        }

        /// <summary>
        /// Renders the wrapped fragment, then writes Filterable at the next number and returns one
        /// past it.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var rI = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(rI, "Filterable", this.FilterableValue);
            var rI2 = rI + 1;
            return rI2;
        }
    }
    [Serializable]
    internal sealed class SortableFlagWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? SortableValue;

        public SortableFlagWriter(AttrRenderFragment render, bool? SortableValue)
        {
            this.render = render;
            this.SortableValue = SortableValue;
        }

        /// <summary>
        /// Works the same way as SortableAttrWriter: the inner fragment first, then Sortable, then
        /// the next free number.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var rI = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(rI, "Sortable", this.SortableValue);
            var rI2 = rI + 1;
            return rI2;
        }
    }
    [Serializable]
    internal sealed class HideableFlagWriter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AttrRenderFragment render;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool? HideableValue;

        public HideableFlagWriter(AttrRenderFragment render, bool? HideableValue)
        {
            this.render = render;
            this.HideableValue = HideableValue;
        }

        /// <summary>
        /// Works the same way as HideableAttrWriter: the inner fragment first, then Hideable, then
        /// the next free number.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            var rI = this.render.Invoke(comp, builder, index);
            builder.AddAttribute(rI, "Hideable", this.HideableValue);
            var rI2 = rI + 1;
            return rI2;
        }
    }
    [Serializable]
    internal static class DisabledStyleRenderer
    {
        /// <summary>
        /// Writes one style attribute that sets the cursor to default, opacity to 0.6 and
        /// pointer-events to none, and uses one sequence number.
        /// </summary>
        internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // The StringBuilder comes from a shared pool. It must be returned, and must not be
            // used after it goes back.
            StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                var rI = builder;
                int rII = index;
                const string rIII = "style";
                var rIV = stringBuilder.Append("cursor").Append(": ")
                  .Append("default").Append("; ");
                rI.AddAttribute(rII, rIII, rIV
                  .Append("opacity").Append(": ").Append(0.6).Append("; ")
                  .Append("pointer-events: none").Append("; ").ToString());
            }
            finally
            {
                // This is in the finally block, so the builder is returned to the pool even if
                // AddAttribute throws.
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
            }

            return index + 1;
        }
    }
    [Serializable]
    internal sealed class StayLabelRenderer
    {
        public Fun.Blazor.I18n.I18n i18n;

        public StayLabelRenderer(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        /// <summary>
        /// Adds the translated text for the Domain.MachiningLean.Stay key as content at index. It
        /// uses one sequence number and returns index+1.
        /// </summary>
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            string label = i18n.tran("Domain.MachiningLean.Stay", Array.Empty<object>());
            builder.AddContent(index, label);
            int next = index + 1;
            return next;
        }

    }
}
