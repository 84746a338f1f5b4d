/*
 * Tests the CSV download buttons from CsvFile against a real MudDataGrid rendered in a bUnit
 * context, reading the result from the recorded JS "downloadTextFile" calls. RenderGrid registers
 * the services and renders the grid; each test must call it before rendering a button, because the
 * button reads that grid's instance. The first test checks the header row and the quoting of the
 * cells. The second holds a load open to check cancelling across renders, then that a button built
 * with new inputs uses them.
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
   /// Disposes the bUnit context asynchronously through xUnit, which fits components with async
   /// disposal.
   /// </summary>
   async System.Threading.Tasks.Task IAsyncLifetime.DisposeAsync() => await DisposeAsync();

   public record Row(string Name, int Count);

   /// A grid of the rows with a Name and a Qty column, under a popover provider.
   IRenderedComponent<MudDataGrid<Row>> RenderGrid(params Row[] rows)
   {
      // Loose mode answers unplanned JS calls with defaults and still records them, so
      // downloadTextFile needs no setup.
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      Render<MudPopoverProvider>();
      return Render<MudDataGrid<Row>>(p => p
         .Add(x => x.Items, rows)
         .Add(x => x.Columns, b =>
         {
            // The first column has no Title, so its header comes from the property ("Name"); the
            // second is titled "Qty" although the property is Count.
            b.OpenComponent<PropertyColumn<Row, string>>(0);
            b.AddAttribute(1, "Property", (System.Linq.Expressions.Expression<System.Func<Row, string>>)(r => r.Name));
            b.CloseComponent();
            b.OpenComponent<PropertyColumn<Row, int>>(2);
            b.AddAttribute(3, "Property", (System.Linq.Expressions.Expression<System.Func<Row, int>>)(r => r.Count));
            b.AddAttribute(4, "Title", "Qty");
            b.CloseComponent();
         }));
   }

   [Fact]
   public void Download_button_saves_the_grids_filtered_rows_as_csv()
   {
      var grid = RenderGrid(new Row("Drill, 8mm", 3), new Row("Mill", 5));
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, CsvFile.DirectDownloadBtn(
         FuncConvert.FromFunc<Unit, FSharpOption<MudDataGrid<Row>>>(_ => FSharpOption<MudDataGrid<Row>>.Some(grid.Instance)),
         FSharpOption<string>.Some("tools.csv"), null, null, null)));

      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button")));
      cut.Find("button").Click();

      cut.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["downloadTextFile"]));
      var args = JSInterop.Invocations["downloadTextFile"].Single().Arguments;
      Assert.Equal("tools.csv", args[0]);
      // The expected text is "Name,Qty", then "Drill, 8mm" in quotes because it holds a comma,
      // then "Mill,5". The line ends are swapped for the platform's newline.
      Assert.Equal("Name,Qty\r\n\"Drill, 8mm\",3\r\nMill,5\r\n".Replace("\r\n", System.Environment.NewLine), args[1]);
   }

   /// A download running while the grid around the button renders again keeps its cancel button:
   /// the click cancels the load and no file is saved.
   [Fact]
   public void A_running_download_stays_cancellable_when_the_grid_renders_again()
   {
      var grid = RenderGrid(new Row("Mill", 5));
      // Captures the token the button hands to its loader, so the test can see whether the click
      // cancelled it.
      var token = new System.Threading.Tasks.TaskCompletionSource<System.Threading.CancellationToken>();
      var node = CsvFile.DownloadBtn(
         FuncConvert.FromFunc<System.Threading.CancellationToken, System.Threading.Tasks.Task<IEnumerable<Row>>>(async ct =>
         {
            token.TrySetResult(ct);
            // The load never finishes by itself; only cancelling the token ends it, so no file can
            // be produced.
            await System.Threading.Tasks.Task.Delay(System.Threading.Timeout.Infinite, ct);
            return new[] { new Row("Mill", 5) };
         }),
         FuncConvert.FromFunc<Unit, FSharpOption<MudDataGrid<Row>>>(_ => FSharpOption<MudDataGrid<Row>>.Some(grid.Instance)),
         FSharpOption<string>.Some("tools.csv"), null, null, null, null);
      var cut = Render<NodeHost>(p => p.Add(x => x.Node, node));
      cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("button")));
      cut.Find("button").Click();
      cut.WaitForAssertion(() => Assert.Contains("Common.BtnCancel", cut.Find("button").TextContent));

      // the grid renders again, handing the toolbar the same button
      cut.Render(p => p.Add(x => x.Node, node));

      cut.WaitForAssertion(() => Assert.Contains("Common.BtnCancel", cut.Find("button").TextContent));
      cut.Find("button").Click();
      // The loader has already run by now, because the cancel label only shows during a load, so
      // Result does not block.
      Assert.True(token.Task.Result.IsCancellationRequested);
      cut.WaitForAssertion(() => Assert.Contains("Common.BtnDownload", cut.Find("button").TextContent));
      // The cancelled load saved nothing; an empty list here means downloadTextFile was never
      // called.
      Assert.Empty(JSInterop.Invocations["downloadTextFile"]);

      // a button built anew with other inputs follows them
      cut.Render(p => p.Add(x => x.Node, CsvFile.DownloadBtn(
         FuncConvert.FromFunc<System.Threading.CancellationToken, System.Threading.Tasks.Task<IEnumerable<Row>>>(_ => System.Threading.Tasks.Task.FromResult<IEnumerable<Row>>(new[] { new Row("Tap", 2) })),
         FuncConvert.FromFunc<Unit, FSharpOption<MudDataGrid<Row>>>(_ => FSharpOption<MudDataGrid<Row>>.Some(grid.Instance)),
         FSharpOption<string>.Some("taps.csv"), null, null, null, null)));
      // The new loader completes at once, so one click leads straight to the download under the
      // new file name.
      cut.Find("button").Click();
      cut.WaitForAssertion(() => Assert.Single(JSInterop.Invocations["downloadTextFile"]));
      Assert.Equal("taps.csv", JSInterop.Invocations["downloadTextFile"].Single().Arguments[0]);
   }
}
