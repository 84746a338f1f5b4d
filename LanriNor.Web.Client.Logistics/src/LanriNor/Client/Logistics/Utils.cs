/*
 * Static helpers for a booking workflow that filter role-action transactions by site, derive the
 * distinct source and target cost centers from them, turn an assembly's tool parts into articles,
 * and resolve typed text into a cost-center step. The code uses F# collection and option types,
 * and F# None is represented as null, so every "== null" check here means None. getFromCostCenters
 * and getToCostCenters both start from the site filter built by getSiteAvailableTransactions. The
 * only shared state is the fixed cost center and the action predicates, all built once when the
 * type is initialized and never changed afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using Fun.Result;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;

namespace LanriNor.Client.Logistics
{
    namespace SmartBooker
    {
        using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record
        public static partial class Utils
        {
            /// <summary>
            /// Built once at type initialization, so every caller gets the same instance.
            /// </summary>
            public static CostCenter IFHCostCenter { get; } = new CostCenter(51101, -1, "Interner Fahrzeugbedarf (BDE)", -1);

            /// <summary>
            /// Filters lazily, so the test runs only when the result is enumerated.
            /// StartsWith(string) is case-sensitive and culture-sensitive, and an empty q matches
            /// every item.
            /// </summary>
            public static IEnumerable<string> filterStr(string q, IEnumerable<string> items)
            {
                return SeqModule.Filter(FSharpFunc<string, bool>.FromConverter(delegate (string x) { return x.StartsWith(q); }), items);
            }

            /// <summary>
            /// An Ok result becomes Some of its ODataResult. Any Error becomes None, and its error
            /// value is discarded.
            /// </summary>
            internal static FSharpOption<AppHttpClientExtensions.ODataResult<a>> ResultToOkOption<a, b>(FSharpResult<AppHttpClientExtensions.ODataResult<a>, b> xR)
            {
                return xR.IsOk ? FSharpOption<AppHttpClientExtensions.ODataResult<a>>.Some(xR.ResultValue) : null;
            }

            /// <summary>
            /// Takes the head of the wrapped OData list. None or an empty list (TailOrNull is null)
            /// gives None, and a list [a; b] gives Some a.
            /// </summary>
            static FSharpOption<a> getbury<a>(FSharpOption<AppHttpClientExtensions.ODataResult<a>> xO)
            {
                return xO == null ? null : (xO.Value.Value.TailOrNull == null ? null : FSharpOption<a>.Some(xO.Value.Value.Head));
            }

            /// <summary>
            /// Awaits the request before f sees the result, so any exception from the task reaches
            /// the caller unchanged.
            /// </summary>
            static async Task<FSharpOption<a>> queryFind<a, b>(Task<FSharpResult<AppHttpClientExtensions.ODataResult<a>, b>> data, FSharpFunc<FSharpResult<AppHttpClientExtensions.ODataResult<a>, b>, FSharpOption<a>> f)
            {
                return f.Invoke(await data);
            }

            /// <summary>
            /// Returns a reusable curried filter that keeps a transaction when either its source or
            /// its target account belongs to siteNr.
            /// </summary>
            public static FSharpFunc<FSharpList<RoleActionAccountDetail>, FSharpList<RoleActionAccountDetail>> getSiteAvailableTransactions(int siteNr)
            {
                FSharpFunc<RoleActionAccountDetail, bool> f = FSharpFunc<RoleActionAccountDetail, bool>.FromConverter((x => (x.accountFrom.SiteNr == siteNr || x.accountTo.SiteNr == siteNr)));

                return FSharpFunc<FSharpList<RoleActionAccountDetail>, FSharpList<RoleActionAccountDetail>>.FromConverter(list => ListModule.Filter(f, list));
            }

            /// <summary>
            /// After the site filter, keeps each source cost center once by Nr. DistinctBy keeps
            /// the first occurrence, so list order decides which record represents a given Nr.
            /// </summary>
            public static FSharpList<CostCenter> getFromCostCenters(FSharpList<RoleActionAccountDetail> transactions, int siteNr)
            {
                return ListModule.DistinctBy(FSharpFunc<CostCenter, int>.FromConverter((CostCenter x) => x.Nr), ListModule.Map(FSharpFunc<RoleActionAccountDetail, CostCenter>.FromConverter((RoleActionAccountDetail x) => x.accountFrom), getSiteAvailableTransactions(siteNr).Invoke(transactions)));
            }

            /// <summary>
            /// Keeps site transactions whose source Nr equals fromCostCenterNr, then returns their
            /// distinct targets. Because the site filter accepts a match on either side, a target
            /// here may belong to another site when the source is at siteNr.
            /// </summary>
            public static FSharpList<CostCenter> getToCostCenters(FSharpList<RoleActionAccountDetail> transactions, int siteNr, int fromCostCenterNr)
            {
                return ListModule.DistinctBy(FSharpFunc<CostCenter, int>.FromConverter((CostCenter x) => x.Nr), ListModule.Map(FSharpFunc<RoleActionAccountDetail, CostCenter>.FromConverter((RoleActionAccountDetail x) => x.accountTo), ListModule.Filter(FSharpFunc<RoleActionAccountDetail, bool>.FromConverter(delegate (RoleActionAccountDetail x) { return x.accountFrom.Nr == fromCostCenterNr; }), getSiteAvailableTransactions(siteNr).Invoke(transactions))));
            }

            /// <summary>
            /// Sorts tool parts by PosValue, and the stable sort keeps equal positions in input
            /// order. Each part then maps to an article that carries the assembly's NrValue as its
            /// position.
            /// </summary>
            public static FSharpList<Article> processAssemblyArticles(AssemblyArticle assembly)
            {
                return ListModule.Map(FSharpFunc<ToolPart, Article>.FromConverter(tp =>
                {
                    var article = PartArticle.create(tp.PartValue);

                    // Any quantity of zero or below becomes 1, so NbrValue 0 gives 1 and NbrValue
                    // 3 stays 3.
                    var qty = tp.NbrValue > 0 ? tp.NbrValue : 1;

                    var position = assembly.NrValue;

                    return new Article(article.part, qty, article.available, article.ordered, article.sitePart, FSharpOption<int>.Some(position), article.toolListIdent, article.jobName);
                }), ListModule.SortBy(FSharpFunc<ToolPart, int>.FromConverter(tp => tp.PosValue), assembly.ToolPartsValue));
            }

            /// <summary>
            /// Each predicate in this group fixes one code as the first argument of isAction and is
            /// created once, so invoking it allocates no new closure.
            /// </summary>
            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isMakePO { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(3, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isDelivery { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(4, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isIssue { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(1, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isReturn { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(2, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isTransfer { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(9, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isIncrease { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(5, _arg1));

            public static FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool> isDecrease { get; } = FSharpFunc<FSharpOption<RoleActionAccountDetail>, bool>.FromConverter(_arg1 => isAction(6, _arg1));


            /// <summary>
            /// Maps 1 to Choice2Of3, 2 to Choice3Of3 and every other value to Choice1Of3, so 0 and
            /// 3 both give Choice1Of3. int.MinValue wraps on the unchecked subtraction and also
            /// falls to the default case.
            /// </summary>
            public static FSharpChoice<Unit, Unit, Unit> ClassifyFromOne(int _arg1)
            {
                switch (_arg1 - 1)
                {
                    case 0:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice2Of3(null);

                    case 1:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice3Of3(null);

                    default:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice1Of3(null);
                }
            }

            /// <summary>
            /// Same three-way split shifted by one: 2 gives Choice2Of3, 3 gives Choice3Of3 and
            /// anything else gives Choice1Of3.
            /// </summary>
            public static FSharpChoice<Unit, Unit, Unit> ClassifyFromTwo(int _arg1)
            {
                switch (_arg1 - 2)
                {
                    case 0:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice2Of3(null);

                    case 1:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice3Of3(null);

                    default:
                        return FSharpChoice<Unit, Unit, Unit>.NewChoice1Of3(null);
                }
            }

            /// <summary>
            /// For a transfer, availability comes from the site part and is 0 when the article has
            /// none. Every other action uses the article's own available count.
            /// </summary>
            public static int getArticleAvailable(FSharpOption<RoleActionAccountDetail> transaction, Article article)
            {
                if (isTransfer.Invoke(transaction))
                {
                    var a = article.sitePart == null ? null : FSharpOption<int>.Some(article.sitePart.Value.AvailableValue);

                    return a == null ? 0 : a.Value;
                }
                else
                {
                    return article.available;
                }
            }

            /// <summary>
            /// Returns the first article whose part Id matches, or None when no article matches.
            /// </summary>
            public static FSharpOption<Article> getArticleByPartId(FSharpList<Article> articles, int id)
            {
                return ListModule.TryFind(FSharpFunc<Article, bool>.FromConverter(x => x.part.Id == id), articles);
            }

            /// <summary>
            /// Splits off the articles whose wearPart is 2, the only value that ClassifyFromOne
            /// maps to Choice3Of3.
            /// </summary>
            public static FSharpOption<Tuple<FSharpList<Article>, FSharpList<Article>>> PartitionArticles(FSharpList<Article> parts)
            {
                var pA = ListModule.Partition(FSharpFunc<Article, bool>.FromConverter(x => ClassifyFromOne(x.part.wearPart) is FSharpChoice<Unit, Unit, Unit>.Choice3Of3), parts);

                var a = pA.Item1;
                var b = pA.Item2;

                // Returns None whenever no article matches, even if parts is not empty. wearPart
                // values [2; 1; 0] give Some([first], [second; third]).
                return a.TailOrNull == null ? null : FSharpOption<Tuple<FSharpList<Article>, FSharpList<Article>>>.Some(new Tuple<FSharpList<Article>, FSharpList<Article>>(a, b));
            }
          
            /// <summary>
            /// Uses the caption of the first cost center with this Nr. When none matches, the
            /// result is the literal text "None" rather than null.
            /// </summary>
            public static string getCostCenterCaption(int nr, FSharpList<CostCenter> costcenters)
            {
                var a = ListModule.TryPick(FSharpFunc<CostCenter, FSharpOption<string>>.FromConverter((CostCenter x) => x.Nr == nr ? FSharpOption<string>.Some(x.Caption) : null), costcenters);

                return a == null ? "None" : a.Value;
            }

            /// <summary>
            /// Accepts a case-insensitive prefix match only when it is unique. Zero matches or two
            /// or more give None, so "lag" against "Lager A" and "Lager B" finds nothing.
            /// </summary>
            internal static FSharpOption<CostCenter> FindSingleCostCenter(IEnumerable<CostCenter> costCenters, string q, Unit unitVar0)
            {
                var a = Microsoft.FSharp.Collections.SeqModule.ToList(Microsoft.FSharp.Collections.SeqModule.Filter(FSharpFunc<CostCenter, bool>.FromConverter(x => x.Caption.StartsWith(q, StringComparison.OrdinalIgnoreCase)), costCenters));
               
                if (a.TailOrNull != null)
                {
                    if (a.TailOrNull.TailOrNull == null)
                    {
                        var b = a.HeadOrDefault;

                        return FSharpOption<CostCenter>.Some(b);
                    }

                    return null;
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Resolves typed text to Ready when it names exactly one cost center, and otherwise
            /// leaves the step in Editing with the text as typed. Every step gets a fresh
            /// Random.Shared number.
            /// </summary>
            public static Step<string, CostCenter> makeCostCenterStep(string q, IEnumerable<CostCenter> costCenters)
            {

                // Null and empty input both take the Choice1Of2 branch and return an Editing step
                // with the original q.
                var xA = string.IsNullOrEmpty(q) ? FSharpChoice<Unit, string>.NewChoice1Of2(null) : FSharpChoice<Unit, string>.NewChoice2Of2(q);

                if (!(xA is FSharpChoice<Unit, string>.Choice2Of2))
                {
                    return Step<string, CostCenter>.NewEditing(q, Random.Shared.Next());
                }

                var s = ((FSharpChoice<Unit, string>.Choice2Of2)xA).Item;

                // An exact case-insensitive caption match wins first, and the first such item in
                // sequence order is taken. The unique-prefix search runs only when no exact match
                // exists.
                var xB = Microsoft.FSharp.Collections.SeqModule.TryFind(FSharpFunc<CostCenter, bool>.FromConverter(x => x.Caption.Equals(s, StringComparison.OrdinalIgnoreCase)), costCenters) ?? FindSingleCostCenter(costCenters, s, null);
               
               
                if (xB == null)
                {
                    return Step<string, CostCenter>.NewEditing(s, Random.Shared.Next());
                }
                else
                {
                    var x = xB.Value;

                    // The step shows the stored caption, so typing "lager a" yields "Lager A".
                    return Step<string, CostCenter>.NewReady(x.Caption, x, Random.Shared.Next());
                }
            }

            /// <summary>
            /// These are const fields, so their values are compiled into every assembly that
            /// references them, and changing one requires rebuilding those callers.
            /// </summary>
            public static class CommandStr
            {
                public const string Book = "book";

                public const string IFH = "ifh";

                public const string Cancel = "cancel";

                public const string Logout = "log out";

                public const string FreshRestart = "fresh restart";

                public const string Quality = "pcs";
            }
        }
    }
}
