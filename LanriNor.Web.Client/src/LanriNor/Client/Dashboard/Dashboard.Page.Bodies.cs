using System;
using System.Linq;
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
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.Dashboard;

// The dashboard page's lost bodies (written from the closures beside them in Dashboard.Page.cs): the
// window width followed through MudBlazor 7's viewport service; the dashboard's page form loaded
// from the categories; the live dashboards shown one after another; the widgets laid out paged
// (narrow windows, or the page mode) or placed freely.
public static partial class Dashboard
{
    internal sealed partial class AfterRenderTask
    {
        /// <summary>After the first render: follows the window's size until the page goes.</summary>
        public override Task Invoke(bool firstRender)
        {
            if (!firstRender) return Task.CompletedTask;
            var id = Guid.NewGuid();
            CommonExtensions.AddToObservable(hook.OnDispose, new ResizeUnsubscriber(resizeService, id));
            var onResize = new WindowResizeHandler(windowSize);
            return resizeService.SubscribeAsync(id, args =>
            {
                if (args.BrowserWindowSize != null) onResize.Invoke(args.BrowserWindowSize);
            }, null, true);
        }
    }

    internal sealed partial class CarouselObserverHandler
    {
        /// <summary>
        /// After the first render: each live dashboard stays its duration (seconds), fades out and
        /// the next one fades in, round and round until the page goes.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            hook.AddDispose(new LoopingDisposable { isLooping = isLooping });
            if (ds.IsEmpty) return null;
            _ = loop();
            return null;
        }

        async Task loop()
        {
            while (isLooping.contents)
            {
                await Task.Delay(TimeSpan.FromSeconds(Math.Max(1, ds[index.contents].Duration)));
                if (!isLooping.contents) break;
                isChanging.contents = true;
                hook.StateHasChanged();
                await Task.Delay(500);
                index.contents = (index.contents + 1) % ds.Length;
                isChanging.contents = false;
                hook.StateHasChanged();
            }
        }
    }

    /// <summary>The widgets of the dashboard, paged or placed freely as its page mode says.</summary>
    internal static NodeRenderFragment dashboardItems(int currentWidth, DashboardPageForm pageForm) =>
        DslAdaptive.adapt.Run(AValModule.bind(new DashboardLayoutChooser(currentWidth, pageForm),
            AValModule.map(FirstItemSelector.Instance, pageForm.UsePageMode())));

    internal sealed partial class LoadingStateMapper
    {
        /// <summary>
        /// A loader while the dashboard loads; the not-found notice for an unknown one; a live
        /// dashboard's carousel; else its widgets.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpOption<DashboardPageForm>> state)
        {
            var form = state is LoadingState<FSharpOption<DashboardPageForm>>.Loaded l ? l.Item
                : state is LoadingState<FSharpOption<DashboardPageForm>>.Reloading r ? r.Item : null;
            if (!(state.IsLoaded || state.IsReloading)) return AValModule.constant(Loader.linearLoader);
            if (form == null) return AValModule.constant(dashboardNotFound);
            var config = DashboardConfig.From(form.Value.OriginalDashboard);
            if (config.IsLiveDashboard != null && config.IsLiveDashboard.Value && config.LiveDashboards != null && !config.LiveDashboards.Value.IsEmpty)
                return AValModule.constant(new NodeRenderFragment(new DashboardComponentRenderer(config.LiveDashboards.Value).Invoke));
            return AValModule.constant(new NodeRenderFragment(new DashboardLayoutRenderer(currentWidth, form.Value).Invoke));
        }
    }

    /// <summary>
    /// The page form of the dashboard: the dashboard found in the loaded categories, with its
    /// category, as the share store's current page form (None for an unknown dashboard).
    /// </summary>
    internal static IAdaptiveValue<LoadingState<FSharpOption<DashboardPageForm>>> usePageForm(IComponentHook hook, int dashboardId)
    {
        var store = Share.Hooks.GetShareStore(hook);
        var categories = DashboardCategoryTree.useCategories(hook, false);
        return AValModule.map(FuncConvert.FromFunc<LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>, LoadingState<FSharpOption<DashboardPageForm>>>(state =>
        {
            var list = state is LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>.Loaded l ? l.Item
                : state is LoadingState<FSharpList<LanriNor.Share.Dashboard.DashboardCategory>>.Reloading r ? r.Item : null;
            if (list == null) return LoadingState<FSharpOption<DashboardPageForm>>.Loading;
            var found = list.SelectMany(c => c.Dashboards.Select(d => (c, d))).FirstOrDefault(x => x.d.Id == dashboardId);
            if (found.d == null) return LoadingState<FSharpOption<DashboardPageForm>>.NewLoaded(null);
            var form = DashboardPageForm.From(found.c, found.d, AdaptiveFormExtensions.UseAdaptiveForm<LanriNor.Share.Dashboard.Dashboard, string>(hook, found.d), null);
            var current = Stores.PageFormValue(store);
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ => { current.Value = FSharpOption<DashboardPageForm>.Some(form); return null; }));
            return LoadingState<FSharpOption<DashboardPageForm>>.NewLoaded(FSharpOption<DashboardPageForm>.Some(form));
        }), categories);
    }

    internal sealed partial class DashboardIdBinder
    {
        /// <summary>
        /// No right to read: the notice; the window's width not known yet: nothing; else the
        /// dashboard for that width.
        /// </summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> currentWidth)
        {
            if (!isGranted)
                return AValModule.constant<NodeRenderFragment>((comp, builder, index) =>
                {
                    builder.OpenComponent<MudAlert>(index);
                    int next = WarningSeverityOverride.Invoke(comp, builder, index + 1);
                    builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentRenderer(new TextContent(i18n.tran("Common.NoPermission", Array.Empty<object>())).Invoke, comp).Invoke));
                    builder.CloseComponent();
                    return next + 1;
                });
            if (currentWidth == null) return AValModule.constant(new NodeRenderFragment(EmptyRenderer.Invoke));
            return AValModule.bind(new LoadingStateMapper(currentWidth.Value), usePageForm(hook, dashboardId));
        }
    }
}
