using System.Collections.Generic;
using System.Linq;

namespace LanriNor.Server.Process
{
    public static partial class PredictFactoryNewDuplosHandlerModule
    {
        internal sealed partial class AllocationOverlapCounter
        {
            /// <summary>
            /// The tools of target's tool number already allocated to jobs whose time overlaps
            /// target's.
            /// </summary>
            internal int Invoke(IEnumerable<Allocation> allocations)
                => allocations
                    .Where(a => a.toolNr2 == target.toolNr2 && a.startTime < target.endTime && target.startTime < a.endTime)
                    .Sum(a => a.count2);
        }
    }
}
