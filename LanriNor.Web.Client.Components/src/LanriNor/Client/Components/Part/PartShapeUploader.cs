/*
 * Provides shape-upload UI for one part as node fragments. Dialog builds the uploader dialog
 * content with a close callback, and Btn builds a button with an optional label, icon, size and
 * variant. Both forward an optional onUploaded callback that takes a string, unchanged, to their
 * builder.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Part;

[Serializable]
public class PartShapeUploader
{
    public static NodeRenderFragment Dialog(
        int partId,
        FSharpFunc<Unit, Unit> onClose,
        [OptionalArgument] FSharpOption<FSharpFunc<string, Unit>> onUploaded)
    {
        return new NodeRenderFragment(new RenderFragments.UploadDialogBuilders.ShapeUploaderDialogContent(partId, onClose, onUploaded).Invoke);
    }

    //按钮
    public static NodeRenderFragment Btn(
        int partId,
        [OptionalArgument] FSharpOption<FSharpFunc<string, Unit>> onUploaded,
        [OptionalArgument] FSharpOption<Unit> label,
        [OptionalArgument] FSharpOption<string> icon,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Variant> variant)
    {
        return new NodeRenderFragment(new RenderFragments.UploadDialogBuilders.ShapeUploaderButtonContent(partId, onUploaded, label, icon, size, variant).Invoke);
    }
}
