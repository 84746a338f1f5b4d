/*
 * Defines two function objects that each take a Link<SiteBrief> and return its SiteNrNavigation.
 * Each exposes a single shared Instance, so callers can pass it wherever an F# function of that
 * type is expected without allocating a new one.
 */
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components;

[AutoOpen]
public static partial class Hooks
{
    /// <summary>
    /// Returns the SiteBrief that a link navigates to. The parameterless Instance is enough because
    /// the object holds no state.
    /// </summary>
    internal sealed class SiteNavigationReader : FSharpFunc<Link<SiteBrief>, SiteBrief>
    {
        internal static readonly SiteNavigationReader Instance = new SiteNavigationReader();

        internal SiteNavigationReader()
        {
        }

        public override SiteBrief Invoke(Link<SiteBrief> entry)
        {
            return entry.SiteNrNavigation;
        }
    }

    /// <summary>
    /// Has the same signature and body as SiteNavigationReader, so either one gives the same result
    /// for the same link.
    /// </summary>
    internal sealed class SiteNavigationLookup : FSharpFunc<Link<SiteBrief>, SiteBrief>
    {
        internal static readonly SiteNavigationLookup Instance = new SiteNavigationLookup();

        internal SiteNavigationLookup()
        {
        }

        public override SiteBrief Invoke(Link<SiteBrief> entry)
        {
            return entry.SiteNrNavigation;
        }
    }
}
