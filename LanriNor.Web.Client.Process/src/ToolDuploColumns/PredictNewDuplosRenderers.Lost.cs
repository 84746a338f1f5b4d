using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.OData.Query;
using Fun.OData.Query.DslCE;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using static AppHttpClientExtensions;
using Bundle = LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle;
using BundlesState = Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle>>;

namespace ToolDuploColumns
{
    // The prediction grid's bodies that the first commit lost: the forecast load (called as
    // ReloadBundles and egj), the remaining-time text, the toolbar, the timeline button, the end
    // date and tool cells and the page layout; written from their fields, callers and the closures
    // beside them.
    internal static partial class PredictNewDuplosRenderers
    {
        /// <summary>
        /// Loads the forecast for the current target time and root location: the predicted rows
        /// from GET /api/v1/Tools/NewDuplos/Prediction, then their jobs (with the machine location
        /// and its job master) and tools; a row whose job or tool is not found is dropped. The
        /// list on screen stays while it loads; a failed call leaves an empty list.
        /// </summary>
        internal static async Task<Unit> ReloadBundles(ProcessApi processApi, ToolApi toolApi, ChangeableValue<BundlesState> bundles, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation, Unit _)
        {
            TransactionModule.transact(new BundleStateUpdater(bundles));
            var req = new PredictFactoryNewDuplosReq(targetTime.Value, rootLocation.Value);
            FSharpResult<FSharpList<PredictedFactoryNewDuploResultItem>, HttpError> predicted =
                await processApi.http.Get<FSharpList<PredictedFactoryNewDuploResultItem>>(QueryBuilder.Make("/api/v1/Tools/NewDuplos/Prediction", req), null, null);
            if (predicted.IsError)
            {
                TransactionModule.transact(new BundleStateAssigner(bundles, BundlesState.NewLoaded(FSharpList<Bundle>.Empty)));
                return null;
            }
            FSharpList<PredictedFactoryNewDuploResultItem> results = predicted.ResultValue;
            FSharpList<Bundle> loaded = FSharpList<Bundle>.Empty;
            if (!results.IsEmpty)
            {
                string jobFilter = string.Join(" or ", results.Select(JobIdSelector.Instance.Invoke).Distinct().Select(id => $"Id eq {id}"));
                var jobQueries = ListModule.OfSeq(new[]
                {
                    Query.NewFilter(jobFilter),
                    Query.NewExpandEx(ListModule.OfSeq(new[]
                    {
                        Tuple.Create("Mlocation", ListModule.OfSeq(new[] { Query.NewExpandEx(ListModule.OfSeq(new[] { Tuple.Create("JobMaster", FSharpList<Query>.Empty) })) }))
                    }))
                });
                FSharpResult<ODataResult<LanriNor.Client.Process.PredictNewDuplos.JobBrief>, HttpError> jobs = await processApi.GetJobs<LanriNor.Client.Process.PredictNewDuplos.JobBrief>(
                    FSharpOption<ODataQueryContext<LanriNor.Client.Process.PredictNewDuplos.JobBrief>>.Some(new ODataQueryContext<LanriNor.Client.Process.PredictNewDuplos.JobBrief>(jobQueries)),
                    null, FSharpOption<bool>.Some(true), null, null);
                string toolFilter = string.Join(" or ", results.Select(ToolNrSelector.Instance.Invoke).Distinct().Select(nr => $"Nr eq {nr}"));
                FSharpResult<ODataResult<LanriNor.Client.Process.PredictNewDuplos.ToolBrief>, HttpError> tools = await toolApi.GetTools<LanriNor.Client.Process.PredictNewDuplos.ToolBrief>(
                    FSharpOption<FSharpList<Query>>.Some(ListModule.OfSeq(new[] { Query.NewFilter(toolFilter) })),
                    FSharpOption<bool>.Some(true), null);
                if (jobs.IsError || tools.IsError)
                {
                    TransactionModule.transact(new BundleStateAssigner(bundles, BundlesState.NewLoaded(FSharpList<Bundle>.Empty)));
                    return null;
                }
                var rows = new List<Bundle>();
                foreach (PredictedFactoryNewDuploResultItem r in results)
                {
                    FSharpOption<LanriNor.Client.Process.PredictNewDuplos.JobBrief> job = SeqModule.TryFind(new JobMatchPredicate(r), jobs.ResultValue.Value);
                    FSharpOption<LanriNor.Client.Process.PredictNewDuplos.ToolBrief> tool = SeqModule.TryFind(new ToolMatchPredicate(r), tools.ResultValue.Value);
                    if (job != null && tool != null)
                        rows.Add(new Bundle(r, job.Value, tool.Value));
                }
                loaded = ListModule.OfSeq(rows);
            }
            TransactionModule.transact(new BundleStateSetter(bundles, BundlesState.NewLoaded(loaded)));
            return null;
        }

        /// <summary>
        /// The time left as days, hours and minutes ("1d 2h 5m", "45m"); a span already past gets
        /// a leading minus ("-1h 0m").
        /// </summary>
        internal static string FormatTimeSpan(TimeSpan span)
        {
            string sign = span < TimeSpan.Zero ? "-" : "";
            TimeSpan t = span.Duration();
            if (t.Days > 0)
                return $"{sign}{t.Days}d {t.Hours}h {t.Minutes}m";
            if (t.Hours > 0)
                return $"{sign}{t.Hours}h {t.Minutes}m";
            return $"{sign}{t.Minutes}m";
        }

        internal sealed partial class LoadingStateView
        {
            /// <summary>The timeline button over the loaded rows; nothing while no list is loaded.</summary>
            public override IAdaptiveValue<NodeRenderFragment> Invoke(BundlesState state)
            {
                FSharpList<Bundle> items = state switch
                {
                    BundlesState.Loaded loaded => loaded.Item,
                    BundlesState.Reloading reloading => reloading.Item,
                    _ => null
                };
                if (items == null)
                    return AValModule.constant(new NodeRenderFragment(NoOpFragment.Invoke));
                return AValModule.constant(LanriNor.Client.Process.PredictNewDuplos.TimelineView.DialogBtn<Unit>(
                    items,
                    FSharpOption<string>.Some(i18n.tran("Widgets.PredictNewDuplos.TimelineView", Array.Empty<object>())),
                    FSharpOption<Variant>.Some(Variant.Outlined), null, null, null, null, null, null, null));
            }
        }

        internal sealed partial class BundleViewState
        {
            /// <summary>
            /// The toolbar's paper: the target time picker and the root location picker, then the
            /// timeline button over the loaded rows.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                NodeRenderFragment timePicker = DslAdaptive.adapt.Run(AValModule.bind(
                    new TargetTimePickerFactory(i18n),
                    AValModule.map(new TargetTimeBinder(new TargetTimeSetter(targetTime)), targetTime)));
                var pickers = new NodeRenderFragment(new LocationPageComponent(hook, i18n, rootLocation, timePicker).Invoke);
                NodeRenderFragment timeline = DslAdaptive.adapt.Run(AValModule.bind(new LoadingStateView(i18n), bundles));
                var content = new NodeRenderFragment(new NodeFragmentPair(pickers, timeline).Invoke);
                return new PaperFragment(new AttrRenderFragment(PaperAttributesFragment.Invoke), content).Invoke(comp, builder, index);
            }
        }

        internal sealed partial class CellState
        {
            /// <summary>
            /// The end date cell: a small chip with the time left until the job ends, then the end
            /// date itself (same layout as the start date cell).
            /// </summary>
            internal void Invoke(RenderTreeBuilder tb)
            {
                IComponent component = Microsoft.FSharp.Core.Operators.DefaultArg(comp, null);
                tb.OpenElement(0, "span");
                LanriNor.Client.Process.PredictNewDuplos.JobBrief job = ctx.Item.jobBrief;
                var chipText = new NodeRenderFragment(new TextContent(FormatTimeSpan(job.endDateTime - DateTime.Now)).Invoke);
                var chip = new NodeRenderFragment(new ChipWithContent(new AttrRenderFragment(SizeAndColorAttributes.Invoke), chipText).Invoke);
                int next = chip.Invoke(component, tb, 1);
                tb.AddContent(next, job.endDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                tb.CloseElement();
            }
        }

        internal sealed partial class BundleRowContext
        {
            /// <summary>
            /// The tool cell: the tool's image and the button that creates a new copy of the tool;
            /// closing its dialog loads the forecast again.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenElement(index, "div");
                builder.AddAttribute(index + 1, "style", "display: flex; align-items: center; gap: 4px; ");
                NodeRenderFragment image = LanriNor.Client.Share.Photo.Viewer(
                    $"/api/v1/Tools/{row.Tool.Nr}/Image", 60, 60, FSharpOption<int>.Some(720), FSharpOption<int>.Some(720), null, null, null);
                int next = image.Invoke(comp, builder, index + 2);
                NodeRenderFragment newDuplo = LanriNor.Client.Process.ToolDuplo.ToolDuploDialog.Btn(
                    FSharpOption<int>.Some(row.Tool.Nr), null, null,
                    FSharpOption<FSharpFunc<Unit, Unit>>.Some(new LoadBundlesClosure(processApi, toolApi, bundles, targetTime, rootLocation)),
                    null, null, null, null, null, null, null, null, null, null, FSharpOption<Size>.Some(Size.Small));
                next = newDuplo.Invoke(comp, builder, next);
                builder.CloseElement();
                return next;
            }
        }

        internal sealed partial class PageFragments
        {
            /// <summary>The toolbar band, a divider, then the prediction grid.</summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int next = new ToolbarLayout(toolbar).Invoke(comp, builder, index);
                next = DividerRenderer.Invoke(comp, builder, next);
                return table.Invoke(comp, builder, next);
            }
        }

        internal sealed partial class FragmentList
        {
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => global::RenderFragments.FragmentSequencing.RenderAll(fragments, comp, builder, index);
        }
    }
}
