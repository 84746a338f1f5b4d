/*
 * Pairs a part Id with an integer Debit as a mutable record with structural equality, ordering and
 * hashing over both fields. Sorting is by Id, with Debit deciding only between equal Ids, and
 * equality needs both fields to match. The hash mixes Debit and then Id, which keeps it consistent
 * with equality. Serializers can fill an instance through the parameterless constructor and
 * setters, or callers can supply both fields to the two-argument constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsAnalysis {
    /// <summary>
    /// CLIMutable goes with the public parameterless constructor and setters, so serializers can
    /// create an empty instance and assign Id and Debit afterwards.
    /// </summary>
    [Serializable]
    [CLIMutable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class PartOrdered : IEquatable<PartOrdered>, IStructuralEquatable, IComparable<PartOrdered>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int IdField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int DebitField;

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
        public int Debit {
            get {
                return DebitField;
            }
            [DebuggerNonUserCode]
            set {
                DebitField = value;
            }
        }

        /// <summary>
        /// DynamicDependency keeps all fields and properties through trimming, so reflection-based
        /// serializers and the %+A printer still see Id and Debit.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PartOrdered))]
        public PartOrdered(int id, int debit) {
            IdField = id;
            DebitField = debit;
        }

        /// <summary>
        /// Id and Debit stay 0 until they are assigned through the setters.
        /// </summary>
        public PartOrdered() { }

        /// <summary>
        /// Uses F#'s %+A structured printer, which writes out each field with its name.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PartOrdered, string>, Unit, string, string, PartOrdered>("%+A")).Invoke(this);

        /// <summary>
        /// Delegates to the comparer overload with F#'s generic comparer, so typed and untyped
        /// comparisons agree.
        /// </summary>
        public int CompareTo(PartOrdered obj) => this == null ? (obj == null) ? 0 : (-1) : CompareTo(obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// The cast throws InvalidCastException when given a non-null object of any other type.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((PartOrdered)obj);

        /// <summary>
        /// Id decides first and Debit breaks ties, and null sorts below any instance. Each step
        /// computes (a &gt; b) - (a &lt; b), which yields only -1, 0 or 1 and never overflows the
        /// way a - b could. Example: Ids 9 and 2 give 1 at once; Ids 6 and 6 tie, so Debits 1
        /// against 8 give 0 - 1 = -1.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
            PartOrdered y = (PartOrdered)obj;
            int result;
            if (this != null) {
                if ((PartOrdered)obj != null) {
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
                            num = DebitField;
                            num2 = y.DebitField;
                            result = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                        }
                    }
                }
                else {
                    // Any non-null record ranks above a null argument.
                    result = 1;
                }
            }
            else {
                result = (((PartOrdered)obj != null) ? (-1) : 0);
            }

            return result;
        }

        public int GetHashCode(IEqualityComparer comp) {
            int result;
            if (this != null) {
                int num = 0;
                // Debit goes in first while num is 0, so the shift terms contribute nothing; a
                // Debit of 10 leaves num at -1640531517 before Id is folded in with the shifted
                // value.
                num = -1640531527 + DebitField + (num << 6) + (num >> 2);
                num = -1640531527 + IdField + (num << 6) + (num >> 2);
                result = num;
            }
            else {
                result = 0;
            }

            return result;
        }

        /// <summary>
        /// Reads the same two fields that Equals compares, so Equals and GetHashCode stay
        /// consistent.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Requires both records to be non-null with matching Id and Debit; a null argument yields
        /// false.
        /// </summary>
        public bool Equals(PartOrdered obj, IEqualityComparer comp) {
            bool result;
            if (this != null) {
                if (obj != null) {
                    if (IdField == obj.IdField) {
                        result = (DebitField == obj.DebitField);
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
        /// An argument of another type, or null, is unequal rather than an error.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            PartOrdered partOrdered = this;
            PartOrdered obj2 = obj as PartOrdered;
            return obj2 != null && partOrdered.Equals(obj2, comp);
        }

        public bool Equals(PartOrdered obj) {
            bool result;
            if (this != null) {
                if (obj != null) {
                    if (IdField == obj.IdField) {
                        result = (DebitField == obj.DebitField);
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
        /// Shares the typed rule, so hash-based collections key these records on Id plus Debit.
        /// </summary>
        public sealed override bool Equals(object obj) {
            PartOrdered obj2 = obj as PartOrdered;
            return obj2 != null && Equals(obj2);
        }
    }
}
