/*
 * Holds one immutable transaction record: a part id and an optional PartUNr, from and to account
 * numbers, an action type number, a double Value, text, a user name, an optional start and end
 * date, and a Mid string. The constructor sets all eleven fields once, and they are exposed only
 * through read-only properties. Equality checks some leading fields here and passes the rest of
 * the decision to Comparers.AnalysisComparers, and hashing is computed in that same class, so the
 * two must be changed together. It implements no IComparable, so unlike PartAvailable and
 * PartOrdered it has no default ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.LogisticsAnalysis {
    /// <summary>
    /// There is no CLIMutable, parameterless constructor or setter, so the eleven-argument
    /// constructor is the only way to build an instance and its fields never change afterwards.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TransactionItem : IEquatable<TransactionItem>, IStructuralEquatable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int PartIdField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? PartUNrField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int AccountNrFromField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int AccountNrToField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ActionTypeNrField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double ValueField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string TextField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string UserNameField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? DateStartField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? DateEndField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string MidField;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [DebuggerNonUserCode]
        public int PartId => PartIdField;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [DebuggerNonUserCode]
        public int? PartUNr => PartUNrField;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        [DebuggerNonUserCode]
        public int AccountNrFrom => AccountNrFromField;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        [DebuggerNonUserCode]
        public int AccountNrTo => AccountNrToField;

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        [DebuggerNonUserCode]
        public int ActionTypeNr => ActionTypeNrField;

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        [DebuggerNonUserCode]
        public double Value => ValueField;

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        [DebuggerNonUserCode]
        public string Text => TextField;

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        [DebuggerNonUserCode]
        public string UserName => UserNameField;

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        [DebuggerNonUserCode]
        public DateTime? DateStart => DateStartField;

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        [DebuggerNonUserCode]
        public DateTime? DateEnd => DateEndField;

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        [DebuggerNonUserCode]
        public string Mid => MidField;

        /// <summary>
        /// Stores each argument exactly as given; text, user name, Mid and both dates may be null,
        /// and nothing is checked or normalized here.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactionItem))]
        public TransactionItem(int partId, int? partUNr, int accountNrFrom, int accountNrTo, int actionTypeNr, double value, string text, string userName, DateTime? dateStart, DateTime? dateEnd, string mid) {
            PartIdField = partId;
            PartUNrField = partUNr;
            AccountNrFromField = accountNrFrom;
            AccountNrToField = accountNrTo;
            ActionTypeNrField = actionTypeNr;
            ValueField = value;
            TextField = text;
            UserNameField = userName;
            DateStartField = dateStart;
            DateEndField = dateEnd;
            MidField = mid;
        }

        /// <summary>
        /// Formats with F#'s %+A structured printer, writing every one of the eleven fields by
        /// name.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TransactionItem, string>, Unit, string, string, TransactionItem>("%+A")).Invoke(this);

        /// <summary>
        /// The hash comes from Comparers.AnalysisComparers.ComputeItemHash with the supplied
        /// comparer and a null third argument. A field that is added to or removed from equality
        /// has to be treated the same way there, or equal items could hash differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => this == null ? 0 : Comparers.AnalysisComparers.ComputeItemHash(comp, this, null);

        /// <summary>
        /// Uses F#'s generic equality comparer, so the default hash matches what the comparer
        /// overload computes.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks in order and stops at the first mismatch: PartId with ==, then PartUNr through
        /// FSharp.Core generic equality with the given comparer. Only when both match does
        /// Comparers.AnalysisComparers.ItemEqualsWithComparer decide the result. A null argument
        /// gives false.
        /// </summary>
        public bool Equals(TransactionItem obj, IEqualityComparer comp) {
            bool result;
            if (this != null) {
                if (obj != null) {
                    if (PartIdField == obj.PartIdField) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, PartUNrField, obj.PartUNrField)) {
                            result = Comparers.AnalysisComparers.ItemEqualsWithComparer(this, obj, comp, null);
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
                    result = false;
                }
            }
            else {
                result = obj == null;
            }

            return result;
        }

        /// <summary>
        /// Returns false for null or for any object that is not a TransactionItem; otherwise it
        /// uses the typed comparer overload.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
            TransactionItem transactionItem = this;
            TransactionItem obj2 = obj as TransactionItem;
            return obj2 != null && transactionItem.Equals(obj2, comp);
        }

        /// <summary>
        /// Checks more fields locally than the comparer overload: PartId, PartUNr and AccountNrFrom
        /// are compared here before Comparers.AnalysisComparers.ItemEquals is called, so a mismatch
        /// in any of them returns false without that call.
        /// </summary>
        public bool Equals(TransactionItem obj) {
            if (this != null) {
                if (obj != null) {
                    if (PartIdField == obj.PartIdField) {
                        // GenericEqualityERIntrinsic is the FSharp.Core equality behind the =
                        // operator; here it compares the two optional PartUNr values.
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(PartUNrField, obj.PartUNrField)) {
                            if (AccountNrFromField == obj.AccountNrFromField) {
                                return Comparers.AnalysisComparers.ItemEquals(this, obj, null);
                            }

                            return false;
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return obj == null;
        }

        /// <summary>
        /// Shares the typed rules, so Dictionary or HashSet keys match on the same fields as
        /// Equals(TransactionItem); it must stay paired with the GetHashCode override.
        /// </summary>
        public sealed override bool Equals(object obj) {
            TransactionItem obj2 = obj as TransactionItem;
            return obj2 != null && Equals(obj2);
        }
    }
}
