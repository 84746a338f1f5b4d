/*
 * Renders the tool requestor's table of requested article–amount pairs. It also holds small
 * setters that write a chosen cost centre or a text into a changeable value. ArticleTableRender
 * opens a MudTable, layers its attributes, and fills each row by running five cell renderers in
 * order. The photo cell defined here is the first of those renderers.
 */
using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.DslCE;

namespace LanriNor.Client.Logistics.ToolRequestor
{
    // The tool requestor view's lost pieces: the photo cell, the setters' constructors and the
    // table of requested articles.
    public static partial class ToolRequestorView
    {
        /// <summary>The requested row's photo (part or tool image), centred in its cell.</summary>
        internal sealed partial class ArticleRowFallback
        {
            /// <summary>
            /// Places the row's photo in a table cell whose attributes come from CenteredFlexStyle.
            /// Only the article half of the pair is read; the amount is not used.
            /// </summary>
            public override NodeRenderFragment Invoke(Tuple<RequestArticle, int> row) =>
                new NodeRenderFragment(new TableCellWithChild(new AttrRenderFragment(CenteredFlexStyle.Invoke), new NodeRenderFragment(new ArticlePhoto(row.Item1).Invoke)).Invoke);
        }

        internal sealed partial class SetValueTransaction
        {
            /// <summary>
            /// Keeps the target value and the cost centre to write into it when the transaction
            /// runs.
            /// </summary>
            internal SetValueTransaction(ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> @this, FSharpOption<LanriNor.Share.Logistics.CostCenter> selected)
            {
                this.@this = @this;
                Selected = selected;
            }
        }

        internal sealed partial class TransactSetter
        {
            internal TransactSetter(ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> @this) => this.@this = @this;
        }

        internal sealed partial class SetTextValueTransaction
        {
            /// <summary>
            /// Keeps the target text value and the text to write into it.
            /// </summary>
            internal SetTextValueTransaction(ChangeableValue<string> @this, string text)
            {
                this.@this = @this;
                Text = text;
            }
        }

        internal sealed partial class TextValueSetter
        {
            internal TextValueSetter(ChangeableValue<string> @this) => this.@this = @this;
        }

        /// <summary>The requested articles: photo, name, detail, amount (edited in place), remove.</summary>
        internal sealed partial class ArticleTableRender
        {
            public DraftsBuilder<Tuple<RequestArticle, int>> TableBuilder;

            /// <summary>
            /// The table takes sequence number index, and its attributes start at index + 1.
            /// HeaderContent and RowTemplate take the two numbers after the attributes, which is
            /// why the method returns next + 2.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<MudTable<Tuple<RequestArticle, int>>>(index);
                // Each following line wraps the previous attribute fragment. ArticleTable with the
                // data is innermost, and LoadingAttribute, fed by isLoadingArticle, is outermost.
                AttrRenderFragment attrs = new AttrRenderFragment(new ArticleTable(datas).Invoke);
                attrs = new AttrRenderFragment(new HoverAttribute(attrs).Invoke);
                attrs = new AttrRenderFragment(new ElevationAttribute(attrs).Invoke);
                attrs = new AttrRenderFragment(new DenseAttribute(attrs).Invoke);
                attrs = new AttrRenderFragment(new LoadingAttribute(isLoadingArticle, attrs).Invoke);
                int next = attrs.Invoke(comp, builder, index + 1);
                // The five headers line up by position with the five cell renderers below: blank
                // over the photo, then type over the title, detail, amount, and a placeholder over
                // the delete cell.
                var headers = new[]
                {
                    new NodeRenderFragment(BlankHeaderCell.Invoke), new NodeRenderFragment(new TypeHeaderCell(i18n).Invoke), new NodeRenderFragment(new DetailHeaderCell(i18n).Invoke),
                    new NodeRenderFragment(new AmountHeaderCell(i18n).Invoke), new NodeRenderFragment(PlaceholderHeaderCell.Invoke),
                };
                var cells = new FSharpFunc<Tuple<RequestArticle, int>, NodeRenderFragment>[]
                {
                    ArticleRowFallback.Instance, new RowTitleRenderer(i18n), RowDetailRenderer.Instance, new AmountRenderer(hook), new DeleteCellRenderer(hook),
                };
                builder.AddAttribute(next, "HeaderContent", (RenderFragment)(tb => LanriNor.Client.Logistics.LoadingFragments.Sequence(headers, comp, tb, 0)));
                // Each row renders into its own RenderFragment, so its cells number from 0, and
                // each cell continues from the index returned by the cell before it.
                builder.AddAttribute(next + 1, "RowTemplate", (RenderFragment<Tuple<RequestArticle, int>>)(row => tb =>
                {
                    int i = 0;
                    foreach (var cell in cells)
                        i = cell.Invoke(row).Invoke(comp, tb, i);
                }));
                builder.CloseComponent();
                return next + 2;
            }
        }
    }
}
