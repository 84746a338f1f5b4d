/*
 * Two immutable record types hold the values that describe a folder and file listing.
 * NCFolderFilter holds a page number and page size, optional classification, RC state, machine and
 * search-text criteria, a specify filter, and lists of job ids and folder numbers. NCFileFilter
 * holds only a list of RC states. Each instance is filled once through its constructor and read
 * through get-only properties. Equality, hashing and ordering are structural: every overload
 * funnels into one field-by-field path built on FSharp.Core helpers, so two filters with the same
 * contents are equal and hash alike.
 */
namespace LanriNor.Client.CNC.CNCArchiveManager
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using System;
    using System.Collections;

    /// <summary>
    /// The CompilationMapping attribute makes F# code see this as a record. The numbered Field
    /// mappings on the properties give the field order 0 to 8, and CompareFields and Equals walk
    /// the fields in that same order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed class NCFolderFilter : global::System.IEquatable<NCFolderFilter>, global::System.Collections.IStructuralEquatable, IComparable<NCFolderFilter>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Backing fields are readonly and set only in the constructor, so an instance never
        /// changes after it is built. A different filter means constructing a new instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int PageNumber;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int RowsPerPage;

        /// <summary>
        /// The optional criteria use FSharpOption, where None is represented by null. A null in any
        /// of these fields means the criterion is absent.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<int> ClassificationFilter;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<short> RcStateFilter;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<int> MachineFilter;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Core.FSharpOption<string> SearchText;

        /// <summary>
        /// This field is compared, hashed and tested by calling its own methods with the comparer
        /// that was passed in. The option fields go through the generic FSharp.Core helpers
        /// instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly NCFolderSpecifyFilter SpecifyFilter;

        /// <summary>
        /// FSharpList keeps order and duplicates. [1;2] and [2;1] therefore count as different
        /// filters for equality, hashing and ordering.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Collections.FSharpList<int> JobIdList;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Collections.FSharpList<int> FolderNrList;

        /// <summary>
        /// Each property only returns its backing field. The index in each mapping attribute
        /// matches the position of the matching constructor parameter.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public int Page
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.PageNumber;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public int PageSize
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.RowsPerPage;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public global::Microsoft.FSharp.Core.FSharpOption<int> NCClassification
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.ClassificationFilter;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
        public global::Microsoft.FSharp.Core.FSharpOption<short> RCState
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.RcStateFilter;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
        public global::Microsoft.FSharp.Core.FSharpOption<int> Machine
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.MachineFilter;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
        public global::Microsoft.FSharp.Core.FSharpOption<string> GeneralSearch
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.SearchText;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
        public NCFolderSpecifyFilter Specify
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.SpecifyFilter;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
        public global::Microsoft.FSharp.Collections.FSharpList<int> JobIds
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.JobIdList;
            }
        }

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
        public global::Microsoft.FSharp.Collections.FSharpList<int> NCFolderNrs
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.FolderNrList;
            }
        }

        /// <summary>
        /// DynamicDependency keeps every public and non-public field and property of this type when
        /// the assembly is trimmed. Reflection over them, such as the %+A formatting in ToString,
        /// keeps working after trimming.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter))]
        public NCFolderFilter(int page, int pageSize, global::Microsoft.FSharp.Core.FSharpOption<int> nCClassification, global::Microsoft.FSharp.Core.FSharpOption<short> rCState, global::Microsoft.FSharp.Core.FSharpOption<int> machine, global::Microsoft.FSharp.Core.FSharpOption<string> generalSearch, NCFolderSpecifyFilter specify, global::Microsoft.FSharp.Collections.FSharpList<int> jobIds, global::Microsoft.FSharp.Collections.FSharpList<int> nCFolderNrs)
        {
            // Arguments are stored without any checks. A zero or negative page or page size is
            // accepted as is.
            this.PageNumber = page;
            this.RowsPerPage = pageSize;
            this.ClassificationFilter = nCClassification;
            this.RcStateFilter = rCState;
            this.MachineFilter = machine;
            this.SearchText = generalSearch;
            this.SpecifyFilter = specify;
            this.JobIdList = jobIds;
            this.FolderNrList = nCFolderNrs;
        }

        public override string ToString()
        {
            // Uses F#'s "%+A" structured printer, which writes each record field by name with its
            // value: options as Some or None, and lists in brackets.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares lexicographically in field order: the first field that differs decides the
        /// result and later fields are never examined. Example: Page 1 against Page 2 returns a
        /// negative number even if every other field differs. Equal pages and page sizes fall
        /// through to the option comparisons.
        /// </summary>
        private int CompareFields(NCFolderFilter other, IComparer comp)
        {
            int result = this.PageNumber.CompareTo(other.PageNumber);
            if (result != 0)
            {
                return result;
            }
            result = this.RowsPerPage.CompareTo(other.RowsPerPage);
            if (result != 0)
            {
                return result;
            }
            // Options are compared through FSharp.Core generic comparison with the supplied
            // comparer, where None sorts before any Some value.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, this.ClassificationFilter, other.ClassificationFilter);
            if (result != 0)
            {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, this.RcStateFilter, other.RcStateFilter);
            if (result != 0)
            {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, this.MachineFilter, other.MachineFilter);
            if (result != 0)
            {
                return result;
            }
            // FSharp.Core generic comparison orders strings ordinally, so the result does not
            // depend on the current culture.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.SearchText, other.SearchText);
            if (result != 0)
            {
                return result;
            }
            // Delegates to the specify filter's own IStructuralComparable implementation, passing
            // the same comparer down.
            result = this.SpecifyFilter.CompareTo((object)other.SpecifyFilter, comp);
            if (result != 0)
            {
                return result;
            }
            // Lists compare element by element, and a list that is a prefix of another sorts
            // first. So [1;2] comes before [1;2;3], and [1;3] comes after both.
            result = this.JobIdList.CompareTo((object)other.JobIdList, comp);
            if (result != 0)
            {
                return result;
            }
            return this.FolderNrList.CompareTo((object)other.FolderNrList, comp);
        }

        /// <summary>
        /// Typed comparison used by default sorting. Any instance ranks above null, and the fields
        /// are compared with FSharp.Core's GenericComparer.
        /// </summary>
        public int CompareTo(global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return this.CompareFields(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // A null argument reaches the typed overload's null branch and returns 1. An object of
            // any other type throws InvalidCastException at the cast.
            return this.CompareTo((global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter)obj);
        }

        /// <summary>
        /// Works like the typed overload, but the caller supplies the comparer that is passed to
        /// every option, list and specify-filter comparison.
        /// </summary>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The cast throws InvalidCastException for a non-NCFolderFilter. A null passes the
            // cast and is handled by the check below.
            global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter other = (global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter)obj;
            if (other == null)
            {
                return 1;
            }
            return this.CompareFields(other, comp);
        }

        /// <summary>
        /// Mixes one value into a running hash: the hash shifted left by 6 plus the hash shifted
        /// right by 2, plus the value, plus a fixed constant. Example: hash 0 and value 5 give
        /// -1640531527 + 5 = -1640531522. Because &gt;&gt; on int is arithmetic, a negative hash
        /// stays negative through the right shift.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Every field that Equals checks is included, which keeps equal filters at equal hash
        /// codes. The fold runs in reverse field order, starting with the folder numbers and ending
        /// with the page number. That order only shapes the resulting value.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // Lists and the specify filter hash through their own IStructuralEquatable methods
            // with the given comparer, so equal contents give equal hashes.
            hash = CombineHash(hash, this.FolderNrList.GetHashCode(comp));
            hash = CombineHash(hash, this.JobIdList.GetHashCode(comp));
            hash = CombineHash(hash, this.SpecifyFilter.GetHashCode(comp));
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.SearchText));
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.MachineFilter));
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, this.RcStateFilter));
            hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.ClassificationFilter));
            // Plain ints are mixed in as their own value, without further hashing.
            hash = CombineHash(hash, this.RowsPerPage);
            return CombineHash(hash, this.PageNumber);
        }

        public sealed override int GetHashCode()
        {
            // Uses FSharp.Core's GenericEqualityComparer, so the default hash agrees with the
            // structural Equals used by dictionaries and hash sets.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-taking equality. A null argument is unequal rather than an error.
        /// </summary>
        public bool Equals(global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Checks fields in declaration order and stops at the first mismatch. The given
            // comparer is passed to the options, the specify filter and both lists.
            return this.PageNumber == obj.PageNumber
                && this.RowsPerPage == obj.RowsPerPage
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.ClassificationFilter, obj.ClassificationFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, this.RcStateFilter, obj.RcStateFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.MachineFilter, obj.MachineFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.SearchText, obj.SearchText)
                && this.SpecifyFilter.Equals(obj.SpecifyFilter, comp)
                && this.JobIdList.Equals((object)obj.JobIdList, comp)
                && this.FolderNrList.Equals((object)obj.FolderNrList, comp);
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            // Anything that is not an NCFolderFilter, including null, returns false instead of
            // throwing.
            if (obj is global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter nCFolderFilter)
            {
                return this.Equals(nCFolderFilter, comp);
            }
            return false;
        }

        /// <summary>
        /// The expression body builds a new instance on every read: page 1, 10 rows, every option
        /// None (passed as null), a specify filter from NCFolderSpecifyFilter.NewFileName with
        /// null, and empty job and folder lists.
        /// </summary>
        public static global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter DefaultValue => new NCFolderFilter(1, 10, null, null, null, null, NCFolderSpecifyFilter.NewFileName(null), FSharpList<int>.Empty, FSharpList<int>.Empty);

        /// <summary>
        /// IEquatable equality that needs no comparer argument. It uses FSharp.Core's ER equality
        /// helpers for the options and lists.
        /// </summary>
        public bool Equals(global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Same field order and short-circuiting as the comparer overload: the cheap int checks
            // run first, before any option or list is walked.
            return this.PageNumber == obj.PageNumber
                && this.RowsPerPage == obj.RowsPerPage
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.ClassificationFilter, obj.ClassificationFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<short>>(this.RcStateFilter, obj.RcStateFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.MachineFilter, obj.MachineFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.SearchText, obj.SearchText)
                && this.SpecifyFilter.Equals(obj.SpecifyFilter)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<int>>(this.JobIdList, obj.JobIdList)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<int>>(this.FolderNrList, obj.FolderNrList);
        }

        /// <summary>
        /// Routes through the typed Equals so that object-based and IEquatable lookups agree. It
        /// pairs with the sealed GetHashCode override above.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is global::LanriNor.Client.CNC.CNCArchiveManager.NCFolderFilter nCFolderFilter)
            {
                return this.Equals(nCFolderFilter);
            }
            return false;
        }
    }
}
namespace LanriNor.Client.CNC.CNCArchiveManager
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using System;

    /// <summary>
    /// A single-field record with the same immutable, structural design as NCFolderFilter. Its
    /// equality, hash and order depend only on the list of RC states.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [global::System.Serializable]
    public sealed class NCFileFilter : global::System.IEquatable<NCFileFilter>, global::System.Collections.IStructuralEquatable, IComparable<NCFileFilter>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Order and duplicates count here too: [1s;2s] differs from [2s;1s], and [1s] differs from
        /// [1s;1s].
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly global::Microsoft.FSharp.Collections.FSharpList<short> RcStates;

        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public global::Microsoft.FSharp.Collections.FSharpList<short> RCState
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return this.RcStates;
            }
        }

        /// <summary>
        /// Keeps this type's fields and properties reachable by reflection after trimming, for the
        /// same reason as the folder filter's constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter))]
        public NCFileFilter(global::Microsoft.FSharp.Collections.FSharpList<short> rCState)
        {
            // Stored as given. DefaultValue passes an empty list.
            this.RcStates = rCState;
        }

        public override string ToString()
        {
            // Prints the record with the "%+A" structured format, showing the RC state list by
            // field name.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter>("%+A")).Invoke(this);
        }

        /// <summary>
        /// With only one field, the ordering is just the list ordering. A null argument makes this
        /// instance the greater one.
        /// </summary>
        public int CompareTo(global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter obj)
        {
            if (obj != null)
            {
                global::System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
                // Lists compare element by element, with a shorter prefix sorting first.
                return this.RcStates.CompareTo((object)obj.RcStates, genericComparer);
            }
            return 1;
        }

        public int CompareTo(object obj)
        {
            // A null argument returns 1 through the typed overload. A wrong type throws
            // InvalidCastException at the cast.
            return this.CompareTo((global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter)obj);
        }

        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter nCFileFilter = (global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter)obj;
            if (nCFileFilter != null)
            {
                // Same list comparison as the typed overload, but with the caller's comparer
                // applied to the elements.
                return this.RcStates.CompareTo((object)nCFileFilter.RcStates, comp);
            }
            return 1;
        }

        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            // Because hash starts at 0, both shift terms are zero and the result is the list hash
            // plus the constant. Example: a list hash of 7 gives -1640531520.
            return -1640531527 + (this.RcStates.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        }

        public sealed override int GetHashCode()
        {
            // Uses FSharp.Core's GenericEqualityComparer, so the hash stays consistent with
            // Equals.
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument is unequal. Otherwise the result is the list's structural equality with
        /// the given comparer.
        /// </summary>
        public bool Equals(global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj != null)
            {
                return this.RcStates.Equals((object)obj.RcStates, comp);
            }
            return false;
        }

        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            // Any non-NCFileFilter, including null, is unequal rather than an error.
            if (obj is global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter nCFileFilter)
            {
                return this.Equals(nCFileFilter, comp);
            }
            return false;
        }

        /// <summary>
        /// Builds a new filter with an empty list on each access. Since empty lists are equal,
        /// every default instance equals every other.
        /// </summary>
        public static global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter DefaultValue => new NCFileFilter(FSharpList<short>.Empty);

        public bool Equals(global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter obj)
        {
            if (obj != null)
            {
                // Compares the two lists element by element with FSharp.Core's ER equality. Lists
                // of different length are unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<short>>(this.RcStates, obj.RcStates);
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            // Routes object equality through the typed Equals, matching the sealed GetHashCode
            // above.
            if (obj is global::LanriNor.Client.CNC.CNCArchiveManager.NCFileFilter nCFileFilter)
            {
                return this.Equals(nCFileFilter);
            }
            return false;
        }
    }
}
