using System;
using System.Linq;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// A request sent from the tool requestor reaches the notifications of a user who has them on.
public class ToolRequestNotificationTests : LogisticsContext
{
    [Fact]
    public async Task A_sent_tool_request_is_told_to_a_user_with_the_notification_on()
    {
        using var server = SqliteServer.Start();
        await Client(server);
        SignIn();
        var hook = Hook();
        Assert.True((await Hooks_Config.SaveGeneralUserConfig(hook, new GeneralUserConfig(new NotificationConfig(true)))).IsOk);

        await LanriNor.Client.Logistics.ToolRequestor.Hooks.SubmitRequest(hook);
        // As the client's main view does after sign-in (its queue takes the next check a minute later).
        LanriNor.Client.GeneralConfig.Hooks.UseToolRequestChecks(hook, FuncConvert.FromFunc<FSharpFunc<Unit, Task<Unit>>, Task<Unit>>(_ => Task.FromResult<Unit>(null)));

        var snackbar = Services.GetRequiredService<MudBlazor.ISnackbar>();
        await Waits.Poll(() => Task.FromResult(snackbar.ShownSnackbars.Any()), shown => shown);
        Assert.Equal("Settings.General.Notifications.NewToolRequest", Assert.Single(snackbar.ShownSnackbars).Message);
    }
}
