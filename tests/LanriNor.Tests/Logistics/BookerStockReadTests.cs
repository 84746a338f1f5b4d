using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Bunit;
using LanriNor.Data;
using LanriNor.Tests.ClientShare;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Hooks_Command = LanriNor.Client.Logistics.SmartBooker.Hooks_Command;
using Stores = LanriNor.Client.Logistics.SmartBooker.Stores;

namespace LanriNor.Tests.Logistics;

/// The smart booker's stock read.
public class BookerStockReadTests : LogisticsContext
{
    static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

    /// The server holds the stock read of the first scan alone (partIds=1) until it is let go.
    sealed class HoldFirstRead : Microsoft.AspNetCore.Hosting.IStartupFilter
    {
        public readonly TaskCompletionSource Held = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public readonly TaskCompletionSource Release = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
        {
            app.Use(async (ctx, go) =>
            {
                if (ctx.Request.Path.Value.EndsWith("/Available") && ctx.Request.Query["partIds"].ToString() == "1")
                {
                    Held.TrySetResult();
                    await Release.Task.WaitAsync(TimeSpan.FromSeconds(60));
                }
                await go();
            });
            next(app);
        };
    }

    // 101 and 102 scanned quickly: the read after 101 answers after the read after 102. Its answer
    // knows nothing of 102, which kept what the later read gave it (in Chromium 102 showed 0 of 5
    // and `book` booked a correction first).
    [Fact]
    public async Task An_older_stock_read_leaves_a_part_it_did_not_ask_for()
    {
        var hold = new HoldFirstRead();
        using var seeded = Server.SqliteServer.Start();
        using var server = seeded.WithWebHostBuilder(b => b.ConfigureServices(s => s.AddSingleton<Microsoft.AspNetCore.Hosting.IStartupFilter>(hold)));
        var (client, hook) = await SignedIn(server);
        var Of = await ConfigureSite(client, hook);
        var booker = Render<NodeHost>(p => p.Add(x => x.Node, LanriNor.Client.Logistics.Widgets.smartBookerWidget(new LanriNor.Client.Components.WidgetViewProp(""))));
        booker.WaitForAssertion(() => Assert.Contains("Common.From", booker.Markup), Wait);
        // (set again until the scan page shows: steps set while the booker still starts are reset by its start)
        for (int i = 0; i < 20 && !booker.Markup.Contains("Widgets.Logistics.Command"); i++, await Task.Delay(1000))
            await booker.InvokeAsync(() => SetSteps(hook, Of, 2, true));
        booker.WaitForAssertion(() => Assert.Contains("Widgets.Logistics.Command", booker.Markup), Wait);

        await booker.InvokeAsync(() => Hooks_Command.HandleInput(hook, "101"));
        await hold.Held.Task.WaitAsync(Wait);
        await booker.InvokeAsync(() => Hooks_Command.HandleInput(hook, "102"));
        int Available(int partId) => Stores.ArticlesStore(hook).Value.Where(a => a.Part.Id == partId).Select(a => a.Available).DefaultIfEmpty(-1).First();
        booker.WaitForAssertion(() => Assert.Equal((5, 5), (Available(1), Available(2))), Wait);

        // The held read finds part 1 changed meanwhile, so its answer shows when it has come.
        using (var scope = server.Services.CreateScope())
        {
            var db = scope.ServiceProvider.GetRequiredService<WTDataContext>();
            db.SiteParts.Single(s => s.PartId == 1 && s.SiteNr == 1).Available = 7;
            db.SaveChanges();
        }
        hold.Release.SetResult();
        booker.WaitForAssertion(() => Assert.Equal(7, Available(1)), Wait);
        Assert.Equal(5, Available(2));
    }
}
