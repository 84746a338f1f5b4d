/*
 * Drives a MudDataGrid through the data grid context. A local loader pages thirty in-memory rows,
 * the context records paging and an extra filter in its State, and Reset clears them. The grid
 * reference reaches the context through a ChangeableValue filled by a reference capture, so the
 * context can reach the grid only after the first render.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using Xunit;

namespace LanriNor.Tests.Components;

/// The data grid context the tables of the tool, part, job and logistics pages load through.
public class DataGridContextTests : BunitContext, IAsyncLifetime
{
   public sealed class Row
   {
      public string Name { get; set; }
   }

   Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;

   /// <summary>
   /// Routes xUnit's async teardown to the bUnit context's own async disposal.
   /// </summary>
   Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

   [Fact]
   public void The_loader_fills_the_grid_keeps_its_state_and_reset_starts_over()
   {
      // Loose mode lets MudBlazor's JavaScript calls go through without setups.
      JSInterop.Mode = JSRuntimeMode.Loose;
      Services.AddMudServices();
      Services.AddFunBlazorWasm();
      var rows = Enumerable.Range(1, 30).Select(i => new Row { Name = $"T{i}" }).ToArray();
      // The extra filter is held outside the context; the reset callback below blanks it.
      var filter = new ChangeableValue<string>("drill");
      var grid = new ChangeableValue<FSharpOption<MudDataGrid<Row>>>(null);
      DataGridExtensions.DataGridContext<Row, string> context = null;
      FSharpFunc<IComponentHook, Task<NodeRenderFragment>> renderFn = FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(hook =>
      {
         // The arguments that matter here are the key "rows", the grid getter, the extra filter,
         // the reset callback and a page size of 10; the nulls are F# None.
         context = DataGridExtensions.CreateDataGridContext<Row, string>(hook, "rows", FSharpFunc<Unit, FSharpOption<MudDataGrid<Row>>>.FromConverter(_ => grid.Value),
            null, FSharpOption<ChangeableValue<string>>.Some(filter), FSharpOption<FSharpFunc<Unit, Unit>>.Some(FSharpFunc<Unit, Unit>.FromConverter(_ => { filter.Value = ""; return null; })),
            null, FSharpOption<int>.Some(10), null, null, null, null, null, null, null, null);
         // Copies this render's context into a local, because the outer variable is reassigned on
         // every render and the loader must keep the context it was built with.
         var ctx = context;
         Func<GridState<Row>, Task<GridData<Row>>> serverData = _ => ctx.loadData.Invoke(FSharpFunc<DataGridExtensions.DataGridContext<Row, string>, Task<GridData<Row>>>.FromConverter(c =>
         {
            var state = c.getMudGridState.Invoke(null);
            // Pages by the grid's current state: page 0 gives T1 to T10 and page 1 gives T11 to
            // T20. TotalItems of 30 tells the pager that more pages exist.
            return Task.FromResult(new GridData<Row> { Items = rows.Skip(state.Page * state.PageSize).Take(state.PageSize), TotalItems = rows.Length });
         }));
         AttrRenderFragment attrs = (c, b, i) =>
         {
            b.AddAttribute(i, "ServerData", serverData);
            b.AddAttribute(i + 1, "Columns", (RenderFragment)(cb =>
            {
               cb.OpenComponent<PropertyColumn<Row, string>>(0);
               cb.AddAttribute(1, "Property", (Expression<Func<Row, string>>)(r => r.Name));
               cb.CloseComponent();
            }));
            // Two attributes were written, so the next free sequence number is i + 2.
            return i + 2;
         };
         // Combines these attributes with the context's own grid attributes and returns a fragment
         // that reports the next free number.
         AttrRenderFragment gridAttrs = DataGridExtensions.BuildDataGrid(null, attrs, hook, ctx, null);
         return Task.FromResult<NodeRenderFragment>((c, b, i) =>
         {
            b.OpenComponent<MudDataGrid<Row>>(i);
            int n = gridAttrs.Invoke(c, b, i + 1);
            // The reference capture takes the number the attributes left free and fills the grid
            // ChangeableValue that the context's getter reads.
            b.AddComponentReferenceCapture(n, o => grid.Value = FSharpOption<MudDataGrid<Row>>.Some((MudDataGrid<Row>)o));
            b.CloseComponent();
            return n + 1;
         });
      });

      Render<MudPopoverProvider>();
      var cut = Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, renderFn));

      // Only the first page of ten rows shows at first.
      cut.WaitForAssertion(() => Assert.Contains("T10", cut.Markup));
      Assert.DoesNotContain("T11", cut.Markup);
      // Moving to the next page makes the grid load again through the context.
      cut.InvokeAsync(() => grid.Value.Value.NavigateTo(Page.Next));
      cut.WaitForAssertion(() => Assert.Contains("T11", cut.Markup));
      Assert.Equal(1, context.State.Page);
      Assert.Equal(10, context.State.PageSize);
      Assert.Equal("drill", context.State.ExtraFilter.Value);
      var key = context.gridRefreshKey.GetValue(AdaptiveToken.Top);

      // Reset runs the reset callback, returns to page 0, drops the extra filter and changes the
      // refresh key.
      context.Reset();

      Assert.Equal("", filter.Value);
      Assert.Equal(0, context.State.Page);
      Assert.Null(context.State.ExtraFilter);
      Assert.NotEqual(key, context.gridRefreshKey.GetValue(AdaptiveToken.Top));
   }
}
