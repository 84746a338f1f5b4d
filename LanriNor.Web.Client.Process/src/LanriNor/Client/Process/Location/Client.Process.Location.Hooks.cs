/*
 * Keeps a per-id refresh counter as an immutable map in a value from the hook's shared store,
 * created under a fixed key. IncrementRefreshCount writes new counts and RefreshCountOf exposes an
 * adaptive view of one id's count, with absent ids reading as 0.
 */
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Data.Adaptive;

namespace LanriNor.Client.Process.Location
{
        [AutoOpen]
        public static class Hooks
        {
            public static FSharp.Data.Adaptive.ChangeableValue<FSharpMap<int, int>> CreateRefreshCounts(IComponentHook hook) => ((IStoreManager)LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal("process-location-LocationImageRefreshCounts", MapModule.Empty<int, int>());
            public static void IncrementRefreshCount(IComponentHook hook, int id)
            {
                var this_ = CreateRefreshCounts(hook);
                // The read-modify-write runs inside transact so the new map is committed in one
                // step and adaptive readers such as RefreshCountOf can see the change.
                TransactionModule.transact(FSharpFunc<Unit, Unit>.FromConverter(_ =>
                {
                    var value = this_.Value;
                    var currrentCountOption = value.TryFind(id);
                    // An F# None option is null in .NET, so an absent id counts from 0: the first
                    // increment stores 1, the next 2.
                    var currrentCount = currrentCountOption != null ? currrentCountOption.Value : 0;
                    var newCount = currrentCount + 1;
                    this_.Value = value.Add(id, newCount);
                    return null;
                }));
            }

            public static FSharp.Data.Adaptive.IAdaptiveValue<int> RefreshCountOf(IComponentHook hook, int id)
            {
                var counts = CreateRefreshCounts(hook);
                FSharpFunc<FSharpMap<int, int>, FSharpOption<int>> tryFindByIdInTable = FSharpFunc<FSharpMap<int, int>, FSharpOption<int>>.FromConverter(table => table.TryFind(id));
                // Projects the whole map down to this id's count, falling back to 0 when the id
                // has no entry.
                return AValModule.map(FSharpFunc<FSharpMap<int, int>, int>.FromConverter(x =>
                {
                    var found = tryFindByIdInTable.Invoke(x);
                    return found != null ? found.Value : 0;
                }), counts);
            }
            }
    }
