/*
 * Exposes two entry points that wrap analysis views as Fun.Blazor node fragments:
 * AnalysisPanel.Create builds an inline panel from a ready source and settings form, and
 * AnalysisDialog.Btn builds a button for a dialog. Each one constructs its view object with the
 * given arguments and hands that object's Invoke method to NodeRenderFragment, so no rendering
 * work runs until the fragment itself is rendered.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using RenderFragments;

namespace LanriNor.Client.Components.Analysis;

/// <summary>
/// AnalysisPanel 分析面板组件
/// </summary>
public class AnalysisPanel
{
    /// <summary>
    /// 创建分析面板
    /// </summary>
    public static NodeRenderFragment Create<T>(
        AnalysisSource<T> source,
        AdaptiveForm<AnalysisSettings, string> settingsForm,
        FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
        [OptionalArgument] FSharpOption<bool> openSettings,
        [OptionalArgument] FSharpOption<FSharpFunc<string, bool>> excludeField,
        [OptionalArgument] FSharpOption<Guid> selectedReportId)
    {
        // Optional values stay wrapped in FSharpOption and pass through unchanged, because this
        // method applies no defaults of its own.
        return new NodeRenderFragment(new AnalysisFragments.AnalysisPanelView<T>(source, settingsForm, loadData, openSettings, excludeField, selectedReportId).Invoke);
    }
}

/// <summary>
/// AnalysisDialog 分析弹窗组件
/// </summary>
public class AnalysisDialog
{
    /// <summary>
    /// 创建分析按钮（弹窗模式）
    /// </summary>
    public static NodeRenderFragment Btn<T>(
        string category,
        FSharpFunc<Unit, AnalysisSource<T>> getSource,
        FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData,
        [OptionalArgument] FSharpOption<FSharpFunc<string, bool>> excludeField,
        [OptionalArgument] FSharpOption<Size> size,
        [OptionalArgument] FSharpOption<Color> color)
    {
        // getSource is forwarded without being called, so the source is built only when the dialog
        // view invokes it, not here.
        return new NodeRenderFragment(new AnalysisDialogFragments.AnalysisDialogButtonView<T>(category, getSource, loadData, excludeField, size, color).Invoke);
    }
}
