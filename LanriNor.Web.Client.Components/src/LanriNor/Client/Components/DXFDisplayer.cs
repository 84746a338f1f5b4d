/*
 * Offers three ways to show a DXF file as a Fun.Blazor fragment: an inline viewer, a button and a
 * full-screen view. Each one wraps a different DxfComponentBuilders class around the same file
 * string.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components;

/// DXF文件显示器
public class DxfDisplayer
{
    /// 创建DXF显示器
    public static NodeRenderFragment Create(string dxfFile)
    {
        return new NodeRenderFragment(new DxfComponentBuilders.DxfDisplayerComponent(dxfFile).Invoke);
    }

    /// 创建DXF显示器按钮
    public static NodeRenderFragment Btn(
        string dxfFile,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<string> title,
        [OptionalArgument] FSharpOption<string> icon)
    {
        // The styling and label options are forwarded as FSharpOption values, and no defaults are
        // applied here.
        return new NodeRenderFragment(new DxfComponentBuilders.DxfButtonComponent(dxfFile, variant, color, size, title, icon).Invoke);
    }

    /// 全屏展示模式
    public static NodeRenderFragment ViewWithFullScreen(string dxfFile)
    {
        return new NodeRenderFragment(new DxfComponentBuilders.DxfViewerFragment(dxfFile).Invoke);
    }
}
