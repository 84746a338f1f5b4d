/*
 * Builds OData $select and $expand text from dotted field paths, and orders, compares and reduces
 * analysis data for charts. BuildSelectExpand groups distinct paths by the segment at one depth,
 * and ExpandGroupBuilder calls back into it one level deeper for nested paths, writing into the
 * shared builders. Rows arrive as maps from field name to value. BuildSeriesFunction or
 * BuildLabelSeries turns a row into a key paired with each y definition and that row's value.
 * BuildGuidTotals folds one keyed group of such rows into per-definition numbers through
 * AccumulateValueFunction. GuidValueComparer then orders those results by one definition's number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Components.Analysis;
using static RenderFragments.AnalysisFunctions;

namespace RenderFragments;

internal static partial class AnalysisFunctions
{
	/// <summary>
	/// Appends the fields at depth i to select and any nested expansions to expand, both
	/// comma-separated. The two builders are written in place, so callers pass empty ones for a
	/// fresh query.
	/// </summary>
	internal static void BuildSelectExpand(int i, System.Text.StringBuilder select, System.Text.StringBuilder expand, IEnumerable<string> strs)
	{
		// Duplicates are removed before grouping, so a repeated path adds its segment only once.
		// Every path must have more than i segments, or SegmentSelector throws. The deeper-path
		// filter in ExpandGroupBuilder makes sure of this on the recursive calls.
		SeqModule.Iterate(new ExpandGroupBuilder(i, select, expand), SeqModule.GroupBy(new SegmentSelector(i), SeqModule.Distinct(strs)));
	}

	/// <summary>
	/// Orders settings lexicographically by x field names, then y definitions, creator, creation
	/// time and update time. The first field that differs decides the result. sortByKey and the
	/// time-sequence fields take no part, so settings that differ only there compare as 0.
	/// </summary>
	internal static int CompareSettings(AnalysisSettings settings, AnalysisSettings obj, Unit unitVar)
	{
		int returnVal;
		if ((returnVal = settings.xFieldNames.CompareTo(obj.xFieldNames, LanguagePrimitives.GenericComparer)) != 0)
		{
			return returnVal;
		}
		int returnVal3;
		if ((returnVal3 = settings.yDefinitions.CompareTo(obj.yDefinitions, LanguagePrimitives.GenericComparer)) != 0)
		{
			return returnVal3;
		}
		int returnVal5;
		// The creator is compared ordinally, by character code and not by culture. Two null
		// creators compare as equal.
		if ((returnVal5 = string.CompareOrdinal(settings.creator, obj.creator)) != 0)
		{
			return returnVal5;
		}
		int returnVal7;
		if ((returnVal7 = DateTime.Compare(settings.createdAt, obj.createdAt)) != 0)
		{
			return returnVal7;
		}
		return DateTime.Compare(settings.updatedAt, obj.updatedAt);
	}

	/// <summary>
	/// Same order as CompareSettings, except that the two lists are compared with the given
	/// comparer. The creator and timestamps still ignore it.
	/// </summary>
	internal static int CompareSettingsWith(System.Collections.IComparer comp, AnalysisSettings settings, AnalysisSettings objTemp, Unit unitVar)
	{
		int returnVal;
		if ((returnVal = settings.xFieldNames.CompareTo(objTemp.xFieldNames, comp)) != 0)
		{
			return returnVal;
		}
		int returnVal3;
		if ((returnVal3 = settings.yDefinitions.CompareTo(objTemp.yDefinitions, comp)) != 0)
		{
			return returnVal3;
		}
		int returnVal5;
		// comp is not used here, so the creator's order stays ordinal whatever comparer is passed.
		if ((returnVal5 = string.CompareOrdinal(settings.creator, objTemp.creator)) != 0)
		{
			return returnVal5;
		}
		int returnVal7;
		if ((returnVal7 = DateTime.Compare(settings.createdAt, objTemp.createdAt)) != 0)
		{
			return returnVal7;
		}
		return DateTime.Compare(settings.updatedAt, objTemp.updatedAt);
	}

	/// <summary>
	/// sortByKey is checked first with the given comparer, and a mismatch returns false at once.
	/// After that, every remaining field must match. The lists use comp, while the creator string
	/// and timestamps use their own exact equality.
	/// </summary>
	internal static bool SettingsEquals(AnalysisSettings settings, AnalysisSettings obj, System.Collections.IEqualityComparer comp, Unit unitVar)
	{
		if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, settings.sortByKey, obj.sortByKey))
		{
			return settings.timeSequenceEnabled == obj.timeSequenceEnabled && settings.timeSequenceSeconds == obj.timeSequenceSeconds && settings.xFieldNames.Equals(obj.xFieldNames, comp) && settings.yDefinitions.Equals(obj.yDefinitions, comp) && string.Equals(settings.creator, obj.creator) && DateTime.Equals(settings.createdAt, obj.createdAt) && DateTime.Equals(settings.updatedAt, obj.updatedAt);
		}
		return false;
	}

	/// <summary>
	/// Unboxes a row value for a numeric y definition. On a bad value it throws with the
	/// definition's field in the message.
	/// </summary>
	internal static decimal ToDecimalValue(AnalysisYDefinition y, object v, Unit unitVar0)
	{
		// Only a boxed decimal passes this check. A boxed int or double, or null, fails it and
		// leads to the exception.
		if (!(v is decimal num))
		{
			string text = y.definitionField + " should be a number";
			throw new Exception(text);
		}
		return num;
	}

	/// <summary>
	/// The returned function writes into the given dictionary, so the caller owns the totals it
	/// builds up.
	/// </summary>
	internal static FSharpFunc<Tuple<AnalysisYDefinition, object>, Unit> CreateAccumulator(Dictionary<Guid, decimal> values)
	{
		return new AccumulateValueFunction(values);
	}

	/// <summary>
	/// Returns the number stored under id, or decimal.MaxValue when the map has no entry for it.
	/// </summary>
	internal static decimal GetGuidValueOrMax(Guid id, object label, FSharpMap<Guid, decimal> ys)
	{
		FSharpOption<decimal> found = MapModule.TryFind(id, ys);
		// Because MaxValue is the fallback, a missing entry ranks as larger than any real value.
		decimal result = decimal.MaxValue;
		if (found == null)
		{
			return result;
		}
		return found.Value;
	}

	/// <summary>
	/// Handles one group of paths that share a segment at Depth. It writes that segment to select
	/// and, for deeper paths, a nested "segment($select=...;$expand=...)" entry to expand.
	/// </summary>
	[Serializable]
	internal sealed class ExpandGroupBuilder : FSharpFunc<Tuple<string, IEnumerable<string>>, Unit>
	{
		public int Depth;

		public System.Text.StringBuilder select;

		public System.Text.StringBuilder expand;

		internal ExpandGroupBuilder(int i, System.Text.StringBuilder select, System.Text.StringBuilder expand)
		{
			this.Depth = i;
			this.select = select;
			this.expand = expand;
		}

		public override Unit Invoke(Tuple<string, IEnumerable<string>> tupledArg)
		{
			string item = tupledArg.Item1;
			IEnumerable<string> item2 = tupledArg.Item2;
			System.Text.StringBuilder builder;
			// A comma goes in only when select already holds an entry, so the list never starts
			// with one.
			if (select.Length > 0)
			{
				builder = select.Append(',');
			}
			builder = select.Append(item);
			// The paths of a group that go deeper than this level decide whether a nested expand
			// is built, and only they are passed down. For "a", "a.b" at depth 0 an expand is
			// written for "b".
			List<string> deeper = item2.Where(p => p.Split('.').Length > Depth + 1).ToList();
			if (deeper.Count > 0)
			{
				// As with select, the separator goes in only after an earlier expand entry.
				if (expand.Length > 0)
				{
					builder = expand.Append(',');
				}
				// The nested level gets fresh builders, so its fields don't mix into this level's
				// select or expand text.
				builder = new System.Text.StringBuilder();
				System.Text.StringBuilder innerExpand = new System.Text.StringBuilder();
				BuildSelectExpand(Depth + 1, builder, innerExpand, deeper);
				// For paths "a.b" and "a.c.d" at depth 0, this writes
				// "a($select=b,c;$expand=c($select=d))".
				System.Text.StringBuilder expanded = expand.Append(item).Append("($select=").Append(builder.ToString());
				string str = ((object)innerExpand).ToString();
				// The ";$expand=" part is left out when the nested level had nothing deeper.
				if (str.Length > 0)
				{
					expanded = expand.Append(";$expand=").Append(str);
				}
				expanded = expand.Append(')');
				return null;
			}
			return null;
		}
	}

	/// <summary>
	/// Picks the segment of a dotted path at a fixed index, used as the grouping key in
	/// BuildSelectExpand.
	/// </summary>
	[Serializable]
	internal sealed class SegmentSelector : FSharpFunc<string, string>
	{
		public int Index;

		internal SegmentSelector(int i)
		{
			this.Index = i;
		}

		public override string Invoke(string x)
		{
			// For "a.b.c" with Index 1 this returns "b". An index at or past the segment count
			// throws.
			return x.Split('.')[Index];
		}
	}

	/// <summary>
	/// Wraps BuildSelectExpand as a four-argument F# function. The shared static Instance can be
	/// reused, since the closure holds no state.
	/// </summary>
	[Serializable]
	internal sealed class ExpandGroupsFunction : OptimizedClosures.FSharpFunc<int, System.Text.StringBuilder, System.Text.StringBuilder, IEnumerable<string>, Unit>
	{
		internal static readonly ExpandGroupsFunction Instance = new ExpandGroupsFunction();

		internal ExpandGroupsFunction()
		{
		}

		public override Unit Invoke(int i, System.Text.StringBuilder select, System.Text.StringBuilder expand, IEnumerable<string> strs)
		{
			BuildSelectExpand(i, select, expand, strs);
			return null;
		}
	}

	/// <summary>
	/// Lets a function over a general sequence take an F# list. The list is passed on unchanged, as
	/// FSharpList implements IEnumerable.
	/// </summary>
	[Serializable]
	internal sealed class SeqAdapter : FSharpFunc<FSharpList<string>, Unit>
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<IEnumerable<string>, Unit> Inner;

		internal SeqAdapter(FSharpFunc<IEnumerable<string>, Unit> inner)
		{
			this.Inner = inner;
		}

		public override Unit Invoke(FSharpList<string> list)
		{
			return Inner.Invoke(list);
		}
	}

	/// <summary>
	/// Takes the expand builder and returns a function of a path list. It completes the chain that
	/// narrows the argument type from sequence to list.
	/// </summary>
	[Serializable]
	internal sealed class StringBuilderPartialOne : FSharpFunc<System.Text.StringBuilder, FSharpFunc<FSharpList<string>, Unit>>
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>> Inner;

		internal StringBuilderPartialOne(FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>> inner)
		{
			this.Inner = inner;
		}

		public override FSharpFunc<FSharpList<string>, Unit> Invoke(System.Text.StringBuilder expand)
		{
			FSharpFunc<IEnumerable<string>, Unit> clo = Inner.Invoke(expand);
			return new SeqAdapter(clo);
		}
	}

	/// <summary>
	/// Takes the select builder and passes it to the wrapped curried function. It then wraps the
	/// rest in StringBuilderPartialOne.
	/// </summary>
	[Serializable]
	internal sealed class StringBuilderPartialTwo : FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<FSharpList<string>, Unit>>>
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>>> Inner;

		internal StringBuilderPartialTwo(FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>>> inner)
		{
			this.Inner = inner;
		}

		public override FSharpFunc<System.Text.StringBuilder, FSharpFunc<FSharpList<string>, Unit>> Invoke(System.Text.StringBuilder select)
		{
			FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>> clo = Inner.Invoke(select);
			return new StringBuilderPartialOne(clo);
		}
	}

	/// <summary>
	/// Adapts the curried depth/select/expand/paths loop so that its last argument is an F# list.
	/// Each wrapper applies one argument and wraps the remainder.
	/// </summary>
	[Serializable]
	internal sealed class ExpandLoopPartial : FSharpFunc<int, FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<FSharpList<string>, Unit>>>>
	{
		public FSharpFunc<int, FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>>>> loop;

		internal ExpandLoopPartial(FSharpFunc<int, FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>>>> loop)
		{
			this.loop = loop;
		}

		public override FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<FSharpList<string>, Unit>>> Invoke(int depth)
		{
			FSharpFunc<System.Text.StringBuilder, FSharpFunc<System.Text.StringBuilder, FSharpFunc<IEnumerable<string>, Unit>>> clo = loop.Invoke(depth);
			return new StringBuilderPartialTwo(clo);
		}
	}

	[Serializable]
	internal sealed partial class AccumulateValueFunction : FSharpFunc<Tuple<AnalysisYDefinition, object>, Unit>
	{
		public Dictionary<Guid, decimal> values;

		internal AccumulateValueFunction(Dictionary<Guid, decimal> values)
		{
			this.values = values;
		}

		/// <summary>
		/// Folds one definition/value pair into the totals under the definition's id. Processor
		/// case 0 counts rows, case 1 keeps a running average, and any other case sums. Values for
		/// cases other than 0 must be decimals.
		/// </summary>
		public override Unit Invoke(Tuple<AnalysisYDefinition, object> tupledArg)
		{
			AnalysisYDefinition item = tupledArg.Item1;
			object item2 = tupledArg.Item2;
			// Case 0 leaves the switch through break and falls to the counting step below. The
			// other cases return from inside it.
			switch (item.definitionProcessor.Tag)
			{
			case 0:
				break;
			case 1:
			{
				decimal num2 = ToDecimalValue(item, item2, null);
				if (values.ContainsKey(item.definitionId))
				{
					// Each new value is averaged with the running result and rounded to three
					// decimals. For 1, 2, 3 this gives 1.5 and then (1.5 + 3) / 2 = 2.25, not the
					// plain mean 2.
					values[item.definitionId] = Math.Round(1000m * (values[item.definitionId] + num2) / 2m) / 1000m;
				}
				else
				{
					// The first value is stored unrounded. Rounding applies only once a second
					// value arrives.
					values[item.definitionId] = num2;
				}
				return null;
			}
			default:
			{
				decimal num = ToDecimalValue(item, item2, null);
				if (values.ContainsKey(item.definitionId))
				{
					// Running sum rounded to three places. Math.Round on decimal rounds halves to
					// even, so a sum of 0.0015 becomes 1.5, which rounds to 2 and gives 0.002.
					values[item.definitionId] = Math.Round(1000m * (values[item.definitionId] + num)) / 1000m;
				}
				else
				{
					values[item.definitionId] = num;
				}
				return null;
			}
			}
			// Counting ignores the value itself, so it needs no number check.
			if (values.ContainsKey(item.definitionId))
			{
				values[item.definitionId] += 1m;
			}
			else
			{
				values[item.definitionId] = 1m;
			}
			return null;
		}
	}

	/// <summary>
	/// Key selector that returns a series entry's date, so entries can be grouped or sorted by
	/// time.
	/// </summary>
	[Serializable]
	internal sealed class DateKeySelector : FSharpFunc<Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>>, DateTime>
	{
		internal static readonly DateKeySelector Instance = new DateKeySelector();

		internal DateKeySelector()
		{
		}

		public override DateTime Invoke(Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>> tupledArg)
		{
			return tupledArg.Item1;
		}
	}

	/// <summary>
	/// Pairs a y definition with the row's value for its field. A row without that field throws
	/// KeyNotFoundException from the map indexer.
	/// </summary>
	[Serializable]
	internal sealed class LookupYValue : FSharpFunc<AnalysisYDefinition, Tuple<AnalysisYDefinition, object>>
	{
		public FSharpMap<string, object> item;

		internal LookupYValue(FSharpMap<string, object> item)
		{
			this.item = item;
		}

		public override Tuple<AnalysisYDefinition, object> Invoke(AnalysisYDefinition y)
		{
			return new Tuple<AnalysisYDefinition, object>(y, item[y.definitionField]);
		}
	}

	/// <summary>
	/// Turns a row into its date key plus the row's values for every y definition.
	/// </summary>
	[Serializable]
	internal sealed class BuildSeriesFunction : FSharpFunc<FSharpMap<string, object>, Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>>>
	{
		public AnalysisSettings settings;

		internal BuildSeriesFunction(AnalysisSettings settings)
		{
			this.settings = settings;
		}

		public override Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>> Invoke(FSharpMap<string, object> item)
		{
			// The first x field is the date axis. Its value must be a boxed DateTime, and a
			// missing field throws.
			DateTime item2 = (DateTime)item[settings.xFieldNames[0]];
			FSharpList<AnalysisYDefinition> definitions = settings.yDefinitions;
			// Seq.map is lazy, so y values are read only when the sequence is enumerated. A
			// missing y field fails at that later point, not here.
			return new Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>>(item2, SeqModule.Map(new LookupYValue(item), definitions));
		}
	}

	/// <summary>
	/// Turns a dictionary entry into an id/value tuple.
	/// </summary>
	[Serializable]
	internal sealed class KeyValueToGuidTuple : FSharpFunc<KeyValuePair<Guid, decimal>, Tuple<Guid, decimal>>
	{
		internal static readonly KeyValueToGuidTuple Instance = new KeyValueToGuidTuple();

		internal KeyValueToGuidTuple()
		{
		}

		public override Tuple<Guid, decimal> Invoke(KeyValuePair<Guid, decimal> kv)
		{
			return new Tuple<Guid, decimal>(kv.Key, kv.Value);
		}
	}

	/// <summary>
	/// Selects the definition/value pairs of a labelled row, dropping its label.
	/// </summary>
	[Serializable]
	internal sealed class SecondItemSelector : FSharpFunc<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>, IEnumerable<Tuple<AnalysisYDefinition, object>>>
	{
		internal static readonly SecondItemSelector Instance = new SecondItemSelector();

		internal SecondItemSelector()
		{
		}

		public override IEnumerable<Tuple<AnalysisYDefinition, object>> Invoke(Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>> tupledArg)
		{
			return tupledArg.Item2;
		}
	}

	[Serializable]
	internal sealed class GuidPairToTuple : FSharpFunc<KeyValuePair<Guid, decimal>, Tuple<Guid, decimal>>
	{
		internal static readonly GuidPairToTuple Instance = new GuidPairToTuple();

		internal GuidPairToTuple()
		{
		}

		public override Tuple<Guid, decimal> Invoke(KeyValuePair<Guid, decimal> kv)
		{
			return new Tuple<Guid, decimal>(kv.Key, kv.Value);
		}
	}

	/// <summary>
	/// Reduces one keyed group of labelled rows to the group key and a map from definition id to
	/// its counted, averaged or summed number.
	/// </summary>
	[Serializable]
	internal sealed class BuildGuidTotals : FSharpFunc<Tuple<string, IEnumerable<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>>>, Tuple<object, FSharpMap<Guid, decimal>>>
	{
		internal static readonly BuildGuidTotals Instance = new BuildGuidTotals();

		internal BuildGuidTotals()
		{
		}

		public override Tuple<object, FSharpMap<Guid, decimal>> Invoke(Tuple<string, IEnumerable<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>>> tupledArg)
		{
			string item = tupledArg.Item1;
			IEnumerable<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>> item2 = tupledArg.Item2;
			// A new dictionary per group keeps totals from one group out of the next.
			Dictionary<Guid, decimal> dictionary = new Dictionary<Guid, decimal>();
			// The rows' pair sequences are joined into one, so the accumulator sees every value of
			// the group in row order. The running average depends on that order.
			IEnumerable<Tuple<AnalysisYDefinition, object>> values = SeqModule.Concat<IEnumerable<Tuple<AnalysisYDefinition, object>>, Tuple<AnalysisYDefinition, object>>(SeqModule.Map(SecondItemSelector.Instance, item2));
			SeqModule.Iterate(CreateAccumulator(dictionary), values);
			// The key is boxed as object to fit the tuple shape that GuidValueLookup and
			// GuidValueComparer take.
			return new Tuple<object, FSharpMap<Guid, decimal>>(item, MapModule.OfSeq(SeqModule.Map(GuidPairToTuple.Instance, dictionary)));
		}
	}

	/// <summary>
	/// Key selector that returns a labelled row's label, so rows can be grouped by it.
	/// </summary>
	[Serializable]
	internal sealed class KeyNameSelector : FSharpFunc<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>, string>
	{
		internal static readonly KeyNameSelector Instance = new KeyNameSelector();

		internal KeyNameSelector()
		{
		}

		public override string Invoke(Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>> tupledArg)
		{
			return tupledArg.Item1;
		}
	}

	/// <summary>
	/// Converts an x field value to text for BuildLabelSeries.
	/// </summary>
	[Serializable]
	internal sealed class ObjectToStringConverter : FSharpFunc<object, string>
	{
		internal static readonly ObjectToStringConverter Instance = new ObjectToStringConverter();

		internal ObjectToStringConverter()
		{
		}

		public override string Invoke(object x)
		{
			// Like F#'s string: null gives an empty text.
			return x == null ? "" : x.ToString();
		}
	}

	/// <summary>
	/// Reads one field from a row, and throws when the field is missing.
	/// </summary>
	[Serializable]
	internal sealed class ItemLookupFunction : FSharpFunc<string, object>
	{
		public FSharpMap<string, object> item;

		internal ItemLookupFunction(FSharpMap<string, object> item)
		{
			this.item = item;
		}

		public override object Invoke(string f)
		{
			return item[f];
		}
	}

	/// <summary>
	/// Pairs a y definition with the row's value for its field, as in LookupYValue, for labelled
	/// rows.
	/// </summary>
	[Serializable]
	internal sealed class PairYWithValue : FSharpFunc<AnalysisYDefinition, Tuple<AnalysisYDefinition, object>>
	{
		public FSharpMap<string, object> item;

		internal PairYWithValue(FSharpMap<string, object> item)
		{
			this.item = item;
		}

		public override Tuple<AnalysisYDefinition, object> Invoke(AnalysisYDefinition y)
		{
			return new Tuple<AnalysisYDefinition, object>(y, item[y.definitionField]);
		}
	}

	/// <summary>
	/// Turns a row into a label made of all x field values plus its values for every y definition.
	/// </summary>
	[Serializable]
	internal sealed class BuildLabelSeries : FSharpFunc<FSharpMap<string, object>, Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>>
	{
		public AnalysisSettings settings;

		internal BuildLabelSeries(AnalysisSettings settings)
		{
			this.settings = settings;
		}

		public override Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>> Invoke(FSharpMap<string, object> item)
		{
			string item2 = " - ";
			ObjectToStringConverter obj = ObjectToStringConverter.Instance;
			FSharpList<string> fieldNames = settings.xFieldNames;
			// The x values are joined in field order with " - ". Fields region and size holding
			// North and 3 give "North - 3". A null value adds an empty part.
			string item3 = StringModule.Concat(item2, SeqModule.Map(obj, SeqModule.Map(new ItemLookupFunction(item), fieldNames)));
			FSharpList<AnalysisYDefinition> definitions = settings.yDefinitions;
			return new Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>(item3, SeqModule.Map(new PairYWithValue(item), definitions));
		}
	}

	/// <summary>
	/// Projects a grouped result to the number stored under Id, falling back to decimal.MaxValue as
	/// GetGuidValueOrMax does.
	/// </summary>
	[Serializable]
	internal sealed class GuidValueLookup : FSharpFunc<Tuple<object, FSharpMap<Guid, decimal>>, decimal>
	{
		public Guid Id;

		internal GuidValueLookup(Guid id)
		{
			this.Id = id;
		}

		public override decimal Invoke(Tuple<object, FSharpMap<Guid, decimal>> tupledArg)
		{
			object item = tupledArg.Item1;
			FSharpMap<Guid, decimal> item2 = tupledArg.Item2;
			FSharpOption<decimal> found = MapModule.TryFind(Id, item2);
			decimal result = decimal.MaxValue;
			if (found == null)
			{
				return result;
			}
			return found.Value;
		}
	}

	/// <summary>
	/// Orders grouped results by the number under Id, largest first.
	/// </summary>
	[Serializable]
	internal sealed class GuidValueComparer : OptimizedClosures.FSharpFunc<Tuple<object, FSharpMap<Guid, decimal>>, Tuple<object, FSharpMap<Guid, decimal>>, int>
	{
		public Guid Id;

		internal GuidValueComparer(Guid id)
		{
			this.Id = id;
		}

		public override int Invoke(Tuple<object, FSharpMap<Guid, decimal>> a, Tuple<object, FSharpMap<Guid, decimal>> b)
		{
			// b is compared to a, which reverses the order. Values a = 5 and b = 7 give 1, so b
			// comes first. Results with no entry for Id count as MaxValue and lead the list.
			return decimal.Compare(GetGuidValueOrMax(Id, b.Item1, b.Item2), GetGuidValueOrMax(Id, a.Item1, a.Item2));
		}
	}
}
