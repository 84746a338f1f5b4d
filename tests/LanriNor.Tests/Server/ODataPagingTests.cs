/*
 * Builds a minimal EDM model and a request with a given query string. This lets ODataQueryOptions
 * be applied in memory, through the ControllerExtensions helpers, to 30 machines without a running
 * server.
 */
using System.Linq;
using LanriNor.Data;
using LanriNor.Server;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.OData.ModelBuilder;
using Xunit;

namespace LanriNor.Tests.Server;

/// OData query options applied to a query through ControllerExtensions, as every list endpoint does.
public class ODataPagingTests
{
   /// <summary>
   /// Numbers 1 to 30, with even numbers named "even", so 15 rows match the filter below.
   /// </summary>
   static readonly IQueryable<Machines> Rows =
      Enumerable.Range(1, 30).Select(i => new Machines { Nr = i, Name = i % 2 == 0 ? "even" : "odd" }).AsQueryable();

   static ODataQueryOptions<Machines> Options(string query)
   {
      var builder = new ODataModelBuilder();
      var machine = builder.EntitySet<Machines>("Machines").EntityType;
      machine.HasKey(m => m.Nr);
      machine.Property(m => m.Name);
      var http = new DefaultHttpContext();
      http.Request.QueryString = new QueryString(query);
      // Only Nr, as key, and Name are mapped, which is all the queries here use.
      return new ODataQueryOptions<Machines>(new ODataQueryContext(builder.GetEdmModel(), typeof(Machines), null), http.Request);
   }

   [Fact]
   public void Filter_count_and_page()
   {
      var result = ControllerExtensions.ApplyOData(Options("?$filter=Name eq 'even'&$orderby=Nr desc&$skip=2&$top=3&$count=true"), Rows);
      Assert.Equal(15, result.Count);
      // Even numbers in descending order are 30, 28, 26, and so on. Skipping 2 and taking 3 gives
      // 26, 24, 22, while Count stays 15 for all matches.
      Assert.Equal(new[] { 26, 24, 22 }, result.Value.Cast<Machines>().Select(m => m.Nr));
   }

   [Fact]
   public void Page_size_caps_and_single_misses()
   {
      // With no $top, the page size of 5 set through the callback caps the 30 rows at 5. A single
      // lookup that finds nothing gives a NotFoundResult.
      Assert.Equal(5, Options("").ApplyOData(Rows, c => c.PageSize = 5).Value.Cast<object>().Count());
      Assert.IsType<Microsoft.AspNetCore.Mvc.NotFoundResult>(Options("").ApplyODataSingle(Rows.Where(m => m.Nr == 99)));
   }
}
