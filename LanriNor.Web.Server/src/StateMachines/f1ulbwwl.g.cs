using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Server.Process;

namespace StateMachines
{
    internal static class DuplosHandlerClosures
    {
        [Serializable]
        internal sealed class NullableIntWrapper : FSharpFunc<int, int?>
        {
            internal static readonly NullableIntWrapper Instance = new NullableIntWrapper();

            [DebuggerNonUserCode]
            internal NullableIntWrapper()
            {
            }

            public override int? Invoke(int value)
            {
                return new int?(value);
            }
        }

        [Serializable]
        internal sealed class AllocationPlaceholderLookup : FSharpFunc<int, FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation>>
        {
            public PredictFactoryNewDuplosHandler Handler;
            public FSharpList<int?> locationIds;
            public Dictionary<int, FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation>> allocationPlaceholdersCache;

            [DebuggerNonUserCode]
            internal AllocationPlaceholderLookup(
                PredictFactoryNewDuplosHandler handler,
                FSharpList<int?> locationIds,
                Dictionary<int, FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation>> allocationPlaceholdersCache)
            {
                this.Handler = handler;
                this.locationIds = locationIds;
                this.allocationPlaceholdersCache = allocationPlaceholdersCache;
            }

            public override FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation> Invoke(int toolNr)
            {
                FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation> cached;
                if (allocationPlaceholdersCache.TryGetValue(toolNr, out cached))
                {
                    return cached;
                }

                Task<FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation>> task =
                    PredictFactoryNewDuplosHandlerModule.getAllAllocationPlaceholdersFromStore(Handler.dbContext, locationIds, toolNr);
                task.Wait();
                FSharpList<PredictFactoryNewDuplosHandlerModule.Allocation> allocations = task.Result;
                allocationPlaceholdersCache[toolNr] = allocations;
                return allocations;
            }
        }

        [Serializable]
        internal sealed class DefaultLocationCountFunc : OptimizedClosures.FSharpFunc<int, int, int>
        {
            public PredictFactoryNewDuplosHandler Handler;

            [DebuggerNonUserCode]
            internal DefaultLocationCountFunc(PredictFactoryNewDuplosHandler handler)
            {
                this.Handler = handler;
            }

            public override int Invoke(int toolNr, int locationId)
            {
                Task<int> task = PredictFactoryNewDuplosHandlerModule.getToolDefaultLocationCount(Handler.dbContext, toolNr, locationId);
                task.Wait();
                return task.Result;
            }
        }
    }
}
