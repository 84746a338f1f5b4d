/*
 * Three static factories each wrap the Invoke of a different fragment object in a
 * NodeRenderFragment. Each passes along the role's sites and the optional disabled flag: one for
 * available sites, one for used sites and one for the combined role view.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Client.Share;

namespace LanriNor.Client.Logistics.StorageClient;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class RoleSiteList
{
    /// <summary>
    /// When an F# caller omits isDisabled, it arrives as null, which is None, and is handed on
    /// unchanged to the fragment.
    /// </summary>
    public static NodeRenderFragment AvailableSitesList(Hooks.RoleWithSites roleSites, [OptionalArgument] FSharpOption<bool> isDisabled)
    {
        return new NodeRenderFragment(new global::App.Ordering.CostCenterViews.RenderFragments.DiComponentFragment(roleSites, isDisabled).Invoke);
    }

    public static NodeRenderFragment UsedSites(Hooks.RoleWithSites roleSites, [OptionalArgument] FSharpOption<bool> isDisabled)
    {
        return new NodeRenderFragment(new global::App.Ordering.CostCenterViews.RenderFragments.DiComponentKeyedFragment(roleSites, isDisabled).Invoke);
    }

    public static NodeRenderFragment Create(Hooks.RoleWithSites roleSites, [OptionalArgument] FSharpOption<bool> isDisabled)
    {
        return new NodeRenderFragment(new global::App.Ordering.CostCenterViews.RenderFragments.RoleSitesComponentFragment(roleSites, isDisabled).Invoke);
    }
}
