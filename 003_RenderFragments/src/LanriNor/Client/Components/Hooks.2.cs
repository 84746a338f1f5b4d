using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components;

[AutoOpen]
public static class Hooks
{
    /// <summary>
    /// This extracts the navigated site brief from a navigation entry. It is a cached singleton so
    /// it can be passed where an F# function is expected.
    /// </summary>
    internal sealed class SiteNavigationReader : FSharpFunc<SiteNavigationEntry<SiteBrief>, SiteBrief>
    {
        internal static readonly SiteNavigationReader Instance = new SiteNavigationReader();

        internal SiteNavigationReader()
        {
        }

        public override SiteBrief Invoke(SiteNavigationEntry<SiteBrief> entry)
        {
            return entry.SiteNrNavigation;
        }
    }

    /// <summary>
    /// This does the same as SiteNavigationReader. Both return SiteNrNavigation unchanged.
    /// </summary>
    internal sealed class SiteNavigationLookup : FSharpFunc<SiteNavigationEntry<SiteBrief>, SiteBrief>
    {
        internal static readonly SiteNavigationLookup Instance = new SiteNavigationLookup();

        internal SiteNavigationLookup()
        {
        }

        public override SiteBrief Invoke(SiteNavigationEntry<SiteBrief> entry)
        {
            return entry.SiteNrNavigation;
        }
    }
}
