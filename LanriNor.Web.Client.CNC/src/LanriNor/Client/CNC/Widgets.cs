using Fun.Blazor;
using LanriNor.Client.Components;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.CNC;

/// <summary>
/// The CNC part's dashboard widget, as the client's widget catalogue forwards to it: the NC
/// program archive (folder list with filter, folder detail, toolbar and files).
/// </summary>
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Widgets
{
    public static NodeRenderFragment cncArchiveManagerWidget(WidgetViewProp props) =>
        new NodeRenderFragment(CNCArchiveManager.CNCArchiveManager.DIComponentRenderer.Invoke);
}
