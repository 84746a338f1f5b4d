using System.Collections;
using LanriNor.Client.Process.Job;
using Microsoft.FSharp.Core;

namespace ToolDuploColumns
{
    /// <summary>
    /// The field-by-field halves of JobDetail's record equality,
    /// order and hash that their classes hand over here (missing from the first commit): each
    /// walks the remaining fields in declaration order, as F# records do.
    /// </summary>
    internal static partial class JobComparers
    {
        static object[] Fields(JobDetail x) => new object[] {
            x.storedId, x.storedOrderNo, x.storedStatus, x.storedQty, x.storedRem, x.storedMlocationId, x.storedToolCartId,
            x.storedNcfolderNr, x.storedToolListNr, x.storedPrepDate, x.storedEndDate, x.storedGdate, x.storedGuser, x.storedMdate,
            x.storedMuser, x.storedStep00Date, x.storedStep00User, x.storedStep10Date, x.storedStep10User, x.storedStep20Date,
            x.storedStep20User, x.storedStep30Date, x.storedStep30User, x.storedStep40Date, x.storedStep40User, x.storedStep50Date,
            x.storedStep50User, x.storedStep60Date, x.storedStep60User, x.storedStep70Date, x.storedStep70User, x.storedStep80Date,
            x.storedStep80User, x.storedMlocation, x.storedNcfolderNrNavigation, x.storedToolListNrNavigation };

        internal static int CompareJobDetailsHeader(JobDetail @this, JobDetail obj, Unit unitVar) =>
            CompareFields(LanguagePrimitives.GenericComparer, Fields(@this), Fields(obj), 0);

        internal static int CompareJobDetailsHeaderWithComparer(IComparer comp, JobDetail @this, JobDetail obj, Unit unitVar) =>
            CompareFields(comp, Fields(@this), Fields(obj), 0);

        internal static int GetJobDetailHashCode(IEqualityComparer comp, JobDetail @this, Unit unitVar) => HashFields(comp, Fields(@this));

        /// <summary>The fields after Qty (the class has checked Id to Qty).</summary>
        internal static bool JobDetailsEqualCodes(JobDetail @this, JobDetail obj, IEqualityComparer comp, Unit unitVar) =>
            EqualFields(comp, Fields(@this), Fields(obj), 4);

        /// <summary>The fields after NcfolderNr, in ER equality (the class has checked Id to NcfolderNr).</summary>
        internal static bool JobDetailsEqualStrictRecords(JobDetail @this, JobDetail obj, Unit unitVar) =>
            EqualFields(null, Fields(@this), Fields(obj), 8);
    }
}
