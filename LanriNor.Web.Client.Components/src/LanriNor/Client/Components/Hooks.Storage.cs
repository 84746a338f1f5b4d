using Fun.Blazor;
using Fun.Result;
using FSharp.Data.Adaptive;
using LanriNor.Share.Account;
using Microsoft.Extensions.DependencyInjection;

namespace LanriNor.Client.Components;

public static partial class Hooks
{
    /// <summary>
    /// The browser storage key of a value the signed-in user keeps (the user's name before the
    /// key), so users sharing a browser keep their own; before sign-in, the key alone.
    /// </summary>
    public static string hwp<T>(IComponentHook hook, T key)
    {
        // The signed-in user is the app's, also in a view with its own service scope (and share store).
        var user = ((IStoreManager)hook.ServiceProvider.GetRequiredService<IShareStore>()).CreateCVal<LoadingState<AccountResp>>("CurrentUser", LoadingState<AccountResp>.Loading).Value;
        return user switch
        {
            LoadingState<AccountResp>.Loaded loaded => $"{loaded.Item.Name}-{key}",
            LoadingState<AccountResp>.Reloading reloading => $"{reloading.Item.Name}-{key}",
            _ => $"{key}",
        };
    }
}
