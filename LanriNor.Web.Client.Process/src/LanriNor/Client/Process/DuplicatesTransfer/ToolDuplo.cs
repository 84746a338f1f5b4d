/*
 * Holds two F# record types that the scanner transfer page loads: a tool copy and a place with the
 * copies sitting in it. Each record takes all its values in one constructor and exposes them
 * through read-only properties tagged with F# field indexes. Ordering, hashing and equality are
 * not computed here but handed to RecordComparers, so any change to a record's fields must be
 * matched there. ToString prints through F#'s structured formatter.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ToolDuploColumns;

namespace LanriNor.Client.Process.DuplicatesTransfer
{
    /// <summary>
    /// A tool copy as the scanner transfer page loads it (missing from the first commit; its
    /// fields are those that RecordComparers orders, hashes and compares).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolDuplo : IEquatable<ToolDuplo>, IStructuralEquatable, IComparable<ToolDuplo>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These fields are internal and not readonly, but this type assigns them only in its
        /// constructor.
        /// </summary>
        internal int id;
        internal int typeCode;
        internal int duploNr;
        internal double toolLife;
        internal FSharpOption<string> uniqueText;
        internal FSharpOption<int> curLoc;
        internal FSharpOption<int> curPlace;
        internal int toolNr;
        internal NrNavigation<string, int> toolNrNavigation;

        /// <summary>
        /// Parameter t is stored in typeCode and read back through T; toolNrNavigation carries the
        /// tool's description and number as an NrNavigation.
        /// </summary>
        public ToolDuplo(int id, int t, int duploNr, double toolLife, FSharpOption<string> uniqueText, FSharpOption<int> curLoc, FSharpOption<int> curPlace, int toolNr, NrNavigation<string, int> toolNrNavigation)
        {
            this.id = id;
            typeCode = t;
            this.duploNr = duploNr;
            this.toolLife = toolLife;
            this.uniqueText = uniqueText;
            this.curLoc = curLoc;
            this.curPlace = curPlace;
            this.toolNr = toolNr;
            this.toolNrNavigation = toolNrNavigation;
        }

        /// <summary>
        /// The Field indexes 0 to 8 give F# reflection the declared order of the record's fields,
        /// which the "%+A" printing follows.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id => id;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int T => typeCode;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int DuploNr => duploNr;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public double ToolLife => toolLife;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<string> UniqueText => uniqueText;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<int> CurLoc => curLoc;
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<int> CurPlace => curPlace;
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public int ToolNr => toolNr;
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public NrNavigation<string, int> ToolNrNavigation => toolNrNavigation;

        /// <summary>
        /// "%+A" prints the record with its field names; a new format object is built on every
        /// call.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ToolDuplo, string>, Unit, string, string, ToolDuplo>("%+A")).Invoke(this);

        /// <summary>
        /// A null argument sorts this record after it by returning 1 before RecordComparers is
        /// reached.
        /// </summary>
        public int CompareTo(ToolDuplo obj) => obj is null ? 1 : RecordComparers.CompareDuploKeys(this, obj, null);
        /// <summary>
        /// A null argument reaches the typed overload and returns 1, while an argument of another
        /// type throws InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ToolDuplo)obj);
        public int CompareTo(object obj, IComparer comp) => obj is null ? 1 : RecordComparers.CompareDuploKeysWith(comp, this, (ToolDuplo)obj, null);
        public int GetHashCode(IEqualityComparer comp) => RecordComparers.GetDuploHashCode(comp, this, null);
        /// <summary>
        /// The plain hash goes through the comparer overload with F#'s generic equality comparer.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Unlike CompareTo(object), an argument of another type gives false here instead of
        /// throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is ToolDuplo other && RecordComparers.DuploValueEquals(this, other, comp, null);
        /// <summary>
        /// A null argument gives false without calling RecordComparers.
        /// </summary>
        public bool Equals(ToolDuplo obj) => obj is not null && RecordComparers.DuploEqualityER(this, obj, null);
        public override bool Equals(object obj) => obj is ToolDuplo other && Equals(other);
    }

    /// <summary>
    /// A place as the scanner transfer page loads it, with the copies sitting in it (missing from
    /// the first commit; its fields are those that RecordComparers orders, hashes and compares).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LocationPlace : IEquatable<LocationPlace>, IStructuralEquatable, IComparable<LocationPlace>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// As in ToolDuplo, these fields are internal and not readonly, and this type assigns them
        /// only in its constructor.
        /// </summary>
        internal int id;
        internal int locationId;
        internal int dim1;
        internal int dim2;
        internal int dim3;
        internal FSharpOption<string> name;
        internal int defTool;
        internal int defDuploNr;
        /// <summary>
        /// Each IntPair holds a copy's DuploNr and then its ToolNr, matching IntPair's type
        /// arguments.
        /// </summary>
        internal FSharpList<IntPair<int, int>> toolDuplosCurPlaceNavigation;

        public LocationPlace(int id, int locationId, int dim1, int dim2, int dim3, FSharpOption<string> name, int defTool, int defDuploNr, FSharpList<IntPair<int, int>> toolDuplosCurPlaceNavigation)
        {
            this.id = id;
            this.locationId = locationId;
            this.dim1 = dim1;
            this.dim2 = dim2;
            this.dim3 = dim3;
            this.name = name;
            this.defTool = defTool;
            this.defDuploNr = defDuploNr;
            this.toolDuplosCurPlaceNavigation = toolDuplosCurPlaceNavigation;
        }

        /// <summary>
        /// The Field indexes 0 to 8 give the record's field order to F# reflection and printing,
        /// the same way as in ToolDuplo.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id => id;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int LocationId => locationId;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Dim1 => dim1;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Dim2 => dim2;
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int Dim3 => dim3;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> Name => name;
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int DefTool => defTool;
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public int DefDuploNr => defDuploNr;
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpList<IntPair<int, int>> ToolDuplosCurPlaceNavigation => toolDuplosCurPlaceNavigation;

        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LocationPlace, string>, Unit, string, string, LocationPlace>("%+A")).Invoke(this);

        /// <summary>
        /// A null argument returns 1, and CompareTo(object) throws InvalidCastException for a
        /// non-LocationPlace argument, as in ToolDuplo.
        /// </summary>
        public int CompareTo(LocationPlace obj) => obj is null ? 1 : RecordComparers.CompareLocationKeys(this, obj, null);
        public int CompareTo(object obj) => CompareTo((LocationPlace)obj);
        public int CompareTo(object obj, IComparer comp) => obj is null ? 1 : RecordComparers.CompareLocationKeysWith(comp, this, (LocationPlace)obj, null);
        public int GetHashCode(IEqualityComparer comp) => RecordComparers.GetLocationHashCode(comp, this, null);
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// An argument of another type gives false here rather than throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is LocationPlace other && RecordComparers.LocationValueEquals(this, other, comp, null);
        public bool Equals(LocationPlace obj) => obj is not null && RecordComparers.LocationEqualityER(this, obj, null);
        public override bool Equals(object obj) => obj is LocationPlace other && Equals(other);
    }
}
