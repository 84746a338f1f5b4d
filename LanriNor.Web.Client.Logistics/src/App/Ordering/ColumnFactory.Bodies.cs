/*
 * Builds the site minimum-stock grid's data and cells. LoadGridData turns the grid's sort, filter
 * and page state into an OData query, asks the logistics api for the site's parts under their
 * minimum stock, and wraps the answer as GridData. The same loader serves two callers: the paged
 * grid, and SiteDataLoader's unpaged read of every row. PartRowRenderer and the two cell captures
 * render each row's part picture, buttons and dates, with DateText shared by both date cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Part;
using LanriNor.Client.Logistics.Analysis;
using LanriNor.Client.Share;
using LanriNor.Share.Tool;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static AppHttpClientExtensions;
using static LanriNor.Client.Components.DataGridExtensions;

// The site minimum-stock grid's lost bodies (ColumnFactory's loader, called as LoadGridData by
// LoadGridDataInvoker, and the closures that kept their fields but not their Invoke), written from
// their fields, callers and the closures beside them.
namespace App.Ordering
{
    internal static partial class ColumnFactory
    {
        /// <summary>
        /// The site's parts under their minimum stock, with their part and how far they are under
        /// it (StocUnderMin, computed by the server): filtered and sorted as the grid is; one page of it when paginated, else all of it (the CSV download).
        /// </summary>
        internal static async Task<GridData<TItem>> LoadGridData<TContext, TItem>(int siteNr, LogisticsApi logisticsApi, DataGridContext<SitePartMinStockBrief, object> dataGrid, bool paginated, FSharpOption<CancellationToken> cancellationToken, DataGridContext<SitePartMinStockBrief, TContext> context)
        {
            GridState<SitePartMinStockBrief> state = context.getMudGridState.Invoke(null);
            // Each sort's dotted path becomes an OData slash path and descending sorts get "
            // desc", so sorts on "A.B" descending and "C" ascending give "A/B desc,C"; with no
            // sorts the order falls back to PartId.
            string orderBy = string.Join(",", state.SortDefinitions.Select(s => s.SortBy.Replace('.', '/') + (s.Descending ? " desc" : "")));
            // The compute adds the server-side StocUnderMin field, the expand brings each row's
            // Part along, and the filter is taken from the same grid state as the sort.
            var queries = new List<Query>
            {
                Query.NewCompute(SitePartMinStockBrief.StocUnderMinFieldCompute),
                Query.NewSelectType(typeof(SitePartMinStockBrief)),
                Query.NewExpandEx(ListModule.OfArray(new[] { Tuple.Create("Part", FSharpList<Query>.Empty) })),
                Query.NewFilter(LanriNor.Client.Share.Table.ToODataFilter<SitePartMinStockBrief, object>(state, null, null).ToQuery()),
                Query.NewOrderBy(string.IsNullOrEmpty(orderBy) ? "PartId" : orderBy),
            };
            // Unpaged reads carry no skip or take, so they return every row the filter selects.
            if (paginated)
            {
                // Page 2 with a page size of 25 skips 50 rows and takes the next 25.
                queries.Add(Query.NewSkip(state.Page * state.PageSize));
                queries.Add(Query.NewTake(state.PageSize));
            }
            // The flag passed here is the inverse of paginated, so it differs between the grid's
            // paged read and the full read.
            FSharpResult<ODataResult<TItem>, HttpError> result = await logisticsApi.GetSitePartsUnderMinStock<TItem>(siteNr,
                FSharpOption<ODataQueryContext<TItem>>.Some(new ODataQueryContext<TItem>(ListModule.OfSeq(queries))), FSharpOption<bool>.Some(!paginated), null, cancellationToken);
            // A failed request gives an empty grid with a total of zero instead of throwing, so
            // the grid and the full read both show no rows.
            if (result.IsError)
                return new GridData<TItem> { Items = Array.Empty<TItem>(), TotalItems = 0 };
            ODataResult<TItem> rows = result.ResultValue;
            // The server's count is used when it sends one; otherwise the total is just the number
            // of rows in this answer.
            return new GridData<TItem> { Items = rows.Value, TotalItems = rows.Count != null ? rows.Count.Value : rows.Value.Length };
        }

        internal sealed partial class SiteDataLoader
        {
            /// <summary>All the rows the grid's filters select (the CSV download's rows).</summary>
            public override async Task<IEnumerable<object>> Invoke(CancellationToken cancellationToken)
            {
                // The grid is passed as both the grid and its context, and paginated is false, so
                // this reads all filtered rows rather than one page.
                GridData<SitePartMinStockBrief> rows = await LoadGridData<object, SitePartMinStockBrief>(siteNr, logisticsApi, dataGrid, false, FSharpOption<CancellationToken>.Some(cancellationToken), dataGrid);
                return rows.Items;
            }
        }

        internal sealed partial class PartRowRenderer
        {
            /// <summary>The row's part picture, its detail button and its 3D shape.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; ");
                // The query after "?" is derived from the part's modified date, or from no date
                // when the part has none.
                string url = $"/api/v1/Parts/{row.Id}/Image?{SYS.cacheByOptionDate(row.Umdate.HasValue ? FSharpOption<DateTime>.Some(row.Umdate.Value) : null)}";
                // Each fragment returns the next free sequence slot and the following one starts
                // there, so the three children never share a slot.
                int next = Photo.Viewer(url, 40, 40, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null).Invoke(comp, builder, index + 2);
                next = PartDetail.Btn(FSharpOption<int>.Some(row.Id), null, FSharpOption<Size>.Some(Size.Small), null, null, null, FSharpOption<bool>.Some(true)).Invoke(comp, builder, next);
                next = coreComp.STLDialogBtn($"/api/v1/Parts/{row.Id}/STL", null, null, FSharpOption<Size>.Some(Size.Small), FSharpOption<string>.Some(row.Descript)).Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        /// <summary>
        /// A date renders as "yyyy-MM-dd HH:mm:ss", and a missing date renders as an empty cell.
        /// </summary>
        internal static string DateText(DateTime? date) => date.HasValue ? date.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";

        internal sealed partial class CellTemplateCapture
        {
            /// <summary>The part's inserted date.</summary>
            internal RenderFragment Invoke(CellContext<SitePartMinStockBrief> x) =>
                new RenderFragment(new OptionalComponentRenderer(new NodeRenderFragment(new ContentRenderer(DateText(x.Item.partBrief.Gdate)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }

        internal sealed partial class ModifiedCellHolder
        {
            /// <summary>The part's modified date.</summary>
            internal RenderFragment Invoke(CellContext<SitePartMinStockBrief> x) =>
                new RenderFragment(new OptionalComponentRenderer(new NodeRenderFragment(new ContentRenderer(DateText(x.Item.partBrief.Umdate)).Invoke), FSharpOption<IComponent>.Some(Operators.DefaultArg(comp, null))).Invoke);
        }
    }
}
