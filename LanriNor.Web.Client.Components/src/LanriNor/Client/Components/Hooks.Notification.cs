using Fun.Blazor;
using LanriNor.Client.Share;
using Microsoft.Extensions.DependencyInjection;

namespace LanriNor.Client.Components;

public static partial class Hooks
{
    /// <summary>Shows the message as an error in the snackbar.</summary>
    public static void notification(IComponentHook hook, string msg) =>
        hook.ServiceProvider.GetRequiredService<Notification>().DisplayError(msg, null);
}
