/*
 * Builds MudBlazor data-grid columns for TransactionItem rows out of Fun.Blazor render-fragment
 * delegates. Each small class captures a few values, and its Invoke writes attributes into a
 * RenderTreeBuilder starting at a given sequence number, then returns the next free number.
 * Wrapper classes call their inner fragment first and then append their own attribute at the
 * number it returned. This is how chains such as Property, then Title, then Operators are built
 * with increasing sequence numbers. The column classes open a PropertyColumn, run such a chain,
 * add the last attributes and close the component. EndDateFilterHandler rewrites an end-date
 * filter before applying it.
 */
namespace LanriNor.Client.Logistics.Histories;

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;

public static partial class Histories
{
    /// <summary>
    /// Innermost link of the price column chain: it writes the captured TotalPrice expression as
    /// the column's Property attribute and uses exactly one sequence number.
    /// </summary>
    internal sealed class TotalPriceSelector
    {
        public Expression<Func<TransactionItem, double?>> PriceExpression;

        public TotalPriceSelector(Expression<Func<TransactionItem, double?>> priceExpression)
        {
            PriceExpression = priceExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)PriceExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Runs the wrapped fragment first so its attributes keep the lower sequence numbers, then adds
    /// Title at the number that fragment returned.
    /// </summary>
    internal sealed class TotalPriceHeader
    {
        public AttrRenderFragment render;
        public string HeaderTitle;

        public TotalPriceHeader(AttrRenderFragment render, string headerTitle)
        {
            this.render = render;
            HeaderTitle = headerTitle;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)HeaderTitle);
            return next + 1;
        }
    }

    /// <summary>
    /// Emits a complete price column for TransactionItem with a translated header and filtering
    /// turned off; the i18n instance is captured so the title is looked up at render time.
    /// </summary>
    internal sealed class TotalPriceColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public TotalPriceColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // Worked example with index 0: the component is opened at 0, Property at 1, Title at 2
            // and Filterable at 3, and 4 is returned for the caller's next frame.
            builder.OpenComponent<PropertyColumn<TransactionItem, double?>>(index);
            Expression<Func<TransactionItem, double?>> priceExpression = item => item.TotalPrice;
            var propertyAttr = new AttrRenderFragment(new TotalPriceSelector(priceExpression).Invoke);
            // The header text comes from the "Common.TotalPrice" translation key with no format
            // arguments.
            string title = i18n.tran("Common.TotalPrice", Array.Empty<object>());
            var headerAttr = new AttrRenderFragment(new TotalPriceHeader(propertyAttr, title).Invoke);
            // Passing false turns off filtering for this column only.
            bool? filterable = false;
            int next = headerAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Filterable", (object)filterable);
            // Closing here pairs with the OpenComponent above, so attributes added later by the
            // caller cannot land on this column.
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Same role as TotalPriceSelector, but it binds the column to the DateStart value.
    /// </summary>
    internal sealed class DateStartSelector
    {
        public Expression<Func<TransactionItem, DateTime?>> DateExpression;

        public DateStartSelector(Expression<Func<TransactionItem, DateTime?>> dateExpression)
        {
            DateExpression = dateExpression;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", (object)DateExpression);
            return index + 1;
        }
    }

    /// <summary>
    /// Appends the translated start-date Title after whatever attributes the wrapped fragment
    /// writes.
    /// </summary>
    internal sealed class StartDateHeader
    {
        public AttrRenderFragment render;
        public string StartHeaderTitle;

        public StartDateHeader(AttrRenderFragment render, string startHeaderTitle)
        {
            this.render = render;
            StartHeaderTitle = startHeaderTitle;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)StartHeaderTitle);
            return next + 1;
        }
    }

    /// <summary>
    /// Outermost wrapper of the start-date chain: it sets the Operators attribute after the
    /// Property and Title attributes, so the filter menu offers only the captured operators.
    /// </summary>
    internal sealed class StartDateOperators
    {
        public AttrRenderFragment render;
        public IEnumerable<string> Operators;

        public StartDateOperators(AttrRenderFragment render, IEnumerable<string> operators)
        {
            this.render = render;
            Operators = operators;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Operators", (object)Operators);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes the captured object as text content at a single sequence number and returns the next
    /// number.
    /// </summary>
    internal sealed class ValueContent
    {
        public object ContentValue;

        public ValueContent(object contentValue)
        {
            ContentValue = contentValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, ContentValue);
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a plain builder callback. It passes the captured component,
    /// or null when the option is None, and always starts the fragment at sequence 0.
    /// </summary>
    internal sealed class ColumnRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ColumnRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class CellComponentHolder
    {
        /// <summary>
        /// Component captured in an option so the cell template can hand it to fragments that need
        /// an owning component.
        /// </summary>
        public FSharpOption<IComponent> comp;

        public CellComponentHolder(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }
    }

    /// <summary>
    /// Emits the start-date column: bound to DateStart, with a translated header, a restricted
    /// operator list and a custom cell template.
    /// </summary>
    internal sealed class StartDateColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public StartDateColumn(Fun.Blazor.I18n.I18n i18n)
        {
            this.i18n = i18n;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, DateTime?>>(index);
            Expression<Func<TransactionItem, DateTime?>> dateExpression = item => item.DateStart;
            var propertyAttr = new AttrRenderFragment(new DateStartSelector(dateExpression).Invoke);
            string title = i18n.tran("Common.StartDate", Array.Empty<object>());
            var headerAttr = new AttrRenderFragment(new StartDateHeader(propertyAttr, title).Invoke);
            // With only one operator, the start-date filter can only ask for rows on or after the
            // chosen date.
            IEnumerable<string> operators = new[] { "is on or after" };
            var operatorsAttr = new AttrRenderFragment(new StartDateOperators(headerAttr, operators).Invoke);
            // Worked example with index 0: the component is at 0, Property at 1, Title at 2 and
            // Operators at 3; CellTemplate then takes 4 and 5 is returned.
            int next = operatorsAttr.Invoke(comp, builder, index + 1);
            // The current component is wrapped in Some so the cell template receives a real
            // component rather than null.
            var cellHolder = new CellComponentHolder(FSharpOption<IComponent>.Some(comp));
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<TransactionItem>>(cellHolder.Invoke));
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Binds a column by the field name "DateEnd" plus a field type, not by an expression. It uses
    /// two sequence numbers, so index 0 returns 2.
    /// </summary>
    internal sealed class EndDateFieldAttributes
    {
        public Type FieldType;

        public EndDateFieldAttributes(Type fieldType)
        {
            FieldType = fieldType;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Field", (object)"DateEnd");
            int next = index + 1;
            builder.AddAttribute(next, "FieldType", (object)FieldType);
            return next + 1;
        }
    }

    /// <summary>
    /// Appends the translated end-date Title after the wrapped fragment's attributes.
    /// </summary>
    internal sealed class EndDateHeader
    {
        public AttrRenderFragment render;
        public string EndHeaderTitle;

        public EndDateHeader(AttrRenderFragment render, string endHeaderTitle)
        {
            this.render = render;
            EndHeaderTitle = endHeaderTitle;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", (object)EndHeaderTitle);
            return next + 1;
        }
    }

    /// <summary>
    /// Writes its captured object as content at one sequence number, in the same way as
    /// ValueContent.
    /// </summary>
    internal sealed class EndValueContent
    {
        public object ContentValue;

        public EndValueContent(object contentValue)
        {
            ContentValue = contentValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddContent(index, ContentValue);
            return index + 1;
        }
    }

    /// <summary>
    /// Has the same behaviour as ColumnRenderer: it passes the captured component, or null, and
    /// starts the node fragment at sequence 0.
    /// </summary>
    internal sealed class FallbackColumnRenderer
    {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public FallbackColumnRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
        {
            this.render = render;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb)
        {
            render.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed partial class FallbackCellComponentHolder
    {
        public FSharpOption<IComponent> comp;

        public FallbackCellComponentHolder(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }
    }

    /// <summary>
    /// Wraps any attribute fragment and adds a CellTemplate right after it, built from a holder
    /// that captures the current component.
    /// </summary>
    internal sealed class StartDateCellFragment
    {
        public AttrRenderFragment render;

        public StartDateCellFragment(AttrRenderFragment render)
        {
            this.render = render;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            int next = render.Invoke(comp, builder, index);
            var cellHolder = new FallbackCellComponentHolder(FSharpOption<IComponent>.Some(comp));
            builder.AddAttribute(next, "CellTemplate", (object)new RenderFragment<CellContext<TransactionItem>>(cellHolder.Invoke));
            return next + 1;
        }
    }

    /// <summary>
    /// Supplies dense margin and the current date as two consecutive attributes, so index 0 returns
    /// 2.
    /// </summary>
    internal sealed class DateFilterValue
    {
        public DateTime? DateValue;

        public DateFilterValue(DateTime? dateValue)
        {
            DateValue = dateValue;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Margin", (object)MudBlazor.Margin.Dense);
            int next = index + 1;
            builder.AddAttribute(next, "Date", (object)DateValue);
            return next + 1;
        }
    }

    /// <summary>
    /// Handles a date chosen for the end-date filter by writing into the column's shared filter
    /// definition and then applying it.
    /// </summary>
    internal sealed class EndDateFilterHandler
    {
        /// <summary>
        /// Column whose FilterContext holds the filter definition and apply action that Invoke
        /// uses.
        /// </summary>
        public Column<TransactionItem> ctx;

        public EndDateFilterHandler(Column<TransactionItem> ctx)
        {
            this.ctx = ctx;
        }

        internal void Invoke(DateTime? date)
        {
            IFilterDefinition<TransactionItem> filter = ctx.FilterContext.FilterDefinition;
            // One day is added to the picked value, so with a midnight date D the stored value is
            // midnight of D+1. Under "is on or before", rows later on day D still match. A cleared
            // date stores null instead.
            DateTime? filterValue = date.HasValue ? date.Value.AddDays(1.0) : (DateTime?)null;
            filter.Value = filterValue;
            // The operator is overwritten on every call, whatever operator the definition held
            // before.
            ctx.FilterContext.FilterDefinition.Operator = "is on or before";
            // The returned task is discarded, so Invoke returns before the filter has finished
            // applying.
            Task _ = ctx.FilterContext.Actions.ApplyFilterAsync.Invoke(ctx.FilterContext.FilterDefinition);
        }
    }

    internal sealed partial class EndDateColumnState
    {
        /// <summary>
        /// Column context and optional owning component, kept together for the end-date column's
        /// templates.
        /// </summary>
        public Column<TransactionItem> ctx;
        public FSharpOption<IComponent> comp;

        public EndDateColumnState(Column<TransactionItem> ctx, FSharpOption<IComponent> comp)
        {
            this.ctx = ctx;
            this.comp = comp;
        }
    }
}
