/*
 * Builds the Blazor render tree for one dashboard page out of NodeRenderFragment delegates and
 * F#-style function objects, each taking the next free sequence number and returning the one after
 * the last it used. dashboard(id) mounts a keyed DIComponent that receives a component hook, share
 * store and viewport service, and DashboardContextProvider then keeps the browser window size in a
 * ChangeableValue. It chains adaptive binds from the store's I18n, to the Read right on the
 * dashboard, to the window width, ending in DashboardIdBinder, and cascades a DashboardContext
 * around the result. Layout picks paged or unpaged widget panels from page mode and a 600 px width
 * limit. A carousel renders one live dashboard at a time from refs it shares with a
 * first-after-render observer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using MudBlazor.Services;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.Dashboard;

[AutoOpen]
public static partial class Dashboard {
    /// <summary>
    /// Warning MudAlert with the not-found text as child content; for index 10 the component opens
    /// at 10, Severity takes 11, ChildContent takes 12, and 13 is returned.
    /// </summary>
    internal static NodeRenderFragment dashboardNotFound { get; } =
        (comp, builder, index) => {
            builder.OpenComponent<MudAlert>(index);
            var next = WarningSeverityAttribute.Invoke(comp, builder, index + 1);
            // The child content becomes a plain RenderFragment through RenderFragmentBridge, which
            // restarts numbering at 0 in the alert's own content scope.
            builder.AddAttribute(next, "ChildContent", new RenderFragment(new RenderFragmentBridge(comp, NotFoundMessage.Invoke).Invoke));
            builder.CloseComponent();
            return next + 1;
        };

    /// <summary>
    /// Fragments rendered ahead of the paged widgets area, each fed the index the previous one
    /// returned.
    /// </summary>
    internal static IEnumerable<NodeRenderFragment> DashboardNodes { get; } =
        new List<NodeRenderFragment> { DashboardSpacer.Invoke };

    /// <summary>
    /// The key ties the component identity to the id, e.g. 7 gives "dashboard-7", so switching ids
    /// makes Blazor drop the old component and its state instead of reusing it for another
    /// dashboard.
    /// </summary>
    public static NodeRenderFragment dashboard(int dashboardId) {
        var key = $"dashboard-{dashboardId}";
        return new DashboardContextComponent(dashboardId, key).Invoke;
    }

    internal static class DashboardSpacer {
        /// <summary>
        /// Fixed 50 px high div that will not shrink in a flex column; it uses two sequence
        /// numbers, so index 4 returns 6.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "height: 50px; flex-shrink: 0; ");
            builder.CloseElement();
            return index + 2;
        }
    }

    /// <summary>
    /// Paged layout: leading nodes from DashboardNodes, then a div holding the paged widgets for
    /// the form.
    /// </summary>
    internal sealed class PagedWidgetsPanel {
        public DashboardPageForm dashboardForm;

        public PagedWidgetsPanel(DashboardPageForm dashboardForm) {
            this.dashboardForm = dashboardForm;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // The 50 px spacer keeps the pages below the dashboard's bar.
            foreach (var node in DashboardNodes) index = node.Invoke(comp, builder, index);
            builder.OpenElement(index, "div");
            // The div grows into the space its flex parent has left and clips overflow rather than
            // scrolling.
            builder.AddAttribute(index + 1, "style", "flex-grow: 1; overflow: hidden; ");
            var next = PagedWidgets.pagedWidgets(dashboardForm).Invoke(comp, builder, index + 2);
            builder.CloseElement();
            // The inner fragment's result is returned as is, since CloseElement takes no sequence
            // number.
            return next;
        }
    }

    internal sealed class UnPagedWidgetsPanel {
        public DashboardPageForm dashboardForm;

        public UnPagedWidgetsPanel(DashboardPageForm dashboardForm) {
            this.dashboardForm = dashboardForm;
        }

        /// <summary>
        /// Unpaged layout: instead of a spacer, an absolutely positioned div with a 50 px top
        /// margin holds the unpaged widgets.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "position: absolute; margin-top: 50px; ");
            var next = UnPagedWidgets.unPagedWidgets(dashboardForm).Invoke(comp, builder, index + 2);
            builder.CloseElement();
            return next;
        }
    }

    /// <summary>
    /// Maps the page-mode flag to a constant adaptive fragment, using the width captured at
    /// construction.
    /// </summary>
    internal sealed class DashboardLayoutChooser : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
        public int currentWidth;
        public DashboardPageForm dashboardForm;

        internal DashboardLayoutChooser(int currentWidth, DashboardPageForm dashboardForm) {
            this.currentWidth = currentWidth;
            this.dashboardForm = dashboardForm;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool pageMode) {
            // Width 599 with page mode off still gives the paged panel; width 800 with page mode
            // off gives the unpaged one.
            if (pageMode || currentWidth < 600) {
                // Only the paged panel is wrapped in the error boundary.
                return AValModule.constant<NodeRenderFragment>(
                    BasicControls.errorBundary(new NodeRenderFragment(new PagedWidgetsPanel(dashboardForm).Invoke)));
            }
            return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new UnPagedWidgetsPanel(dashboardForm).Invoke));
        }
    }

    /// <summary>
    /// Takes the boolean from a (value, setter) pair and ignores the setter; Instance is shared
    /// since it holds no state.
    /// </summary>
    internal sealed class FirstItemSelector : FSharpFunc<Tuple<bool, FSharpFunc<bool, Unit>>, bool> {
        internal static readonly FirstItemSelector Instance = new FirstItemSelector();

        internal FirstItemSelector() {
        }

        public override bool Invoke(Tuple<bool, FSharpFunc<bool, Unit>> tupledArg) {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Holder for a sequence of fragments; nothing is rendered by it.
    /// </summary>
    internal sealed class NodeSequence {
        public IEnumerable<NodeRenderFragment> nodes;

        public NodeSequence(IEnumerable<NodeRenderFragment> nodes) {
            this.nodes = nodes;
        }
    }

    internal static class TopMarginSpacer {
        /// <summary>
        /// Adds attributes to whatever element or component is currently open, so it has to run
        /// right after the open call and before any child content, as Blazor requires attributes to
        /// come first.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "style", "margin-top: 80px; padding: 20px; ");
            return index + 1;
        }
    }

    internal static class WarningSeverityAttribute {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Sets the MudAlert Severity parameter to Warning and uses one sequence number.
            builder.AddAttribute(index, "Severity", Severity.Warning);
            return index + 1;
        }
    }

    internal static class NotFoundMessage {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, "Dashboard is not found!");
            return index + 1;
        }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment by binding the component and starting
    /// numbering at 0 in the target builder.
    /// </summary>
    internal sealed class RenderFragmentBridge {
        public IComponent Component;
        public NodeRenderFragment fragment;

        public RenderFragmentBridge(IComponent component, NodeRenderFragment fragment) {
            this.Component = component;
            this.fragment = fragment;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(Component, tb, 0);
        }
    }

    /// <summary>
    /// Same adaptation as RenderFragmentBridge, with the component stored first.
    /// </summary>
    internal sealed class ComponentFragmentRunner {
        public IComponent comp;
        public NodeRenderFragment fragment;

        public ComponentFragmentRunner(IComponent comp, NodeRenderFragment fragment) {
            this.comp = comp;
            this.fragment = fragment;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Holder for a component reference; it renders nothing.
    /// </summary>
    internal sealed class ComponentHolder {
        public IComponent comp;

        public ComponentHolder(IComponent comp) {
            this.comp = comp;
        }
    }

    /// <summary>
    /// Writes a new window size into the ChangeableValue; adaptive changes need a surrounding
    /// transaction, so it is meant to run through TransactionModule.transact.
    /// </summary>
    internal sealed class WindowSizeUpdater : FSharpFunc<Unit, Unit> {
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;
        public FSharpOption<BrowserWindowSize> NewSize;

        internal WindowSizeUpdater(ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize, FSharpOption<BrowserWindowSize> newSize) {
            this.windowSize = windowSize;
            this.NewSize = newSize;
        }

        public override Unit Invoke(Unit unitVar) {
            windowSize.Value = NewSize;
            return null;
        }
    }

    /// <summary>
    /// Same behaviour as WindowSizeUpdater; this is the one WindowResizeHandler passes to the
    /// transaction.
    /// </summary>
    internal sealed class WindowSizeSetter : FSharpFunc<Unit, Unit> {
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;
        public FSharpOption<BrowserWindowSize> NewSize;

        internal WindowSizeSetter(ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize, FSharpOption<BrowserWindowSize> newSize) {
            this.windowSize = windowSize;
            this.NewSize = newSize;
        }

        public override Unit Invoke(Unit unitVar) {
            windowSize.Value = NewSize;
            return null;
        }
    }

    internal sealed class WindowResizeHandler {
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;

        public WindowResizeHandler(ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize) {
            this.windowSize = windowSize;
        }

        /// <summary>
        /// Each reported size is wrapped in Some and written inside a transaction, so adaptive
        /// values depending on windowSize are marked out of date and recomputed.
        /// </summary>
        internal void Invoke(BrowserWindowSize size) {
            var newSize = FSharpOption<BrowserWindowSize>.Some(size);
            TransactionModule.transact<Unit>(new WindowSizeSetter(windowSize, newSize));
        }
    }

    /// <summary>
    /// Holds the viewport service and subscription id needed to cancel a resize subscription.
    /// </summary>
    internal sealed class ResizeUnsubscriber : FSharpFunc<Unit, Unit> {
        public IBrowserViewportService resizeService;
        public Guid id;

        internal ResizeUnsubscriber(IBrowserViewportService resizeService, Guid id) {
            this.resizeService = resizeService;
            this.id = id;
        }

        public override Unit Invoke(Unit unitVar) {
            // The unsubscribe task is discarded, so the call returns at once and its outcome is
            // not awaited here.
            _ = resizeService.UnsubscribeAsync(id);
            return null;
        }
    }

    internal sealed partial class AfterRenderTask : FSharpFunc<bool, Task> {
        /// <summary>
        /// windowSize is the same ChangeableValue the provider's adaptive chain reads, so whatever
        /// this task writes feeds the width-based layout.
        /// </summary>
        public IComponentHook hook;
        public IBrowserViewportService resizeService;
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;

        internal AfterRenderTask(IComponentHook hook, IBrowserViewportService resizeService, ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize) {
            this.hook = hook;
            this.resizeService = resizeService;
            this.windowSize = windowSize;
        }
    }

    /// <summary>
    /// Sets Severity to Warning exactly as WarningSeverityAttribute does, using one sequence
    /// number.
    /// </summary>
    internal static class WarningSeverityOverride {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "Severity", Severity.Warning);
            return index + 1;
        }
    }

    /// <summary>
    /// Renders one text node from the given string.
    /// </summary>
    internal sealed class TextContent {
        public string Text;

        public TextContent(string text) {
            this.Text = text;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Text);
            return index + 1;
        }
    }

    /// <summary>
    /// Another NodeRenderFragment-to-RenderFragment adapter, with the fragment stored first.
    /// </summary>
    internal sealed class ComponentFragmentRenderer {
        public NodeRenderFragment fragment;
        public IComponent comp;

        public ComponentFragmentRenderer(NodeRenderFragment fragment, IComponent comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        internal void Invoke(RenderTreeBuilder tb) {
            fragment.Invoke(comp, tb, 0);
        }
    }

    /// <summary>
    /// Pairs an attribute fragment with a node fragment; nothing is rendered by it.
    /// </summary>
    internal sealed class FragmentPair {
        public AttrRenderFragment attributes;
        public NodeRenderFragment fragment;

        public FragmentPair(AttrRenderFragment attributes, NodeRenderFragment fragment) {
            this.attributes = attributes;
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Renders nothing and returns the index untouched, for places that need some fragment.
    /// </summary>
    internal static class EmptyRenderer {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            return index;
        }
    }

    internal sealed class KeyAttribute {
        public string Key;

        public KeyAttribute(string key) {
            this.Key = key;
        }

        /// <summary>
        /// SetKey applies to the most recently opened element or component and takes no sequence
        /// number, so the index passes through unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.SetKey(Key);
            return index;
        }
    }

    /// <summary>
    /// Disposing clears the shared isLooping flag.
    /// </summary>
    internal sealed class LoopingDisposable : IDisposable {
        public FSharpRef<bool> isLooping;

        void IDisposable.Dispose() {
            isLooping.contents = false;
        }
    }

    internal sealed partial class CarouselObserverHandler : FSharpFunc<Unit, Unit> {
        /// <summary>
        /// These refs are the same objects CarouselRenderer reads, so changes made by the handler
        /// show up on the next render.
        /// </summary>
        public FSharpList<LiveDashboard> ds;
        public IComponentHook hook;
        public FSharpRef<int> index;
        public FSharpRef<bool> isLooping;
        public FSharpRef<bool> isChanging;

        internal CarouselObserverHandler(FSharpList<LiveDashboard> ds, IComponentHook hook, FSharpRef<int> index, FSharpRef<bool> isLooping, FSharpRef<bool> isChanging) {
            this.ds = ds;
            this.hook = hook;
            this.index = index;
            this.isLooping = isLooping;
            this.isChanging = isChanging;
        }
    }

    /// <summary>
    /// Adds the carousel item's layout style plus the given CSS class, using two sequence numbers.
    /// </summary>
    internal sealed class CarouselItemStyle {
        public string CssClass;

        public CarouselItemStyle(string cssClass) {
            this.CssClass = cssClass;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddAttribute(index, "style", "height: 100%; display: flex; flex-direction: column; align-items: stretch; overflow: hidden; ");
            builder.AddAttribute(index + 1, "class", CssClass);
            return index + 2;
        }
    }

    internal sealed class CarouselRenderer {
        public FSharpList<LiveDashboard> ds;
        public FSharpRef<int> currentIndex;
        public FSharpRef<bool> isChanging;

        public CarouselRenderer(FSharpList<LiveDashboard> ds, FSharpRef<int> currentIndex, FSharpRef<bool> isChanging) {
            this.ds = ds;
            this.currentIndex = currentIndex;
            this.isChanging = isChanging;
        }

        /// <summary>
        /// Renders the dashboard at currentIndex inside a styled div whose fade class follows
        /// isChanging.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, "div");
            // isChanging true gives the fade-out class, false the fade-in class.
            var transition = isChanging.contents
                ? "mud-carousel-transition-fade-out"
                : "mud-carousel-transition-fade-in";
            var next = new CarouselItemStyle(transition).Invoke(comp, builder, index + 1);
            // The region restarts numbering, so the nested dashboard starts at 0 without clashing
            // with outer numbers; the region itself consumes next, hence next + 1 is returned.
            builder.OpenRegion(next);
            // ds must hold an item at currentIndex; F# list indexing walks from the head, so a
            // position outside the list throws.
            dashboard(ds[currentIndex.contents].TargetDashboardId).Invoke(comp, builder, 0);
            builder.CloseRegion();
            builder.CloseElement();
            return next + 1;
        }
    }

    internal sealed class CarouselFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
        public FSharpList<LiveDashboard> ds;

        internal CarouselFactory(FSharpList<LiveDashboard> ds) {
            this.ds = ds;
        }

        /// <summary>
        /// Each hook gets fresh refs: position 0, looping on, not changing.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IComponentHook hook) {
            var index = new FSharpRef<int>(0);
            var isLooping = new FSharpRef<bool>(true);
            var isChanging = new FSharpRef<bool>(false);
            // The observer runs after the first render and receives the same refs as the renderer
            // built below.
            CommonExtensions.AddToObservable(hook.OnFirstAfterRender, new CarouselObserverHandler(ds, hook, index, isLooping, isChanging));
            return Task.FromResult(new NodeRenderFragment(new CarouselRenderer(ds, index, isChanging).Invoke));
        }
    }

    internal sealed class DashboardComponentRenderer {
        public FSharpList<LiveDashboard> ds;

        public DashboardComponentRenderer(FSharpList<LiveDashboard> ds) {
            this.ds = ds;
        }

        /// <summary>
        /// Mounts a non-static DIComponent whose render function is a CarouselFactory over ds.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            // A new Guid per call gives a new key each time this fragment renders, so Blazor
            // replaces the component and CarouselFactory starts again from position 0.
            var key = "DIComponent-" + Guid.NewGuid().ToString();
            var next = new KeyAttribute(key).Invoke(comp, builder, index + 1);
            builder.AddAttribute(next, "RenderFn", new CarouselFactory(ds));
            builder.AddAttribute(next + 1, "IsStatic", false);
            builder.CloseComponent();
            // The key takes no number, so for index 0 the attributes land on 1 and 2 and 3 is
            // returned.
            return next + 2;
        }
    }

    /// <summary>
    /// Full-height scrolling flex column for a loaded page form at a given width.
    /// </summary>
    internal sealed class DashboardLayoutRenderer {
        public int currentWidth;
        public DashboardPageForm pageForm;

        public DashboardLayoutRenderer(int currentWidth, DashboardPageForm pageForm) {
            this.currentWidth = currentWidth;
            this.pageForm = pageForm;
        }

        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "padding: 10px; display: flex; flex-direction: column; overflow: auto; position: relative; height: 100%; ");
            // Items are rendered first and the bar after them, continuing from the items' returned
            // index.
            var next = dashboardItems(currentWidth, pageForm).Invoke(comp, builder, index + 2);
            next = DashboardBar.dashboardBar(pageForm).Invoke(comp, builder, next);
            builder.CloseElement();
            return next;
        }
    }

    internal sealed partial class LoadingStateMapper : FSharpFunc<LoadingState<FSharpOption<DashboardPageForm>>, IAdaptiveValue<NodeRenderFragment>> {
        /// <summary>
        /// Keeps the width so a loading-state mapping can build width-dependent content.
        /// </summary>
        public int currentWidth;

        internal LoadingStateMapper(int currentWidth) {
            this.currentWidth = currentWidth;
        }
    }

    internal sealed partial class DashboardIdBinder : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>> {
        /// <summary>
        /// Captures the dashboard id, hook, translations and permission result for the final bind
        /// on the window width.
        /// </summary>
        public int dashboardId;
        public IComponentHook hook;
        public Fun.Blazor.I18n.I18n i18n;
        public bool isGranted;

        internal DashboardIdBinder(int dashboardId, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool isGranted) {
            this.dashboardId = dashboardId;
            this.hook = hook;
            this.i18n = i18n;
            this.isGranted = isGranted;
        }
    }

    internal sealed class WidthSelector : FSharpFunc<FSharpOption<BrowserWindowSize>, FSharpOption<int>> {
        internal static readonly WidthSelector Instance = new WidthSelector();

        internal WidthSelector() {
        }

        /// <summary>
        /// None, which is null, stays None until a size has been reported; Some size becomes Some
        /// width.
        /// </summary>
        public override FSharpOption<int> Invoke(FSharpOption<BrowserWindowSize> option) {
            if (option == null) {
                return null;
            }
            return FSharpOption<int>.Some(option.Value.Width);
        }
    }

    internal sealed class GrantedWidthBinder : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>> {
        public int dashboardId;
        public IComponentHook hook;
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;
        public Fun.Blazor.I18n.I18n i18n;

        internal GrantedWidthBinder(int dashboardId, IComponentHook hook, ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize, Fun.Blazor.I18n.I18n i18n) {
            this.dashboardId = dashboardId;
            this.hook = hook;
            this.windowSize = windowSize;
            this.i18n = i18n;
        }

        /// <summary>
        /// Derives an adaptive width from windowSize and binds it, so a width change recomputes
        /// only this part and not the permission or I18n binds above.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isGranted) {
            var currentWidth = AValModule.map<FSharpOption<BrowserWindowSize>, FSharpOption<int>>(WidthSelector.Instance, windowSize);
            return AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new DashboardIdBinder(dashboardId, hook, i18n, isGranted), currentWidth);
        }
    }

    internal sealed class I18nBinder : FSharpFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>> {
        public int dashboardId;
        public IComponentHook hook;
        public IShareStore store;
        public ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize;

        internal I18nBinder(int dashboardId, IComponentHook hook, IShareStore store, ChangeableValue<FSharpOption<BrowserWindowSize>> windowSize) {
            this.dashboardId = dashboardId;
            this.hook = hook;
            this.store = store;
            this.windowSize = windowSize;
        }

        public override IAdaptiveValue<NodeRenderFragment> Invoke(Fun.Blazor.I18n.I18n i18n) {
            // The permission check yields an adaptive bool for Read on this dashboard, so granting
            // or revoking access rebuilds the content below.
            var isGranted = LanriNor.Client.Components.Stores.HasPermission(store, LanriNor.Share.Permission.PermissionTarget.NewDashboard(dashboardId), LanriNor.Share.Permission.Right.Read);
            return AValModule.bind<bool, NodeRenderFragment>(new GrantedWidthBinder(dashboardId, hook, windowSize, i18n), isGranted);
        }
    }

    internal sealed class DashboardContextProvider : FSharpFunc<Tuple<IComponentHook, IShareStore, IBrowserViewportService>, Task<NodeRenderFragment>> {
        public int dashboardId;

        internal DashboardContextProvider(int dashboardId) {
            this.dashboardId = dashboardId;
        }

        /// <summary>
        /// The tuple order (hook, store, viewport service) must match the DIComponent type argument
        /// used by DashboardContextComponent.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, IBrowserViewportService> services) {
            var hook = services.Item1;
            var store = services.Item2;
            var resizeService = services.Item3;
            // The size starts as None until a new size is written into it.
            var windowSize = new ChangeableValue<FSharpOption<BrowserWindowSize>>(null);
            // The after-render task gets the same windowSize instance the binds below observe.
            hook.AddAfterRenderTask(new AfterRenderTask(hook, resizeService, windowSize));
            var content = AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(
                new I18nBinder(dashboardId, hook, store, windowSize),
                ShareStore.GetI18n(store));
            // The adaptive content is turned into a fragment and wrapped so descendants can read
            // the DashboardContext for this id.
            return Task.FromResult(
                DashboardContextCascade.provide(new DashboardContext(dashboardId), DslAdaptive.adapt.Run(content)));
        }
    }

    internal sealed class DashboardContextComponent {
        public int dashboardId;
        public string Key;

        public DashboardContextComponent(int dashboardId, string key) {
            this.dashboardId = dashboardId;
            this.Key = key;
        }

        /// <summary>
        /// Mounts the static DIComponent for the dashboard's services; SetKey takes no number, so
        /// the attributes use index + 1 and index + 2 and index + 3 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, IBrowserViewportService>>>(index);
            builder.SetKey(Key);
            builder.AddAttribute(index + 1, "RenderFn", new DashboardContextProvider(dashboardId));
            builder.AddAttribute(index + 2, "IsStatic", true);
            builder.CloseComponent();
            return index + 3;
        }
    }
}
