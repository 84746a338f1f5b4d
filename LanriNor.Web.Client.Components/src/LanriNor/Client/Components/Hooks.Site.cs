using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components;

public static partial class Hooks
{
    /// <summary>A click on the chosen site: the choice is cleared, so the site selector asks again.</summary>
    public static void HandleClick(IComponentHook hook)
    {
        var selectedSite = Stores.GetSelectedSite(LanriNor.Client.Share.Hooks.GetShareStore(hook));
        TransactionModule.transact(FuncConvert.FromAction(() => selectedSite.Value = null));
    }
}
