// The Invoke bodies of two RenderHelpers closures (tool list quick search) that the first commit
// lost, written from their fields and from the filter closures beside them.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Client.Share;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static LanriNor.Client.Components.ToolList.QuickSearchModule;

namespace RenderFragments {
    internal static partial class RenderHelpers {
        /// <summary>The tool list queries: the one filter clause, and a page of rows.</summary>
        private static FSharpOption<FSharpList<Query>> ToolListQuery(Internal.FilterCombinator filter, int take) =>
            FSharpOption<FSharpList<Query>>.Some(ListModule.OfArray(new[] {
                Query.NewFilter(new OdataAndQuery<ToolListBrief>().Run(filter)),
                Query.NewTake(take)
            }));

        internal sealed partial class LoadToolListAfterRender {
            /// <summary>
            /// The given tool list number is looked up once and becomes the selection; no number or
            /// no such list leaves it empty.
            /// </summary>
            public override async Task Invoke(Unit unitVar0) {
                if (toolListNr == null)
                    return;
                var filter = new Internal.FilterCombinator(new NumericFilterWriter(toolListNr.Value, new ODataAndFilterBuilder<ToolListBrief>()).Invoke);
                var result =
                    await toolApi.GetToolLists<ToolListBrief>(ToolListQuery(filter, 1), null, null);
                if (result.IsOk && !result.ResultValue.Value.IsEmpty)
                    TransactionModule.transact(new SetSelectedToolAction(selectedToolList, FSharpOption<ToolListBrief>.Some(result.ResultValue.Value.Head)));
            }
        }

        internal sealed partial class SearchToolsFunc {
            /// <summary>The tool lists whose identity contains the typed text; none on an error.</summary>
            public override async Task<IEnumerable<ToolListBrief>> Invoke(string str) {
                var filter = new Internal.FilterCombinator(new ContainsFilter(str, new ODataAndFilterBuilder<ToolListBrief>()).Invoke);
                var result =
                    await toolApi.GetToolLists<ToolListBrief>(ToolListQuery(filter, 20), null, null);
                return result.IsOk ? result.ResultValue.Value : Enumerable.Empty<ToolListBrief>();
            }
        }
    }
}
