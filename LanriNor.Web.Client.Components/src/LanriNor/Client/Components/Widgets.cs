/*
 * Builds the view functions that a widget host calls for the part, tool, tool-list and dashboard
 * widgets. Each widget's config view passes its props straight to that widget module's config
 * function. Each widget view reads the stored JSON in props.configValue into a typed config, takes
 * its settings from that config, and falls back to defaults when the JSON does not parse.
 */
using System.Linq.Expressions;
using System.Collections.Concurrent;

using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;

using Fun.Blazor;
using Microsoft.FSharp.Data;
using Microsoft.FSharp.Data.UnitSystems.SI.UnitNames;
using Fun.Result;
using MudBlazor;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;


namespace LanriNor.Client.Components;
[AutoOpen]
public static partial class Widgets
{

/// <summary>
/// Built once as an F# function value, so hosts expecting an FSharpFunc can call Part.Config.config
/// directly.
/// </summary>
public static Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> partsWidgetConfig { get; } = FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>.FromConverter((WidgetConfigViewProp props) => Part.Config.config(props));
public static NodeRenderFragment partsWidget(WidgetViewProp props)
{
    // ToOption turns a failed parse into None, which is null in C#, so malformed or missing JSON
    // takes the default branch below.
    var configString = ResultModule.ToOption(AppHttpClientExtensions.fromJson<Part.PartConfig>(props.configValue));
    // Only the auto-print flag comes from stored config: a stored false gives Props(false, true,
    // true, true), and no config gives all true.
    var props_ = configString != null ? new Part.Explorer.Props(configString.Value.autoPrintEnabled, true, true, true) : new Part.Explorer.Props(true, true, true, true);
    // The last argument is always false, whichever branch built props_ above.
    return Part.Explorer.create(new Part.Explorer.Props(props_.autoPrintMarkReportValue, props_.enableMutiSelectValue, props_.saveFilterStateValue, false));
}
public static Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> toolsWidgetConfig { get; } = FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>.FromConverter((WidgetConfigViewProp props) => Tool.Config.config(props));
public static NodeRenderFragment toolsWidget(WidgetViewProp props)
{
    var configString = ResultModule.ToOption(AppHttpClientExtensions.fromJson<Tool.ToolConfig>(props.configValue));
    // Same pattern as the part widget, using the tool config's autoPrintEnabled flag.
    var props_ = configString != null ? new Tool.Explorer.Props(configString.Value.autoPrintEnabled, true, true, true) : new Tool.Explorer.Props(true, true, true, true);
    return Tool.Explorer.create(new Tool.Explorer.Props(props_.autoPrintMarkFlag, props_.enableMultiSelectFlag, props_.saveFilterStateFlag, false));
}
public static Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment> toolListWidgetConfig { get; } = FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>.FromConverter((WidgetConfigViewProp props) => ToolList.Config.config(props));
public static NodeRenderFragment toolListWidget(WidgetViewProp props)
{
    var configString = ResultModule.ToOption(AppHttpClientExtensions.fromJson<ToolList.ToolListConfig>(props.configValue));
    // Unlike the part and tool widgets, a parsed config here puts false in the fourth position
    // rather than true.
    var props_ = configString != null ? new ToolList.Explorer.Props(configString.Value.autoPrintMarkReport, true, true, false) : new ToolList.Explorer.Props(true, true, true, true);
    return ToolList.Explorer.create(new ToolList.Explorer.Props(props_.autoPrintMarkReportValue, props_.enableMutiSelectValue, props_.saveFilterStateValue, false));
}
public static NodeRenderFragment wtDashboardViewerWidget(WidgetViewProp props)
{
    var configString = ResultModule.ToOption(AppHttpClientExtensions.fromJson<Components.WTDashboard.WTDashboardViewer.DashboardViewerConfig>(props.configValue));
    // Fallback used only when the stored JSON fails to parse into a DashboardViewerConfig.
    var config = new Components.WTDashboard.WTDashboardViewer.DashboardViewerConfig("", false, 0);
    return Components.WTDashboard.WTDashboardViewer.create(configString == null ? config : configString.Value);
}
}
