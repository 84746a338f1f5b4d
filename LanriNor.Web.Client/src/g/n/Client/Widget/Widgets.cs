/*
 * Builds the fixed catalogue of sixteen widget definitions as an immutable F# list, once, when the
 * type initializes. Each definition pairs a GUID identifier with two key strings, an icon URL
 * under the shared client library's static content path, a view instance and a configuration value
 * or view. The static constructor fills the readonly list before any member of Widgets is first
 * used, so every reader sees the complete list. DefinitionRevision is an independent mutable
 * counter stored beside it.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Components;
using BuildInfo = global::SYS;

namespace g.n.Client.Widget;

/// <summary>
/// Every WidgetDef takes six arguments in this order: a parsed GUID, a title key, a description
/// key, an icon URL, a view instance and a configuration. The icon URL is concatenated at type
/// initialization; for the first entry it becomes
/// "/_content/LanriNor.Web.Client.Share/assets/widgets/Tools.png?" followed by
/// BuildInfo.cacheByAppVersion, so a different value there yields a different URL for every icon,
/// which HTTP caches treat as a new resource.
/// </summary>
internal static class Widgets
{
    /// <summary>
    /// Iteration order equals the written order: the head is the parts widget and the last element
    /// is the PredictNewDuplos widget, because each nested Cons places its definition in front of
    /// everything written after it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<WidgetDef> WidgetDefinitions;

    /// <summary>
    /// Separate from the list's contents: it is mutable, starts at 0 and is not touched by the
    /// static constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int DefinitionRevision;

    /// <summary>
    /// An explicit static constructor runs exactly once, before the first access to any static
    /// member; if it throws, for example from Guid.Parse on a malformed literal, every later access
    /// to Widgets throws TypeInitializationException.
    /// </summary>
    static Widgets()
    {
        // Each Cons(head, tail) prepends one definition to the list built by the calls nested
        // inside it, ending at FSharpList.Empty, so no reversal is needed. Adding a widget means
        // one more Cons line and one more closing parenthesis before the semicolon, or the
        // expression will not compile. The first four icons use Tools.png, the next seven
        // Logistics.png, the twelfth CNC.png and the last four Process.png. The first three
        // configurations come from LanriNor.Client.Components.Widgets, the rest are view
        // instances. The GUIDs of entries five and nine differ in one digit, so compare carefully
        // when adding IDs.
        WidgetDefinitions =
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("d7a48bbf-25b9-4713-b8e6-fb0b16af1639"), "WT.Menu.meParts", "Widgets.Toolpart.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Tools.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.PartsWidgetView.Instance, LanriNor.Client.Components.Widgets.partsWidgetConfig),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("950d9698-44b6-44ac-9f81-e3edd6a57592"), "WT.Menu.meTools", "Widgets.Toolassembly.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Tools.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.ToolsWidgetView.Instance, LanriNor.Client.Components.Widgets.toolsWidgetConfig),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("c2e2e822-5039-4a22-9509-9ae160a67e7c"), "WT.Menu.meLists", "Widgets.Toollist.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Tools.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.ToolListWidgetView.Instance, LanriNor.Client.Components.Widgets.toolListWidgetConfig),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("ace4e709-e668-4b99-9f05-43bb4dd29362"), "Widgets.WTDashboard.Title", "Widgets.WTDashboard.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Tools.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.DashboardViewerWidgetView.Instance, LanriNor.Client.Widget.Widgets.DashboardViewerWidgetConfigView.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("c4873262-bd6d-42f6-b52a-f1d6889e1ac7"), "Widgets.Logistics.Title", "Widgets.Logistics.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.SmartBookerWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewAlpha.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("eff3c1dc-166d-49be-8391-848049d637c7"), "Widgets.SimpleScanner.Title", "Widgets.SimpleScanner.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.SimpleScannerWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewBeta.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("d2f136fb-3aca-4b29-b2a2-ca4dc7a3104a"), "Widgets.ErrorBookings.Title", "Widgets.ErrorBookings.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.SmartBookerErrorBookingsWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewGamma.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("c7843123-bd6d-42f6-b52a-f1d6889e1ac6"), "Widgets.TransactionMonitor.Title", "Widgets.TransactionMonitor.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.LogisticsHistoriesWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewDelta.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("c4873263-bd6d-42f6-b52a-f1d6889e1ac7"), "Widgets.LogisticsConfig.Title", "Widgets.LogisticsConfig.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.LogisticsConfigureWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewEpsilon.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("bb7d5222-80e4-4c35-8d3b-c9f7a8522483"), "Widgets.Analysis.Title", "Widgets.Analysis.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.AnalysisWidgetView.Instance, LanriNor.Client.Widget.Widgets.AnalysisWidgetConfigView.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("19c5d0a7-b4fc-44fb-9963-20610d5eb65f"), "Widgets.ToolRequestor.Title", "Widgets.ToolRequestor.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Logistics.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.ToolRequestorWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewZeta.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("a1019b65-30f6-43c7-8543-8442e12f1e7b"), "Widgets.CNCArchive.Title", "Widgets.CNCArchive.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/CNC.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.CncArchiveManagerWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewEta.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("c7843262-bd6d-42f6-b52a-f1d6889e1ac5"), "Widgets.JobManager.Title", "Widgets.JobManager.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Process.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.JobManagerWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewTheta.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("f48e7d28-f937-47fd-a30f-63b4a6f67cbf"), "Widgets.DuplicatesManager.Title", "Widgets.DuplicatesManager.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Process.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.ToolDuploManagerWidgetView.Instance, LanriNor.Client.Widget.Widgets.ToolDuploManagerWidgetConfigView.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("2c7ae1f7-2f88-4515-bd2e-3e98e94b4b83"), "Widgets.DuplicatesTransfer.Title", "Widgets.DuplicatesTransfer.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Process.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.DuplicatesTransferWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewIota.Instance),
            FSharpList<WidgetDef>.Cons(new WidgetDef(Guid.Parse("05174957-0f1d-43eb-b6c6-548d21ace1f5"), "Widgets.PredictNewDuplos.Title", "Widgets.PredictNewDuplos.Description", "/_content/" + "LanriNor.Web.Client.Share/" + ("assets/widgets/Process.png?" + BuildInfo.cacheByAppVersion), LanriNor.Client.Widget.Widgets.PredictNewDuplosWidgetView.Instance, LanriNor.Client.Widget.Widgets.EmptyConfigViewKappa.Instance),
            FSharpList<WidgetDef>.Empty))))))))))))))));
    }
}
