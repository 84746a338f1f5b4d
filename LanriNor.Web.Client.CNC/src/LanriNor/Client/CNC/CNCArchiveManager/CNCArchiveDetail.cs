/*
 * Exposes the archive folder panel as a Fun.Blazor node, either inline or as a dialog variant that
 * also takes a close callback; both hand the optional filter transformer and the hide-job-button
 * flag to the component constructors.
 */
using ArchiveComparison;
using Fun.Blazor;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC.CNCArchiveManager;
public static class CNCArchiveDetail
{
    public static Fun.Blazor.NodeRenderFragment Create(
        FSharpOption<FSharpFunc<NCFolderFilter, NCFolderFilter>> setFilter = null!,
        FSharpOption<bool> hideJobBtn = null!)
    {
        return new NodeRenderFragment(new ArchiveViewBuilders.FolderPanelComponent(setFilter, hideJobBtn).Invoke);
    }

    public static Fun.Blazor.NodeRenderFragment Dialog(
                FSharpFunc<Unit, Unit> onClose,
                FSharpOption<FSharpFunc<NCFolderFilter, NCFolderFilter>> setFilter = null!,
                FSharpOption<bool> hideJobBtn = null!)
    {
        // Only this variant receives onClose, which lets the content close its host dialog.
        return new NodeRenderFragment(new ArchiveViewBuilders.ShareStoreComponent(onClose, setFilter, hideJobBtn).Invoke);
    }
}
