/*
 * Builds, as small closure objects, the attribute writers, callbacks and templates that configure
 * a MudBlazor data grid of PartBrief rows. Most attribute classes wrap an inner
 * AttrRenderFragment: Invoke runs the inner one first, writes one attribute at the sequence number
 * it returned, and returns that number plus one. Nested wrappers therefore emit their attributes
 * in nesting order with strictly rising sequence numbers. Row clicks toggle part ids in a
 * selection list taken from the share store, changing it inside an adaptive transaction, and a
 * selected-id list also drives the row CSS class. Cell templates turn each row into a Blazor
 * RenderFragment through a NodeRenderFragment adapter.
 */
using Fun.Blazor;
using System;
using System.Linq.Expressions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Result;
using Fun.OData.Query;
using LanriNor.Share.Tool;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Components.Part
{
  public static partial class PartsTable
  {
    /// <summary>
    /// Adds Elevation 0 after the wrapped attributes; for example, if the inner fragment starts at
    /// 4 and returns 6, Elevation is written at 6 and 7 is returned.
    /// </summary>
    [Serializable]
    internal sealed class ElevationFragment
    {
      /// <summary>
      /// Inner fragment that must run before this attribute, so that it receives the next free
      /// sequence number.
      /// </summary>
      public AttrRenderFragment render;
      public ElevationFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Elevation", (object)0);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Dense=true after the wrapped attributes, using the same sequence-number hand-off as the
    /// other wrappers.
    /// </summary>
    [Serializable]
    internal sealed class DenseFragment
    {
      public AttrRenderFragment render;
      public DenseFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Dense", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Binds a selected-id list to GetSelectedRowClass, so the grid can ask for a row's class with
    /// only the item and its index.
    /// </summary>
    [Serializable]
    internal sealed class RowClassSelector
    {
      public FSharpList<int> selectedIds;
      public RowClassSelector(FSharpList<int> selectedIds)
      {
        this.selectedIds = selectedIds;
      }
      internal string Invoke(PartBrief item, int index)
      {
        return PartsTable.GetSelectedRowClass(selectedIds, item, index);
      }
    }

    /// <summary>
    /// Starts a chain rather than wrapping one: it writes RowClassFunc directly at the incoming
    /// index and returns index plus one, so it can sit innermost with other fragments layered on
    /// it.
    /// </summary>
    [Serializable]
    internal sealed class RowClassFuncFragment
    {
      public Func<PartBrief, int, string> value;
      public RowClassFuncFragment(Func<PartBrief, int, string> value)
      {
        this.value = value;
      }
      internal int Invoke(IComponent _arg1, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "RowClassFunc", (object)value);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs two fragments in sequence, feeding the first one's returned index into the second; with
    /// index 0 and a first fragment writing two attributes, the second starts at 2.
    /// </summary>
    [Serializable]
    internal sealed class ChainedFragment
    {
      public AttrRenderFragment render;
      public AttrRenderFragment render2;
      public ChainedFragment(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2(comp, builder, render(comp, builder, index));
      }
    }

    /// <summary>
    /// Predicate for ListModule.Filter that keeps every id except ExcludedId, so all copies of the
    /// clicked id are removed from the selection.
    /// </summary>
    [Serializable]
    internal sealed class IdNotEquals : FSharpFunc<int, bool>
    {
      public int ExcludedId;
      internal IdNotEquals(int excludedId)
      {
        this.ExcludedId = excludedId;
      }
      public override bool Invoke(int y)
      {
        return ExcludedId != y;
      }
    }

    [Serializable]
    internal sealed partial class ToggleSelectionAction : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// When true, a click on an unselected row adds its id to the existing selection; when false,
      /// the selection is replaced by that single id.
      /// </summary>
      public bool enableMutiSelect;
      public MudBlazor.DataGridRowClickEventArgs<PartBrief> ClickArgs;
      public ChangeableValue<FSharpList<int>> selectedIds;
      public override Unit Invoke(Unit unitVar0)
      {
        var current = selectedIds.Value;
        var id = ClickArgs.Item.Id;
        FSharpList<int> updated;
        // Example with current [3; 5]: clicking 5 leaves [3]; clicking 7 gives [7; 3; 5] with
        // multi-select or [7] without it. The new id goes to the front of the list.
        if (PartsTable.ContainsSelectedId<int>(id, id, current))
          updated = ListModule.Filter<int>(new IdNotEquals(ClickArgs.Item.Id), current);
        else if (enableMutiSelect)
          updated = Microsoft.FSharp.Core.Operators.op_Append<int>(FSharpList<int>.Cons(ClickArgs.Item.Id, FSharpList<int>.Empty), current);
        else
          updated = FSharpList<int>.Cons(ClickArgs.Item.Id, FSharpList<int>.Empty);
        // Assigning Value is a change to an adaptive cell, which is why this runs only through
        // TransactionModule.transact in RowClickHandler.
        selectedIds.Value = updated;
        return null;
      }
    }

    [Serializable]
    internal sealed class RowClickHandler
    {
      public bool enableMutiSelect;
      public IComponentHook hook;
      public RowClickHandler(bool enableMutiSelect, IComponentHook hook)
      {
        this.enableMutiSelect = enableMutiSelect;
        this.hook = hook;
      }
      /// <summary>
      /// Takes the changeable selection from the share store under the key part-SelectedPartIds,
      /// starting from an empty list, and then toggles the clicked row inside a transaction so that
      /// dependents see one consistent update.
      /// </summary>
      internal void Invoke(MudBlazor.DataGridRowClickEventArgs<PartBrief> e)
      {
        var selectedIds = ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpList<int>>("part-" + "SelectedPartIds", FSharpList<int>.Empty);
        TransactionModule.transact<Unit>(new ToggleSelectionAction(enableMutiSelect, e, selectedIds));
      }
    }

    [Serializable]
    internal sealed class RowClickFragment
    {
      public bool enableMutiSelect;
      public IComponentHook hook;
      public AttrRenderFragment render;
      public RowClickFragment(bool enableMutiSelect, IComponentHook hook, AttrRenderFragment render)
      {
        this.enableMutiSelect = enableMutiSelect;
        this.hook = hook;
        this.render = render;
      }
      /// <summary>
      /// Adds a RowClick EventCallback whose receiver is the rendering component; each render
      /// creates a new RowClickHandler that captures the current multi-select flag and hook.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute<MudBlazor.DataGridRowClickEventArgs<PartBrief>>(next, "RowClick",
          EventCallback.Factory.Create<MudBlazor.DataGridRowClickEventArgs<PartBrief>>((object)comp,
            new Action<MudBlazor.DataGridRowClickEventArgs<PartBrief>>(new RowClickHandler(enableMutiSelect, hook).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Striped=true after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class StripedFragment
    {
      public AttrRenderFragment render;
      public StripedFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Striped", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Bordered=true after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class BorderedFragment
    {
      public AttrRenderFragment render;
      public BorderedFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Bordered", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds FixedHeader=true after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class FixedHeaderFragment
    {
      public AttrRenderFragment render;
      public FixedHeaderFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "FixedHeader", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Breakpoint set to MudBlazor's Breakpoint.None after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class BreakpointFragment
    {
      public AttrRenderFragment render;
      public BreakpointFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Breakpoint", (object)MudBlazor.Breakpoint.None);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds FilterMode set to ColumnFilterRow after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class FilterModeFragment
    {
      public AttrRenderFragment render;
      public FilterModeFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "FilterMode", (object)MudBlazor.DataGridFilterMode.ColumnFilterRow);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds ColumnsPanelReordering=true after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class ColumnsPanelReorderingFragment
    {
      public AttrRenderFragment render;
      public ColumnsPanelReorderingFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "ColumnsPanelReordering", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds ColumnResizeMode set to Container after the wrapped attributes.
    /// </summary>
    [Serializable]
    internal sealed class ColumnResizeModeFragment
    {
      public AttrRenderFragment render;
      public ColumnResizeModeFragment(AttrRenderFragment render)
      {
        this.render = render;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "ColumnResizeMode", (object)MudBlazor.ResizeMode.Container);
        return next + 1;
      }
    }

    /// <summary>
    /// Maps a row to its Id; it holds no state, so the single shared Instance can serve every
    /// caller.
    /// </summary>
    [Serializable]
    internal sealed class RowIdSelector : FSharpFunc<PartBrief, int>
    {
      internal RowIdSelector()
      {
      }
      public override int Invoke(PartBrief row)
      {
        return row.Id;
      }
      internal static readonly RowIdSelector Instance = new RowIdSelector();
    }

    /// <summary>
    /// Replaces the whole selection with NewValue; like the toggle, it is meant to run inside a
    /// transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetSelectionAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<FSharpList<int>> objectArg;
      public FSharpList<int> NewValue;
      internal SetSelectionAction(ChangeableValue<FSharpList<int>> objectArg, FSharpList<int> newValue)
      {
        this.objectArg = objectArg;
        this.NewValue = newValue;
      }
      public override Unit Invoke(Unit unitVar0)
      {
        objectArg.Value = NewValue;
        return null;
      }
    }

    [Serializable]
    internal sealed class SetSelectionHandler : FSharpFunc<FSharpList<int>, Unit>
    {
      public ChangeableValue<FSharpList<int>> objectArg;
      internal SetSelectionHandler(ChangeableValue<FSharpList<int>> objectArg)
      {
        this.objectArg = objectArg;
      }
      /// <summary>
      /// Wraps the assignment in transact, so callers can set the selection from outside any
      /// transaction.
      /// </summary>
      public override Unit Invoke(FSharpList<int> newValue)
      {
        return TransactionModule.transact<Unit>(new SetSelectionAction(objectArg, newValue));
      }
    }

    ///<summary>Image字段列的扩展配置</summary>
    [Serializable]
    internal sealed class ImageFieldFragment
    {
      /// <summary>
      /// Boxed as a nullable bool, so a null value is passed to the column as a null attribute
      /// value and not as false.
      /// </summary>
      public bool? HideableValue;
      public ImageFieldFragment(bool? hideableValue)
      {
        this.HideableValue = hideableValue;
      }
      /// <summary>
      /// Base of a column chain: it writes Field="Image" at index and Hideable at index plus one,
      /// then returns index plus two; starting at 0, it uses 0 and 1 and returns 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Field", (object)"Image");
        var index1 = index + 1;
        builder.AddAttribute(index1, "Hideable", (object)HideableValue);
        return index1 + 1;
      }
    }

    /// <summary>
    /// Adds Filterable after the wrapped attributes; the nullable value is boxed in the same way as
    /// Hideable.
    /// </summary>
    [Serializable]
    internal sealed class FilterableFragment
    {
      public AttrRenderFragment render;
      public bool? FilterableValue;
      public FilterableFragment(AttrRenderFragment render, bool? filterableValue)
      {
        this.render = render;
        this.FilterableValue = filterableValue;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Filterable", (object)FilterableValue);
        return next + 1;
      }
    }

    /// <summary>
    /// Adds Sortable after the wrapped attributes, with the same nullable boxing as Filterable.
    /// </summary>
    [Serializable]
    internal sealed class SortableFragment
    {
      public AttrRenderFragment render;
      public bool? SortableValue;
      public SortableFragment(AttrRenderFragment render, bool? sortableValue)
      {
        this.render = render;
        this.SortableValue = sortableValue;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        var next = render(comp, builder, index);
        builder.AddAttribute(next, "Sortable", (object)SortableValue);
        return next + 1;
      }
    }

    [Serializable]
    internal sealed partial class RowContentState
    {
      /// <summary>
      /// Captured per row together with the system component and the row itself;
      /// CellTemplateFactory binds this object's Invoke as the row's content renderer.
      /// </summary>
      public bool dialogMode;
      public ISystemComponent sysComp;
      public PartBrief row;
      public RowContentState(bool dialogMode, ISystemComponent sysComp, PartBrief row)
      {
        this.dialogMode = dialogMode;
        this.sysComp = sysComp;
        this.row = row;
      }
    }

    [Serializable]
    internal sealed class NodeFragmentRenderer
    {
      public NodeRenderFragment render;
      public FSharpOption<IComponent> comp;
      public NodeFragmentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
      {
        this.render = render;
        this.comp = comp;
      }
      /// <summary>
      /// Adapts the three-argument node fragment to Blazor's one-argument RenderFragment: it passes
      /// the component, or null when comp is None, and always starts at sequence 0, ignoring the
      /// returned index.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        render(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null), tb, 0);
      }
    }

    [Serializable]
    internal sealed class CellTemplateFactory
    {
      public bool dialogMode;
      public ISystemComponent sysComp;
      public FSharpOption<IComponent> comp;
      public CellTemplateFactory(bool dialogMode, ISystemComponent sysComp, FSharpOption<IComponent> comp)
      {
        this.dialogMode = dialogMode;
        this.sysComp = sysComp;
        this.comp = comp;
      }
      /// <summary>
      /// Called by the grid for each cell; it builds fresh row content from the cell's Item on
      /// every call.
      /// </summary>
      internal RenderFragment Invoke(MudBlazor.CellContext<PartBrief> ctx)
      {
        var row = ctx.Item;
        var content = new NodeRenderFragment(new RowContentState(dialogMode, sysComp, row).Invoke);
        // A None comp becomes Some(null), so NodeFragmentRenderer receives null in both cases.
        var owner = FSharpOption<IComponent>.Some(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null));
        return new RenderFragment(new NodeFragmentRenderer(content, owner).Invoke);
      }
    }

    [Serializable]
    internal sealed partial class DialogContext
    {
      /// <summary>
      /// Keeps the dialog flag and system component together with no row, in contrast to
      /// RowContentState, which also holds the row.
      /// </summary>
      public bool dialogMode;
      public ISystemComponent sysComp;
      public DialogContext(bool dialogMode, ISystemComponent sysComp)
      {
        this.dialogMode = dialogMode;
        this.sysComp = sysComp;
      }
    }
  }
}
