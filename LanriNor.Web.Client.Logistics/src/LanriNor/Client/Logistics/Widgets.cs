/*
 * Turns widget properties into Fun.Blazor fragments for the logistics client: the scanner widget
 * ignores its settings, and the analysis widget reads its settings from JSON and falls back to
 * defaults.
 */
using Fun.Blazor;
using Fun.Blazor.Operators;
using Fun.Result;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using LanriNor.Client.Components;
using LanriNor.Client.Logistics.Analysis;

namespace LanriNor.Client.Logistics;


[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Widgets
{
    /// <summary>
    /// props is unused; every scanner widget shows the same shared fragment.
    /// </summary>
    public static global::Fun.Blazor.NodeRenderFragment simpleScannerWidget(LanriNor.Client.Components.WidgetViewProp props) => LanriNor.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner.simpleScanner;

    public static global::Fun.Blazor.NodeRenderFragment analysisWidget(LanriNor.Client.Components.WidgetViewProp props)
    {
        FSharpOption<LanriNor.Client.Logistics.Analysis.AnalysisConfig> config;
        FSharpResult<LanriNor.Client.Logistics.Analysis.AnalysisConfig,string> parsed = AppHttpClientExtensions.fromJson<LanriNor.Client.Logistics.Analysis.AnalysisConfig>(
            props.Config);
        FSharpOption<LanriNor.Client.Logistics.Analysis.AnalysisConfig> parsedConfig;
        // A JSON parse error's message is dropped and only turns the config into None.
        if(parsed.Tag == FSharpResult<LanriNor.Client.Logistics.Analysis.AnalysisConfig,string>.Tags.Error)
        {
            {
                parsedConfig = null;
            }
        }
        else
        {
            {
                parsedConfig = FSharpOption<LanriNor.Client.Logistics.Analysis.AnalysisConfig>.Some(
                    parsed.ResultValue);
            }
        }
        config = parsedConfig;
        // A malformed config still renders the analysis view, using AnalysisConfig.DefaultValue in
        // its place.
        return LanriNor.Client.Logistics.Analysis.AnalysisView.analysisView(Microsoft.FSharp.Core.Operators.DefaultArg<LanriNor.Client.Logistics.Analysis.AnalysisConfig>(
            config,LanriNor.Client.Logistics.Analysis.AnalysisConfig.DefaultValue));
    }
}
