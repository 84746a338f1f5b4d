/*
 * Static entry points that build the widget selection dialog and the widget configuration dialog,
 * passing the callbacks unchanged to WidgetSelector and WidgetConfig.
 */
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components;
using LanriNor.Client.Widget;
using LanriNor.Share.Dashboard;

namespace LanriNor.Client;

public static class WidgetDialogs
{
    public static NodeRenderFragment selector(FSharpFunc<Unit, Unit> onClose, FSharpFunc<WidgetSelection<string, string, WidgetDef>, Unit> onSelect) =>
        WidgetSelector.widgetSelector(onClose, onSelect);

    /// <summary>
    /// The dialog is built for the given item, and onSave receives a ConfigValuePair of two
    /// strings.
    /// </summary>
    public static NodeRenderFragment configure(DashboardItem item, FSharpFunc<Unit, Unit> onClose, FSharpFunc<ConfigValuePair<string, string>, Unit> onSave) =>
        WidgetConfig.widgetConfigDialog(item, onClose, onSave);
}
