/*
 * Defines three immutable F# record types for machining tool locations: a single place with its
 * dimensions, location and default tool numbers; a wrapper holding an F# list of such places; and
 * a lightweight tool entry with a number, description and optional date. Each type gets value
 * semantics by implementing typed, structural and object-based equality and ordering, plus a hash
 * that mixes every field. The typed and structural overloads follow the same field order. The
 * overloads taking an IEqualityComparer or IComparer pass that comparer down to nested values, so
 * nested records and lists are compared by content.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace LanriNor.Client.Process.MachiningToolLean
{
    /// <summary>
    /// Immutable record for one place. Equality, ordering and hashing all use its eight fields in
    /// declaration order: id, name, three dimensions, location, default tool and default duplo
    /// number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LocationPlace : IEquatable<LocationPlace>, IStructuralEquatable, IComparable<LocationPlace>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are set only by the constructor and have no setters, so two instances
        /// that compare equal stay equal for their whole lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int placeId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string placeName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int firstDim;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int secondDim;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int thirdDim;

        /// <summary>
        /// The nested Location is compared, equated and hashed through its own structural members,
        /// not by reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Location placeLocation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int defToolNr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int defDuploNumber;

        /// <summary>
        /// The CompilationMapping index gives this property's position among the record fields, 0
        /// through 7, which F# reflection and printing use to order fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Id
        {
            [DebuggerNonUserCode]
            get
            {
                return placeId;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name
        {
            [DebuggerNonUserCode]
            get
            {
                return placeName;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Dim1
        {
            [DebuggerNonUserCode]
            get
            {
                return firstDim;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Dim2
        {
            [DebuggerNonUserCode]
            get
            {
                return secondDim;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int Dim3
        {
            [DebuggerNonUserCode]
            get
            {
                return thirdDim;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Location Location
        {
            [DebuggerNonUserCode]
            get
            {
                return placeLocation;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int DefTool
        {
            [DebuggerNonUserCode]
            get
            {
                return defToolNr;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public int DefDuploNr
        {
            [DebuggerNonUserCode]
            get
            {
                return defDuploNumber;
            }
        }

        /// <summary>
        /// DynamicDependency tells the trimmer to keep every field and property of this type, so
        /// reflection-based printing and serialization still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LocationPlace))]
        public LocationPlace(int id, string name, int dim1, int dim2, int dim3, Location location, int defTool, int defDuploNr)
        {
            // No argument is checked. A null name is accepted, and GetHashCode and the ordinal
            // comparison both treat it without throwing.
            placeId = id;
            placeName = name;
            firstDim = dim1;
            secondDim = dim2;
            thirdDim = dim3;
            placeLocation = location;
            defToolNr = defTool;
            defDuploNumber = defDuploNr;
        }

        public override string ToString()
        {
            // Formats the record with F#'s %A structured printing, which lists each field by name
            // and value.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LocationPlace, string>, Unit, string, string, LocationPlace>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders lexicographically: the first field that differs decides, and later fields are
        /// only reached on a tie. Example: ids 3 and 5 give a negative result at once. With equal
        /// ids and names "Bar" and "bar", the name step decides, whatever the dimensions are.
        /// </summary>
        public int CompareTo(LocationPlace obj)
        {
            LocationPlace target;
            LocationPlace curr;
            Location loc;
            Location loc2;
            // The null test on the current instance leads to the final branch, where two nulls
            // compare as equal and a null sorts before a non-null value.
            if (this != null)
            {
                target = obj;
                if (target != null)
                {
                    curr = target;
                    int num = Operators.Compare(placeId, curr.placeId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    // Ordinal comparison uses raw UTF-16 code units, so it is case-sensitive and
                    // culture-independent. "Z" (90) sorts before "a" (97), and a null name sorts
                    // before any non-null name.
                    int num2 = string.CompareOrdinal(placeName, target.placeName);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = Operators.Compare(firstDim, curr.firstDim);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    int num4 = Operators.Compare(secondDim, curr.secondDim);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    int num5 = Operators.Compare(thirdDim, curr.thirdDim);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    loc = placeLocation;
                    loc2 = target.placeLocation;
                    // Location is compared with F#'s generic comparer, so its own fields decide
                    // the order, not reference identity.
                    int num6 = loc.CompareTo(loc2, LanguagePrimitives.GenericComparer);
                    if (num6 < 0)
                    {
                        return num6;
                    }
                    if (num6 > 0)
                    {
                        return num6;
                    }
                    int num7 = Operators.Compare(defToolNr, curr.defToolNr);
                    if (num7 < 0)
                    {
                        return num7;
                    }
                    if (num7 > 0)
                    {
                        return num7;
                    }
                    // The last field's comparison result is returned as is, which gives 0 only
                    // when all eight fields tie.
                    return Operators.Compare(defDuploNumber, curr.defDuploNumber);
                }
                // A null argument sorts before this instance, so the result is positive.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object that is not a LocationPlace. A null
        /// argument passes the cast and leads to the positive result above.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((LocationPlace)obj);
        }

        /// <summary>
        /// Structural form of the ordering above, with the same field sequence. The only difference
        /// is that the supplied comparer, not the generic one, is passed to the nested Location.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            LocationPlace target = (LocationPlace)obj;
            LocationPlace target2;
            LocationPlace curr;
            Location loc;
            Location loc2;
            if (this != null)
            {
                target2 = (LocationPlace)obj;
                if (target2 != null)
                {
                    curr = target2;
                    int num = Operators.Compare(placeId, curr.placeId);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(placeName, target.placeName);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = Operators.Compare(firstDim, curr.firstDim);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    int num4 = Operators.Compare(secondDim, curr.secondDim);
                    if (num4 < 0)
                    {
                        return num4;
                    }
                    if (num4 > 0)
                    {
                        return num4;
                    }
                    int num5 = Operators.Compare(thirdDim, curr.thirdDim);
                    if (num5 < 0)
                    {
                        return num5;
                    }
                    if (num5 > 0)
                    {
                        return num5;
                    }
                    loc = placeLocation;
                    loc2 = target.placeLocation;
                    // The caller's comparer reaches the Location comparison, so a custom comparer
                    // affects only this nested step. The int and string steps stay built in.
                    int num6 = loc.CompareTo(loc2, comp);
                    if (num6 < 0)
                    {
                        return num6;
                    }
                    if (num6 > 0)
                    {
                        return num6;
                    }
                    int num7 = Operators.Compare(defToolNr, curr.defToolNr);
                    if (num7 < 0)
                    {
                        return num7;
                    }
                    if (num7 > 0)
                    {
                        return num7;
                    }
                    return Operators.Compare(defDuploNumber, curr.defDuploNumber);
                }
                return 1;
            }
            target2 = (LocationPlace)obj;
            if (target2 != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Folds the fields into one int from the last field (defDuploNumber) back to the first
        /// (placeId). Each step adds the field's hash to the running value shifted left 6 plus
        /// shifted right 2, then adds a fixed constant. Overflow wraps silently in unchecked
        /// integer arithmetic.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                // Trace with num starting at 0: both shifts give 0, so after this step num equals
                // the constant plus defDuploNumber. The next step shifts that sum before adding
                // defToolNr, so field order changes the result.
                num = -1640531527 + (defDuploNumber + ((num << 6) + (num >> 2)));
                num = -1640531527 + (defToolNr + ((num << 6) + (num >> 2)));
                // The comparer is passed to the Location hash, so the hash stays consistent with
                // Equals when the same comparer is used there.
                num = -1640531527 + (placeLocation.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (thirdDim + ((num << 6) + (num >> 2)));
                num = -1640531527 + (secondDim + ((num << 6) + (num >> 2)));
                num = -1640531527 + (firstDim + ((num << 6) + (num >> 2)));
                // A null name contributes 0 instead of throwing, which matches the constructor
                // accepting null.
                num = -1640531527 + ((placeName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                return -1640531527 + (placeId + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so this hash agrees with the structural Equals
        /// overload.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Structural equality that checks fields in declaration order and stops at the first
        /// mismatch. The comparer is used only for the nested Location. Ints and the name are
        /// checked directly.
        /// </summary>
        public bool Equals(LocationPlace obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (placeId == obj.placeId)
                    {
                        // The static string.Equals is ordinal and case-sensitive, matching the
                        // ordinal ordering. Two null names count as equal.
                        if (string.Equals(placeName, obj.placeName))
                        {
                            if (firstDim == obj.firstDim)
                            {
                                if (secondDim == obj.secondDim)
                                {
                                    if (thirdDim == obj.thirdDim)
                                    {
                                        Location loc = placeLocation;
                                        Location loc2 = obj.placeLocation;
                                        if (loc.Equals(loc2, comp))
                                        {
                                            if (defToolNr == obj.defToolNr)
                                            {
                                                return defDuploNumber == obj.defDuploNumber;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            // Reached only when the current instance is null; it is equal only to a null argument.
            return !(obj != null);
        }

        /// <summary>
        /// Any object that is not a LocationPlace, null included, is unequal. There is no cast
        /// exception here, unlike the CompareTo overload taking an object.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            LocationPlace a = this;
            if (obj is LocationPlace b)
            {
                return a.Equals(b, comp);
            }
            return false;
        }

        /// <summary>
        /// Builds a new instance on every read, with zeros, an empty name and Location's default.
        /// Callers therefore get equal values, but not the same reference.
        /// </summary>
        public static LocationPlace DefaultValue => new(0, string.Empty, 0, 0, 0, Location.DefaultValue, 0, 0);

        /// <summary>
        /// Checks the same fields as the comparer overload, but calls Location's own Equals without
        /// a comparer.
        /// </summary>
        public bool Equals(LocationPlace obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (placeId == obj.placeId)
                    {
                        if (string.Equals(placeName, obj.placeName))
                        {
                            if (firstDim == obj.firstDim)
                            {
                                if (secondDim == obj.secondDim)
                                {
                                    if (thirdDim == obj.thirdDim)
                                    {
                                        // Uses Location's typed or overridden Equals. The result
                                        // can differ from the comparer path only if Location's two
                                        // equality members differ.
                                        if (placeLocation.Equals(obj.placeLocation))
                                        {
                                            if (defToolNr == obj.defToolNr)
                                            {
                                                return defDuploNumber == obj.defDuploNumber;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Non-LocationPlace arguments, null included, return false instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is LocationPlace target)
            {
                return Equals(target);
            }
            return false;
        }
    }

    /// <summary>
    /// Record wrapping an immutable F# list of places. All of its equality, ordering and hashing
    /// delegate to the list, which compares its items in list order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LocationWithPlaces : IEquatable<LocationWithPlaces>, IStructuralEquatable, IComparable<LocationWithPlaces>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// F# list of places. Two wrappers are equal only when the lists have the same length and
        /// pairwise-equal items in the same order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<LocationPlace> places;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpList<LocationPlace> LocationPlaces
        {
            [DebuggerNonUserCode]
            get
            {
                return places;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LocationWithPlaces))]
        public LocationWithPlaces(FSharpList<LocationPlace> locationPlaces)
        {
            places = locationPlaces;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LocationWithPlaces, string>, Unit, string, string, LocationWithPlaces>("%+A")).Invoke(this);
        }

        /// <summary>
        /// F# list comparison is lexicographic: items are compared pairwise with LocationPlace's
        /// ordering, and a list that is a strict prefix of the other sorts first. Example: [a]
        /// against [a; b] gives a negative result.
        /// </summary>
        public int CompareTo(LocationWithPlaces obj)
        {
            LocationWithPlaces target;
            LocationWithPlaces curr;
            if (this != null)
            {
                target = obj;
                if (target != null)
                {
                    curr = target;
                    IComparer comp = LanguagePrimitives.GenericComparer;
                    return places.CompareTo(curr.places, comp);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((LocationWithPlaces)obj);
        }

        /// <summary>
        /// Same as the typed CompareTo, except that the caller's comparer is used for the list and
        /// so reaches each LocationPlace's structural CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            LocationWithPlaces target2;
            LocationWithPlaces curr;
            if (this != null)
            {
                // The cast throws for a non-LocationWithPlaces argument. A null argument gives 1
                // in the branch below.
                target2 = (LocationWithPlaces)obj;
                if (target2 != null)
                {
                    curr = target2;
                    return places.CompareTo(curr.places, comp);
                }
                return 1;
            }
            target2 = (LocationWithPlaces)obj;
            if (target2 != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Only one field is mixed, so the result is the list's structural hash shifted by the step
        /// formula with a starting value of 0, plus the constant.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (places.GetHashCode(comp) + ((num << 6) + (num >> 2)));
                return num;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Delegates to the list's structural equality with the given comparer, which reaches each
        /// LocationPlace's comparer-based Equals.
        /// </summary>
        public bool Equals(LocationWithPlaces obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    FSharpList<LocationPlace> ownPlaces = places;
                    FSharpList<LocationPlace> otherPlaces = obj.places;
                    return ownPlaces.Equals(otherPlaces, comp);
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            LocationWithPlaces a = this;
            if (obj is LocationWithPlaces b)
            {
                return a.Equals(b, comp);
            }
            return false;
        }

        /// <summary>
        /// Uses F#'s generic equality on the two lists, which walks them pair by pair and calls
        /// each place's Equals. Order and length both matter.
        /// </summary>
        public bool Equals(LocationWithPlaces obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(places, obj.places);
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Returns false for any other type or for null, without throwing.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is LocationWithPlaces target)
            {
                return Equals(target);
            }
            return false;
        }
    }

    /// <summary>
    /// Record for a tool: its number, a description and an optional date. Ordering and equality use
    /// number, then description, then date.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ToolSimple : IEquatable<ToolSimple>, IStructuralEquatable, IComparable<ToolSimple>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int toolNr;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string description;

        /// <summary>
        /// The F# option is None when no date is set. Generic equality and comparison handle None
        /// and Some values, so a missing date never throws.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<DateTime> modifiedDate;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Nr
        {
            [DebuggerNonUserCode]
            get
            {
                return toolNr;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Descript
        {
            [DebuggerNonUserCode]
            get
            {
                return description;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<DateTime> Mdate
        {
            [DebuggerNonUserCode]
            get
            {
                return modifiedDate;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolSimple))]
        public ToolSimple(int nr, string descript, FSharpOption<DateTime> mdate)
        {
            toolNr = nr;
            description = descript;
            modifiedDate = mdate;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ToolSimple, string>, Unit, string, string, ToolSimple>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Lexicographic like the place record: tool number first, then ordinal description, then
        /// the optional date. The date is reached only when both earlier fields tie. Example: tools
        /// 7 "Drill" and 7 "drill" are ordered by the description alone.
        /// </summary>
        public int CompareTo(ToolSimple obj)
        {
            ToolSimple target;
            ToolSimple curr;
            if (this != null)
            {
                target = obj;
                if (target != null)
                {
                    curr = target;
                    int num = Operators.Compare(toolNr, curr.toolNr);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(description, target.description);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    // The option values are compared with F#'s generic comparison, so both None
                    // and Some values can be compared without a null check here.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, modifiedDate, target.modifiedDate);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ToolSimple)obj);
        }

        /// <summary>
        /// Same order as the typed overload, but the caller's comparer is applied to the date step
        /// only.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ToolSimple target = (ToolSimple)obj;
            ToolSimple target2;
            ToolSimple curr;
            if (this != null)
            {
                target2 = (ToolSimple)obj;
                if (target2 != null)
                {
                    curr = target2;
                    IComparer comp2;
                    comp2 = comp;
                    int num = Operators.Compare(toolNr, curr.toolNr);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(description, target.description);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    // The passed comparer decides the order of the optional dates. The number and
                    // description steps ignore it.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp2, modifiedDate, target.modifiedDate);
                }
                return 1;
            }
            target2 = (ToolSimple)obj;
            if (target2 != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Mixes the fields in reverse order: date, then description, then number, using the same
        /// shift-and-add step as the other records. A null description and a None date are both
        /// hashed without throwing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, modifiedDate) + ((num << 6) + (num >> 2)));
                num = -1640531527 + ((description?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
                return -1640531527 + (toolNr + ((num << 6) + (num >> 2)));
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Field-by-field check that stops at the first mismatch. The comparer applies only to the
        /// optional date.
        /// </summary>
        public bool Equals(ToolSimple obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (toolNr == obj.toolNr)
                    {
                        if (string.Equals(description, obj.description))
                        {
                            // Comparer-based option equality: two None values are equal, and two
                            // Some values are equal when their dates match under the comparer.
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, modifiedDate, obj.modifiedDate);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is ToolSimple a)
            {
                return Equals(a, comp);
            }
            return false;
        }

        /// <summary>
        /// Uses the same field order as the comparer overload, but the date uses F#'s default
        /// equality.
        /// </summary>
        public bool Equals(ToolSimple obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (toolNr == obj.toolNr)
                    {
                        if (string.Equals(description, obj.description))
                        {
                            // F#'s default generic equality on the options, so two None values
                            // count as equal, and two Some values are equal when their DateTime
                            // values are equal.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(modifiedDate, obj.modifiedDate);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return !(obj != null);
        }

        /// <summary>
        /// Only ToolSimple instances can be equal. Any other type or null returns false.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is ToolSimple target)
            {
                return Equals(target);
            }
            return false;
        }
    }
}
