using System.Collections;
using Microsoft.FSharp.Core;
using PredictedJobBrief = LanriNor.Client.Process.PredictNewDuplos.JobBrief;

namespace ToolDuploColumns
{
    // The prediction JobBrief's record order and hash that its class hands over here (missing
    // from the first commit), over the fields in declaration order as F# records do.
    /// <summary>The prediction JobBrief's order after Id and OrderNo, and its hash.</summary>
    internal static class JobAndLocationComparers
    {
        static object[] Fields(PredictedJobBrief x) => new object[] {
            x.jobId, x.orderNumber, x.jobStatus, x.prepDateTime, x.endDateTime, x.locationNavigation, x.optionalToolCartId };

        internal static int CompareJobBriefs(PredictedJobBrief @this, PredictedJobBrief obj, Unit unitVar) =>
            JobComparers.CompareFields(LanguagePrimitives.GenericComparer, Fields(@this), Fields(obj), 2);

        internal static int CompareJobBriefsWithComparer(IComparer comp, PredictedJobBrief @this, PredictedJobBrief obj, Unit unitVar) =>
            JobComparers.CompareFields(comp, Fields(@this), Fields(obj), 2);

        internal static int GetJobBriefHashCode(IEqualityComparer comp, PredictedJobBrief @this, Unit unitVar) =>
            JobComparers.HashFields(comp, Fields(@this));
    }
}
