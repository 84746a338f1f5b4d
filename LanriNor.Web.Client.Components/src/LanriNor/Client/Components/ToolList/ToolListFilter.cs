/*
 * Holds the three optional criteria of a tool list filter, two search texts and a machine type
 * number, as an immutable value with structural equality, hashing and ordering. Each member is an
 * F# option, so null stands for an unset criterion, and DefaultValue leaves all three unset.
 * Comparison walks the fields in declaration order and stops at the first difference, which gives
 * filters a total order for sorting.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.ToolList
{
    public sealed class ToolListFilter : IEquatable<ToolListFilter>, IStructuralEquatable, IComparable<ToolListFilter>, IComparable, IStructuralComparable
    {
        internal FSharpOption<string> generalSearch;
        internal FSharpOption<string> toolGeneralSearchText;
        internal FSharpOption<int> machineTypeFilter;

        public ToolListFilter(FSharpOption<string> generalSearch, FSharpOption<string> toolGeneralSearch, FSharpOption<int> machineType)
        {
            this.generalSearch = generalSearch;
            toolGeneralSearchText = toolGeneralSearch;
            machineTypeFilter = machineType;
        }

        public FSharpOption<string> GeneralSearch => generalSearch;

        public FSharpOption<string> ToolGeneralSearch => toolGeneralSearchText;

        public FSharpOption<int> MachineType => machineTypeFilter;

        /// <summary>
        /// Returns a new instance on every read, and it equals any other filter whose three options
        /// are all None.
        /// </summary>
        public static ToolListFilter DefaultValue => new ToolListFilter(null, null, null);

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolListFilter, string>>(
                new PrintfFormat<FSharpFunc<ToolListFilter, string>, Unit, string, string, ToolListFilter>("%+A")).Invoke(this);
        }

        public int CompareTo(ToolListFilter obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Casts without a type check, so an argument of another type throws InvalidCastException,
        /// while null passes the cast and compares as smaller.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ToolListFilter)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ToolListFilter)obj, comp);
        }

        private int CompareTo(ToolListFilter other, IComparer comp)
        {
            // Null counts as smaller, so any filter compares greater than it.
            if (other == null) return 1;
            // Generic option comparison ranks None before Some, so a filter with no general search
            // sorts ahead of one with any text; the later fields only break ties.
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, generalSearch, other.generalSearch);
            if (result != 0) return result;
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, toolGeneralSearchText, other.toolGeneralSearchText);
            if (result != 0) return result;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, machineTypeFilter, other.machineTypeFilter);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes the fields in the reverse of declaration order, machine type first; each step
            // adds the field hash, the running hash shifted left 6 and right 2, and a fixed
            // constant. Equal filters still hash equally because every field is included.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, machineTypeFilter) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, toolGeneralSearchText) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, generalSearch) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// &amp;&amp; stops at the first field that differs, and the passed comparer decides how
        /// the option contents are matched, unlike the plain overload below.
        /// </summary>
        public bool Equals(ToolListFilter obj, IEqualityComparer comp)
        {
            if (obj == null) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, generalSearch, obj.generalSearch)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, toolGeneralSearchText, obj.toolGeneralSearchText)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, machineTypeFilter, obj.machineTypeFilter);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ToolListFilter other && Equals(other, comp);
        }

        /// <summary>
        /// Applies F# default equality to each option, and a null argument gives false.
        /// </summary>
        public bool Equals(ToolListFilter obj)
        {
            if (obj == null) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(generalSearch, obj.generalSearch)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(toolGeneralSearchText, obj.toolGeneralSearchText)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(machineTypeFilter, obj.machineTypeFilter);
        }

        public override bool Equals(object obj)
        {
            return obj is ToolListFilter other && Equals(other);
        }
    }
}
