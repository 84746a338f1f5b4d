using System.Threading.Tasks;
using Fun.Blazor;
using LanriNor.Client.CNC;
using LanriNor.Client.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;

namespace ArchiveComparison;

// The halves CNCArchiveManager.generated.cs lacks: FolderRenderState's fields (its constructor
// stands there) and the save-icon click of AdornmentClickState (saves the row like
// AdornmentClickHandler).
internal static partial class CncFileRenderers
{
    internal sealed partial class FolderRenderState
    {
        public CNCArchiveManager.NCFolderDetail ncFolder;
        public FSharpOption<bool> hideJobBtn;
        public ISystemComponent coreComp;
        public IProcessComponent processComp;
        public NamedValue<string, int> Labels;
        public NodeRenderFragment render1;
    }

    internal sealed partial class AdornmentClickState
    {
        internal Task Invoke(MouseEventArgs args) => saveFile(ncFolder, hook, cncApi, row, fileForm, setIsLoading);
    }
}
