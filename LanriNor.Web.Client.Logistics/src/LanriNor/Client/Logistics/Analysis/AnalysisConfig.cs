/*
 * Holds an analysis widget's settings and the budgets as F# record types with structural equality,
 * hashing and, for the settings, ordering. AnalysisConfig stores eight fields and hashes them with
 * the same shift-and-add mixing used elsewhere. It hands ordering to
 * App.Ordering.AnalysisConfigComparison, both with the default comparer and with a given one.
 * Budgets wraps a nested year/month map and never holds a null map after construction.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.Analysis
{
    /// <summary>
    /// Settings of one analysis widget: refresh period in seconds (0 = no refresh), what to analyse,
    /// the chart, the date range, price or amount, how many top rows and the site. Ordering is
    /// App.Ordering.AnalysisConfigComparison's.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AnalysisConfig : IEquatable<AnalysisConfig>, IStructuralEquatable, IComparable<AnalysisConfig>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int refreshPeriodSec;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal AnalysisType analysisType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal ChartType chartType;
        /// <summary>
        /// In an FSharpOption, None is null. That is why DefaultValue passes null for the date
        /// range, top and site.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> fromDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> toDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool priceOrAmount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> top;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> siteNr;

        /// <summary>
        /// The CompilationMapping indices give the record's field order, which F# printing and
        /// reflection follow.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)] public int RefreshPeriodSec => refreshPeriodSec;
        [CompilationMapping(SourceConstructFlags.Field, 1)] public AnalysisType AnalysisType => analysisType;
        [CompilationMapping(SourceConstructFlags.Field, 2)] public ChartType ChartType => chartType;
        [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<DateTime> FromDate => fromDate;
        [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpOption<DateTime> ToDate => toDate;
        [CompilationMapping(SourceConstructFlags.Field, 5)] public bool PriceOrAmount => priceOrAmount;
        [CompilationMapping(SourceConstructFlags.Field, 6)] public FSharpOption<int> Top => top;
        [CompilationMapping(SourceConstructFlags.Field, 7)] public FSharpOption<int> SiteNr => siteNr;

        /// <summary>
        /// Stores the values as given, with no range check: a negative refresh period or a toDate
        /// before fromDate is kept.
        /// </summary>
        public AnalysisConfig(int refreshPeriodSec, AnalysisType analysisType, ChartType chartType, FSharpOption<DateTime> fromDate, FSharpOption<DateTime> toDate, bool priceOrAmount, FSharpOption<int> top, FSharpOption<int> siteNr)
        {
            this.refreshPeriodSec = refreshPeriodSec;
            this.analysisType = analysisType;
            this.chartType = chartType;
            this.fromDate = fromDate;
            this.toDate = toDate;
            this.priceOrAmount = priceOrAmount;
            this.top = top;
            this.siteNr = siteNr;
        }

        /// <summary>Monthly wear-part expenses as bars, no refresh, no date range, prices, no top limit, no site.</summary>
        public static AnalysisConfig DefaultValue => new(0, AnalysisType.MonthsWearPartsExpenses, ChartType.Bar, null, null, true, null, null);

        /// <summary>
        /// Prints with F#'s "%+A" format, which renders the record syntax with its field names.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AnalysisConfig, string>, Unit, string, string, AnalysisConfig>("%+A")).Invoke(this);
        /// <summary>
        /// A null argument sorts this config after it, so the result is 1. Otherwise the order
        /// comes from AnalysisConfigComparison with the default comparer.
        /// </summary>
        public int CompareTo(AnalysisConfig obj) => obj == null ? 1 : App.Ordering.AnalysisConfigComparison.CompareWithDefaultComparer(this, obj, null);
        /// <summary>
        /// Casts first, so an object of another type throws InvalidCastException, while null
        /// reaches the typed overload and gives 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((AnalysisConfig)obj);
        /// <summary>
        /// With a given comparer, anything that is not an AnalysisConfig, null included, makes this
        /// config compare greater.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => obj is AnalysisConfig other ? App.Ordering.AnalysisConfigComparison.CompareWithComparer(comp, this, other, null) : 1;
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            // The fold runs from siteNr back to refreshPeriodSec, starting at 0. Each step adds
            // the field hash and both shifts of the running value to the constant.
            num = -1640531527 + (comp.GetHashCode(siteNr) + (num << 6) + (num >> 2));
            num = -1640531527 + (comp.GetHashCode(top) + (num << 6) + (num >> 2));
            // priceOrAmount adds 1 for true and 0 for false.
            num = -1640531527 + ((priceOrAmount ? 1 : 0) + (num << 6) + (num >> 2));
            num = -1640531527 + (comp.GetHashCode(toDate) + (num << 6) + (num >> 2));
            num = -1640531527 + (comp.GetHashCode(fromDate) + (num << 6) + (num >> 2));
            num = -1640531527 + (comp.GetHashCode(chartType) + (num << 6) + (num >> 2));
            num = -1640531527 + (comp.GetHashCode(analysisType) + (num << 6) + (num >> 2));
            // refreshPeriodSec is added as its raw value. For example, with num 0 and a period of
            // 30 the result would be -1640531527 + 30.
            return -1640531527 + (refreshPeriodSec + (num << 6) + (num >> 2));
        }
        /// <summary>
        /// The parameterless hash uses F#'s generic equality comparer, so the option and enum
        /// fields hash by content.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Delegates to the typed Equals, so the comparer argument does not change the result.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as AnalysisConfig);
        /// <summary>
        /// Compares the value fields directly and the rest in ER mode. Two None options are equal,
        /// and Some values must hold equal contents.
        /// </summary>
        public bool Equals(AnalysisConfig obj) =>
            obj != null && refreshPeriodSec == obj.refreshPeriodSec && priceOrAmount == obj.priceOrAmount
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(analysisType, obj.analysisType)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(chartType, obj.chartType)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(fromDate, obj.fromDate)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toDate, obj.toDate)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(top, obj.top)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(siteNr, obj.siteNr);
        public sealed override bool Equals(object obj) => Equals(obj as AnalysisConfig);
    }

    /// <summary>The budgets per year and month (config key "AnalysisBudgetKey").</summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Budgets : IEquatable<Budgets>, IStructuralEquatable
    {
        /// <summary>
        /// Maps each year to a map from month to budget amount.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpMap<int, FSharpMap<int, double>> budgetMap;

        [CompilationMapping(SourceConstructFlags.Field, 0)] public FSharpMap<int, FSharpMap<int, double>> BudgetMap => budgetMap;

        /// <summary>
        /// A null map becomes the empty map, so the other members can use budgetMap without a null
        /// check.
        /// </summary>
        public Budgets(FSharpMap<int, FSharpMap<int, double>> budgetMap) => this.budgetMap = budgetMap ?? MapModule.Empty<int, FSharpMap<int, double>>();

        /// <summary>The budgets by month label ("MM/yy", as the months' analysis labels them).</summary>
        public FSharpMap<string, double> FlatMap() =>
            MapModule.OfList(ListModule.Collect(App.Ordering.AnalysisConfigComparison.MonthlyLabelListMapper.DefaultInstance, MapModule.ToList(budgetMap)));

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Budgets, string>, Unit, string, string, Budgets>("%+A")).Invoke(this);
        /// <summary>
        /// Hashes the whole map through the comparer, so two maps with the same entries hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => comp.GetHashCode(budgetMap);
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Budgets);
        /// <summary>
        /// ER equality on the maps compares their entries, not their references.
        /// </summary>
        public bool Equals(Budgets obj) => obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(budgetMap, obj.budgetMap);
        public sealed override bool Equals(object obj) => Equals(obj as Budgets);
    }
}
