/*
 * Renders the article booking table with MudBlazor through Fun.Blazor fragments. A MudTable is
 * built from a stack of attribute fragments, a fixed row of header cells and one cell factory per
 * column. The selected row index drives the row class, and a clicked row is written to a
 * changeable selection store. The chosen transaction rule decides both the bookable mark and the
 * available count of each row. Every fragment takes the next free sequence index and returns the
 * first index after the ones it used, so callers chain them.
 */
using System;
using System.Collections.Generic;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;

namespace LanriNor.Client.Logistics.SmartBooker;

// The article table's lost bodies: the table itself (columns, selection, loading), the row class
// of the selected row, the bookable mark and the available count of each row.
public static partial class Articles
{
    /// <summary>The selected row (by its place in the list) is marked.</summary>
    internal static string RowClassFor(FSharpOption<int> selectedIndex, Article row, int rowNumber) =>
        selectedIndex != null && selectedIndex.Value == rowNumber ? "mud-selected-item mud-primary-hover" : "";

    internal sealed partial class TransactionCellContent
    {
        /// <summary>
        /// Whether the rule can book the row's amount from what its source holds: a check, or a
        /// warning with the available count.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            // With no rule chosen the cell adds no frames at all, not even an icon.
            if (selectedTransaction == null)
                return;
            int available = Utils.getArticleAvailable(selectedTransaction, row);
            // Equal amounts count as bookable. With amount 5 and available 7 the check shows "…:
            // 5". With amount 8 and available 7 the warning shows "… (7)".
            NodeRenderFragment icon = row.amount <= available
                ? iconWithMsg(Icons.Material.Filled.CheckCircle, Color.Success, i18n.tran("Widgets.Logistics.ArticleAmount", Array.Empty<object>()) + ": " + row.amount)
                : iconWithMsg(Icons.Material.Filled.Warning, Color.Warning, i18n.tran("Widgets.Logistics.AmountInvalid2", Array.Empty<object>()) + " (" + available + ")");
            // The icon starts at sequence 0 because it writes into the cell's own builder.
            icon.Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class AvailableCellContent
    {
        /// <summary>Without a rule there is no source, so nothing is available.</summary>
        internal void Invoke(RenderTreeBuilder tb)
        {
            // Without a rule the cell shows the zero text; with one it shows the precomputed avai
            // value.
            if (selectedTransaction == null)
                ZeroText.Invoke(comp, tb, 0);
            else
                new AvailableText(avai).Invoke(comp, tb, 0);
        }
    }

    internal sealed partial class SetSelectionAction
    {
        /// <summary>
        /// Holds the selection store and one fixed option: Some picks an article, None holds none.
        /// </summary>
        internal SetSelectionAction(ChangeableValue<FSharpOption<Article>> store, FSharpOption<Article> value)
        {
            this.store = store;
            this.value = value;
        }
    }

    internal sealed partial class SelectionSetter
    {
        internal SelectionSetter(ChangeableValue<FSharpOption<Article>> store)
        {
            this.store = store;
        }
    }

    internal sealed partial class ArticleListState
    {
        public DraftsBuilder<Article> tableBuilder;

        /// <summary>
        /// One non-wrapping header cell whose text is the translation of key.
        /// </summary>
        static NodeRenderFragment Header(Fun.Blazor.I18n.I18n i18n, string key) =>
            new NodeRenderFragment(new HeaderCellFragment(new AttrRenderFragment(NoWrapStyle.Invoke), new NodeRenderFragment(new TranslatedText(i18n, key).Invoke)).Invoke);

        /// <summary>
        /// The collected articles as a table: bookable mark, photo, unit number, id, amount (edited
        /// in place), available, stock, ordered, minimum stock, booking type, assembly, tool list,
        /// number, description and place; a clicked row becomes the selected article.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The table component takes index and its attributes start at index + 1. The attribute
            // chain returns next. HeaderContent and RowTemplate take next and next + 1, and both
            // are added before CloseComponent, as Blazor requires for component parameters.
            builder.OpenComponent<MudTable<Article>>(index);
            // The articles fragment is the innermost. Each following line wraps the one before, so
            // the single call below runs the whole chain.
            AttrRenderFragment attrs = new AttrRenderFragment(new ArticleTableFragment(articles).Invoke);
            attrs = new AttrRenderFragment(new HoverableRender(attrs).Invoke);
            attrs = new AttrRenderFragment(new ElevationRender(attrs).Invoke);
            attrs = new AttrRenderFragment(new DenseRender(attrs).Invoke);
            attrs = new AttrRenderFragment(new StripedRender(attrs).Invoke);
            attrs = new AttrRenderFragment(new LoadingRender(isLoading, attrs).Invoke);
            // Pairs the chain with a row class attribute computed from selectedIndex, so the
            // marked row follows the selection.
            attrs = new AttrRenderFragment(new ChainedRender(attrs, new AttrRenderFragment(new RowClassAttribute(new RowClassSelector(selectedIndex).Invoke).Invoke)).Invoke);
            // A clicked row is handed to setSelectedArticle.
            attrs = new AttrRenderFragment(new SelectionChangedRender(setSelectedArticle, attrs).Invoke);
            attrs = new AttrRenderFragment(new HorizontalScrollRender(attrs).Invoke);
            int next = attrs.Invoke(comp, builder, index + 1);
            // The two empty header cells sit above the bookable-mark and photo columns. There are
            // fifteen headers, matching the fifteen cells below one for one.
            var headers = new[]
            {
                new NodeRenderFragment(EmptyHeaderCell.Invoke),
                new NodeRenderFragment(EmptyHeaderCell.Invoke),
                Header(i18n, "WT.Part.lblUnr"),
                Header(i18n, "WT.Part.lblUid"),
                Header(i18n, "Widgets.Logistics.ArticleAmount"),
                Header(i18n, "Widgets.Logistics.Available"),
                Header(i18n, "Widgets.Logistics.Stock"),
                Header(i18n, "Widgets.Logistics.Ordered"),
                Header(i18n, "Widgets.Logistics.MinStock"),
                Header(i18n, "WT.Part.lblWearPart"),
                Header(i18n, "Widgets.Logistics.Assembly"),
                Header(i18n, "Widgets.Logistics.ToolList"),
                Header(i18n, "WT.Part.lblMid"),
                Header(i18n, "WT.Part.lblDescript"),
                Header(i18n, "Widgets.Logistics.Place"),
            };
            // One factory per column, in the same order as the headers. Adding or moving a column
            // means changing both arrays at the same position.
            var cells = new FSharpFunc<Article, NodeRenderFragment>[]
            {
                new TransactionCellFactory(i18n, selectedTransaction), DateTicksSelector.Instance, QuantityCellFactory.Instance, NoteCellFactory.Instance,
                new AvailableCellFactory(hook), new SelectedAvailableCellFactory(selectedTransaction), SiteFirstCellFactory.Instance, QuantityValueCellFactory.Instance,
                SiteSecondCellFactory.Instance, new BookingTypeCellFactory(bookingTypes), OptionalNumberCellFactory.Instance, NameCellFactory.Instance,
                MidCell.Instance, DescriptionCellFactory.Instance, SiteNameCellFactory.Instance,
            };
            builder.AddAttribute(next, "HeaderContent", (RenderFragment)(tb =>
            {
                // The header fragment has its own builder, so its sequence restarts at 0 and each
                // header returns the next index.
                int i = 0;
                foreach (NodeRenderFragment header in headers)
                    i = header.Invoke(comp, tb, i);
            }));
            // For each row a fresh fragment is made. Each factory is applied to the row and its
            // fragment is run at once, threading the sequence index.
            builder.AddAttribute(next + 1, "RowTemplate", (RenderFragment<Article>)(row => tb =>
            {
                int i = 0;
                foreach (FSharpFunc<Article, NodeRenderFragment> cell in cells)
                    i = cell.Invoke(row).Invoke(comp, tb, i);
            }));
            builder.CloseComponent();
            // The first index after the two content attributes.
            return next + 2;
        }
    }

    /// <summary>The part's number (mid).</summary>
    internal sealed class MidCell : FSharpFunc<Article, NodeRenderFragment>
    {
        /// <summary>
        /// The cell holds no state, so one shared instance serves every row.
        /// </summary>
        internal static readonly MidCell Instance = new MidCell();

        /// <summary>
        /// Uses index and index + 1 for the MudTd and its content, and returns index + 2.
        /// </summary>
        public override NodeRenderFragment Invoke(Article row) => new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenComponent<MudTd>(index);
            builder.AddAttribute(index + 1, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, row.part.mid)));
            builder.CloseComponent();
            return index + 2;
        });
    }
}
