using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.FSharp.Core;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;

namespace ArchiveComparison;

// The halves ArchiveViewBuilders' closures lost: FilterFormAssigner's constructor, the archive
// as a dialog (title, close button, panel), and the
// selected folder's detail panel by its load state (the loader while it loads, the detail,
// toolbar and files once there, nothing before a folder is chosen).
internal static partial class ArchiveViewBuilders {
    internal sealed partial class FilterFormAssigner {
        internal FilterFormAssigner(ChangeableValue<AdaptiveForm<CNCArchiveManager.NCFolderFilter, string>> @this, AdaptiveForm<CNCArchiveManager.NCFolderFilter, string> form) {
            this.@this = @this;
            Form = form;
        }
    }

    /// <summary>The folder archive as a dialog: its title with the close button, then the panel.</summary>
    internal sealed partial class DialogState {
        internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
            var title = new NodeRenderFragment(new ContentRenderer(i18n.tran("Widgets.CNCArchive.Title")).Invoke);
            int next = new DialogTitleRenderer(onClose, title).Invoke(comp, builder, index);
            return new FolderPanelComponent(setFilter, hideJobBtn).Invoke(comp, builder, next);
        }
    }

    internal sealed partial class FolderDetailMapper {
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<CNCArchiveManager.NCFolderDetail> state) =>
            AValModule.constant(state switch {
                LoadingState<CNCArchiveManager.NCFolderDetail>.Loaded x => new NodeRenderFragment(new FolderDetailLayout(hideJobBtn, x.Item).Invoke),
                LoadingState<CNCArchiveManager.NCFolderDetail>.Reloading x => new NodeRenderFragment(new FolderDetailLayout(hideJobBtn, x.Item).Invoke),
                _ when state.IsLoading => new NodeRenderFragment(CenteredLoaderView.Invoke),
                _ => new NodeRenderFragment((comp, builder, index) => index),
            });
    }
}
