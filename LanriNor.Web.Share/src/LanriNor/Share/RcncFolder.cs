/*
 * Holds one immutable state change with an id, optional from and to states and an optional date,
 * and gives it F# record equality, ordering and hashing by packing the four fields into a tuple
 * and delegating to the tuple's structural methods with the comparer supplied.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share
{
    /// <summary>
    /// One release-state change of an NC folder (a row of the server's Rcncfolders), as the job
    /// pages list it under a folder (missing from the first commit; fields as the CNC archive's
    /// FileReversion reads the same rows). Equality and order run over the fields in order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RcncFolder : IEquatable<RcncFolder>, IStructuralEquatable, IComparable<RcncFolder>, IComparable, IStructuralComparable
    {
        internal int id;
        /// <summary>
        /// A null argument is F#'s None, meaning the value was not recorded.
        /// </summary>
        internal FSharpOption<short> changeFromState;
        internal FSharpOption<short> changeToState;
        internal FSharpOption<DateTime> changeDate;

        public RcncFolder(int id, FSharpOption<short> changeFromState, FSharpOption<short> changeToState, FSharpOption<DateTime> changeDate)
        {
            this.id = id;
            this.changeFromState = changeFromState;
            this.changeToState = changeToState;
            this.changeDate = changeDate;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id => id;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<short> ChangeFromState => changeFromState;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<short> ChangeToState => changeToState;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<DateTime> ChangeDate => changeDate;

        /// <summary>
        /// A new tuple is built on each call; comparison stops at the first differing field, so ids
        /// 3 and 5 give a negative result whatever the states and dates hold.
        /// </summary>
        Tuple<int, FSharpOption<short>, FSharpOption<short>, FSharpOption<DateTime>> Fields => Tuple.Create(id, changeFromState, changeToState, changeDate);

        /// <summary>
        /// Null or an object of another type returns 1, sorting this instance after it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => obj is RcncFolder other ? ((IStructuralComparable)Fields).CompareTo(other.Fields, comp) : 1;
        public int CompareTo(RcncFolder obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is RcncFolder other && ((IStructuralEquatable)Fields).Equals(other.Fields, comp);
        /// <summary>
        /// The ER comparer differs from the hashing comparer only for NaN, which none of these
        /// field types can hold, so equal values still hash alike.
        /// </summary>
        public bool Equals(RcncFolder obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Fields).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
}
