/*
 * Supplies the widget definition list and a set of function objects that link widget rendering to
 * render functions in the Components, Logistics, CNC and Process modules. Each view class
 * subclasses FSharpFunc, so it can stand wherever F# code expects a function from WidgetViewProp
 * or WidgetConfigViewProp to NodeRenderFragment. Its Invoke passes the props unchanged to one
 * module function and returns that function's fragment. The classes hold no fields and have
 * internal constructors, so each offers one shared Instance, built when its type is first
 * initialized and reused on every render. The IndexPassthrough helpers take a component, a
 * render-tree builder and a sequence index, and return the index untouched.
 */
using Fun.Blazor;
using Blazored.LocalStorage;
using LanriNor.Client.Components;
using LanriNor.Client.CNC;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Logistics;
using LanriNor.Client.Process;
using static LanriNor.Client.Components.Widgets;

namespace LanriNor.Client.Widget;

[global::Microsoft.FSharp.Core.AutoOpen]
public static partial class Widgets
{
    /// <summary>
    /// The widget list is read from g.n.Client.Widget.Widgets.WidgetDefinitions on every access,
    /// because this is an expression-bodied property with no backing field. Callers get whatever
    /// that member returns, in its order. Any caching or ordering rule belongs to that member, not
    /// here.
    /// </summary>
    public static FSharpList<WidgetDef> widgets => global::g.n.Client.Widget.Widgets.WidgetDefinitions;

    /// <summary>
    /// Wraps partsWidget as an F# function value from WidgetViewProp to NodeRenderFragment, so F#
    /// code that takes or stores such a function can be handed this object; calling Invoke gives
    /// the same result as calling partsWidget directly.
    /// </summary>
    internal sealed class PartsWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot make more copies and
        /// must go through Instance.
        /// </summary>
        internal PartsWidgetView() { }

        /// <summary>
        /// The name is unqualified: C# searches the members of the enclosing Widgets class, in any
        /// of its partial declarations, before the static import of
        /// LanriNor.Client.Components.Widgets, so a member named partsWidget added to this class
        /// would take over the call with no error.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetViewProp props) => partsWidget(props);

        /// <summary>
        /// Built once when the type is initialized; the class has no fields, so every render can
        /// reuse this one object.
        /// </summary>
        internal static readonly Widgets.PartsWidgetView Instance = new Widgets.PartsWidgetView();
    }

    /// <summary>
    /// Same adapter shape as PartsWidgetView, but it forwards to toolsWidget.
    /// </summary>
    internal sealed class ToolsWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal ToolsWidgetView() { }

        /// <summary>
        /// props is passed on without any check, so toolsWidget alone decides what happens for any
        /// value, null included.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetViewProp props) => toolsWidget(props);

        internal static readonly Widgets.ToolsWidgetView Instance = new Widgets.ToolsWidgetView();
    }

    /// <summary>
    /// Adapter for toolListWidget; it returns exactly the fragment toolListWidget builds and adds
    /// nothing of its own.
    /// </summary>
    internal sealed class ToolListWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal ToolListWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => toolListWidget(props);

        /// <summary>
        /// Shared singleton; nothing in this class resets or replaces it after type initialization.
        /// </summary>
        internal static readonly Widgets.ToolListWidgetView Instance = new Widgets.ToolListWidgetView();
    }

    /// <summary>
    /// View half of the dashboard viewer pair; its config counterpart is
    /// DashboardViewerWidgetConfigView below, which takes a different prop type.
    /// </summary>
    internal sealed class DashboardViewerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal DashboardViewerWidgetView() { }

        /// <summary>
        /// Forwards to wtDashboardViewerWidget, found by the same unqualified lookup as
        /// partsWidget.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetViewProp props) => wtDashboardViewerWidget(props);

        internal static readonly Widgets.DashboardViewerWidgetView Instance = new Widgets.DashboardViewerWidgetView();
    }

    /// <summary>
    /// Takes WidgetConfigViewProp rather than WidgetViewProp; the two function types differ, so a
    /// view object cannot fill a config slot, and a config object cannot fill a view slot.
    /// </summary>
    internal sealed class DashboardViewerWidgetConfigView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal DashboardViewerWidgetConfigView() { }

        /// <summary>
        /// Returns whatever fragment wtDashboardViewerWidgetConfig produces for these config props,
        /// unchanged.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => wtDashboardViewerWidgetConfig(props);

        internal static readonly Widgets.DashboardViewerWidgetConfigView Instance = new Widgets.DashboardViewerWidgetConfigView();
    }

    /// <summary>
    /// First of the adapters whose targets live in the Logistics module rather than in the
    /// statically imported Components module.
    /// </summary>
    internal sealed class SmartBookerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal SmartBookerWidgetView() { }

        /// <summary>
        /// The fully qualified name is needed. Without it, "Widgets" would resolve to this
        /// enclosing class, or be ambiguous with the static import of
        /// LanriNor.Client.Components.Widgets, instead of the Logistics module.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.smartBookerWidget(props);

        internal static readonly Widgets.SmartBookerWidgetView Instance = new Widgets.SmartBookerWidgetView();
    }

    /// <summary>
    /// Ignores the component and the builder and returns i. For a render step that receives the
    /// next sequence index and returns the next free one, this writes nothing and uses up no
    /// numbers: given i = 7 it returns 7, so the content that follows still starts at 7.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughFirst { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewAlpha : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        /// <summary>
        /// Constructor of a config-view function object over WidgetConfigViewProp, kept internal
        /// like the others.
        /// </summary>
        internal EmptyConfigViewAlpha() { }

        /// <summary>
        /// Single shared instance, created at type initialization like the view singletons.
        /// </summary>
        internal static readonly Widgets.EmptyConfigViewAlpha Instance = new Widgets.EmptyConfigViewAlpha();
    }

    /// <summary>
    /// Adapter for simpleScannerWidget in the Logistics module.
    /// </summary>
    internal sealed class SimpleScannerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal SimpleScannerWidgetView() { }

        /// <summary>
        /// Qualified for the same reason as SmartBookerWidgetView.Invoke above.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.simpleScannerWidget(props);

        internal static readonly Widgets.SimpleScannerWidgetView Instance = new Widgets.SimpleScannerWidgetView();
    }

    /// <summary>
    /// Body identical to IndexPassthroughFirst; each copy is a separate class, so editing one
    /// leaves the others as they are.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughSecond { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewBeta : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewBeta() { }

        /// <summary>
        /// Another config-view singleton; its type is distinct from EmptyConfigViewAlpha, so each
        /// of these types holds its own Instance.
        /// </summary>
        internal static readonly Widgets.EmptyConfigViewBeta Instance = new Widgets.EmptyConfigViewBeta();
    }

    /// <summary>
    /// Adapter for smartBookerErrorBookingsWidget in the Logistics module.
    /// </summary>
    internal sealed class SmartBookerErrorBookingsWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal SmartBookerErrorBookingsWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.smartBookerErrorBookingsWidget(props);

        internal static readonly Widgets.SmartBookerErrorBookingsWidgetView Instance = new Widgets.SmartBookerErrorBookingsWidgetView();
    }

    /// <summary>
    /// Third identical passthrough: whatever the component and builder, it returns its int
    /// argument, so 0 gives 0.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughThird { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewGamma : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewGamma() { }

        internal static readonly Widgets.EmptyConfigViewGamma Instance = new Widgets.EmptyConfigViewGamma();
    }

    /// <summary>
    /// Adapter for logisticsHistoriesWidget in the Logistics module.
    /// </summary>
    internal sealed class LogisticsHistoriesWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal LogisticsHistoriesWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.logisticsHistoriesWidget(props);

        internal static readonly Widgets.LogisticsHistoriesWidgetView Instance = new Widgets.LogisticsHistoriesWidgetView();
    }

    /// <summary>
    /// Fourth copy of the index passthrough, again ignoring the component and the builder.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughFourth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewDelta : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewDelta() { }

        internal static readonly Widgets.EmptyConfigViewDelta Instance = new Widgets.EmptyConfigViewDelta();
    }

    /// <summary>
    /// Adapter for logisticsConfigureWidget; although the name says configure, it is typed over
    /// WidgetViewProp, so it fills a view slot and not a config slot.
    /// </summary>
    internal sealed class LogisticsConfigureWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal LogisticsConfigureWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.logisticsConfigureWidget(props);

        internal static readonly Widgets.LogisticsConfigureWidgetView Instance = new Widgets.LogisticsConfigureWidgetView();
    }

    /// <summary>
    /// Fifth copy of the passthrough, with the same signature and result.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughFifth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewEpsilon : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewEpsilon() { }

        internal static readonly Widgets.EmptyConfigViewEpsilon Instance = new Widgets.EmptyConfigViewEpsilon();
    }

    /// <summary>
    /// View half of the analysis pair, matched by AnalysisWidgetConfigView below.
    /// </summary>
    internal sealed class AnalysisWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal AnalysisWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.analysisWidget(props);

        internal static readonly Widgets.AnalysisWidgetView Instance = new Widgets.AnalysisWidgetView();
    }

    /// <summary>
    /// Config half for analysis, forwarding WidgetConfigViewProp to analysisWidgetConfig; unlike
    /// DashboardViewerWidgetConfigView, its target is qualified to the Logistics module.
    /// </summary>
    internal sealed class AnalysisWidgetConfigView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal AnalysisWidgetConfigView() { }

        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => LanriNor.Client.Logistics.Widgets.analysisWidgetConfig(props);

        internal static readonly Widgets.AnalysisWidgetConfigView Instance = new Widgets.AnalysisWidgetConfigView();
    }

    /// <summary>
    /// Adapter for toolRequestorWidget, the last Logistics target in this class.
    /// </summary>
    internal sealed class ToolRequestorWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal ToolRequestorWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Logistics.Widgets.toolRequestorWidget(props);

        internal static readonly Widgets.ToolRequestorWidgetView Instance = new Widgets.ToolRequestorWidgetView();
    }

    /// <summary>
    /// Sixth copy of the passthrough.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughSixth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewZeta : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewZeta() { }

        internal static readonly Widgets.EmptyConfigViewZeta Instance = new Widgets.EmptyConfigViewZeta();
    }

    /// <summary>
    /// The only adapter that points at the CNC module; its parameter is named a rather than props,
    /// which changes nothing about the call.
    /// </summary>
    internal sealed class CncArchiveManagerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal CncArchiveManagerWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp a) => LanriNor.Client.CNC.Widgets.cncArchiveManagerWidget(a);

        internal static readonly Widgets.CncArchiveManagerWidgetView Instance = new Widgets.CncArchiveManagerWidgetView();
    }

    /// <summary>
    /// Seventh copy of the passthrough.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughSeventh { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewEta : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewEta() { }

        internal static readonly Widgets.EmptyConfigViewEta Instance = new Widgets.EmptyConfigViewEta();
    }

    /// <summary>
    /// First adapter that targets the Process module, forwarding to jobManagerWidget.
    /// </summary>
    internal sealed class JobManagerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal JobManagerWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp a) => LanriNor.Client.Process.Widgets.jobManagerWidget(a);

        internal static readonly Widgets.JobManagerWidgetView Instance = new Widgets.JobManagerWidgetView();
    }

    /// <summary>
    /// Eighth copy of the passthrough.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughEighth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewTheta : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewTheta() { }

        internal static readonly Widgets.EmptyConfigViewTheta Instance = new Widgets.EmptyConfigViewTheta();
    }

    /// <summary>
    /// View half of the tool duplo manager pair; ToolDuploManagerWidgetConfigView follows as its
    /// config counterpart.
    /// </summary>
    internal sealed class ToolDuploManagerWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal ToolDuploManagerWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp props) => LanriNor.Client.Process.Widgets.toolDuploManagerWidget(props);

        internal static readonly Widgets.ToolDuploManagerWidgetView Instance = new Widgets.ToolDuploManagerWidgetView();
    }

    internal sealed class ToolDuploManagerWidgetConfigView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal ToolDuploManagerWidgetConfigView() { }

        /// <summary>
        /// Forwards config props to toolDuploManagerWidgetConfig in the Process module and returns
        /// its fragment unchanged.
        /// </summary>
        public override NodeRenderFragment Invoke(WidgetConfigViewProp props) => LanriNor.Client.Process.Widgets.toolDuploManagerWidgetConfig(props);

        internal static readonly Widgets.ToolDuploManagerWidgetConfigView Instance = new Widgets.ToolDuploManagerWidgetConfigView();
    }

    /// <summary>
    /// Adapter for duplicatesTransferWidget in the Process module.
    /// </summary>
    internal sealed class DuplicatesTransferWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal DuplicatesTransferWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp a) => LanriNor.Client.Process.Widgets.duplicatesTransferWidget(a);

        internal static readonly Widgets.DuplicatesTransferWidgetView Instance = new Widgets.DuplicatesTransferWidgetView();
    }

    /// <summary>
    /// Ninth copy of the passthrough.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughNinth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewIota : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewIota() { }

        internal static readonly Widgets.EmptyConfigViewIota Instance = new Widgets.EmptyConfigViewIota();
    }

    /// <summary>
    /// Adapter for predictNewDuplosWidget, the last view adapter in this class.
    /// </summary>
    internal sealed class PredictNewDuplosWidgetView : global::Microsoft.FSharp.Core.FSharpFunc<WidgetViewProp, NodeRenderFragment>
    {
        internal PredictNewDuplosWidgetView() { }

        public override NodeRenderFragment Invoke(WidgetViewProp a) => LanriNor.Client.Process.Widgets.predictNewDuplosWidget(a);

        internal static readonly Widgets.PredictNewDuplosWidgetView Instance = new Widgets.PredictNewDuplosWidgetView();
    }

    /// <summary>
    /// Tenth and last copy of the passthrough.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName, global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure), global::System.Serializable]
    internal static class IndexPassthroughTenth { internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i) => i; }

    internal sealed partial class EmptyConfigViewKappa : global::Microsoft.FSharp.Core.FSharpFunc<WidgetConfigViewProp, NodeRenderFragment>
    {
        internal EmptyConfigViewKappa() { }

        /// <summary>
        /// Last config-view singleton; like the other nine types with the same pattern, it is
        /// declared with an internal constructor and this one shared Instance.
        /// </summary>
        internal static readonly Widgets.EmptyConfigViewKappa Instance = new Widgets.EmptyConfigViewKappa();
    }
}
