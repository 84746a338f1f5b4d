using System;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components;

// The site the user works in (chosen in the site selector, kept in the share store under
// "SelectedSite"); its readers in 003 and 012 call it under several names.
public static partial class Stores
{
    /// <summary>The selected site, None until one is chosen.</summary>
    public static ChangeableValue<FSharpOption<SiteBrief>> GetSelectedSite(IShareStore store) =>
        ((IStoreManager)store).CreateCVal<FSharpOption<SiteBrief>>("SelectedSite", null);

    /// <summary>The selected site; there must be one.</summary>
    public static SiteBrief GetCurrentSite(IShareStore store)
    {
        FSharpOption<SiteBrief> site = GetSelectedSite(store).Value;
        if (site == null)
            throw new InvalidOperationException("No site is selected.");
        return site.Value;
    }
}
