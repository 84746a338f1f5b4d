/*
 * Defines two closed sets of choices, chart kinds and analysis kinds, as sealed classes whose only
 * state is an integer tag set at construction. Each case is one shared static instance, and every
 * other member reads only the tag: the Is* tests, ToString, hashing, equality and ordering. The
 * FSharp.Core CompilationMapping attributes let F# code see each class as a union and each static
 * property as a case numbered by its tag. Ordering follows the tag numbers. Equality holds only
 * between instances of the same class that have the same tag.
 */
using System;
using System.Collections;

namespace LanriNor.Client.Logistics.Analysis
{
    /// <summary>
    /// 图表类型鉴别联合
    /// </summary>
    // F# unions (SumType, one UnionCase per case) so that the widget settings they sit in read back from JSON.
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class ChartType : IEquatable<ChartType>, IStructuralEquatable, IComparable<ChartType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The case number must match the index in the case property's UnionCase attribute and the
        /// matching Tags constant, because equality, hashing and ordering use nothing else.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Internal, so only this assembly can create instances, and outside code uses the static
        /// case properties. A tag outside 0 to 3 would still compare and hash, but ToString would
        /// print Table.
        /// </summary>
        internal ChartType(int tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Named numbers for switching on Tag, for example case ChartType.Tags.Pie. They mirror the
        /// values passed to the constructors below.
        /// </summary>
        public static class Tags
        {
            public const int Bar = 0;
            public const int Line = 1;
            public const int Pie = 2;
            public const int Table = 3;
        }

        /// <summary>
        /// 柱状图
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static ChartType Bar { get; } = new ChartType(0);

        /// <summary>
        /// 折线图
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static ChartType Line { get; } = new ChartType(1);

        /// <summary>
        /// 饼状图
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static ChartType Pie { get; } = new ChartType(2);

        /// <summary>
        /// 表格
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        public static ChartType Table { get; } = new ChartType(3);

        public bool IsBar => Tag == 0;

        public bool IsLine => Tag == 1;

        public bool IsPie => Tag == 2;

        public bool IsTable => Tag == 3;

        public int Tag => _tag;

        /// <summary>
        /// Returns the case name through nameof, so renaming a property changes the text. Tag 2
        /// gives Pie, and any tag not matched, including 3, falls through to Table.
        /// </summary>
        public override string ToString()
        {
            switch (_tag)
            {
                case 0: return nameof(Bar);
                case 1: return nameof(Line);
                case 2: return nameof(Pie);
                default: return nameof(Table);
            }
        }

        /// <summary>
        /// Null sorts before every case. Otherwise the sign of the tag difference decides the
        /// order: Pie against Bar gives 2 - 0 = 2, so Pie sorts after Bar. The zero check returns
        /// the same value the subtraction would.
        /// </summary>
        public int CompareTo(ChartType obj)
        {
            if (obj is null)
            {
                return 1;
            }
            return _tag == obj._tag ? 0 : _tag - obj._tag;
        }

        /// <summary>
        /// A cast, so an argument of another type throws InvalidCastException. Null casts to null
        /// and returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ChartType)obj);
        }

        /// <summary>
        /// The comparer is not consulted, so the result equals plain CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ChartType)obj);
        }

        /// <summary>
        /// The hash is the tag itself, so Bar hashes to 0 and Table to 3. This agrees with Equals,
        /// which also compares only tags.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public override int GetHashCode()
        {
            return _tag;
        }

        public bool Equals(ChartType obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        /// <summary>
        /// The type test comes first, so null or another type returns false instead of throwing.
        /// The comparer is passed along but ends up ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ChartType other && Equals(other, comp);
        }

        public bool Equals(ChartType obj)
        {
            return !(obj is null) && _tag == obj._tag;
        }

        public override bool Equals(object obj)
        {
            return obj is ChartType other && Equals(other);
        }
    }

    /// <summary>
    /// 统计类型鉴别联合
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public sealed class AnalysisType : IEquatable<AnalysisType>, IStructuralEquatable, IComparable<AnalysisType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The case number, 0 to 8, matches Tags and the UnionCase indexes. It is the only state
        /// that the members below use.
        /// </summary>
        internal readonly int _tag;

        internal AnalysisType(int tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// Constants for switch statements over Tag; for example,
        /// AnalysisType.Tags.SitePartMinStock is 8.
        /// </summary>
        public static class Tags
        {
            public const int MonthsWearPartsExpenses = 0;
            public const int WearExpensesPerPart = 1;
            public const int AccountsWearPartsExpenses = 2;
            public const int UsersWearPartsExpenses = 3;
            public const int BookingsExpenses = 4;
            public const int SuppliersExpenses = 5;
            public const int PartsSitePartsValues = 6;
            public const int MasksSitePartsValues = 7;
            public const int SitePartMinStock = 8;
        }

        /// <summary>
        /// 月度备件更换费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static AnalysisType MonthsWearPartsExpenses { get; } = new AnalysisType(0);

        /// <summary>
        /// 单次备件更换费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static AnalysisType WearExpensesPerPart { get; } = new AnalysisType(1);

        /// <summary>
        /// 账号备件更换费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static AnalysisType AccountsWearPartsExpenses { get; } = new AnalysisType(2);

        /// <summary>
        /// 员工备件更换费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        public static AnalysisType UsersWearPartsExpenses { get; } = new AnalysisType(3);

        /// <summary>
        /// 维修工单费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        public static AnalysisType BookingsExpenses { get; } = new AnalysisType(4);

        /// <summary>
        /// 供应商交易费用
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        public static AnalysisType SuppliersExpenses { get; } = new AnalysisType(5);

        /// <summary>
        /// 备件仓库价值
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        public static AnalysisType PartsSitePartsValues { get; } = new AnalysisType(6);

        /// <summary>
        /// 工装夹具仓库价值
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
        public static AnalysisType MasksSitePartsValues { get; } = new AnalysisType(7);

        /// <summary>
        /// 仓库备件最小储备
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
        public static AnalysisType SitePartMinStock { get; } = new AnalysisType(8);

        public bool IsMonthsWearPartsExpenses => Tag == 0;

        public bool IsWearExpensesPerPart => Tag == 1;

        /// <summary>The analyses compared with the monthly budgets (config key "AnalysisBudgetKey"): the months' wear-part expenses.</summary>
        public bool IsDiff => Tag == 0;

        public bool IsAccountsWearPartsExpenses => Tag == 2;

        public bool IsUsersWearPartsExpenses => Tag == 3;

        public bool IsBookingsExpenses => Tag == 4;

        public bool IsSuppliersExpenses => Tag == 5;

        public bool IsPartsSitePartsValues => Tag == 6;

        public bool IsMasksSitePartsValues => Tag == 7;

        public bool IsSitePartMinStock => Tag == 8;

        public int Tag => _tag;

        /// <summary>
        /// Maps tags 0 to 7 to their case names. Tag 8, and any other unmatched tag, returns
        /// SitePartMinStock.
        /// </summary>
        public override string ToString()
        {
            switch (_tag)
            {
                case 0: return nameof(MonthsWearPartsExpenses);
                case 1: return nameof(WearExpensesPerPart);
                case 2: return nameof(AccountsWearPartsExpenses);
                case 3: return nameof(UsersWearPartsExpenses);
                case 4: return nameof(BookingsExpenses);
                case 5: return nameof(SuppliersExpenses);
                case 6: return nameof(PartsSitePartsValues);
                case 7: return nameof(MasksSitePartsValues);
                default: return nameof(SitePartMinStock);
            }
        }

        /// <summary>
        /// Same ordering rule as ChartType: null comes first, then order by tag. SuppliersExpenses
        /// (5) against AccountsWearPartsExpenses (2) returns 3.
        /// </summary>
        public int CompareTo(AnalysisType obj)
        {
            if (obj is null)
            {
                return 1;
            }
            return _tag == obj._tag ? 0 : _tag - obj._tag;
        }

        /// <summary>
        /// Throws InvalidCastException when given a ChartType or any other object that is not an
        /// AnalysisType.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((AnalysisType)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((AnalysisType)obj);
        }

        /// <summary>
        /// The tag is the hash, so the nine cases hash to the distinct values 0 to 8.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        public override int GetHashCode()
        {
            return _tag;
        }

        public bool Equals(AnalysisType obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is AnalysisType other && Equals(other, comp);
        }

        public bool Equals(AnalysisType obj)
        {
            // Two distinct objects with equal tags are equal, so equality does not depend on the
            // static properties being the only instances.
            return !(obj is null) && _tag == obj._tag;
        }

        /// <summary>
        /// Equals(object) calls Equals(AnalysisType) after a type test. A ChartType with the same
        /// tag is therefore not equal, because the type test fails.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is AnalysisType other && Equals(other);
        }
    }
}
