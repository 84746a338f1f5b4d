/*
 * Builds the tool duplo manager widget from the widget's JSON config, and uses only the auto-run
 * presetting file setting from it.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Process.ToolDuplo;

namespace LanriNor.Client.Process
{
    [AutoOpen]
    public static partial class Widgets
    {
        public static NodeRenderFragment toolDuploManagerWidget(WidgetViewProp props)
        {
            // Convert json string to class
            FSharpResult<ToolDuploWidgetConfig, string> parsed = AppHttpClientExtensions.fromJson<ToolDuploWidgetConfig>(props.Config);
            // If the JSON does not parse, a config built with null is used, so the widget still
            // renders instead of failing.
            ToolDuploWidgetConfig config = parsed.IsOk ? parsed.ResultValue : new ToolDuploWidgetConfig(null);
            return ToolDuploManager.Create(null, null, null, null, null, null, null, null, null, null, config.autoRunPresettingFile);
        }
    }
}
