/*
 * Builds the basic columns of a MudBlazor data grid over TransactionItem rows: part identifier,
 * reference, description and an active flag. Each column renderer opens a PropertyColumn at the
 * sequence index it is given. It then hands the next index to a small binder object, which adds
 * the "Property" selector expression and returns the index after it. The renderer adds a
 * translated "Title" at that returned index and closes the component. Every Invoke returns the
 * first unused sequence number, so callers can chain fragments without overlapping indices.
 */
using System;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.BasicControls;

namespace LanriNor.Client.Logistics.Histories;

public static partial class Histories
    {
    internal sealed partial class PropertyExpressionCapture
        {
        /// <summary>
        /// Adds the captured selector as the "Property" parameter at the given sequence index and
        /// reports index + 1 as the next free slot.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.AddAttribute(index, "Property", PropertySelector);
            return index + 1;
            }
        }

    /// <summary>
    /// Renders the part-identifier column and keeps the I18n instance used to translate its header.
    /// </summary>
    internal sealed class IdentifierColumnRenderer
        {
        public Fun.Blazor.I18n.I18n i18n;

        public IdentifierColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
            this.i18n = i18n;
            }

        /// <summary>
        /// Sequence trace for index 0: component opened at 0, Property at 1, Title at 2, and 3
        /// returned to the caller.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            // The selector is passed as an expression tree rather than a compiled delegate, so the
            // column receives the property path itself.
            Expression<Func<TransactionItem, string>> selector = x => x.PartOrDefault.Uid;
            var property = new AttrRenderFragment(new PropertyExpressionCapture(selector).Invoke);
            // Header text is looked up by translation key with no format arguments.
            string title = i18n.tran("WT.Part.cmtUID", Array.Empty<object>());
            // The binder's return value is used as the Title slot, so the numbering stays
            // consistent even if the binder adds more than one attribute.
            int next = property.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
            }
        }

    /// <summary>
    /// Carries a string selector into a column's "Property" parameter; it works the same way as the
    /// identifier binder.
    /// </summary>
    internal sealed class ColumnExpressionBinder
        {
        public Expression<Func<TransactionItem, string>> ColumnSelector;

        public ColumnExpressionBinder(Expression<Func<TransactionItem, string>> columnSelector)
            {
            ColumnSelector = columnSelector;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.AddAttribute(index, "Property", ColumnSelector);
            return index + 1;
            }
        }

    /// <summary>
    /// Renders the reference column from the part's Mid value and numbers its sequences like the
    /// identifier column.
    /// </summary>
    internal sealed class ReferenceColumnRenderer
        {
        public Fun.Blazor.I18n.I18n i18n;

        public ReferenceColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
            this.i18n = i18n;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            Expression<Func<TransactionItem, string>> selector = x => x.PartOrDefault.Mid;
            var property = new AttrRenderFragment(new ColumnExpressionBinder(selector).Invoke);
            string title = i18n.tran("WTR.Commissions.txtMID", Array.Empty<object>());
            int next = property.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
            }
        }

    /// <summary>
    /// Binds the description selector as the "Property" parameter, taking one sequence slot.
    /// </summary>
    internal sealed class DescriptionExpressionBinder
        {
        public Expression<Func<TransactionItem, string>> DescriptionSelector;

        public DescriptionExpressionBinder(Expression<Func<TransactionItem, string>> descriptionSelector)
            {
            DescriptionSelector = descriptionSelector;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.AddAttribute(index, "Property", DescriptionSelector);
            return index + 1;
            }
        }

    /// <summary>
    /// Renders the description column from the part's Descript value, using three sequence slots
    /// starting at the given index.
    /// </summary>
    internal sealed class DescriptionColumnRenderer
        {
        public Fun.Blazor.I18n.I18n i18n;

        public DescriptionColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
            this.i18n = i18n;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            Expression<Func<TransactionItem, string>> selector = x => x.PartOrDefault.Descript;
            var property = new AttrRenderFragment(new DescriptionExpressionBinder(selector).Invoke);
            string title = i18n.tran("WT.Part.txtDescript", Array.Empty<object>());
            int next = property.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Title", title);
            builder.CloseComponent();
            return next + 1;
            }
        }

    /// <summary>
    /// Nullable-bool counterpart of the string binders, used for the active-flag column.
    /// </summary>
    internal sealed class ActiveExpressionCapture
        {
        public Expression<Func<TransactionItem, bool?>> ActiveSelector;

        public ActiveExpressionCapture(Expression<Func<TransactionItem, bool?>> activeSelector)
            {
            ActiveSelector = activeSelector;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.AddAttribute(index, "Property", ActiveSelector);
            return index + 1;
            }
        }

    /// <summary>
    /// Chains an inner attribute fragment with a "Title" attribute, so a property binding and its
    /// header can be passed on as one fragment.
    /// </summary>
    internal sealed class TitledRenderFragment
        {
        public AttrRenderFragment render;
        public string Title;

        public TitledRenderFragment(AttrRenderFragment render, string title)
            {
            this.render = render;
            Title = title;
            }

        /// <summary>
        /// Title goes at whatever index the inner fragment returns; for index 5 with a one-slot
        /// inner fragment, Property is at 5, Title at 6, and 7 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
            }
        }

    /// <summary>
    /// Adapts a Fun.Blazor node fragment into a plain RenderFragment by storing the component it
    /// should render against.
    /// </summary>
    internal sealed class ComponentNodeRenderer
        {
        public NodeRenderFragment render;
        public FSharpOption<IComponent> comp;

        public ComponentNodeRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
            {
            this.render = render;
            this.comp = comp;
            }

        internal void Invoke(RenderTreeBuilder tb)
            {
            // An absent option gives a null component here instead of throwing, and numbering
            // restarts at zero inside this fragment's own builder.
            render.Invoke(comp?.Value, tb, 0);
            }
        }

    /// <summary>
    /// Builds the per-row cell content for the active-flag column.
    /// </summary>
    internal sealed class BoolIndicatorCellTemplate
        {
        public FSharpOption<IComponent> comp;

        public BoolIndicatorCellTemplate(FSharpOption<IComponent> comp)
            {
            this.comp = comp;
            }

        internal RenderFragment Invoke(CellContext<TransactionItem> x)
            {
            // A null active flag is treated as false, so rows without a value still show an
            // indicator.
            NodeRenderFragment indicator = boolIndicator(x.Item.PartOrDefault.uactivValue.GetValueOrDefault());
            IComponent component = comp?.Value;
            // Each call makes a new RenderFragment, one per cell, bound to the grid's component.
            return new RenderFragment(new ComponentNodeRenderer(indicator, FSharpOption<IComponent>.Some(component)).Invoke);
            }
        }

    /// <summary>
    /// Renders the active-flag column, which unlike the text columns supplies a custom cell
    /// template.
    /// </summary>
    internal sealed class ActiveColumnRenderer
        {
        public Fun.Blazor.I18n.I18n i18n;

        public ActiveColumnRenderer(Fun.Blazor.I18n.I18n i18n)
            {
            this.i18n = i18n;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.OpenComponent<PropertyColumn<TransactionItem, bool?>>(index);
            Expression<Func<TransactionItem, bool?>> selector = x => x.PartOrDefault.uactivValue;
            var property = new AttrRenderFragment(new ActiveExpressionCapture(selector).Invoke);
            string title = i18n.tran("WT.Part.lblUActiv", Array.Empty<object>());
            // The property binding and title are wrapped together, so one call adds both
            // attributes.
            var titled = new AttrRenderFragment(new TitledRenderFragment(property, title).Invoke);
            // Starting at index + 1, this puts Property at index + 1 and Title at index + 2, and
            // yields index + 3.
            int next = titled.Invoke(comp, builder, index + 1);
            // The cell template takes the slot after Title; it replaces the default text display
            // of the bool with the indicator node.
            builder.AddAttribute(next, "CellTemplate",
                new RenderFragment<CellContext<TransactionItem>>(new BoolIndicatorCellTemplate(FSharpOption<IComponent>.Some(comp)).Invoke));
            builder.CloseComponent();
            // Four slots are used in total (open, Property, Title, CellTemplate), so index + 4 is
            // returned.
            return next + 1;
            }
        }

    /// <summary>
    /// Binds a nullable-bool selector as "Property" in one slot, the same way
    /// ActiveExpressionCapture does.
    /// </summary>
    internal sealed class ActiveExpressionBinder
        {
        public Expression<Func<TransactionItem, bool?>> ActiveFlagSelector;

        public ActiveExpressionBinder(Expression<Func<TransactionItem, bool?>> activeFlagSelector)
            {
            ActiveFlagSelector = activeFlagSelector;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            builder.AddAttribute(index, "Property", ActiveFlagSelector);
            return index + 1;
            }
        }

    /// <summary>
    /// Inner fragment followed by a "Title" attribute, with the same index chaining as
    /// TitledRenderFragment.
    /// </summary>
    internal sealed class TitledTextFragment
        {
        public AttrRenderFragment render;
        public string Title;

        public TitledTextFragment(AttrRenderFragment render, string title)
            {
            this.render = render;
            Title = title;
            }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
            // Title depends on the inner fragment returning the next free index; reusing the
            // incoming index would place both attributes at the same sequence number.
            int next = render.Invoke(comp, builder, index);
            builder.AddAttribute(next, "Title", Title);
            return next + 1;
            }
        }
    }
