/*
 * Offers three ways to show an STL file as a Fun.Blazor fragment: inline, behind a button, and
 * full-screen with buttons. Each one wraps a different StlFragments class around the same file
 * string.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components;

/// STL文件显示器
public class STLDisplayer
{
    /// 创建STL显示器
    public static NodeRenderFragment Create(string stlFile)
    {
        return new NodeRenderFragment(new StlFragments.DiStlDisplayFragment(stlFile).Invoke);
    }

    /// 创建STL显示器按钮
    public static NodeRenderFragment Btn(
        string stlFile,
        [OptionalArgument] FSharpOption<Variant> variant,
        [OptionalArgument] FSharpOption<Color> color,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<string> title,
        [OptionalArgument] FSharpOption<string> icon)
    {
        // The button options pass through as FSharpOption values, and no defaults are applied
        // here.
        return new NodeRenderFragment(new StlFragments.DiDialogServiceFragment(stlFile, variant, color, size, title, icon).Invoke);
    }

    /// 全屏展示模式
    public static NodeRenderFragment ViewWithFullScreen(string stlFile)
    {
        return new NodeRenderFragment(new StlFragments.StlDisplayWithButtons(stlFile).Invoke);
    }
}
