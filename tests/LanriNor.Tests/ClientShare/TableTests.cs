/*
 * Checks two parts of the shared table code. Grid filter definitions must turn into the OData
 * filter text the server parses. The column-based render fragment must fill a MudTable with one
 * header per column and one cell per column and row. Both tests use the small Tool row type.
 */
using System;
using System.Collections.Generic;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.FSharp.Core;
using MudBlazor.Services;
using MudBlazor;
using System.Linq;
using Xunit;

namespace LanriNor.Tests.ClientShare;

public class TableTests
{
   public sealed class Tool
   {
      public string Name { get; set; }
      public int Nr { get; set; }
   }

   /// <summary>
   /// Builds one grid filter on a named Tool property; only the column's Field is set, and the
   /// property names in the expected text come from it.
   /// </summary>
   static IFilterDefinition<Tool> Filter(string field, string op, object value) =>
      new FilterDefinition<Tool> { Column = new Table.DynamicColumn<Tool> { Field = field }, Operator = op, Value = value };

   [Fact]
   public void Grid_filters_become_the_OData_filter_the_server_reads()
   {
      var state = new GridState<Tool>
      {
         FilterDefinitions = new List<IFilterDefinition<Tool>>
         {
            Filter("Name", FilterOperator.String.Contains, "O'Dr"),
            Filter("Nr", FilterOperator.Number.GreaterThan, 5),
            Filter("Nr", FilterOperator.Number.Equal, null),
            Filter("Name", FilterOperator.String.Empty, null),
         }
      };

      // Traced: the quote in O'Dr is doubled to O''Dr, then each quote is percent-encoded as %27.
      // The Equal-to-null filter adds nothing, Empty becomes a null-or-blank test, and the rest
      // are joined with "and".
      Assert.Equal("contains(Name, 'O%27%27Dr') and Nr gt 5 and (Name eq null or Name eq '')",
         Table.ToODataFilter<Tool, object>(state, null, null).ToQuery());
   }
   [Fact]
   public void A_table_shows_each_columns_header_and_its_cell_per_row()
   {
      using var ctx = new BunitContext();
      ctx.Services.AddMudServices();
      // Each fragment writes its text at the sequence number it is given and returns the next one,
      // which is how these fragments chain.
      NodeRenderFragment Text(string x) => (c, b, i) => { b.AddContent(i, x); return i + 1; };
      var columns = new[]
      {
         Tuple.Create(Text("Name"), FuncConvert.FromFunc<Tool, NodeRenderFragment>(t => Text(t.Name))),
         Tuple.Create(Text("Nr"), FuncConvert.FromFunc<Tool, NodeRenderFragment>(t => Text(t.Nr.ToString()))),
      };
      AttrRenderFragment items = (c, b, i) => { b.AddAttribute(i, "Items", new[] { new Tool { Name = "Drill", Nr = 7 } }); return i + 1; };

      var cut = ctx.Render<NodeHost>(p => p.Add(x => x.Node, (c, b, i) =>
      {
         b.OpenComponent<MudTable<Tool>>(i);
         // The columns and Items are written inside the open MudTable, starting one past the
         // component's own sequence number. The returned index is passed on so the numbering keeps
         // rising.
         int next = Table.WithColumns<Tool>(null, items, columns).Invoke(c, b, i + 1);
         b.CloseComponent();
         return next;
      }));

      Assert.Equal(new[] { "Name", "Nr" }, cut.FindAll("th").Select(x => x.TextContent.Trim()));
      Assert.Equal(new[] { "Drill", "7" }, cut.FindAll("td").Select(x => x.TextContent.Trim()));
   }
}
