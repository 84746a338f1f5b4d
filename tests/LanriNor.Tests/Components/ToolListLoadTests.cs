/*
 * Drives the tool-list loading hook directly, without showing a table. A DIComponent runs a render
 * function that sets the search filter, builds a data grid context and starts the load, keeping
 * the load task and the hook for the checks. The fragment it returns renders nothing, so only the
 * loaded page matters. Each case starts its own server and checks the total, whether TL-1000 is
 * among the items, and that the loaded numbers reached the hook's stored numbers.
 */
using System.Linq;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Components.ToolList;
using LanriNor.Share.Tool;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Tests.Client;
using Xunit;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
using ToolListHooks = LanriNor.Client.Components.ToolList.Hooks;

namespace LanriNor.Tests.Components;

/// The tool-list table loads its page of lists from the server under the page's search filter.
public class ToolListLoadTests : BunitContext
{
   /// <summary>
   /// Each row gives a search text and how many lists it should find; zero must come back as an
   /// empty page.
   /// </summary>
   [Theory]
   [InlineData("Housing", 1)]
   [InlineData("O1000 other", 1)]
   [InlineData("Nothing-like-this", 0)]
   public async Task The_search_words_pick_the_lists_and_their_numbers_go_to_the_store(string search, int found)
   {
      using var factory = SqliteServer.Start();
      ClientStart.AddServices(this, await SqliteServer.LoggedIn(factory));
      Task<GridData<ToolListBrief>> load = null;
      IComponentHook theHook = null;
      var renderFn = FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(hook =>
      {
         theHook = hook;
         // The filter is set before the context and the load are created, so the load runs under
         // this search text.
         ToolListHooks.GetToolListFilter(hook).Value = new ToolListFilter(FSharpOption<string>.Some(search), null, null);
         var context = DataGridExtensions.CreateDataGridContext<ToolListBrief, ToolListFilter>(hook, "toollists-table", FSharpFunc<Unit, FSharpOption<MudDataGrid<ToolListBrief>>>.FromConverter(_ => null),
            null, null, null, null, FSharpOption<int>.Some(25), null, null, null, null, null, null, null, null);
         load = ToolListHooks.grt(hook, context, FSharpOption<bool>.Some(false), null, null);
         return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
      });

      Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, renderFn));
      // Render has run the render function, so load is set by the time it is awaited here.
      var page = await load;

      Assert.Equal(found, page.TotalItems);
      Assert.Equal(found, page.Items.Count(l => l.Ident == "TL-1000"));
      // The numbers stored in the hook follow the page's items in the same order.
      Assert.Equal(page.Items.Select(l => l.Nr), ToolListHooks.GetToolListNrs(theHook).Value);
   }
}
