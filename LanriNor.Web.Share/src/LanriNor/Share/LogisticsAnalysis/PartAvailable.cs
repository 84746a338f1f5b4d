/*
 * Pairs a part Id with an integer Value as a mutable record with structural equality, ordering and
 * hashing over both fields. Ordering looks at Id first and at Value only when the Ids tie, while
 * equality needs both fields to match. The hash mixes Value and then Id, so records that are equal
 * also hash alike. Serializers can build an instance with the parameterless constructor and then
 * the setters, or callers can set both fields at once with the two-argument constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsAnalysis {
    /// <summary>
    /// CLIMutable goes with the public parameterless constructor and setters, so tools that create
    /// an empty object and then assign properties can build this record.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PartAvailable : IEquatable<PartAvailable>, IStructuralEquatable, IComparable<PartAvailable>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int IdField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ValueField;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public int Id {
            get {
                return IdField;
            }
            [DebuggerNonUserCode]
            set {
                IdField = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public int Value {
            get {
                return ValueField;
            }
            [DebuggerNonUserCode]
            set {
                ValueField = value;
            }
        }

        /// <summary>
        /// DynamicDependency keeps every field and property of this type when the app is trimmed,
        /// so reflection-based serialization and %+A printing still find them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PartAvailable))]
        public PartAvailable(int id, int value) {
            IdField = id;
            ValueField = value;
        }

        /// <summary>
        /// Leaves Id and Value at 0 until the setters assign them.
        /// </summary>
        public PartAvailable() { }

        /// <summary>
        /// Formats through F#'s %+A structured printer, which writes the record together with its
        /// field names.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PartAvailable, string>, Unit, string, string, PartAvailable>("%+A")).Invoke(this);

        /// <summary>
        /// The typed comparison hands off to the comparer overload with F#'s generic comparer, so
        /// every entry point shares one ordering.
        /// </summary>
        public int CompareTo(PartAvailable obj) => this == null ? (obj == null) ? 0 : (-1) : CompareTo(obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// A non-null argument of another type makes the cast throw InvalidCastException instead of
        /// returning a result.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((PartAvailable)obj);

        /// <summary>
        /// Orders by Id, then by Value, and a null argument sorts below this instance. Each field
        /// step yields exactly -1, 0 or 1 through (a &gt; b) - (a &lt; b), so subtracting two large
        /// ints can't overflow. Example: Id 3 against 5 gives 0 - 1 = -1 and Value is never read;
        /// Ids 4 and 4 tie at 0, so Values 7 against 2 give 1 - 0 = 1.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            PartAvailable y = (PartAvailable)obj;
            int result;
            if (this != null) {
                if ((PartAvailable)obj != null) {
                    int num = IdField;
                    int num2 = y.IdField;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0) {
                        result = num3;
                    }
                    else {
                        if (num3 > 0) {
                            result = num3;
                        }
                        else {
                            num = ValueField;
                            num2 = y.ValueField;
                            result = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                        }
                    }
                }
                else {
                    // A non-null record always compares above null.
                    result = 1;
                }
            }
            else {
                result = (((PartAvailable)obj != null) ? (-1) : 0);
            }

            return result;
        }

        public int GetHashCode(IEqualityComparer comp) {
            int result;
            if (this != null) {
                int num = 0;
                // Value is mixed in first: num is still 0, so the shifts add nothing and a Value
                // of 5 leaves num at -1640531522. Id is then added to the shifted running value,
                // so swapping Id and Value generally changes the hash.
                num = -1640531527 + ValueField + (num << 6) + (num >> 2);
                num = -1640531527 + IdField + (num << 6) + (num >> 2);
                result = num;
            }
            else {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Must stay in step with Equals: both read only Id and Value, so records that are equal
        /// get equal hashes.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// True only when both are non-null and both Id and Value match; a null argument never
        /// equals an instance.
        /// </summary>
        public bool Equals(PartAvailable obj, IEqualityComparer comp) {
            bool result;
            if (this != null) {
                if (obj != null) {
                    if (IdField == obj.IdField) {
                        result = (ValueField == obj.ValueField);
                    }
                    else {
                        result = false;
                    }
                }
                else {
                    result = false;
                }
            }
            else {
                result = obj == null;
            }

            return result;
        }

        /// <summary>
        /// Anything that is not a PartAvailable, including null, counts as unequal instead of
        /// raising an error.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            PartAvailable partAvailable = this;
            PartAvailable obj2 = obj as PartAvailable;
            return obj2 != null && partAvailable.Equals(obj2, comp);
        }

        public bool Equals(PartAvailable obj) {
            bool result;
            if (this != null) {
                if (obj != null) {
                    if (IdField == obj.IdField) {
                        result = (ValueField == obj.ValueField);
                    }
                    else {
                        result = false;
                    }
                }
                else {
                    result = false;
                }
            }
            else {
                result = obj == null;
            }

            return result;
        }

        /// <summary>
        /// The object override uses the same field-by-field rule, so Dictionary and HashSet treat
        /// records with the same Id and Value as one key.
        /// </summary>
        public sealed override bool Equals(object obj) {
            PartAvailable obj2 = obj as PartAvailable;
            return obj2 != null && Equals(obj2);
        }
    }
}
