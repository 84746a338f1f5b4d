/*
 * Builds MudBlazor PropertyColumn components for TransactionItem rows by writing directly to a
 * RenderTreeBuilder. Each column's Invoke opens a PropertyColumn at the sequence index it
 * receives, adds attributes at the following sequence numbers, closes the component and returns
 * the next free index. Callers can chain columns by passing one column's return value to the next.
 * The titled columns translate a key through their I18n instance at render time and write the
 * Title attribute through a small fragment object wrapped in AttrRenderFragment. That fragment's
 * returned index then places the Property attribute, except in UnitPriceColumn, which writes
 * Property through a fragment first and Title after it.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
namespace LanriNor.Client.Logistics.Histories;
public static partial class Histories
{
    /// <summary>
    /// Column bound to Nr with no Title, so it uses two sequence numbers: the component at index
    /// and Property at index + 1. For example, index 10 opens at 10, writes Property at 11 and
    /// returns 12.
    /// </summary>
    internal static class PlainIntColumn
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, int?>>(index);
            Expression<Func<TransactionItem, int?>> property = x => x.Nr;
            builder.AddAttribute(index + 1, "Property", property);
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Same two-number layout as PlainIntColumn, but bound to Tid.
    /// </summary>
    internal static class PlainIntColumnAlt
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, int?>>(index);
            Expression<Func<TransactionItem, int?>> property = x => x.Tid;
            builder.AddAttribute(index + 1, "Property", property);
            builder.CloseComponent();
            return index + 2;
        }
    }

    /// <summary>
    /// Writes only a Title attribute at the index it is given and uses up one sequence number, so
    /// it must be invoked while a component is open on the builder.
    /// </summary>
    internal sealed class CommentTitleFragment
    {
        public string Title;

        public CommentTitleFragment(string title) => Title = title;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", Title);
            return index + 1;
        }
    }

    internal sealed class CommentTextColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public CommentTextColumn(Fun.Blazor.I18n.I18n i18n) => this.i18n = i18n;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            // The key is translated on every render, so the title follows the current I18n state
            // rather than a value captured at construction.
            var title = i18n.tran("WT.AccountStatement.cmtText", Array.Empty<object>());
            var titleFragment = new AttrRenderFragment(new CommentTitleFragment(title).Invoke);
            Expression<Func<TransactionItem, string>> property = x => x.Text;
            // Title goes at index + 1, and the fragment returns index + 2, where Property is
            // written; the method then returns index + 3. For example, index 20 puts the component
            // at 20, Title at 21 and Property at 22, and returns 23.
            var next = titleFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class AmountTitleFragment
    {
        public string Title;

        public AmountTitleFragment(string title) => Title = title;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", Title);
            return index + 1;
        }
    }

    internal sealed class AmountColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public AmountColumn(Fun.Blazor.I18n.I18n i18n) => this.i18n = i18n;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, double?>>(index);
            // Same three-number layout as CommentTextColumn, but with a double? value type, so the
            // column binds Value.
            var title = i18n.tran("Widgets.Common.Amount", Array.Empty<object>());
            var titleFragment = new AttrRenderFragment(new AmountTitleFragment(title).Invoke);
            Expression<Func<TransactionItem, double?>> property = x => x.Value;
            var next = titleFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class DebitTitleFragment
    {
        public string Title;

        public DebitTitleFragment(string title) => Title = title;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", Title);
            return index + 1;
        }
    }

    internal sealed class DebitColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public DebitColumn(Fun.Blazor.I18n.I18n i18n) => this.i18n = i18n;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, double?>>(index);
            // Same pattern as AmountColumn, with a different translation key and bound to Debit.
            var title = i18n.tran("Widgets.Logistics.ArticleDebit", Array.Empty<object>());
            var titleFragment = new AttrRenderFragment(new DebitTitleFragment(title).Invoke);
            Expression<Func<TransactionItem, double?>> property = x => x.Debit;
            var next = titleFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Counterpart of the title fragments that writes the Property expression instead. Here
    /// UnitPriceColumn uses it.
    /// </summary>
    internal sealed class PropertyExpressionFragment
    {
        public Expression<Func<TransactionItem, double?>> Property;

        public PropertyExpressionFragment(Expression<Func<TransactionItem, double?>> property) =>
            Property = property;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Property", Property);
            return index + 1;
        }
    }

    internal sealed class UnitPriceColumn
    {
        public Fun.Blazor.I18n.I18n i18n;

        public UnitPriceColumn(Fun.Blazor.I18n.I18n i18n) => this.i18n = i18n;

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, double?>>(index);
            Expression<Func<TransactionItem, double?>> property = x => x.Price;
            var propertyFragment = new AttrRenderFragment(new PropertyExpressionFragment(property).Invoke);
            var title = i18n.tran("Common.UnitPrice", Array.Empty<object>());
            // Property lands at index + 1 and Title at index + 2. The attribute order is reversed
            // from the other titled columns, but it still uses three sequence numbers and returns
            // index + 3.
            var next = propertyFragment.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
        }
    }
}
