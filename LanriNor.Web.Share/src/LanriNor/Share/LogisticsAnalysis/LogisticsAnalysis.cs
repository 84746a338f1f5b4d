/*
 * Defines three serializable record-style data types for logistics analysis: a label with a
 * number, a request that carries optional filters, and a numbered key with a value and a price.
 * Each type has structural equality and hashing, and the two value types also have ordering, so
 * instances can be compared by content, used as dictionary or set keys, or sorted. LabelDataItem
 * and KeyWithValueAndPrice compute their comparisons and hashes field by field in place.
 * LogisticsAnalysisReq hands its hashing and equality to AnalysisComparers. No type holds shared
 * state; each instance holds only its own fields.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Comparers;

namespace LanriNor.Share.LogisticsAnalysis
{
    /// <summary>
    /// Mutable label/number pair, ordered first by label and then by number. CLIMutable together
    /// with the parameterless constructor lets serializers create an empty instance and then fill
    /// it through the setters.
    /// </summary>
    [Serializable, CLIMutable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LabelDataItem : IEquatable<LabelDataItem>, IComparable<LabelDataItem>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// Backing field for Label; hiding it from the debugger makes the debugger show the
        /// property in its place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string LabelText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double DataValue;

        /// <summary>
        /// The field index in CompilationMapping gives the record position that the structured
        /// ToString and the field-by-field comparisons follow.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Label
        {
            [DebuggerNonUserCode]
            get => this.LabelText;
            [DebuggerNonUserCode]
            set => this.LabelText = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double Data
        {
            [DebuggerNonUserCode]
            get => this.DataValue;
            [DebuggerNonUserCode]
            set => this.DataValue = value;
        }

        /// <summary>
        /// DynamicDependency keeps every field and property of the type from being trimmed away, so
        /// reflection-based serializers can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LabelDataItem))]
        public LabelDataItem(string label, double data)
        {
            LabelText = label;
            DataValue = data;
        }
        /// <summary>
        /// Leaves LabelText null and DataValue 0 until the setters run; a null label hashes to 0
        /// and compares below any non-null label.
        /// </summary>
        public LabelDataItem() { }


        /// <summary>
        /// Builds the text with the F# "%+A" structured formatter, which prints the record with its
        /// field names and values.
        /// </summary>
        public override string ToString() => PrintFormatToString<FSharpFunc<LabelDataItem, string>>(new PrintfFormat<FSharpFunc<LabelDataItem, string>, Unit, string, string, LabelDataItem>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by LabelText using ordinal character codes, with no culture rules, and then by
        /// DataValue. A null argument sorts below this instance, so the method returns 1 for it.
        /// </summary>
        public int CompareTo(LabelDataItem obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    // CompareOrdinal may return any negative or positive number, not only -1 or 1,
                    // and that raw value is passed back, so callers must test only the sign.
                    // Example: "a" against "c" is returned as a negative number.
                    var compare = string.CompareOrdinal(this.LabelText, obj.LabelText);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    var num1 = this.DataValue;
                    var num2 = obj.DataValue;
                    // These three tests cover every pair of ordinary numbers. Example: 2.5 against
                    // 4.0 returns -1 here.
                    if (num1 < num2)
                    {
                        return -1;
                    }
                    if (num1 > num2)
                    {
                        return 1;
                    }
                    if (num1 == num2)
                    {
                        return 0;
                    }
                    // Reached only when at least one value is NaN, because then every test above
                    // is false; the F# generic comparer then decides the order.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, num1, num2);
                }
                return 1;
            }
            return obj == null ? 0 : -1;
        }
        /// <summary>
        /// The cast throws InvalidCastException for an object of any other type; null passes the
        /// cast and then yields 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((LabelDataItem)obj);
        /// <summary>
        /// Same ordering as the typed CompareTo, but a NaN tie on DataValue is settled by the
        /// comparer that the caller passes in.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            LabelDataItem obj2 = (LabelDataItem)obj;
            if (this != null)
            {
                if ((object)(LabelDataItem)obj != null)
                {
                    var compare = string.CompareOrdinal(this.LabelText, obj2.LabelText);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    var num1 = this.DataValue;
                    var num2 = obj2.DataValue;
                    if (num1 < num2)
                    {
                        return -1;
                    }
                    if (num1 > num2)
                    {
                        return 1;
                    }
                    if (num1 == num2)
                    {
                        return 0;
                    }
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, num1, num2);
                }
                return 1;
            }
            return (object)(LabelDataItem)obj == null ? 0 : -1;
        }
        /// <summary>
        /// Folds the fields into one hash in the order DataValue, then LabelText; each step adds
        /// the constant and the field hash to the previous hash shifted left by 6 plus shifted
        /// right by 2. Example: from 0, the first step gives only the constant plus the DataValue
        /// hash, because both shift terms are 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hashCode = 0;
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.DataValue) + ((hashCode << 6) + (hashCode >> 2)));

                int num5 = -1640531527;
                // The label is hashed with string.GetHashCode and not with comp. On .NET string
                // hashes can differ between process runs, so this hash must not be stored or sent
                // elsewhere.
                string label = this.LabelText;
                int hashCode1;
                if (label == null) { hashCode1 = 0; }
                else { hashCode1 = label.GetHashCode(); }

                hashCode = num5 + (hashCode1 + ((hashCode << 6) + (hashCode >> 2)));

                return hashCode;
            }
            return 0;
        }
        /// <summary>
        /// Uses the F# generic equality comparer, so the plain hash agrees with the structural
        /// hash.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Labels must match by string.Equals, which is ordinal and treats two null labels as
        /// equal. Numbers are compared with ==, so under this overload a NaN DataValue never equals
        /// anything, not even another NaN.
        /// </summary>
        public bool Equals(LabelDataItem obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.LabelText, obj.LabelText))
                    {
                        return this.DataValue == obj.DataValue;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
        /// <summary>
        /// The as cast turns an object of any other type into null, and null gives false for a
        /// non-null instance.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as LabelDataItem, comp);

        /// <summary>
        /// Same label rule as the comparer overload, but here two NaN DataValues count as equal.
        /// Example: both NaN makes num1 == num2 false and num1 != num1 true, and then num2 == num2
        /// is false, so the method returns true.
        /// </summary>
        public bool Equals(LabelDataItem obj)
        {
            if (this != null)
            {
                if ((object)obj != null)
                {
                    if (string.Equals(this.LabelText, obj.LabelText))
                    {
                        double num1 = this.DataValue;
                        double num2 = obj.DataValue;
                        if (num1 == num2)
                        {
                            return true;
                        }
                        // num1 != num1 holds only when num1 is NaN; the result is then true
                        // exactly when num2 is also NaN.
                        if (num1 != num1)
                        {
                            return !(num2 == num2);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (object)obj == null;
        }
        /// <summary>
        /// Objects of any other type become null through as, so they never compare equal.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as LabelDataItem);
    }

    /// <summary>
    /// Mutable request holding the filters for an analysis query: date range, top count, price or
    /// amount switch, page, account number range, wear part and site. It supports equality and
    /// hashing but no ordering, and both of them are computed by AnalysisComparers.
    /// </summary>
    [Serializable, CLIMutable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LogisticsAnalysisReq : IEquatable<LogisticsAnalysisReq>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? FromDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTime? ToDate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? TopCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool PriceOrAmountFlag;
        /// <summary>
        /// Page is an F# option and not a Nullable. F# represents None as null, so the
        /// parameterless constructor leaves it as None.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> PageOption;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? FromAccount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? ToAccount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal short? WearPartCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal short? SiteNumber;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public DateTime? From
        {
            [DebuggerNonUserCode]
            get => this.FromDate;
            [DebuggerNonUserCode]
            set => this.FromDate = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public DateTime? To
        {
            [DebuggerNonUserCode]
            get => this.ToDate;
            [DebuggerNonUserCode]
            set => this.ToDate = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int? Top
        {
            [DebuggerNonUserCode]
            get => this.TopCount;
            [DebuggerNonUserCode]
            set => this.TopCount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool PriceOrAmount
        {
            [DebuggerNonUserCode]
            get => this.PriceOrAmountFlag;
            [DebuggerNonUserCode]
            set => this.PriceOrAmountFlag = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<int> Page
        {
            [DebuggerNonUserCode]
            get => this.PageOption;
            [DebuggerNonUserCode]
            set => this.PageOption = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int? FromAccountNr
        {
            [DebuggerNonUserCode]
            get => this.FromAccount;
            [DebuggerNonUserCode]
            set => this.FromAccount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int? ToAccountNr
        {
            [DebuggerNonUserCode]
            get => this.ToAccount;
            [DebuggerNonUserCode]
            set => this.ToAccount = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public short? WearPart
        {
            [DebuggerNonUserCode]
            get => this.WearPartCode;
            [DebuggerNonUserCode]
            set => this.WearPartCode = value;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public short? SiteNr
        {
            [DebuggerNonUserCode]
            get => this.SiteNumber;
            [DebuggerNonUserCode]
            set => this.SiteNumber = value;
        }

        /// <summary>
        /// Copies every argument straight into its field, with no range checks; a from date later
        /// than the to date, or a from account above the to account, is stored as given.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LogisticsAnalysisReq))]
        public LogisticsAnalysisReq(DateTime? from, DateTime? to, int? top, bool priceOrAmount, FSharpOption<int> page, int? fromAccountNr, int? toAccountNr, short? wearPart, short? siteNr)
        {
            FromDate = from;
            ToDate = to;
            TopCount = top;
            PriceOrAmountFlag = priceOrAmount;
            PageOption = page;
            FromAccount = fromAccountNr;
            ToAccount = toAccountNr;
            WearPartCode = wearPart;
            SiteNumber = siteNr;
        }

        /// <summary>
        /// Leaves every nullable filter null, PriceOrAmount false and Page as None, ready for a
        /// serializer to fill in.
        /// </summary>
        public LogisticsAnalysisReq() { }


        /// <summary>
        /// Prints all nine fields by name through the F# "%+A" formatter.
        /// </summary>
        public override string ToString() => PrintFormatToString<FSharpFunc<LogisticsAnalysisReq, string>>(new PrintfFormat<FSharpFunc<LogisticsAnalysisReq, string>, Unit, string, string, LogisticsAnalysisReq>("%+A")).Invoke(this);

        /// <summary>
        /// The request hash comes entirely from AnalysisComparers.ComputeRequestHash, which
        /// receives the caller's comparer and this instance.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return AnalysisComparers.ComputeRequestHash(comp, this, null);
            }
            return 0;
        }

        /// <summary>
        /// The plain hash goes through the F# generic equality comparer, matching the
        /// comparer-based equality path.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Rejects a null argument here before AnalysisComparers.RequestEqualsWithComparer compares
        /// the fields.
        /// </summary>
        public bool Equals(LogisticsAnalysisReq obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return AnalysisComparers.RequestEqualsWithComparer(this, obj, comp, null);
                }
                return false;
            }
            return obj == null;
        }
        public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as LogisticsAnalysisReq, comp);

        /// <summary>
        /// Passes obj on even when it is null, so AnalysisComparers.RequestEquals decides that case
        /// itself.
        /// </summary>
        public bool Equals(LogisticsAnalysisReq obj)
        {
            if (this != null)
            {
                return AnalysisComparers.RequestEquals(this, obj, null);
            }
            return (object)obj == null;
        }

        /// <summary>
        /// An object of any other type becomes null through as before the typed overload runs.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as LogisticsAnalysisReq);
    }

    /// <summary>
    /// Immutable record, read-only after construction because its properties have no setters and
    /// there is no parameterless constructor. It is ordered first by Nr, and AnalysisComparers
    /// settles instances with the same Nr.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class KeyWithValueAndPrice : IEquatable<KeyWithValueAndPrice>, IComparable<KeyWithValueAndPrice>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// The fields are set only by the constructor and read only through the getters below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int ItemNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string KeyText;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double ValueAmount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double PriceAmount;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Nr
        {
            [DebuggerNonUserCode]
            get => this.ItemNumber;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Key
        {
            [DebuggerNonUserCode]
            get => this.KeyText;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public double Value
        {
            [DebuggerNonUserCode]
            get => this.ValueAmount;
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public double Price
        {
            [DebuggerNonUserCode]
            get => this.PriceAmount;
        }

        /// <summary>
        /// The four-argument constructor is the only way to create an instance; the key may be null
        /// and the numbers are stored unchecked.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(KeyWithValueAndPrice))]
        public KeyWithValueAndPrice(int nr, string key, double value, double price)
        {
            ItemNumber = nr;
            KeyText = key;
            ValueAmount = value;
            PriceAmount = price;
        }
        /// <summary>
        /// Prints Nr, Key, Value and Price by name through the F# "%+A" formatter.
        /// </summary>
        public override string ToString() => PrintFormatToString<FSharpFunc<KeyWithValueAndPrice, string>>(new PrintfFormat<FSharpFunc<KeyWithValueAndPrice, string>, Unit, string, string, KeyWithValueAndPrice>("%+A")).Invoke(this);

        /// <summary>
        /// Returns 1 for a null argument, so null sorts first; otherwise the item numbers decide,
        /// and AnalysisComparers.CompareKeyWithValue settles ties.
        /// </summary>
        public int CompareTo(KeyWithValueAndPrice obj)
        {
            if (this != null)
            {
                if ((object)obj != null)
                {
                    int num1 = this.ItemNumber;
                    int num2 = obj.ItemNumber;
                    // Yields exactly -1, 0 or 1 without subtracting, which would overflow for
                    // far-apart values. Example: 3 against 7 gives 0 - 1 = -1.
                    var compare = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }

                    // Reached only when both Nr values are equal.
                    return AnalysisComparers.CompareKeyWithValue(this, obj, null);
                }
                return 1;
            }
            return (object)obj == null ? 0 : -1;
        }
        /// <summary>
        /// The cast throws InvalidCastException for objects of any other type; null gives 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((KeyWithValueAndPrice)obj);
        /// <summary>
        /// Same ordering on Nr, but a tie is passed with the caller's comparer to
        /// AnalysisComparers.CompareKeyWithValueUsing.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            KeyWithValueAndPrice obj2 = (KeyWithValueAndPrice)obj;
            if (this != null)
            {
                if ((object)(KeyWithValueAndPrice)obj != null)
                {
                    int num1 = this.ItemNumber;
                    int num2 = obj2.ItemNumber;
                    var compare = (num1 > num2 ? 1 : 0) - (num1 < num2 ? 1 : 0);
                    if (compare < 0)
                    {
                        return compare;
                    }
                    if (compare > 0)
                    {
                        return compare;
                    }
                    return AnalysisComparers.CompareKeyWithValueUsing(comp, this, obj2, null);
                }
                return 1;
            }
            return (object)(KeyWithValueAndPrice)obj == null ? 0 : -1;
        }

        /// <summary>
        /// Folds the fields in the order Price, Value, Key and Nr, which is the reverse of their
        /// declared order, using the same constant-plus-shifted-previous-hash step as
        /// LabelDataItem. Changing this order changes every hash value.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hashCode = 0;
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.PriceAmount) + ((hashCode << 6) + (hashCode >> 2)));
                hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.ValueAmount) + ((hashCode << 6) + (hashCode >> 2)));
                int num1 = -1640531527;
                // As with LabelDataItem, the key uses string.GetHashCode, and a null key adds 0.
                string key = this.KeyText;
                int hashCode1;
                if (key == null) { hashCode1 = 0; }
                else { hashCode1 = key.GetHashCode(); }
                hashCode = num1 + (hashCode1 + ((hashCode << 6) + (hashCode >> 2)));
                // The item number is added directly as its own hash in this final step.
                hashCode = -1640531527 + (this.ItemNumber + ((hashCode << 6) + (hashCode >> 2)));
                return hashCode;
            }
            return 0;
        }
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// All four fields must match. The doubles are compared with ==, so under this overload a
        /// NaN Value or Price makes the instances unequal.
        /// </summary>
        public bool Equals(KeyWithValueAndPrice obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if ((object)obj != null)
                {
                    if (this.ItemNumber == obj.ItemNumber)
                    {
                        if (string.Equals(this.KeyText, obj.KeyText))
                        {
                            if (this.ValueAmount == obj.ValueAmount)
                            {
                                return this.PriceAmount == obj.PriceAmount;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return (object)obj == null;
        }
        public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as KeyWithValueAndPrice, comp);

        /// <summary>
        /// Checks the fields in order Nr, Key, Value and Price and stops at the first mismatch;
        /// unlike the comparer overload, a NaN matches a NaN.
        /// </summary>
        public bool Equals(KeyWithValueAndPrice obj)
        {
            if (this != null)
            {
                if ((object)obj != null)
                {
                    if (this.ItemNumber == obj.ItemNumber)
                    {
                        if (string.Equals(this.KeyText, obj.KeyText))
                        {
                            double num1 = this.ValueAmount;
                            double num2 = obj.ValueAmount;
                            bool valuesEqual;
                            // valuesEqual carries the NaN-aware result for Value, so that Price is
                            // checked only when Value matched.
                            if (num1 == num2)
                            {
                                valuesEqual = true;
                            }
                            else if (num1 != num1)
                            {
                                valuesEqual = !(num2 == num2);
                            }
                            else
                            {
                                valuesEqual = false;
                            }
                            if (valuesEqual)
                            {
                                num1 = this.PriceAmount;
                                num2 = obj.PriceAmount;
                                if (num1 == num2)
                                {
                                    return true;
                                }
                                if (num1 != num1)
                                {
                                    return !(num2 == num2);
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
            return (object)obj == null;
        }

        /// <summary>
        /// Objects of any other type become null through as, and the typed overload then returns
        /// false.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as KeyWithValueAndPrice);
    }
}
