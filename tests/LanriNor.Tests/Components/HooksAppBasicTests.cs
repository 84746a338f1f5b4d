/*
 * Renders two components that each call the cost-centre hook against the signed-in SQLite test
 * server. The second must get the very same ChangeableValue as the first, already loaded.
 */
using System;
using System.Threading.Tasks;
using Bunit;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Logistics;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Tests.Client;
using Xunit;

namespace LanriNor.Tests.Components;

/// The lookup hooks load their list once per scope from the server and keep it in the share store.
public class HooksAppBasicTests : BunitContext
{
   [Fact]
   public async Task Cost_centres_load_from_the_server_once_and_later_hooks_get_the_same_list()
   {
      using var factory = SqliteServer.Start();
      var client = await SqliteServer.LoggedIn(factory);
      ClientStart.AddServices(this, client);
      // One slot per rendered component; renders counts calls of the render function to pick the
      // slot.
      var loaded = new ChangeableValue<LoadingState<FSharpList<CostCenter>>>[2];
      int renders = 0;
      FSharpFunc<IComponentHook, Task<NodeRenderFragment>> renderFn = FSharpFunc<IComponentHook, Task<NodeRenderFragment>>.FromConverter(hook =>
      {
         loaded[renders++] = Hooks_AppBasic.CostCentersHook(hook, null);
         return Task.FromResult<NodeRenderFragment>((c, b, i) => i);
      });

      Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, renderFn));
      await WaitForLoaded(loaded[0]);
      // Rendered only after the first load has finished, so the second hook must find the loaded
      // list in the share store.
      Render<DIComponent<IComponentHook>>(p => p.Add(x => x.RenderFn, renderFn));

      var costCenters = Assert.IsType<LoadingState<FSharpList<CostCenter>>.Loaded>(loaded[1].Value).Item;
      Assert.Same(loaded[0], loaded[1]);
      Assert.NotEmpty(costCenters);
   }

   static async Task WaitForLoaded<T>(ChangeableValue<LoadingState<T>> value)
   {
      // Polls the value until its case is Loaded.
      await Waits.Poll(() => Task.FromResult(value.Value), x => x is LoadingState<T>.Loaded);
   }
}
