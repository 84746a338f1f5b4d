using System.Collections.Generic;
using LanriNor.Client.Share;
using MudBlazor;
using Xunit;

namespace LanriNor.Tests.ClientShare;

public class TableTests
{
   public sealed class Tool
   {
      public string Name { get; set; }
      public int Nr { get; set; }
   }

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

      Assert.Equal("contains(Name, 'O%27%27Dr') and Nr gt 5 and (Name eq null or Name eq '')",
         Table.ToODataFilter<Tool, object>(state, null, null).ToQuery());
   }
}
