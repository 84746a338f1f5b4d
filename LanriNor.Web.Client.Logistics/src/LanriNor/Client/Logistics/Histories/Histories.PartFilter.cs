/*
 * Builds parts of a MudBlazor data grid over TransactionItem rows: a column that shows each booked
 * part's cutter flag as a bool indicator, and a filter template built on a MudSelect<int?> over
 * (int, string) pairs. Each class captures a few values and exposes an Invoke that writes frames
 * or attributes into a RenderTreeBuilder. The attribute writers take a sequence index and return
 * the next free one, so they chain: a wrapping writer runs its inner fragment first and appends
 * its own attribute at the index it gets back. Filter edits change the column's shared
 * FilterContext.FilterDefinition in place and then hand that same object to ApplyFilterAsync or
 * ClearFilterAsync.
 */
using Fun.Blazor;
using Fun.Blazor.I18n;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;
using MudBlazor;

namespace LanriNor.Client.Logistics.Histories {
  public static partial class Histories {
    /// <summary>
    /// Adapts a node fragment to Blazor's RenderFragment delegate by binding the fragment and its
    /// optional owning component.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentRenderer {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      /// <summary>
      /// When this is None, the fragment is rendered with a null component.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp) {
        this.render = render;
        this.comp = comp;
      }

      /// <summary>
      /// A RenderFragment writes its own frame sequence, so numbering starts at 0 and the index
      /// returned by the fragment is not used.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb) {
        int next = render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Supplies the cell template for the cutter column, producing one indicator fragment per row.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class BoolIndicatorCellTemplate2 {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public BoolIndicatorCellTemplate2(FSharpOption<IComponent> comp) {
        this.comp = comp;
      }

      internal RenderFragment Invoke(CellContext<TransactionItem> context) {
        // GetValueOrDefault turns a missing cutter value into false, so rows without one show the
        // false state rather than failing.
        NodeRenderFragment indicator = BasicControls.boolIndicator(context.Item.PartOrDefault.cutterValue.GetValueOrDefault());
        IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
        // The option is rebuilt as Some even when comp was None; the renderer then unwraps it to
        // the same null component.
        FSharpOption<IComponent> option = FSharpOption<IComponent>.Some(component);
        return new RenderFragment(new ComponentFragmentRenderer(indicator, option).Invoke);
      }
    }

    /// <summary>
    /// Renders one PropertyColumn&lt;TransactionItem, bool?&gt;: the property selector, a
    /// translated title and the cell template, all at consecutive sequence numbers.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PartColumnBuilder {
      public I18n i18n;

      public PartColumnBuilder(I18n i18n) {
        this.i18n = i18n;
      }

      /// <summary>
      /// With index 0, the component opens at 0 and attributes start at 1; the title wrapper
      /// returns the first free number, CellTemplate takes that number, and the method returns the
      /// one after it.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<PropertyColumn<TransactionItem, bool?>>(index);
        int next;
        int attrIndex = index + 1;
        AttrRenderFragment titled, property;
        // The column reads the booked part's cutter flag (the flag its cell shows). The compiled
        // quotation named the F# record's part field, which the C# record holds as PartOrDefault.
        Expression<Func<TransactionItem, bool?>> selector = x => x.PartOrDefault.Cutter;
        property = new AttrRenderFragment(new ActiveExpressionBinder(selector).Invoke);
        // The title is looked up by translation key with an empty argument array.
        string title = i18n.tran("WT.DXSearch.Part.Cutter", Array.Empty<object>());
        titled = new AttrRenderFragment(new TitledTextFragment(property, title).Invoke);
        int cellIndex = titled.Invoke(comp, builder, attrIndex);
        // The template is passed the same component this column renders under, wrapped in Some.
        builder.AddAttribute(cellIndex, "CellTemplate", new RenderFragment<CellContext<TransactionItem>>(new BoolIndicatorCellTemplate2(FSharpOption<IComponent>.Some(comp)).Invoke));
        next = cellIndex + 1;
        // The component is closed only after every attribute is added, because Blazor requires
        // attributes to follow their OpenComponent frame directly.
        builder.CloseComponent();
        return next;
      }
    }

    /// <summary>
    /// Writes an int? property selector as a column's "Property" attribute and uses exactly one
    /// sequence number.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class PropertyExpressionAttribute {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Expression<Func<TransactionItem, int?>> Expression;

      public PropertyExpressionAttribute(Expression<Func<TransactionItem, int?>> expression) {
        this.Expression = expression;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Property", Expression);
        return index + 1;
      }
    }

    /// <summary>
    /// Runs the inner attribute fragment, then adds "Title" at the number it returns; starting at 5
    /// with an inner fragment that uses one number, Title goes at 6 and 7 is returned.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitledFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Title;

      public TitledFragment(AttrRenderFragment render, string title) {
        this.render = render;
        this.Title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Title", Title);
        return next + 1;
      }
    }

    /// <summary>
    /// Predicate over (int, string) pairs that matches on the first element alone; the string plays
    /// no part.
    /// </summary>
    [Serializable]
    internal sealed class FilterByIdPredicate : FSharpFunc<Tuple<int, string>, bool> {
      public int filter;

      [DebuggerNonUserCode]
      internal FilterByIdPredicate(int filter) {
        this.filter = filter;
      }

      /// <summary>
      /// Compares against the id captured when the predicate was created, so each filter id needs
      /// its own instance.
      /// </summary>
      public override bool Invoke(Tuple<int, string> item) {
        return item.Item1 == filter;
      }
    }

    /// <summary>
    /// Sets a dense margin and the current value on a component; starting at 3, Margin goes at 3,
    /// Value at 4, and 5 is returned.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MarginValueFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int? Value;

      public MarginValueFragment(int? value) {
        this.Value = value;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Margin", Margin.Dense);
        int next = index + 1;
        builder.AddAttribute(next, "Value", Value);
        return next + 1;
      }
    }

    /// <summary>
    /// Turns a selection change into a grid filter change on the captured column.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NullableFilterSetter {
      public Column<TransactionItem> ctx;

      public NullableFilterSetter(Column<TransactionItem> ctx) {
        this.ctx = ctx;
      }

      /// <summary>
      /// A value applies an equality filter on it; null clears the column's filter.
      /// </summary>
      internal void Invoke(int? v) {
        Task task;
        if (v.HasValue) {
          // Value and operator are written before the apply call because the same definition
          // object is what gets applied.
          ctx.FilterContext.FilterDefinition.Value = v.Value;
          ctx.FilterContext.FilterDefinition.Operator = "equals";
          task = ctx.FilterContext.Actions.ApplyFilterAsync.Invoke(ctx.FilterContext.FilterDefinition);
        }
        else {
          // The stale value is reset before clearing, so the definition does not keep the old
          // selection.
          ctx.FilterContext.FilterDefinition.Value = null;
          task = ctx.FilterContext.Actions.ClearFilterAsync.Invoke(ctx.FilterContext.FilterDefinition);
        }
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds a "ValueChanged" callback that drives the column
    /// filter through NullableFilterSetter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueChangedBinder {
      public Column<TransactionItem> ctx;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ValueChangedBinder(Column<TransactionItem> ctx, AttrRenderFragment render) {
        this.ctx = ctx;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        // comp is the callback's receiver, so Blazor dispatches the event through that component.
        builder.AddAttribute(next, "ValueChanged", EventCallback.Factory.Create<int?>(comp, new Action<int?>(new NullableFilterSetter(ctx).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Clears the column filter when the clear button is pressed, doing the same as a null
    /// selection in NullableFilterSetter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearFilterHandler {
      public Column<TransactionItem> ctx;

      public ClearFilterHandler(Column<TransactionItem> ctx) {
        this.ctx = ctx;
      }

      internal void Invoke(MouseEventArgs args) {
        ctx.FilterContext.FilterDefinition.Value = null;
        Task task = ctx.FilterContext.Actions.ClearFilterAsync.Invoke(ctx.FilterContext.FilterDefinition);
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds an "OnClearButtonClick" handler bound to the
    /// captured column.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearButtonBinder {
      public Column<TransactionItem> ctx;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ClearButtonBinder(Column<TransactionItem> ctx, AttrRenderFragment render) {
        this.ctx = ctx;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new ClearFilterHandler(ctx).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds "Clearable" set to true, which makes the input
    /// show a clear button.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ClearableFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ClearableFragment(AttrRenderFragment render) {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "Clearable", true);
        return next + 1;
      }
    }

    /// <summary>
    /// Writes only the "Value" attribute at one sequence number; MarginValueFragment writes the
    /// same value together with a dense margin.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ValueAttribute {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int? Value;

      public ValueAttribute(int? value) {
        this.Value = value;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.AddAttribute(index, "Value", Value);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the captured string as text content and uses one sequence number; the component
    /// argument is ignored.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentFragment {
      public string typeName;

      public TextContentFragment(string typeName) {
        this.typeName = typeName;
      }

      internal int Invoke(IComponent component, RenderTreeBuilder builder, int index) {
        builder.AddContent(index, typeName);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a node fragment bound to a known, non-optional component into a RenderFragment that
    /// restarts numbering at 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentRenderAction {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public ComponentRenderAction(IComponent comp, NodeRenderFragment content) {
        this.comp = comp;
        this.content = content;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int next = content.Invoke(comp, tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class TupleItemsHolder {
      /// <summary>
      /// The (int, string) pairs held for later use; the sequence is stored as given, not copied.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<Tuple<int, string>> items;

      public TupleItemsHolder(IEnumerable<Tuple<int, string>> items) {
        this.items = items;
      }
    }

    /// <summary>
    /// Child content for the select: renders the captured node fragment under the select's parent
    /// component, numbering from 0.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentChildContent {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ComponentChildContent(NodeRenderFragment content, IComponent comp) {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int next = content.Invoke(comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudSelect&lt;int?&gt; whose attributes come from one fragment and whose child
    /// content comes from another.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MudSelectFragment {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment content;

      public MudSelectFragment(AttrRenderFragment attrs, NodeRenderFragment content) {
        this.attrs = attrs;
        this.content = content;
      }

      /// <summary>
      /// With index 0, the select opens at 0, attributes start at 1, ChildContent takes the number
      /// they return, and the method returns the number after ChildContent.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<MudSelect<int?>>(index);
        int next = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentChildContent(content, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    /// <summary>
    /// Same adaptation as ComponentFragmentRenderer: a None component becomes null before the
    /// fragment runs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OptionalComponentRenderAction {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public OptionalComponentRenderAction(NodeRenderFragment render, FSharpOption<IComponent> comp) {
        this.render = render;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb) {
        int next = render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg(comp, null), tb, 0);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class WearPartTypesHolder {
      /// <summary>
      /// The (int, string) pairs the filter template renders, held together with the component that
      /// owns the column.
      /// </summary>
      public FSharpList<Tuple<int, string>> wearPartTypes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public WearPartTypesHolder(FSharpList<Tuple<int, string>> wearPartTypes, FSharpOption<IComponent> comp) {
        this.wearPartTypes = wearPartTypes;
        this.comp = comp;
      }
    }

    /// <summary>
    /// Wraps another attribute fragment and adds the column's "FilterTemplate", built from the
    /// captured pairs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FilterTemplateFragment {
      public FSharpList<Tuple<int, string>> wearPartTypes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public FilterTemplateFragment(FSharpList<Tuple<int, string>> wearPartTypes, AttrRenderFragment render) {
        this.wearPartTypes = wearPartTypes;
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int next = render.Invoke(comp, builder, index);
        FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
        // The holder's Invoke receives the column, so the template can reach its FilterContext;
        // ColumnFilter is given the resulting template fragment.
        builder.AddAttribute(next, "FilterTemplate", ColumnFilter(new RenderFragment<Column<TransactionItem>>(new WearPartTypesHolder(wearPartTypes, component).Invoke)));
        return next + 1;
      }
    }

    /// <summary>
    /// Predicate over (int, string) pairs that matches the pair whose first element equals the
    /// captured part's wear-part value.
    /// </summary>
    [Serializable]
    internal sealed class PartFilterPredicate : FSharpFunc<Tuple<int, string>, bool> {
      public PartInfo part;

      [DebuggerNonUserCode]
      internal PartFilterPredicate(PartInfo part) {
        this.part = part;
      }

      public override bool Invoke(Tuple<int, string> item) {
        // Reads wearPartValue.Value on every call, so the part must carry a wear-part value for
        // the comparison to run.
        return item.Item1 == part.wearPartValue.Value;
      }
    }
  }
}
