/*
 * Checks, against a SQLite server, that the client's cost-centre types hook reads what the server
 * sends. The hook is polled until it reports loaded, and the list must then hold type 1 captioned
 * "Stock".
 */
using System;
using System.Threading.Tasks;
using Bunit;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Tests.Server;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using LanriNor.Tests.ClientShare;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using SmartBookerHooks = LanriNor.Client.Logistics.SmartBooker.Hooks;
using SmartBookerStores = LanriNor.Client.Logistics.SmartBooker.Stores;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// Faults the browser found in the logistics configuration widget and the smart booker, over the server on SQLite.
public class LogisticsConfigBrowserFaultTests : LogisticsContext
{
    [Fact]
    public async Task The_cost_centre_types_the_server_sends_are_read_by_the_cost_centre_form()
    {
        using var server = SqliteServer.Start();
        await Client(server);

        var types = Hooks_AppBasic.CostCenterTypesHook(Hook(), null);
        // Rereads the hook's value until it reports loaded; the IsType check below then fails on
        // any other state it ends in.
        await Waits.Poll(() => Task.FromResult(types.Value), x => x.IsLoaded);
        var loaded = Assert.IsType<LoadingState<FSharpList<LanriNor.Share.Logistics.CostCenterType>>.Loaded>(types.Value);
        Assert.Contains(loaded.Item, t => t.Number == 1 && t.Caption == "Stock");
    }
}
