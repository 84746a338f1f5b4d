using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using LanriNor.Data;
using Microsoft.FSharp.Collections;
using Microsoft.OData.Edm;
using Microsoft.OData.ModelBuilder;
using Microsoft.OData.UriParser;
using Xunit;
using static Fun.OData.Query.DslCE.Internal;

namespace LanriNor.Tests.Stubs;

/// <summary>
/// The client writes its OData queries with the Fun.OData.Query builders; the server reads them
/// with Microsoft.AspNetCore.OData. The text must parse there into the same filter and paging.
/// </summary>
public class ODataQueryTests
{
   private static IEdmModel Model()
   {
      var builder = new ODataConventionModelBuilder();
      builder.EntitySet<Actions>("Actions").EntityType.HasKey(x => x.Nr);
      builder.EntityType<Accounts>().HasKey(x => x.Nr);
      return builder.GetEdmModel();
   }

   private record AccountView(int Nr, string Caption, int SiteNr);

   /// <summary>"Prop op value" of each comparison, left to right, and the and/or tree around them.</summary>
   private static string Describe(SingleValueNode node) => node switch
   {
      BinaryOperatorNode b when b.OperatorKind is BinaryOperatorKind.And or BinaryOperatorKind.Or =>
         $"({Describe(b.Left)} {b.OperatorKind} {Describe(b.Right)})",
      BinaryOperatorNode b => $"{Describe(b.Left)} {b.OperatorKind} {Describe(b.Right)}",
      ConvertNode c => Describe(c.Source),
      SingleValuePropertyAccessNode p => p.Source is SingleNavigationNode n ? $"{n.NavigationProperty.Name}/{p.Property.Name}" : p.Property.Name,
      ConstantNode k => k.LiteralText,
      _ => node.Kind.ToString(),
   };

   [Fact]
   public void Builder_query_text_parses_into_the_same_filter_and_paging()
   {
      // As the smart booker's history builds it: action types excluded with "and", then the
      // site as sender or receiver in an "or" group appended only when it wrote something.
      var and = new OdataAndQuery<object>();
      string filter = and.Run(new FilterCombinator(sb =>
      {
         var excluded = and.NE(and.NE(emptyFilterCombinator, "ActionTypeNr", 3), "ActionTypeNr", 4);
         var or = new ODataOrFilterBuilder<object>();
         var site = new ODataFilterContext<object>(or.Operator, new FilterCombinator(s =>
            or.EQ(or.EQ(emptyFilterCombinator, "AccountNrFromNavigation/SiteNr", 5), "AccountNrToNavigation/SiteNr", 5).Invoke(s)));
         StringBuilder result = excluded.Invoke(sb);
         string group = site.ToQuery();
         return string.IsNullOrEmpty(group) ? result : result.Append(and.Operator).Append("(").Append(group).Append(")");
      }));
      var expand = Query.NewExpandEx(ListModule.OfSeq(new[]
      {
         Tuple.Create("AccountNrFromNavigation", ListModule.OfSeq(new[] { Query.NewSelectType(typeof(AccountView)) })),
      }));
      var queries = ListModule.OfSeq(new[] { expand, Query.NewFilter(filter), Query.NewOrderBy("DateStart desc"), Query.NewTake(20), Query.NewSkip(40), Query.Count });
      string text = new ODataQueryContext<Actions>(queries).ToQuery();

      // The server sees the query string decoded, one option per "&".
      var options = text.Split('&').Select(o => o.Split('=', 2)).ToDictionary(o => o[0], o => Uri.UnescapeDataString(o[1]));
      var model = Model();
      var parser = new ODataQueryOptionParser(model, model.FindDeclaredType("LanriNor.Data.Actions") as IEdmEntityType,
         model.EntityContainer.FindEntitySet("Actions"), options);

      Assert.Equal("((ActionTypeNr NotEqual 3 And ActionTypeNr NotEqual 4) And (AccountNrFromNavigation/SiteNr Equal 5 Or AccountNrToNavigation/SiteNr Equal 5))",
         Describe(parser.ParseFilter().Expression));
      Assert.Equal((20L, 40L, true), (parser.ParseTop(), parser.ParseSkip(), parser.ParseCount()));
      var order = parser.ParseOrderBy();
      Assert.Equal(("DateStart", OrderByDirection.Descending), (Describe(order.Expression), order.Direction));
      var expanded = Assert.Single(parser.ParseSelectAndExpand().SelectedItems.OfType<ExpandedNavigationSelectItem>());
      Assert.Equal(new[] { "Nr", "Caption", "SiteNr" },
         expanded.SelectAndExpand.SelectedItems.OfType<PathSelectItem>().Select(p => p.SelectedPath.FirstSegment.Identifier));
   }
}
