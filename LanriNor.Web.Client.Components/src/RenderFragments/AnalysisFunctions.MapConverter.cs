/*
 * Converts a date paired with per-Guid decimal totals into a pair of the boxed date and an
 * immutable F# map.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace RenderFragments;

internal static partial class AnalysisFunctions
{
    internal sealed class MapConverter : FSharpFunc<Tuple<DateTime, Dictionary<Guid, decimal>>, Tuple<object, FSharpMap<Guid, decimal>>>
    {
        internal static readonly MapConverter Instance = new MapConverter();

        internal MapConverter()
        {
        }

        public override Tuple<object, FSharpMap<Guid, decimal>> Invoke(Tuple<DateTime, Dictionary<Guid, decimal>> tupledArg)
        {
            DateTime date = tupledArg.Item1;
            Dictionary<Guid, decimal> totals = tupledArg.Item2;
            // Each dictionary entry becomes a Guid/decimal tuple through KeyValueToGuidTuple, and
            // MapModule.OfSeq builds a map ordered by key. An empty dictionary gives an empty map.
            return new Tuple<object, FSharpMap<Guid, decimal>>(date, MapModule.OfSeq(SeqModule.Map<KeyValuePair<Guid, decimal>, Tuple<Guid, decimal>>(KeyValueToGuidTuple.Instance, totals)));
        }
    }
}
