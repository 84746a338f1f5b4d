/*
 * Supplies the dashboard widget's view and its settings editor, both driven by a
 * DashboardViewerConfig record that travels as JSON text. create turns a config into a fragment
 * that, once a component hook is injected, may start a repeating timer that bumps an adaptive
 * counter, and passes the editable flag, that counter and the dashboard id to
 * WTDashboardManager.Instance. config parses the stored text, falling back to an empty id, not
 * editable and interval 0, and keeps the three values in changeable cells that the form controls
 * write to. It also installs GetConfig, so the host reads those cells back as JSON. The editor's
 * fragment is rebuilt whenever the translator or the dashboards list changes.
 */
using System;
using System.Collections;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Share;
using WTDashboardInfo = LanriNor.Share.WTDashboard.WTDashboardInfo;

namespace LanriNor.Client.Components.WTDashboard
{
    /// <summary>
    /// The WT dashboard widget: the dashboard manager opened on a chosen dashboard, editable or not,
    /// reloaded every refreshInterval seconds (0: never). Called by Widgets.wtDashboardViewerWidget,
    /// defined nowhere before.
    /// </summary>
    public static class WTDashboardViewer
    {
        /// <summary>
        /// Immutable settings record. Equality and hashing compare all three fields by value, and
        /// the structural-comparer overloads ignore the comparer they are given.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DashboardViewerConfig : IEquatable<DashboardViewerConfig>, IStructuralEquatable
        {
            /// <summary>
            /// Null or empty means no dashboard is passed on, because ViewerFactory turns both into
            /// None.
            /// </summary>
            internal string dashboardId;
            internal bool editable;
            /// <summary>
            /// Seconds between reloads. Zero or a negative value starts no timer in ViewerFactory.
            /// </summary>
            internal int refreshInterval;

            public DashboardViewerConfig(string dashboardId, bool editable, int refreshInterval)
            {
                this.dashboardId = dashboardId;
                this.editable = editable;
                this.refreshInterval = refreshInterval;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string DashboardId => dashboardId;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public bool Editable => editable;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int RefreshInterval => refreshInterval;

            /// <summary>
            /// string.Equals makes two null ids equal, so a config deserialised without an id still
            /// compares equal to another such config.
            /// </summary>
            public bool Equals(DashboardViewerConfig obj) =>
                obj != null && string.Equals(dashboardId, obj.dashboardId) && editable == obj.editable && refreshInterval == obj.refreshInterval;

            public override bool Equals(object obj) => Equals(obj as DashboardViewerConfig);

            public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as DashboardViewerConfig);

            public override int GetHashCode() => HashCode.Combine(dashboardId, editable, refreshInterval);

            public int GetHashCode(IEqualityComparer comp) => GetHashCode();
        }

        /// <summary>
        /// Timer callback target. Each tick adds one to the shared counter, for example 0, 1, 2 at
        /// 30-second steps. Only the change matters to dependents, not the number itself.
        /// </summary>
        internal sealed class RefreshTick
        {
            public ChangeableValue<int> refreshKey;

            public RefreshTick(ChangeableValue<int> refreshKey)
            {
                this.refreshKey = refreshKey;
            }

            internal void Invoke(object state)
            {
                // The write happens inside transact, so the change reaches dependent adaptive
                // values when the transaction completes, even though the timer calls in on its own
                // thread.
                TransactionModule.transact<Unit>(FuncConvert.FromFunc<Unit, Unit>(_ =>
                {
                    refreshKey.Value = refreshKey.Value + 1;
                    return null;
                }));
            }
        }

        /// <summary>
        /// Builds the viewer for one config once the hosting component's hook is available; the
        /// hook also owns the timer's lifetime.
        /// </summary>
        internal sealed class ViewerFactory : FSharpFunc<IComponentHook, NodeRenderFragment>
        {
            public DashboardViewerConfig config;

            internal ViewerFactory(DashboardViewerConfig config)
            {
                this.config = config;
            }

            public override NodeRenderFragment Invoke(IComponentHook hook)
            {
                // Stays None (null) when the interval is not positive, so the manager receives no
                // refresh key.
                FSharpOption<IAdaptiveValue<int>> refreshKey = null;
                if (config.RefreshInterval > 0)
                {
                    var key = new ChangeableValue<int>(0);
                    var period = TimeSpan.FromSeconds(config.RefreshInterval);
                    // The timer first fires after one period and then every period. AddDispose
                    // ties the timer to the component, so disposing the component also disposes
                    // the timer.
                    hook.AddDispose(new Timer(new RefreshTick(key).Invoke, null, period, period));
                    refreshKey = FSharpOption<IAdaptiveValue<int>>.Some(key);
                }
                // An id of "" or null becomes None, and any other id becomes Some of that id.
                var dashboardId = string.IsNullOrEmpty(config.DashboardId) ? null : FSharpOption<string>.Some(config.DashboardId);
                return WTDashboardManager.Instance(FSharpOption<bool>.Some(config.Editable), refreshKey, dashboardId);
            }
        }

        /// <summary>
        /// html.inject defers ViewerFactory until the rendering component supplies its hook.
        /// </summary>
        public static NodeRenderFragment create(DashboardViewerConfig config)
        {
            return html.inject<IComponentHook>(new ViewerFactory(config));
        }

        /// <summary>
        /// The widget's settings: which dashboard opens first, whether it may be edited and the
        /// reload interval in seconds.
        /// </summary>
        public static NodeRenderFragment config(WidgetConfigViewProp props)
        {
            // Runs inside the DIComponent below once the hook and share store are resolved.
            var renderFn = FuncConvert.FromFunc<Tuple<IComponentHook, IShareStore>, Task<NodeRenderFragment>>(x =>
            {
                var (hook, store) = x;
                var result = AppHttpClientExtensions.fromJson<DashboardViewerConfig>(props.configText);
                // If the text fails to parse, the editor starts with no dashboard, not editable
                // and no refresh.
                var current = result.IsOk ? result.ResultValue : new DashboardViewerConfig("", false, 0);
                // ?? "" keeps the select's value non-null when the stored id deserialised as null.
                var dashboardId = new ChangeableValue<string>(current.DashboardId ?? "");
                var editable = new ChangeableValue<bool>(current.Editable);
                var refreshInterval = new ChangeableValue<int>(current.RefreshInterval);
                // GetConfig reads the cells when the host calls it, so it serialises the latest
                // edits rather than the values the editor opened with.
                props.GetConfig = FuncConvert.FromFunc(() =>
                    JsonSerializer.Serialize(new DashboardViewerConfig(dashboardId.Value, editable.Value, refreshInterval.Value), AppHttpClientExtensions.jsonOptions));
                var dashboards = Hooks_AppBasic.DashboardsHook(hook, null);
                var i18n = ShareStore.GetI18n(store);
                // The outer bind re-evaluates when the translator changes, and the inner map does
                // so when the dashboards loading state changes.
                var view = AValModule.bind<Fun.Blazor.I18n.I18n, NodeRenderFragment>(FuncConvert.FromFunc<Fun.Blazor.I18n.I18n, IAdaptiveValue<NodeRenderFragment>>(tr =>
                    AValModule.map<LoadingState<FSharpList<WTDashboardInfo>>, NodeRenderFragment>(FuncConvert.FromFunc<LoadingState<FSharpList<WTDashboardInfo>>, NodeRenderFragment>(state =>
                        new NodeRenderFragment((comp, builder, index) =>
                        {
                            // Previous items stay listed while reloading. Any other state gives an
                            // empty list, so the select then offers no options.
                            var items = state is LoadingState<FSharpList<WTDashboardInfo>>.Loaded loaded ? loaded.Item
                                : state is LoadingState<FSharpList<WTDashboardInfo>>.Reloading reloading ? reloading.Item
                                : FSharpList<WTDashboardInfo>.Empty;
                            // This fragment uses 15 consecutive sequence numbers starting at
                            // index. Adding an attribute means shifting the later numbers and the
                            // returned index + 15.
                            builder.OpenComponent<MudSelect<string>>(index);
                            builder.AddAttribute(index + 1, "Label", tr.tran("Widgets.WTDashboard.Title", Array.Empty<object>()));
                            builder.AddAttribute(index + 2, "Value", dashboardId.Value);
                            // The chosen value is written in a transaction, and a null choice is
                            // stored as "".
                            builder.AddAttribute(index + 3, "ValueChanged", EventCallback.Factory.Create<string>(comp, new Action<string>(v =>
                                TransactionModule.transact<Unit>(FuncConvert.FromFunc<Unit, Unit>(_ => { dashboardId.Value = v ?? ""; return null; })))));
                            builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb =>
                            {
                                foreach (var item in items)
                                {
                                    tb.OpenComponent<MudSelectItem<string>>(0);
                                    // Keying options by dashboard id lets Blazor match them by id
                                    // when the list changes.
                                    tb.SetKey(item.Id);
                                    tb.AddAttribute(1, "Value", item.Id);
                                    tb.AddAttribute(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, item.Name)));
                                    tb.CloseComponent();
                                }
                            }));
                            builder.CloseComponent();
                            builder.OpenComponent<MudSwitch<bool>>(index + 5);
                            builder.AddAttribute(index + 6, "Color", Color.Primary);
                            builder.AddAttribute(index + 7, "Label", "Editable");
                            builder.AddAttribute(index + 8, "Value", editable.Value);
                            builder.AddAttribute(index + 9, "ValueChanged", EventCallback.Factory.Create<bool>(comp, new Action<bool>(v =>
                                TransactionModule.transact<Unit>(FuncConvert.FromFunc<Unit, Unit>(_ => { editable.Value = v; return null; })))));
                            builder.CloseComponent();
                            builder.OpenComponent<MudNumericField<int>>(index + 10);
                            builder.AddAttribute(index + 11, "Label", "Refresh (s)");
                            // Min 0 keeps the field from going below 0, which is the value meaning
                            // no timer.
                            builder.AddAttribute(index + 12, "Min", 0);
                            builder.AddAttribute(index + 13, "Value", refreshInterval.Value);
                            builder.AddAttribute(index + 14, "ValueChanged", EventCallback.Factory.Create<int>(comp, new Action<int>(v =>
                                TransactionModule.transact<Unit>(FuncConvert.FromFunc<Unit, Unit>(_ => { refreshInterval.Value = v; return null; })))));
                            builder.CloseComponent();
                            return index + 15;
                        })), dashboards)), i18n);
                // adapt.Run turns the adaptive view into a fragment that re-renders as the view
                // changes.
                return Task.FromResult(DslAdaptive.adapt.Run(view));
            });
            // The returned fragment only places the DIComponent that runs renderFn, and uses three
            // sequence numbers.
            return new NodeRenderFragment((comp, builder, index) =>
            {
                builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore>>>(index);
                builder.AddAttribute(index + 1, "RenderFn", (object)renderFn);
                builder.AddAttribute(index + 2, "IsStatic", false);
                builder.CloseComponent();
                return index + 3;
            });
        }
    }
}
