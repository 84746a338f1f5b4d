/*
 * Builds a NodeRenderFragment for the site dialog by passing the site, the close callback and the
 * optional saved callback to SiteDialogHost.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.StorageClient;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class SiteDialog
{
    public static NodeRenderFragment Create(global::LanriNor.Share.Site.SiteCuo site, FSharpFunc<Unit, Unit> onClose, [OptionalArgument] FSharpOption<FSharpFunc<Unit, Unit>> onSaved)
    {
        return new NodeRenderFragment(new global::App.Ordering.CostCenterViews.SiteDialogBuilders.SiteDialogHost(site, onClose, onSaved).Invoke);
    }
}
