using System;
using System.Linq;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using LanriNor.Client.Components;
using LanriNor.Share.Process;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Process.Job;

// JobList's lost pieces, written from the closures beside them in JobList.cs: the search-text step
// of the filter, the filter update (written in a transaction, then the job grid loads again from
// its first page) and the list's render body (header band, add button, search field, locations).
public static partial class JobList
{
    internal sealed partial class SetSearchTextFilter
    {
        public override JobFilter Invoke(JobFilter f) =>
            new JobFilter(f.rcState, f.jobStep, f.locationId, x, f.nCFolderNrs);
    }

    internal static void UpdateFilter(IComponentHook hook, ChangeableValue<JobFilter> filter, FSharpFunc<JobFilter, JobFilter> map)
    {
        TransactionModule.transact(new FilterUpdater(filter, map));
        Hooks.elp(hook, null, FSharpOption<bool>.Some(true));
    }

    internal sealed partial class JobListRenderState
    {
        /// <summary>
        /// The header band, the add button (for the filter's location) and the search field, then
        /// the locations the jobs run at (IsSpecificLocationType); the filter's location is shown
        /// selected and a click picks it (picking it again clears the pick).
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenElement(index, "div");
            builder.AddAttribute(index + 1, "style", "position: relative; display: flex; flex-direction: column; gap: 8px; padding: 8px; ");
            int next = OverlayRenderer.Invoke(comp, builder, index + 2);
            int seq = DslAdaptive.adapt.Run(AValModule.bind(new AddJobButtonFactory(hook, i18n), AValModule.map(LocationIdSelector.Instance, filter))).Invoke(comp, builder, next);
            seq = DslAdaptive.adapt.Run(AValModule.bind(new SearchFieldFactory(hook, i18n, filter), AValModule.map(SearchTextSelector.Instance, filter))).Invoke(comp, builder, seq);
            seq = LocationListView.Create(hook, IsSpecificLocationType.Instance, AValModule.map(LocationIdProjector.Instance, filter), new LocationSelectionHandler(hook, filter)).Invoke(comp, builder, seq);
            builder.CloseElement();
            return seq;
        }
    }
}
