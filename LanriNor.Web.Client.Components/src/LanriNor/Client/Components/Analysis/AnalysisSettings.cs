/*
 * Holds the configuration of one analysis and turns raw rows into pairs of a key and per-Guid
 * decimal totals, ready for a chart. Equality, hashing and ordering are written out field by
 * field. On ties, the last step of ordering and of comparer-based equality is handed to
 * AnalysisFunctions helpers. TransformData is the working path. It buckets rows by time when time
 * sequencing is on with exactly one X field, or groups them by label otherwise. It then sorts by
 * the value under SortBy if asked, and cuts the result to Top entries. DefaultValue builds a fresh
 * starting configuration on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using RenderFragments;

namespace LanriNor.Client.Components.Analysis
{
    /// <summary>
    /// Implements both plain and comparer-taking equality and ordering interfaces; any new field
    /// has to be added to the equality, hash and comparison paths together, or equal instances
    /// could hash differently.
    /// </summary>
    [Serializable]
    public sealed class AnalysisSettings : IEquatable<AnalysisSettings>, IStructuralEquatable, IComparable<AnalysisSettings>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are internal and not readonly, so code in the same assembly can change an
        /// instance after construction; a hash taken earlier, for example by a dictionary holding
        /// the instance, would then no longer match.
        /// </summary>
        internal Guid analysisId;
        internal string analysisName;
        internal AnalysisType analysisType;
        internal AnalysisChartType chartKind;
        /// <summary>
        /// Number of output rows TransformData keeps; zero or a negative value keeps every row.
        /// </summary>
        internal int topCount;
        internal AnalysisSort sortOrder;
        /// <summary>
        /// F# option where null stands for None; TransformData then skips sorting even when Sort is
        /// Ascending or Descending, while Some holds the Guid looked up in each output row's totals
        /// map.
        /// </summary>
        internal FSharpOption<Guid> sortByKey;
        internal bool timeSequenceEnabled;
        /// <summary>
        /// Width in seconds of each time bucket in TransformData; it is a divisor there, so
        /// time-sequenced settings need it non-zero.
        /// </summary>
        internal int timeSequenceSeconds;
        /// <summary>
        /// TransformData takes the time-bucket path only when this list has exactly one entry.
        /// </summary>
        internal FSharpList<string> xFieldNames;
        internal FSharpList<AnalysisYDefinition> yDefinitions;
        internal string creator;
        internal DateTime createdAt;
        internal DateTime updatedAt;

        /// <summary>
        /// Read-only views over the fields; the comparison, hash and equality members read these
        /// properties rather than the fields.
        /// </summary>
        public Guid Id => analysisId;
        public string Name => analysisName;
        public AnalysisType Type => analysisType;
        public AnalysisChartType ChartType => chartKind;
        public int Top => topCount;
        public AnalysisSort Sort => sortOrder;
        public FSharpOption<Guid> SortBy => sortByKey;
        public bool TimeSequence => timeSequenceEnabled;
        public int TimeSequenceInterval => timeSequenceSeconds;
        public FSharpList<string> XFields => xFieldNames;
        public FSharpList<AnalysisYDefinition> YFields => yDefinitions;
        public string CreatedBy => creator;
        public DateTime CreatedTime => createdAt;
        public DateTime UpdatedTime => updatedAt;
        
        /// <summary>
        /// Stores every argument as given with no checks, so a null name or creator is accepted;
        /// hashing treats those nulls as 0.
        /// </summary>
        public AnalysisSettings(Guid id, string name, AnalysisType type, AnalysisChartType chartType, int top, AnalysisSort sort, FSharpOption<Guid> sortBy, bool timeSequence, int timeSequenceInterval, FSharpList<string> xFields, FSharpList<AnalysisYDefinition> yFields, string createdBy, DateTime createdTime, DateTime updatedTime)
        {
            analysisId = id;
            analysisName = name;
            analysisType = type;
            chartKind = chartType;
            topCount = top;
            sortOrder = sort;
            sortByKey = sortBy;
            timeSequenceEnabled = timeSequence;
            timeSequenceSeconds = timeSequenceInterval;
            xFieldNames = xFields;
            yDefinitions = yFields;
            creator = createdBy;
            createdAt = createdTime;
            updatedAt = updatedTime;
        }
        
        /// <summary>
        /// Runs the F# printf engine with the %+A pattern and applies the resulting one-argument
        /// function to this instance.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AnalysisSettings, string>>(
                new PrintfFormat<FSharpFunc<AnalysisSettings, string>, Unit, string, string, AnalysisSettings>("%+A")).Invoke(this);
                    
        /// <summary>
        /// Orders lexicographically by Id, Name (ordinal), Type, ChartType, Top, Sort, SortBy,
        /// TimeSequence and TimeSequenceInterval, and lets AnalysisFunctions.CompareSettings decide
        /// only when all of these tie. The first non-zero step is returned as is, so callers should
        /// test only its sign.
        /// </summary>
        public int CompareTo(AnalysisSettings obj)
        {
            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (obj is null)
            {
                // A null argument ranks below any instance, so this one compares greater.
                return 1;
            }
            else
            {
                // Id decides first, so two settings that differ only in name still order by their
                // Guids.
                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, Id, obj.Id);
                if (num < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                else
                {
                    // Ordinal comparison uses UTF-16 code values, so 'B' sorts before 'a'
                    // regardless of culture, and a null name sorts before any non-null one.
                    int num2 = string.CompareOrdinal(Name, obj.Name);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else if (num2 > 0)
                    {
                        return num2;
                    }
                    else
                    {
                        // The union-typed fields compare through their own comparer-taking
                        // CompareTo, given the F# generic comparer.
                        IComparer comparer = LanguagePrimitives.GenericComparer;
                        int num3 = Type.CompareTo(obj.Type, comparer);
                        if (num3 < 0)
                        {
                            return num3;
                        }
                        else if (num3 > 0)
                        {
                            return num3;
                        }
                        else
                        {
                            comparer = LanguagePrimitives.GenericComparer;
                            num3 = ChartType.CompareTo(obj.ChartType, comparer);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else if (num3 > 0)
                            {
                                return num3;
                            }
                            else
                            {
                                // Yields -1, 0 or 1 without subtracting, so extreme values cannot
                                // overflow: Top 5 against 10 gives 0 - 1 = -1, and int.MinValue
                                // against int.MaxValue still gives -1 rather than a wrapped
                                // positive difference.
                                int num4 = (Top > obj.Top ? 1 : 0) - (Top < obj.Top ? 1 : 0);
                                if (num4 < 0)
                                {
                                    return num4;
                                }
                                else if (num4 > 0)
                                {
                                    return num4;
                                }
                                else
                                {
                                    comparer = LanguagePrimitives.GenericComparer;
                                    num4 = Sort.CompareTo(obj.Sort, comparer);
                                    if (num4 < 0)
                                    {
                                        return num4;
                                    }
                                    else if (num4 > 0)
                                    {
                                        return num4;
                                    }
                                    else
                                    {
                                        // SortBy is an option; None, held as null, orders before
                                        // any Some.
                                        num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, SortBy, obj.SortBy);
                                        if (num4 < 0)
                                        {
                                            return num4;
                                        }
                                        else if (num4 > 0)
                                        {
                                            return num4;
                                        }
                                        else
                                        {
                                            // false maps to 0 and true to 1, so settings with time
                                            // sequencing off sort first.
                                            int num5 = (TimeSequence ? 1 : 0) - (obj.TimeSequence ? 1 : 0);
                                            if (num5 < 0)
                                            {
                                                return num5;
                                            }
                                            else if (num5 > 0)
                                            {
                                                return num5;
                                            }
                                            else
                                            {
                                                int num6 = (TimeSequenceInterval > obj.TimeSequenceInterval ? 1 : 0) - (TimeSequenceInterval < obj.TimeSequenceInterval ? 1 : 0);
                                                if (num6 < 0)
                                                {
                                                    return num6;
                                                }
                                                else if (num6 > 0)
                                                {
                                                    return num6;
                                                }
                                                else
                                                {
                                                    // Every listed field ties here; the final ordering
                                                    // is left to AnalysisFunctions.CompareSettings,
                                                    // passed a null last argument.
                                                    return AnalysisFunctions.CompareSettings(this, obj, null);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Casts to the class: an object of another type throws InvalidCastException, while null
        /// casts to null and ranks below this instance.
        /// </summary>
        public int CompareTo(object obj) =>
            CompareTo((AnalysisSettings) obj);

        /// <summary>
        /// Same chain as CompareTo(AnalysisSettings), but the supplied comparer goes to Id, the
        /// union fields, SortBy and AnalysisFunctions.CompareSettingsWith. Name is still compared
        /// ordinally, and Top, TimeSequence and TimeSequenceInterval directly, whatever comp is.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast runs before the null checks; it throws for an argument of another type, and
            // a null argument still reaches the null branch below.
            AnalysisSettings analysisSetting = (AnalysisSettings) obj;

            if (this is null)
            {
                if (obj is null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if (obj is null)
            {
                return 1;
            }
            else
            {
                int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Id, analysisSetting.Id);
                if (num < 0)
                {
                    return num;
                }
                else if (num > 0)
                {
                    return num;
                }
                else
                {
                    int num2 = string.CompareOrdinal(Name, analysisSetting.Name);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    else if (num2 > 0)
                    {
                        return num2;
                    }
                    else
                    {
                        int num3 = Type.CompareTo(analysisSetting.Type, comp);
                        if (num3 < 0)
                        {
                            return num3;
                        }
                        else if (num3 > 0)
                        {
                            return num3;
                        }
                        else
                        {
                            num3 = ChartType.CompareTo(analysisSetting.ChartType, comp);
                            if (num3 < 0)
                            {
                                return num3;
                            }
                            else if (num3 > 0)
                            {
                                return num3;
                            }
                            else
                            {
                                int num4 = (Top > analysisSetting.Top ? 1 : 0) - (Top < analysisSetting.Top ? 1 : 0);
                                if (num4 < 0)
                                {
                                    return num4;
                                }
                                else if (num4 > 0)
                                {
                                    return num4;
                                }
                                else
                                {
                                    num4 = Sort.CompareTo(analysisSetting.Sort, comp);
                                    if (num4 < 0)
                                    {
                                        return num4;
                                    }
                                    else if (num4 > 0)
                                    {
                                        return num4;
                                    }
                                    else
                                    {
                                        num4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, SortBy, analysisSetting.SortBy);
                                        if (num4 < 0)
                                        {
                                            return num4;
                                        }
                                        else if (num4 > 0)
                                        {
                                            return num4;
                                        }
                                        else
                                        {
                                            int num5 = (TimeSequence ? 1 : 0) - (analysisSetting.TimeSequence ? 1 : 0);
                                            if (num5 < 0)
                                            {
                                                return num5;
                                            }
                                            else if (num5 > 0)
                                            {
                                                return num5;
                                            }
                                            else
                                            {
                                                int num6 = (TimeSequenceInterval > analysisSetting.TimeSequenceInterval ? 1 : 0) - (TimeSequenceInterval < analysisSetting.TimeSequenceInterval ? 1 : 0);
                                                if (num6 < 0)
                                                {
                                                    return num6;
                                                }
                                                else if (num6 > 0)
                                                {
                                                    return num6;
                                                }
                                                else
                                                {
                                                    return AnalysisFunctions.CompareSettingsWith(comp, this, analysisSetting, null);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds fields in reverse declaration order, UpdatedTime first and Id last, as num = K +
        /// (h + (num &lt;&lt; 6) + (num &gt;&gt; 2)), where K is the constant shown and h is the
        /// field's hash. Starting from 0, the first step gives K + hash(UpdatedTime). In the
        /// default unchecked context the sums wrap. All fourteen fields feed the hash, matching the
        /// fourteen that Equals(AnalysisSettings) compares.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is null)
            {
                return 0;
            }
            else
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare
                    .GenericHashWithComparerIntrinsic(comp, UpdatedTime) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (LanguagePrimitives.HashCompare
                    .GenericHashWithComparerIntrinsic(comp, CreatedTime) +
                                     (num << 6) + (num >> 2));
                // Strings use their own GetHashCode rather than comp, and a null string adds 0.
                num = -1640531527 + ((CreatedBy != null ? CreatedBy.GetHashCode() : 0) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (YFields.GetHashCode(comp) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (XFields.GetHashCode(comp) +
                                     (num << 6) + (num >> 2));
                // Plain int fields add their value directly, and the bool below adds 0 or 1.
                num = -1640531527 + (TimeSequenceInterval +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + ((TimeSequence ? 1 : 0) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (LanguagePrimitives.HashCompare
                    .GenericHashWithComparerIntrinsic(comp, SortBy) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (Sort.GetHashCode(comp) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (Top +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (ChartType.GetHashCode(comp) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + (Type.GetHashCode(comp) +
                                     (num << 6) + (num >> 2));
                num = -1640531527 + ((Name != null ? Name.GetHashCode() : 0) +
                                     (num << 6) + (num >> 2));
                return -1640531527 + (LanguagePrimitives.HashCompare
                           .GenericHashWithComparerIntrinsic(comp, Id) +
                                      (num << 6) + (num >> 2));
            }
        }

        /// <summary>
        /// Delegates to the comparer-taking overload with the F# generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode() =>
            GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks Id, Name, Type, ChartType, Top and Sort here, returning false at the first
        /// difference, and leaves the final answer to AnalysisFunctions.SettingsEquals with the
        /// same comparer.
        /// </summary>
        public bool Equals(AnalysisSettings obj, IEqualityComparer comp)
        {
            if (this is null)
            {
                return obj is null;
            }
            else if (obj is null)
            {
                return false;
            }
            else if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Id, obj.Id))
            {
                return false;
            }
            else if (!string.Equals(Name, obj.Name))
            {
                return false;
            }
            else if (!Type.Equals(obj.Type, comp))
            {
                return false;
            }
            else if (!ChartType.Equals(obj.ChartType, comp))
            {
                return false;
            }
            else if (Top != obj.Top)
            {
                return false;
            }
            else if (!Sort.Equals(obj.Sort, comp))
            {
                return false;
            }
            else
            {
                return AnalysisFunctions.SettingsEquals(this, obj, comp, null);
            }
        }

        /// <summary>
        /// Returns false for null or for any object that is not an AnalysisSettings, without
        /// throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is AnalysisSettings obj2 && Equals(obj2, comp);

        /// <summary>
        /// Each read builds a new instance with fresh Guids, so two reads carry different Ids and
        /// are distinct settings.
        /// </summary>
        public static AnalysisSettings DefaultValue
        {
            get
            {
                // Name is "Report " followed by the local time as yyyy-MM-dd HH:mm:ss. The
                // defaults are: Aggregator, Bar, Top 100, no sort with SortBy None, time
                // sequencing off with 60-second buckets, no X fields, one summing Y definition
                // with empty strings, and an empty creator. DateTime.Now is read separately for
                // the name and each timestamp, so these can differ slightly.
                return new AnalysisSettings(Guid.NewGuid(), $"Report {DateTime.Now:yyyy-MM-dd HH:mm:ss}",
                    AnalysisType.Aggregator, AnalysisChartType.Bar, 100, AnalysisSort.None, null, false, 60,
                    FSharpList<string>.Empty,
                    FSharpList<AnalysisYDefinition>.Cons(
                        new AnalysisYDefinition(Guid.NewGuid(), string.Empty, string.Empty,
                            AnalysisValueProcessor.Sum), FSharpList<AnalysisYDefinition>.Empty), "", DateTime.Now,
                    DateTime.Now);
            }
        }

        /// <summary>
        /// Each input row is a map from field name to value. Rows are first turned into keyed
        /// series, then bucketed by time or grouped by label into one totals map per key, then
        /// sorted if requested and cut to Top. The result is an F# list of (key, totals) pairs,
        /// where the key is a bucket start DateTime or a label.
        /// </summary>
        public FSharpList<Tuple<object, FSharpMap<Guid, decimal>>> TransformData(IEnumerable<FSharpMap<string, object>> data)
        {
            var builder = new ListCollector<Tuple<object, FSharpMap<Guid, decimal>>>();

            IEnumerable<Tuple<object, FSharpMap<Guid, decimal>>> processed;

            // Time bucketing needs both the flag and exactly one X field; any other combination,
            // including one X field with the flag off, falls to label grouping.
            if (this.TimeSequence && this.XFields.Length == 1)
            {
                // BuildSeriesFunction turns each row into its timestamp and (Y definition, raw
                // value) pairs; sorting by timestamp is what lets the loop below move through
                // buckets forward in a single pass.
                var series = SeqModule.Map<FSharpMap<string, object>, Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>>>(
                    new AnalysisFunctions.BuildSeriesFunction(this), data);
                var fData = SeqModule.ToList(
                    SeqModule.SortBy<Tuple<DateTime, IEnumerable<Tuple<AnalysisYDefinition, object>>>, DateTime>(
                        AnalysisFunctions.DateKeySelector.Instance, series));

                // On an F# list TailOrNull is null only for the empty list, so no rows yield an
                // empty result.
                if (fData.TailOrNull is null)
                {
                    processed = SeqModule.Empty<Tuple<object, FSharpMap<Guid, decimal>>>();
                }
                else
                {
                    // temp collects finished buckets; min and max bound the current half-open
                    // bucket [min, max), which starts at the earliest timestamp rather than at a
                    // rounded clock time.
                    var temp = new List<Tuple<DateTime, Dictionary<Guid, decimal>>>();
                    var min = fData[0].Item1;
                    var max = min.AddSeconds(TimeSequenceInterval);
                    var value = new Dictionary<Guid, decimal>();
                    
                    var f = fData;
                    var fTail = f.TailOrNull;
                    // Walks the list node by node; the empty terminator is the only node with a
                    // null tail, so each element is visited once.
                    while (fTail != null)
                    {
                        var first = f.HeadOrDefault;
                        var seq = first.Item2;
                        var key = first.Item1;

                        // Sorted input means key is never before min, so only a key at or past max
                        // closes the bucket.
                        if (DateTime.Compare(key, min) >= 0 && DateTime.Compare(key, max) < 0)
                        {
                            SeqModule.Iterate(AnalysisFunctions.CreateAccumulator(value), seq);
                        }
                        else
                        {
                            // Stores a copy because value is cleared and reused for the next
                            // bucket.
                            temp.Add(new Tuple<DateTime, Dictionary<Guid, decimal>>(min, new Dictionary<Guid, decimal>(value)));
                            
                            value.Clear();

                            // Advances min by whole intervals counted from the current start and
                            // emits nothing for empty spans. With a 60-second interval and min at
                            // 10:00:05, a key at 10:03:30 gives sec = 205 and 205 / 60 * 60 = 180,
                            // so the new bucket is [10:03:05, 10:04:05). TotalSeconds is truncated
                            // to int before dividing.
                            var sec = (int)(key - min).TotalSeconds;
                            
                            min = min.AddSeconds(sec / TimeSequenceInterval * TimeSequenceInterval);
                            max = min.AddSeconds(TimeSequenceInterval);
                            
                            SeqModule.Iterate(AnalysisFunctions.CreateAccumulator(value), seq);
                        }
                        
                        f = fTail;
                        fTail = f.TailOrNull;
                    }
                    
                    // The last open bucket is added after the loop and keeps value itself, since
                    // nothing reuses it.
                    temp.Add(new Tuple<DateTime, Dictionary<Guid, decimal>>(min, value));
                    
                    // MapConverter turns each (DateTime, Dictionary) bucket into the (object,
                    // FSharpMap) shape shared with the label path.
                    processed = SeqModule.Map<Tuple<DateTime, Dictionary<Guid, decimal>>, Tuple<object, FSharpMap<Guid, decimal>>>(
                        AnalysisFunctions.MapConverter.Instance, temp);
                }
            }
            else
            {
                // BuildLabelSeries gives each row a string key, KeyNameSelector groups on it, and
                // BuildGuidTotals reduces each group to one totals map; F# groupBy keeps groups in
                // the order their keys first appear.
                var rows = SeqModule.Map<FSharpMap<string, object>, Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>>(
                    new AnalysisFunctions.BuildLabelSeries(this), data);
                var groups = SeqModule.GroupBy<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>, string>(
                    AnalysisFunctions.KeyNameSelector.Instance, rows);
                processed = SeqModule.Map<Tuple<string, IEnumerable<Tuple<string, IEnumerable<Tuple<AnalysisYDefinition, object>>>>>, Tuple<object, FSharpMap<Guid, decimal>>>(
                    AnalysisFunctions.BuildGuidTotals.Instance, groups);
            }
            
            IEnumerable<Tuple<object, FSharpMap<Guid, decimal>>> sorted;
            // Sorts only when Sort is Ascending or Descending and SortBy is Some; otherwise the
            // order produced above is kept.
            switch (this.Sort.Tag)
            {
                case AnalysisSort.Tags.Ascending when SortBy != null:
                    // Ascending sorts by the decimal that GuidValueLookup reads for the SortBy
                    // Guid from each row's totals.
                    sorted = SeqModule.SortBy<Tuple<object, FSharpMap<Guid, decimal>>, decimal>(
                        new AnalysisFunctions.GuidValueLookup(SortBy.Value), processed);
                    break;
                case AnalysisSort.Tags.Descending when SortBy != null:
                    // Descending uses a comparison function instead of a key, built by
                    // GuidValueComparer on the same Guid.
                    sorted = SeqModule.SortWith<Tuple<object, FSharpMap<Guid, decimal>>>(
                        new AnalysisFunctions.GuidValueComparer(SortBy.Value), processed);
                    break;
                default:
                    sorted = processed;
                    break;
            }

            var result = sorted;
            
            // Top at or below zero disables the limit: Top 100 with 250 groups keeps the first 100
            // after sorting, while Top 0 keeps all 250. The pipeline is lazy, so Length walks it
            // and AddMany walks it again, re-running the row mappers; data must be enumerable more
            // than once.
            if (SeqModule.Length(result) > Top && Top > 0)
            {
                builder.AddMany(SeqModule.Take(Top, result));
            }
            else
            {
                builder.AddMany(result);
            }

            // Close returns the collected rows as an F# list.
            return builder.Close();
        }

        /// <summary>
        /// Compares all fourteen fields in declaration order and stops at the first difference. Id,
        /// SortBy and both lists use F# ER equality, and Name and CreatedBy use ordinal string
        /// equality. Unlike the comparer overload, it never calls AnalysisFunctions.
        /// </summary>
        public bool Equals(AnalysisSettings obj)
        {
            if (this is null)
            {
                return obj is null;
            }
            else if (obj is null)
            {
                return false;
            }
            else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(Id, obj.Id))
            {
                return false;
            }
            else if (!string.Equals(Name, obj.Name))
            {
                return false;
            }
            else if (!Type.Equals(obj.Type))
            {
                return false;
            }
            else if (!ChartType.Equals(obj.ChartType))
            {
                return false;
            }
            else if (Top != obj.Top)
            {
                return false;
            }
            else if (!Sort.Equals(obj.Sort))
            {
                return false;
            }
            else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(SortBy, obj.SortBy))
            {
                return false;
            }
            else if (TimeSequence != obj.TimeSequence)
            {
                return false;
            }
            else if (TimeSequenceInterval != obj.TimeSequenceInterval)
            {
                return false;
            }
            else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(XFields, obj.XFields))
            {
                return false;
            }
            else if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(YFields, obj.YFields))
            {
                return false;
            }
            else if (!string.Equals(CreatedBy, obj.CreatedBy))
            {
                return false;
            }
            else if (!DateTime.Equals(CreatedTime, obj.CreatedTime))
            {
                return false;
            }
            else
            {
                return DateTime.Equals(UpdatedTime, obj.UpdatedTime);
            }
        }

        /// <summary>
        /// Null or an object of another type yields false; GetHashCode() covers every field
        /// compared here, so equal instances hash alike.
        /// </summary>
        public sealed override bool Equals(object obj) =>
            obj is AnalysisSettings obj2 && Equals(obj2);
    }
}
