/*
 * Builds the column definitions for a table of TransactionItem rows as render fragments written
 * into a RenderTreeBuilder. Each Invoke(comp, builder, index) method takes the next free sequence
 * number, writes its frames and returns the number after the last one it used, so fragments can be
 * chained in order. The column classes open a column component, write a translated title and a
 * property or field description, and close the component. Each title helper writes one "Title"
 * attribute. FragmentList runs several node fragments one after another, and ColumnsRenderer wraps
 * one node fragment as the "Columns" attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.Share.Table;

namespace LanriNor.Client.Logistics.Histories;

public static partial class Histories
{
    /// <summary>
    /// Produces the filter template for one column context, holding the optional owning component
    /// that the rendered state receives.
    /// </summary>
    internal sealed class ColumnFilterTemplate
    {
        public FSharpOption<IComponent> comp;

        public ColumnFilterTemplate(FSharpOption<IComponent> comp)
        {
            this.comp = comp;
        }

        /// <summary>
        /// DefaultArg followed by Some means a stored None reaches EndDateColumnState as Some(null)
        /// rather than None, so the state always gets an option carrying whatever owner there is.
        /// </summary>
        internal RenderFragment Invoke(Column<TransactionItem> ctx)
        {
            IComponent owner = Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null);
            FSharpOption<IComponent> ownerOption = FSharpOption<IComponent>.Some(owner);
            return new RenderFragment(new EndDateColumnState(ctx, ownerOption).Invoke);
        }
    }

    /// <summary>
    /// Renders a DynamicColumn over nullable DateTime values whose header text comes from the
    /// "Common.EndDate" key.
    /// </summary>
    internal sealed class EndDateColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public EndDateColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Opens the component at index and starts the attribute chain at index + 1. The cell
        /// fragment wraps the header, which wraps the field attributes, so invoking the cell writes
        /// all of them and returns the next free number. FilterTemplate takes that number, and the
        /// method returns one past it. Example: index 10 puts the component at 10 and the chain
        /// from 11. If the chain returns 14, FilterTemplate sits at 14 and the result is 15.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<DynamicColumn<TransactionItem>>(index);
            // The field type is nullable, so rows without a date still fit the column.
            Type fieldType = typeof(DateTime?);
            AttrRenderFragment fieldAttrs = new AttrRenderFragment(new EndDateFieldAttributes(fieldType).Invoke);
            string title = Translator.tran("Common.EndDate", Array.Empty<object>());
            AttrRenderFragment header = new AttrRenderFragment(new EndDateHeader(fieldAttrs, title).Invoke);
            AttrRenderFragment cell = new AttrRenderFragment(new StartDateCellFragment(header).Invoke);
            // The cell has to run before FilterTemplate is added, because its return value is the
            // sequence number that FilterTemplate uses.
            int next = cell.Invoke(comp, builder, index + 1);
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            // The component passed to this Invoke is captured as the filter template's owner.
            // ColumnFilter receives the per-column delegate and wraps it.
            builder.AddAttribute(next, "FilterTemplate", (object)ColumnFilter(new RenderFragment<Column<TransactionItem>>(new ColumnFilterTemplate(owner).Invoke)));
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class CommissionNrTitle
    {
        public string HeaderText;

        public CommissionNrTitle(string headerText)
        {
            this.HeaderText = headerText;
        }

        /// <summary>
        /// Uses exactly one sequence number: Title at index, returning index + 1.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", (object)HeaderText);
            return index + 1;
        }
    }

    internal sealed class CommissionNrColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public CommissionNrColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Uses three sequence numbers: the PropertyColumn at index, Title at index + 1 and
        /// Property at index + 2, returning index + 3. Example: index 0 returns 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            string title = Translator.tran("WT.ActionInsertCont.cmtNr", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new CommissionNrTitle(title).Invoke);
            // Passed as an expression tree so that PropertyColumn can read the member path. The
            // value goes through the navigation-or-default accessor instead of a raw navigation.
            Expression<Func<TransactionItem, string>> property = x => x.CommissionNavigationOrDefault.Caption;
            int next = titleAttr.Invoke(comp, builder, index + 1);
            // Property has to follow the title, because the title's return value is the next free
            // sequence number.
            builder.AddAttribute(next, "Property", (object)property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class SubjectTitle
    {
        public string HeaderText;

        public SubjectTitle(string headerText)
        {
            this.HeaderText = headerText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", (object)HeaderText);
            return index + 1;
        }
    }

    internal sealed class SubjectColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public SubjectColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Has the same three-number layout as the commission number column but shows the
        /// commission's Subject.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            string title = Translator.tran("WT.ActionInsertCont.cmtSubject", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new SubjectTitle(title).Invoke);
            Expression<Func<TransactionItem, string>> property = x => x.CommissionNavigationOrDefault.Subject;
            int next = titleAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", (object)property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class AddressTitle
    {
        public string HeaderText;

        public AddressTitle(string headerText)
        {
            this.HeaderText = headerText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", (object)HeaderText);
            return index + 1;
        }
    }

    internal sealed class AddressCaptionColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public AddressCaptionColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Shows the address's Caption. CommissionAddressColumn reads the Address member from the
        /// same navigation.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            string title = Translator.tran("WT.Address.cmtCaption", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new AddressTitle(title).Invoke);
            Expression<Func<TransactionItem, string>> property = x => x.AddressNavigationOrDefault.Caption;
            int next = titleAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", (object)property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    internal sealed class CommissionAddressTitle
    {
        public string HeaderText;

        public CommissionAddressTitle(string headerText)
        {
            this.HeaderText = headerText;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Title", (object)HeaderText);
            return index + 1;
        }
    }

    internal sealed class CommissionAddressColumn
    {
        public Fun.Blazor.I18n.I18n Translator;

        public CommissionAddressColumn(Fun.Blazor.I18n.I18n translator)
        {
            this.Translator = translator;
        }

        /// <summary>
        /// Its title key sits under a search namespace, unlike the other columns. The column
        /// otherwise follows the same open, title, Property, close order and returns index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<PropertyColumn<TransactionItem, string>>(index);
            string title = Translator.tran("WT.DXSearch.Commission.Address", Array.Empty<object>());
            AttrRenderFragment titleAttr = new AttrRenderFragment(new CommissionAddressTitle(title).Invoke);
            Expression<Func<TransactionItem, string>> property = x => x.AddressNavigationOrDefault.Address;
            int next = titleAttr.Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "Property", (object)property);
            builder.CloseComponent();
            return next + 1;
        }
    }

    /// <summary>
    /// Lets a list of node fragments be used where one chained fragment is expected.
    /// </summary>
    internal sealed class FragmentList
    {
        public IEnumerable<NodeRenderFragment> fragments;

        public FragmentList(IEnumerable<NodeRenderFragment> fragments)
        {
            this.fragments = fragments;
        }

        /// <summary>
        /// Hands the list, owner, builder and starting number to LoadingFragments.Sequence and
        /// returns whatever number it gives back.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => LanriNor.Client.Logistics.LoadingFragments.Sequence(fragments, comp, builder, index);
    }

    /// <summary>
    /// Adapts a node fragment to a plain RenderFragment for use inside a child content attribute.
    /// </summary>
    internal sealed class ComponentFragmentRenderer2
    {
        public NodeRenderFragment fragment;
        public FSharpOption<IComponent> comp;

        public ComponentFragmentRenderer2(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
        {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Numbering starts at 0 because this builder belongs to a separate fragment with its own
        /// sequence. A None owner is passed to the fragment as null.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    internal sealed class ColumnsRenderer
    {
        public NodeRenderFragment fragment;

        public ColumnsRenderer(NodeRenderFragment fragment)
        {
            this.fragment = fragment;
        }

        /// <summary>
        /// Stores the whole column set under "Columns" as one attribute and claims a single
        /// sequence number. The inner fragment runs only when the receiving component renders that
        /// attribute.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            FSharpOption<IComponent> owner = FSharpOption<IComponent>.Some(comp);
            builder.AddAttribute(index, "Columns", (object)new RenderFragment(new ComponentFragmentRenderer2(fragment, owner).Invoke));
            return index + 1;
        }
    }
}
