/*
 * Offers a dialog factory and a button factory for uploading a tool's shape, each wrapping a
 * builder's Invoke as a Fun.Blazor node fragment; the optional onUploaded callback receives a
 * string.
 */
using Microsoft.FSharp.Core;

using Fun.Blazor;

using MudBlazor;

namespace LanriNor.Client.Components.Tool
{
    public class ToolShapeUploader
    {
        public static NodeRenderFragment Dialog(
            int nr,
            FSharpFunc<Unit, Unit> onClose,
            [OptionalArgument] FSharpOption<FSharpFunc<string, Unit>> onUploaded)
        {
            return new NodeRenderFragment(new RenderFragments.UploadDialogRenderers.UploadDIComponentBuilder(nr, onClose, onUploaded).Invoke);
        }

        /// <summary>
        /// Unlike Dialog, which needs an explicit close callback, the button factory takes none;
        /// omitted options arrive as null (None).
        /// </summary>
        public static NodeRenderFragment Btn(
            int toolNr,
            [OptionalArgument] FSharpOption<FSharpFunc<string, Unit>> onUploaded,
            [OptionalArgument] FSharpOption<Unit> label,
            [OptionalArgument] FSharpOption<string> icon,
            [OptionalArgument] FSharpOption<Size> size,
            [OptionalArgument] FSharpOption<Variant> variant)
        {
            return new NodeRenderFragment(new RenderFragments.UploadDialogRenderers.DIDialogBuilder(toolNr, onUploaded, label, icon, size, variant).Invoke);
        }
    }
}
