using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;

namespace RenderFragments
{
    // The after-render steps of the STL and DXF displayers, lost in the first commit: once the
    // container div is rendered, the viewer script (stubs/CadViewer) is shown the file in it.
    internal static class CadViewerScript
    {
        internal const string ModulePath = "/_content/CadViewer/cad-viewer.js";

        internal static async Task Show(IJSRuntime js, FSharpRef<FSharpOption<ElementReference>> containerRef, string file, string kind)
        {
            if (containerRef.contents != null)
            {
                IJSObjectReference module = await js.InvokeAsync<IJSObjectReference>("import", ModulePath);
                await module.InvokeVoidAsync("show", containerRef.contents.Value, file, kind);
            }
        }
    }

    internal static partial class StlFragments
    {
        internal sealed partial class AfterRenderTask
        {
            public override Task Invoke(Unit unitVar0) => CadViewerScript.Show(js, containerRef, stlFile, "stl");
        }
    }

    internal static partial class DxfComponentBuilders
    {
        internal sealed partial class AfterRenderTask
        {
            public override Task Invoke(Unit unitVar0) => CadViewerScript.Show(js, containerRef, dxfFile, "dxf");
        }
    }
}
