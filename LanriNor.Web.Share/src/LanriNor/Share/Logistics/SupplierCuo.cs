/*
 * Holds one supplier's contact data as a value: a number, a caption and six optional text fields.
 * The optional fields are FSharpOption values, where null means none. The constructor sets every
 * field and the properties only read them. Ordering compares number, then caption by ordinal, then
 * address, and passes any remaining tie to Comparers.ValueComparers. The plain Equals checks all
 * eight fields directly, while hashing and the comparer-taking Equals are delegated to
 * Comparers.ValueComparers.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Logistics;

[Serializable]
public sealed class SupplierCuo : System.IEquatable<SupplierCuo>, System.Collections.IStructuralEquatable, System.IComparable<SupplierCuo>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Backing fields are internal, so code in the same assembly can read them directly, as the
    /// comparison methods below do on the other instance.
    /// </summary>
    internal int nr;
    public int Nr { get { return this.nr; } }

    internal string caption;
    public string Caption => this.caption;

    internal FSharpOption<string> address;
    public FSharpOption<string> Address => this.address;

    internal FSharpOption<string> tel;
    public FSharpOption<string> Tel => this.tel;

    internal FSharpOption<string> fax;
    public FSharpOption<string> Fax => this.fax;

    internal FSharpOption<string> email;
    public FSharpOption<string> Email => this.email;

    internal FSharpOption<string> text;
    public FSharpOption<string> Text => this.text;

    /// <summary>
    /// Stored as remark, taken by the constructor as rem and exposed as Rem.
    /// </summary>
    internal FSharpOption<string> remark;
    public FSharpOption<string> Rem => this.remark;

    /// <summary>
    /// DynamicDependency keeps all fields and properties of this type whenever trimming keeps this
    /// constructor, so reflection over them, such as the %+A printing in ToString, still finds
    /// them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SupplierCuo))]
    public SupplierCuo
        (
            int nr,
            string caption,
            FSharpOption<string> address,
            FSharpOption<string> tel,
            FSharpOption<string> fax,
            FSharpOption<string> email,
            FSharpOption<string> text,
            FSharpOption<string> rem
        ) {
        // No null or range check is made: caption may be null, and each null option counts as
        // none.
        this.nr = nr;
        this.caption = caption;
        this.address = address;
        this.tel = tel;
        this.fax = fax;
        this.email = email;
        this.text = text;
        this.remark = rem;
    }

    /// <summary>
    /// Builds a one-argument format function from the %+A structured format and applies it to this
    /// instance.
    /// </summary>
    public
        override string
        ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SupplierCuo, string>>(new PrintfFormat<FSharpFunc<SupplierCuo, string>, Unit, string, string, SupplierCuo>("%+A")).Invoke(this);

    /// <summary>
    /// Compares nr, then caption, then address, returning at the first nonzero result; a null
    /// argument sorts before this instance, so the result is 1.
    /// </summary>
    public
        int
        CompareTo(SupplierCuo obj) {
        if ((object)this is object) {
            if ((object)obj is object) {
                int lhsInt;
                System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
                int lhsInt_1 = this.nr;
                int rhsInt = obj.nr;
                // (a > b) - (a < b) yields exactly -1, 0 or 1 and cannot overflow the way a - b
                // could; for example, nr 5 against 9 gives 0 - 1 = -1.
                int intComparison = (lhsInt_1 > rhsInt ? 1 : 0) - (lhsInt_1 < rhsInt ? 1 : 0);

                if ((lhsInt = intComparison) != 0)
                    return lhsInt;
                else {
                    comparer = LanguagePrimitives.GenericComparer;
                    // Ordinal comparison ranks by UTF-16 code unit, ignores culture, and may
                    // return any negative or positive number, not just -1 or 1.
                    lhsInt_1 = string.CompareOrdinal(this.caption, obj.caption);

                    if ((lhsInt = lhsInt_1) != 0)
                        return lhsInt;
                    else {
                        // Options go through F# generic comparison, which orders none (null)
                        // before any value.
                        rhsInt = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.address, obj.address);

                        // A tie on all three fields is settled by
                        // Comparers.ValueComparers.CompareSuppliers, whose result is returned
                        // unchanged.
                        return (lhsInt = rhsInt) != 0 ? lhsInt : Comparers.ValueComparers.CompareSuppliers(this, obj, null);
                    }
                }
            }
            else
                return 1;
        }
        else if ((object)obj is object)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Casts without a type test: a non-SupplierCuo argument throws InvalidCastException, while
    /// null passes through and yields 1.
    /// </summary>
    public
        int
        CompareTo(object obj) {
        return this.CompareTo((SupplierCuo)obj);
    }

    /// <summary>
    /// Uses the same field order as CompareTo(SupplierCuo), but passes the caller's comparer to the
    /// address comparison and to the final tie-break.
    /// </summary>
    public
        int
        CompareTo(object obj, System.Collections.IComparer comp) {
        SupplierCuo tupledArg = (SupplierCuo)obj;
        if ((object)this is object) {
            if ((SupplierCuo)obj is object) {
                int lhsInt;
                int lhsInt_1 = this.nr;
                int rhsInt = tupledArg.nr;
                int intComparison = (lhsInt_1 > rhsInt ? 1 : 0) - (lhsInt_1 < rhsInt ? 1 : 0);

                if ((lhsInt = intComparison) != 0)
                    return lhsInt;
                else {
                    lhsInt_1 = string.CompareOrdinal(this.caption, tupledArg.caption);

                    if ((lhsInt = lhsInt_1) != 0)
                        return lhsInt;
                    else {
                        rhsInt = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.address, tupledArg.address);

                        return (lhsInt = rhsInt) != 0 ? lhsInt : Comparers.ValueComparers.CompareSuppliersWithComparer(comp, this, tupledArg, null);
                    }
                }
            }
            else
                return 1;
        }
        else if ((SupplierCuo)obj is object)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Hashing is delegated entirely to Comparers.ValueComparers with the given comparer.
    /// </summary>
    public
        int
        GetHashCode(System.Collections.IEqualityComparer comp) =>
        (object)this is object
            ? Comparers.ValueComparers.HashSupplierWithComparer(comp, this, null)
            : 0;

    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Delegates to Comparers.ValueComparers when this is non-null; otherwise the result is true
    /// only for a null argument.
    /// </summary>
    public
        bool
        Equals(SupplierCuo obj, System.Collections.IEqualityComparer comp) =>
        (object)this is object
            ? Comparers.ValueComparers.SupplierEqualsWithComparer(this, obj, comp, null)
            : (object)obj is null;

    /// <summary>
    /// Returns false for null or any other type instead of throwing, unlike CompareTo(object).
    /// </summary>
    public
        bool
        Equals(object obj, System.Collections.IEqualityComparer comp) =>
        (object)obj is SupplierCuo supplierCuo
            ? this.Equals(supplierCuo, comp)
            : false;

    /// <summary>
    /// Builds a new instance on every read, so two reads are never the same reference, yet Equals
    /// between them is true.
    /// </summary>
    public static SupplierCuo defaultValue { get { return new SupplierCuo(0, "", null, null, null, null, null, null); } }

    /// <summary>
    /// Checks nr, then caption by ordinal string equality, then all six options; &amp;&amp; stops
    /// at the first mismatch.
    /// </summary>
    public bool Equals(SupplierCuo obj) {
        if ((object)this is object) {
            if ((object)obj is object) {
                if (this.nr == obj.nr) {
                    return string.Equals(this.caption, obj.caption) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.address, obj.address) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.tel, obj.tel) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.fax, obj.fax) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.email, obj.email) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.text, obj.text) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.remark, obj.remark);
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return (object) obj is null;
    }

    /// <summary>
    /// Returns false for null or a different type; otherwise uses the typed Equals.
    /// </summary>
    public
        sealed override bool
        Equals(object obj) => (object)obj is SupplierCuo supplierCuo && this.Equals(supplierCuo);
}
