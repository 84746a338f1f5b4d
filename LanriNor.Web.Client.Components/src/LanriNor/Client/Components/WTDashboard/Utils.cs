/*
 * Gathers the script paths the dashboard and reporting components need. A shared node is built
 * once by ofScript from a key and a fixed list of bundled scripts, and a loader callback adds the
 * project's own dashboard extension scripts to the list carried by ScriptsLoadingEventArgs.
 */
namespace LanriNor.Client.Components.WTDashboard;

using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Core;
using Microsoft.JSInterop;
using DevExpress.DashboardBlazor;


public static partial class Utils
{
    /// <summary>
    /// A static property initializer, so the node is built once and the same instance is returned
    /// on every read.
    /// </summary>
    public static NodeRenderFragment dxJs { get; } =

        ofScript(
            "DevExpress-scripts",
            "devexpress/DevExpress.Blazor.Reporting.Viewer.min.js",
            "_content/DevExpress.Blazor/bundle/dx-blazor.reporting-viewer.min.js",
            "_content/DevExpress.Blazor/dx-blazor.js",
            "_content/DevExpress.Dashboard.Blazor/bundle/dx-dashboard.min.js",
            "_content/DevExpress.Blazor.Reporting/bundle/dx-blazor.reporting-designer.min.js",
            "_content/DevExpress.Dashboard.Blazor/devexpress/dashboard-item.js",
            "_content/DevExpress.Dashboard.Blazor/devexpress/dashboard-printing.js"
        );

    internal static class DevExpressScriptsLoader
    {
        /// <summary>
        /// Adds to args.Scripts rather than replacing it, so entries already present are kept;
        /// these paths start with "/", unlike the relative paths in dxJs.
        /// </summary>
        internal static void Invoke(ScriptsLoadingEventArgs args)
        {
            args.Scripts.Add("/_content/LanriNor.Web.Client.Components/devexpress/chart-line-options-extension.js");
            args.Scripts.Add("/_content/LanriNor.Web.Client.Components/devexpress/online-map-item.js");
            args.Scripts.Add("/_content/LanriNor.Web.Client.Components/devexpress/webpage-item.js");
            args.Scripts.Add("/_content/LanriNor.Web.Client.Components/devexpress/save-as-extension.js");
            args.Scripts.Add("/_content/LanriNor.Web.Client.Components/devexpress/d3-funnel/funnel-d3-item.js");
        }
    }
}
