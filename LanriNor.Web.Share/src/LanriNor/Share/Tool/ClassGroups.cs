/*
 * Defines three record-style data classes that form a three-level grouping tree. A top-level group
 * holds an F# list of second-level groups, and each second-level group holds an F# list of
 * third-level entries. The lower levels also carry an integer named after the level above
 * (ClassGroup1Nr, ClassGroup2Nr), which nothing here checks against the enclosing group's Number.
 * Each class wraps internal fields in mutable properties and has a full constructor, a
 * parameterless one and a placeholder factory. Each also implements F#-style structural equality,
 * ordering and hashing over its fields, and every hash is folded from zero through
 * HashHelper.Combine.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Tool
{
    /// <summary>
    /// Top-level group: a number, a name and its second-level groups.
    /// </summary>
    [Serializable]
    public sealed class ClassGroups1Cuo : IEquatable<ClassGroups1Cuo>, IStructuralEquatable, IComparable<ClassGroups1Cuo>, IComparable, IStructuralComparable
    {
        internal int number;
        internal string name;
        /// <summary>
        /// Left null by the parameterless constructor. GetHashCode, both CompareTo paths and the
        /// comparer-based Equals call methods on this list, so it must be assigned before those are
        /// used.
        /// </summary>
        internal FSharpList<ClassGroups2Cuo> subgroups;

        // The server names the key "Nr" (the rows and the OData $select the tool types hook builds).
        [System.Text.Json.Serialization.JsonPropertyName("Nr")]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public FSharpList<ClassGroups2Cuo> ClassGroups2
        {
            get { return subgroups; }
            set { subgroups = value; }
        }

        /// <summary>
        /// Stores the arguments as given, with no validation or copying; a null list is accepted
        /// here.
        /// </summary>
        public ClassGroups1Cuo(int nr, string name, FSharpList<ClassGroups2Cuo> classGroups2)
        {
            number = nr;
            this.name = name;
            subgroups = classGroups2;
        }

        /// <summary>
        /// Leaves number at 0 and name and subgroups null until the setters fill them.
        /// </summary>
        public ClassGroups1Cuo()
        {
        }

        /// <summary>
        /// Unlike the parameterless constructor, this gives an empty rather than null list, so the
        /// hashing, comparison and equality members work on the result at once.
        /// </summary>
        public static ClassGroups1Cuo CreateDefault()
        {
            return new ClassGroups1Cuo(0, "ClassGroups1", FSharpList<ClassGroups2Cuo>.Empty);
        }

        public override string ToString()
        {
            // "%+A" is F#'s structured print format, which renders the record with its field
            // values. The format object is rebuilt on every call.
            var format = new PrintfFormat<FSharpFunc<ClassGroups1Cuo, string>, Unit, string, string, ClassGroups1Cuo>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ClassGroups1Cuo, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Uses F#'s generic comparer for the nested list step.
        /// </summary>
        public int CompareTo(ClassGroups1Cuo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and yields 1; an argument of another type throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ClassGroups1Cuo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ClassGroups1Cuo)obj, comp);
        }

        /// <summary>
        /// Orders by number, then name, then the subgroup lists. For example, (1, "b") against (1,
        /// "a") ties on number, and then CompareOrdinal returns a positive value, so the first
        /// instance sorts after the second. A null other yields 1, which places every instance
        /// after null.
        /// </summary>
        private int CompareTo(ClassGroups1Cuo other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = number.CompareTo(other.number);
            if (result != 0)
            {
                return result;
            }

            // Ordinal comparison goes by UTF-16 code units, so "Z" sorts before "a", and a null
            // name sorts before any non-null one.
            result = string.CompareOrdinal(name, other.name);
            if (result != 0)
            {
                return result;
            }

            // Reached only when number and name tie; the lists are compared element by element
            // with comp.
            return subgroups.CompareTo(other.subgroups, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Fields are mixed in reverse declaration order, so number goes in last. Combine is
            // order-sensitive, so the same fields in another order give another hash. The fields
            // used here are the ones Equals compares, which keeps equal instances hashing alike.
            int hash = 0;
            hash = HashHelper.Combine(hash, subgroups.GetHashCode(comp));
            // A null name contributes 0. On .NET Core and later, string hashes are randomized per
            // process, so these hashes should not be stored across runs.
            hash = HashHelper.Combine(hash, name == null ? 0 : name.GetHashCode());
            hash = HashHelper.Combine(hash, number);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Name uses ordinal string equality, under which two null names are equal; the list is
        /// compared with comp.
        /// </summary>
        public bool Equals(ClassGroups1Cuo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number
                && string.Equals(name, obj.name)
                && subgroups.Equals(obj.subgroups, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ClassGroups1Cuo other && Equals(other, comp);
        }

        /// <summary>
        /// F#'s equivalence-relation generic equality accepts a null list on either side, so this
        /// overload works even on an instance built with the parameterless constructor.
        /// </summary>
        public bool Equals(ClassGroups1Cuo obj)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number
                && string.Equals(name, obj.name)
                && LanguagePrimitives.GenericEqualityER(subgroups, obj.subgroups);
        }

        /// <summary>
        /// Returns false for null or for an object of any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ClassGroups1Cuo other && Equals(other);
        }
    }

    /// <summary>
    /// Second-level group: a number, a name, the ClassGroup1Nr value and its third-level entries.
    /// </summary>
    [Serializable]
    public sealed class ClassGroups2Cuo : IEquatable<ClassGroups2Cuo>, IStructuralEquatable, IComparable<ClassGroups2Cuo>, IComparable, IStructuralComparable
    {
        internal int number;
        internal string name;
        /// <summary>
        /// Takes part in equality, hashing and ordering like every other field. Two groups that
        /// share a number and name but differ here are not equal.
        /// </summary>
        internal int parentNumber;
        /// <summary>
        /// Null after the parameterless constructor. Hashing and the comparer-based Equals call
        /// methods on it, so it must be set first.
        /// </summary>
        internal FSharpList<ClassGroups3Cuo> entries;

        // The server names the key "Nr" (the rows and the OData $select the tool types hook builds).
        [System.Text.Json.Serialization.JsonPropertyName("Nr")]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int ClassGroup1Nr
        {
            get { return parentNumber; }
            set { parentNumber = value; }
        }

        public FSharpList<ClassGroups3Cuo> Classes
        {
            get { return entries; }
            set { entries = value; }
        }

        public ClassGroups2Cuo(int nr, string name, int classGroup1Nr, FSharpList<ClassGroups3Cuo> classes)
        {
            number = nr;
            this.name = name;
            parentNumber = classGroup1Nr;
            entries = classes;
        }

        public ClassGroups2Cuo()
        {
        }

        public static ClassGroups2Cuo CreateDefault()
        {
            // Gives an empty list instead of null, so the list-walking members work on the
            // placeholder.
            return new ClassGroups2Cuo(0, "ClassGroups2", 0, FSharpList<ClassGroups3Cuo>.Empty);
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ClassGroups2Cuo, string>, Unit, string, string, ClassGroups2Cuo>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ClassGroups2Cuo, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Ordering is delegated to Comparers.BriefEquality with a null final argument; the
        /// ordering rules live there, not in this class.
        /// </summary>
        public int CompareTo(ClassGroups2Cuo obj)
        {
            return Comparers.BriefEquality.CompareGroupRecords(this, obj, null);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ClassGroups2Cuo)obj);
        }

        /// <summary>
        /// The cast runs before delegation, so an object of another type throws
        /// InvalidCastException here. Both the raw object and its typed form are passed on together
        /// with comp.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ClassGroups2Cuo other = (ClassGroups2Cuo)obj;
            return Comparers.BriefEquality.CompareGroupRecordsWithComparer(comp, this, obj, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Mixes fields in reverse order: entries, parentNumber, name, number.
            int hash = 0;
            hash = HashHelper.Combine(hash, entries.GetHashCode(comp));
            hash = HashHelper.Combine(hash, parentNumber);
            hash = HashHelper.Combine(hash, name == null ? 0 : name.GetHashCode());
            hash = HashHelper.Combine(hash, number);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ClassGroups2Cuo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number
                && string.Equals(name, obj.name)
                && parentNumber == obj.parentNumber
                && entries.Equals(obj.entries, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ClassGroups2Cuo other && Equals(other, comp);
        }

        public bool Equals(ClassGroups2Cuo obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Same as the comparer overload except that the entries list goes through F#'s
            // equivalence-relation equality, which tolerates null lists.
            return number == obj.number
                && string.Equals(name, obj.name)
                && parentNumber == obj.parentNumber
                && LanguagePrimitives.GenericEqualityER(entries, obj.entries);
        }

        public override bool Equals(object obj)
        {
            return obj is ClassGroups2Cuo other && Equals(other);
        }
    }

    /// <summary>
    /// Third-level entry: a number, a name, an optional comment and the ClassGroup2Nr value.
    /// </summary>
    [Serializable]
    public sealed class ClassGroups3Cuo : IEquatable<ClassGroups3Cuo>, IStructuralEquatable, IComparable<ClassGroups3Cuo>, IComparable, IStructuralComparable
    {
        internal int number;
        internal string name;
        /// <summary>
        /// An F# option represents None as null, so a null value here means there is no comment.
        /// </summary>
        internal FSharpOption<string> comment;
        internal int subgroupNumber;

        // The server names the key "Nr" (the rows and the OData $select the tool types hook builds).
        [System.Text.Json.Serialization.JsonPropertyName("Nr")]
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public FSharpOption<string> Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        public int ClassGroup2Nr
        {
            get { return subgroupNumber; }
            set { subgroupNumber = value; }
        }

        public ClassGroups3Cuo(int nr, string name, FSharpOption<string> comment, int classGroup2Nr)
        {
            number = nr;
            this.name = name;
            this.comment = comment;
            subgroupNumber = classGroup2Nr;
        }

        public ClassGroups3Cuo()
        {
        }

        public static ClassGroups3Cuo CreateDefault()
        {
            // Passes null for the comment, which is F# None.
            return new ClassGroups3Cuo(0, "ClassGroups3", null, 0);
        }

        public override string ToString()
        {
            var format = new PrintfFormat<FSharpFunc<ClassGroups3Cuo, string>, Unit, string, string, ClassGroups3Cuo>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ClassGroups3Cuo, string>>(format).Invoke(this);
        }

        public int CompareTo(ClassGroups3Cuo obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((ClassGroups3Cuo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((ClassGroups3Cuo)obj, comp);
        }

        /// <summary>
        /// Orders by number, then ordinal name, then comment, then ClassGroup2Nr. The comment step
        /// uses F# generic comparison with comp, which handles a null (None) comment. Unlike the
        /// group classes, this one has no list field, so comparing an instance built with the
        /// parameterless constructor does not throw.
        /// </summary>
        private int CompareTo(ClassGroups3Cuo other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }

            int result = number.CompareTo(other.number);
            if (result != 0)
            {
                return result;
            }

            result = string.CompareOrdinal(name, other.name);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.GenericComparisonWithComparer(comp, comment, other.comment);
            if (result != 0)
            {
                return result;
            }

            return subgroupNumber.CompareTo(other.subgroupNumber);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = HashHelper.Combine(hash, subgroupNumber);
            // GenericHashWithComparer hashes the option structurally and accepts null, so entries
            // without a comment hash without error.
            hash = HashHelper.Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, comment));
            hash = HashHelper.Combine(hash, name == null ? 0 : name.GetHashCode());
            hash = HashHelper.Combine(hash, number);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ClassGroups3Cuo obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }

            // The comment is compared structurally with comp, so Some "x" equals another Some "x",
            // and None equals only None.
            return number == obj.number
                && string.Equals(name, obj.name)
                && LanguagePrimitives.GenericEqualityWithComparer(comp, comment, obj.comment)
                && subgroupNumber == obj.subgroupNumber;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ClassGroups3Cuo other && Equals(other, comp);
        }

        public bool Equals(ClassGroups3Cuo obj)
        {
            if (obj == null)
            {
                return false;
            }

            return number == obj.number
                && string.Equals(name, obj.name)
                && LanguagePrimitives.GenericEqualityER(comment, obj.comment)
                && subgroupNumber == obj.subgroupNumber;
        }

        public override bool Equals(object obj)
        {
            return obj is ClassGroups3Cuo other && Equals(other);
        }
    }

    /// <summary>
    /// Shared hash mixer for the three record classes above.
    /// </summary>
    internal static class HashHelper
    {
        internal static int Combine(int hash, int value)
        {
            // Shifts hash left by 6 and right by 2 (arithmetic, so the sign is kept), adds both
            // results to value, then adds a fixed constant. Example: Combine(0, 5) = -1640531527 +
            // 5 = -1640531522. Because only the running hash is shifted and value is not, swapping
            // the order of two calls changes the result.
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }
    }
}
