/*
 * Renders a MudDataGrid with two rows and two columns, clicks the CSV download button bound to
 * that grid, and inspects the JavaScript call it makes. The file name and CSV text reach the
 * browser through a downloadTextFile interop call, which bUnit's loose JSInterop records.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Tests.ClientShare;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Components;

/// The CSV download button under the grids (CsvFile, GridExport).
public class GridExportTests : BunitContext, IAsyncLifetime
{
   System.Threading.Tasks.Task IAsyncLifetime.InitializeAsync() => System.Threading.Tasks.Task.CompletedTask;
   /// <summary>
   /// Routes xUnit's async teardown to the bUnit context's async disposal.
   /// </summary>
   async System.Threading.Tasks.Task IAsyncLifetime.DisposeAsync() => await DisposeAsync();

   public record Row(string Name, int Count);

   [Fact]
   public void Download_button_saves_the_grids_filtered_rows_as_csv()
   {
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Render<MudPopoverProvider>();
      var grid = Render<MudDataGrid<Row>>(p => p
         .Add(x => x.Items, new[] { new Row("Drill, 8mm", 3), new Row("Mill", 5) })
         .Add(x => x.Columns, b =>
         {
            b.OpenComponent<PropertyColumn<Row, string>>(0);
            b.AddAttribute(1, "Property", (System.Linq.Expressions.Expression<System.Func<Row, string>>)(r => r.Name));
            b.CloseComponent();
            b.OpenComponent<PropertyColumn<Row, int>>(2);
            b.AddAttribute(3, "Property", (System.Linq.Expressions.Expression<System.Func<Row, int>>)(r => r.Count));
            // The Count column carries the title Qty; the Name column has no title and keeps its
            // property name as header.
            b.AddAttribute(4, "Title", "Qty");
            b.CloseComponent();
         }));
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, CsvFile.DirectDownloadBtn(
         FuncConvert.FromFunc<Unit, FSharpOption<MudDataGrid<Row>>>(_ => FSharpOption<MudDataGrid<Row>>.Some(grid.Instance)),
         FSharpOption<string>.Some("tools.csv"), null, null, null)));

      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button")));
      cut.Find("button").Click();

      cut.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["downloadTextFile"]));
      var args = JSInterop.Invocations["downloadTextFile"].Single().Arguments;
      Assert.Equal("tools.csv", args[0]);
      // The header row comes first, then one line per row. The value containing a comma is wrapped
      // in double quotes, the number is written bare, and lines end with the platform's newline.
      Assert.Equal("Name,Qty\r\n\"Drill, 8mm\",3\r\nMill,5\r\n".Replace("\r\n", System.Environment.NewLine), args[1]);
   }
}
