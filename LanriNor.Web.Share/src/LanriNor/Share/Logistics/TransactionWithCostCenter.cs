/*
 * Holds one transaction rule as a value: its number, action type, user role, target and source
 * account numbers, the CostCenter objects for both accounts, and a caption. Ordering compares
 * these eight fields in declaration order and stops at the first difference. Equality checks the
 * same eight fields, and hashing mixes all of them. The comparer-taking overloads thread the
 * caller's comparer into the CostCenter comparisons. ToTransaction projects the value to a
 * RoleActionAccountCuo, taking both account numbers from the CostCenter objects rather than from
 * the stored integers.
 */
using System;
using Microsoft.FSharp.Core;

namespace LanriNor.Share.Logistics;

[Serializable]
public sealed class TransactionWithCostCenter : System.IEquatable<TransactionWithCostCenter>, System.Collections.IStructuralEquatable, System.IComparable<TransactionWithCostCenter>, System.IComparable, System.Collections.IStructuralComparable {
    internal int nr;
    public int Nr => this.nr;

    internal int actionTypeNr;
    public int ActionTypeNr { get { return this.actionTypeNr; } }

    internal int userRoleId;
    public int UserRoleId { get { return this.userRoleId; } }

    /// <summary>
    /// The integer account numbers are stored separately from the CostCenter objects below;
    /// comparison, hashing and equality use both, while ToTransaction reads only the objects.
    /// </summary>
    internal int accountNrTo;
    public int AccountNrTo { get { return this.accountNrTo; } }

    internal int accountNrFrom;
    public int AccountNrFrom { get { return this.accountNrFrom; } }

    /// <summary>
    /// This instance's CostCenter fields are dereferenced without null checks in comparison,
    /// hashing, equality and ToTransaction, so they must be non-null for those calls.
    /// </summary>
    internal CostCenter accountNrToNavigation;
    public CostCenter AccountNrToNavigation { get { return this.accountNrToNavigation; } }

    internal CostCenter accountNrFromNavigation;
    public CostCenter AccountNrFromNavigation { get { return this.accountNrFromNavigation; } }

    internal string caption;
    public string Caption { get { return this.caption; } }

    /// <summary>
    /// DynamicDependency keeps all fields and properties of this type whenever trimming keeps this
    /// constructor, so reflection-based printing in ToString still finds them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactionWithCostCenter))]
    public TransactionWithCostCenter
        (
            int nr,
            int actionTypeNr,
            int userRoleId,
            int accountNrTo,
            int accountNrFrom,
            CostCenter accountNrToNavigation,
            CostCenter accountNrFromNavigation,
            string caption
        ) {
        // Arguments are stored as given, with no validation; the CostCenter fields must still be
        // non-null before comparison, hashing, equality or ToTransaction is used.
        this.nr = nr;
        this.actionTypeNr = actionTypeNr;
        this.userRoleId = userRoleId;
        this.accountNrTo = accountNrTo;
        this.accountNrFrom = accountNrFrom;
        this.accountNrToNavigation = accountNrToNavigation;
        this.accountNrFromNavigation = accountNrFromNavigation;
        this.caption = caption;
    }

    /// <summary>
    /// Builds a one-argument format function from the %+A structured format and applies it to this
    /// instance.
    /// </summary>
    public
        override string
        ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactionWithCostCenter, string>>(new PrintfFormat<FSharpFunc<TransactionWithCostCenter, string>, Unit, string, string, TransactionWithCostCenter>("%+A")).Invoke(this);

    /// <summary>
    /// Compares nr, actionTypeNr, userRoleId, accountNrTo, accountNrFrom, the target CostCenter,
    /// the source CostCenter and caption, returning at the first nonzero result; a null argument
    /// sorts before this instance, giving 1.
    /// </summary>
    public
        int
        CompareTo(TransactionWithCostCenter obj) {
        if ((object)this is object) {
            if ((object)obj is object) {
                int compareLhsIntToRhs;
                System.Collections.IComparer comparer = LanguagePrimitives.GenericComparer;
                int lhsInt = this.nr;
                int rhsInt = obj.nr;
                // (a > b) - (a < b) maps each pair to -1, 0 or 1 without the overflow of a - b;
                // for example, int.MinValue against 1 gives -1, where subtraction would wrap to a
                // large positive number.
                int intComparison = (lhsInt > rhsInt ? 1 : 0) - (lhsInt < rhsInt ? 1 : 0);

                if ((compareLhsIntToRhs = intComparison) != 0)
                    return compareLhsIntToRhs;
                else {
                    comparer = LanguagePrimitives.GenericComparer;
                    rhsInt = this.actionTypeNr;
                    int lhsInt_1 = obj.actionTypeNr;
                    // Locals are reused with swapped roles from here on: rhsInt holds this
                    // instance's actionTypeNr and lhsInt_1 the other's, so the sign still reads as
                    // this versus obj.
                    lhsInt = (rhsInt > lhsInt_1 ? 1 : 0) - (rhsInt < lhsInt_1 ? 1 : 0);

                    if ((compareLhsIntToRhs = lhsInt) != 0)
                        return compareLhsIntToRhs;
                    else {
                        comparer = LanguagePrimitives.GenericComparer;
                        lhsInt_1 = this.userRoleId;
                        int rhsInt_1 = obj.userRoleId;
                        rhsInt = (lhsInt_1 > rhsInt_1 ? 1 : 0) - (lhsInt_1 < rhsInt_1 ? 1 : 0);

                        if ((compareLhsIntToRhs = rhsInt) != 0)
                            return compareLhsIntToRhs;
                        else {
                            comparer = LanguagePrimitives.GenericComparer;
                            rhsInt_1 = this.accountNrTo;
                            int lhsInt_2 = obj.accountNrTo;
                            lhsInt_1 = (rhsInt_1 > lhsInt_2 ? 1 : 0) - (rhsInt_1 < lhsInt_2 ? 1 : 0);

                            if ((compareLhsIntToRhs = lhsInt_1) != 0)
                                return compareLhsIntToRhs;
                            else {
                                comparer = LanguagePrimitives.GenericComparer;
                                lhsInt_2 = this.accountNrFrom;
                                int rhsInt_2 = obj.accountNrFrom;
                                rhsInt_1 = (lhsInt_2 > rhsInt_2 ? 1 : 0) - (lhsInt_2 < rhsInt_2 ? 1 : 0);

                                if ((compareLhsIntToRhs = rhsInt_1) != 0)
                                    return compareLhsIntToRhs;
                                else {
                                    comparer = LanguagePrimitives.GenericComparer;
                                    CostCenter objTmp = this.accountNrToNavigation;
                                    CostCenter rhsInt_3 = obj.accountNrToNavigation;
                                    // CostCenter ordering goes through its structural CompareTo
                                    // with F#'s generic comparer; the argument's CostCenter is
                                    // passed as is, while this instance's is dereferenced.
                                    rhsInt_2 = objTmp.CompareTo((object)rhsInt_3, comparer);

                                    if ((compareLhsIntToRhs = rhsInt_2) != 0)
                                        return compareLhsIntToRhs;
                                    else {
                                        comparer = LanguagePrimitives.GenericComparer;
                                        objTmp = this.accountNrFromNavigation;
                                        rhsInt_3 = obj.accountNrFromNavigation;
                                        lhsInt_2 = objTmp.CompareTo((object)rhsInt_3, comparer);

                                        if ((compareLhsIntToRhs = lhsInt_2) != 0)
                                            return compareLhsIntToRhs;
                                        else {
                                            comparer = LanguagePrimitives.GenericComparer;
                                            // Caption is the last key, compared ordinally without
                                            // regard to culture, so its result is not limited to
                                            // -1, 0 or 1.
                                            return string.CompareOrdinal(this.caption, obj.caption);
                                        }
                                    }
                                }
                            }
                        }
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
    /// Casts without a type test: a non-TransactionWithCostCenter argument throws
    /// InvalidCastException, while null passes through and yields 1.
    /// </summary>
    public
        int
        CompareTo(object obj) {
        return this.CompareTo((TransactionWithCostCenter)obj);
    }

    /// <summary>
    /// Mirrors CompareTo(TransactionWithCostCenter) field for field and differs only in passing the
    /// caller's comparer to both CostCenter comparisons.
    /// </summary>
    public
        int
        CompareTo(object obj, System.Collections.IComparer comp) {
        TransactionWithCostCenter tupledArg = (TransactionWithCostCenter)obj;
        if ((object)this is object) {
            if ((TransactionWithCostCenter)obj is object) {
                int intComparison;
                int lhsInt = this.nr;
                int rhsInt = tupledArg.nr;
                int compareLhsIntToRhs = (lhsInt > rhsInt ? 1 : 0) - (lhsInt < rhsInt ? 1 : 0);

                if ((intComparison = compareLhsIntToRhs) != 0)
                    return intComparison;
                else {
                    rhsInt = this.actionTypeNr;
                    int lhsInt_1 = tupledArg.actionTypeNr;
                    lhsInt = (rhsInt > lhsInt_1 ? 1 : 0) - (rhsInt < lhsInt_1 ? 1 : 0);

                    if ((intComparison = lhsInt) != 0)
                        return intComparison;
                    else {
                        lhsInt_1 = this.userRoleId;
                        int rhsInt_1 = tupledArg.userRoleId;
                        rhsInt = (lhsInt_1 > rhsInt_1 ? 1 : 0) - (lhsInt_1 < rhsInt_1 ? 1 : 0);

                        if ((intComparison = rhsInt) != 0)
                            return intComparison;
                        else {
                            rhsInt_1 = this.accountNrTo;
                            int lhsInt_2 = tupledArg.accountNrTo;
                            lhsInt_1 = (rhsInt_1 > lhsInt_2 ? 1 : 0) - (rhsInt_1 < lhsInt_2 ? 1 : 0);

                            if ((intComparison = lhsInt_1) != 0)
                                return intComparison;
                            else {
                                lhsInt_2 = this.accountNrFrom;
                                int rhsInt_2 = tupledArg.accountNrFrom;
                                rhsInt_1 = (lhsInt_2 > rhsInt_2 ? 1 : 0) - (lhsInt_2 < rhsInt_2 ? 1 : 0);

                                if ((intComparison = rhsInt_1) != 0)
                                    return intComparison;
                                else {
                                    CostCenter objTmp = this.accountNrToNavigation;
                                    CostCenter rhsInt_3 = tupledArg.accountNrToNavigation;
                                    rhsInt_2 = objTmp.CompareTo((object)rhsInt_3, comp);

                                    if ((intComparison = rhsInt_2) != 0)
                                        return intComparison;
                                    else {
                                        objTmp = this.accountNrFromNavigation;
                                        rhsInt_3 = tupledArg.accountNrFromNavigation;
                                        lhsInt_2 = objTmp.CompareTo((object)rhsInt_3, comp);

                                        // A tie on the source CostCenter falls through to the
                                        // ordinal caption comparison.
                                        return (intComparison = lhsInt_2) != 0 ? intComparison : string.CompareOrdinal(this.caption, tupledArg.caption);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
                return 1;
        }
        else if ((TransactionWithCostCenter)obj is object)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Mixes all eight fields in reverse declaration order, caption first and nr last, starting
    /// from h = 0 and computing at each step h = -1640531527 + ((h &lt;&lt; 6) + (h &gt;&gt; 2) +
    /// fieldHash).
    /// </summary>
    public
        int
        GetHashCode(System.Collections.IEqualityComparer comp) {
        if ((object)this is object) {
            int combineHash = 0;
            CostCenter tupledArg = this.accountNrFromNavigation;
            CostCenter tupledArg_1 = this.accountNrToNavigation;
            string captionValue = this.caption;
            // Caption uses string.GetHashCode, which .NET randomizes per process, so this hash
            // differs between runs and should not be persisted; a null caption contributes 0.
            int captionHash = captionValue == null ? 0 : captionValue.GetHashCode();
            // With a null caption the first step gives h = -1640531527 + (0 + 0 + 0) =
            // -1640531527; the shifts and sums wrap silently on overflow in the default unchecked
            // context.
            combineHash = -1640531527 + ((((combineHash << 6) + (combineHash >> 2)) + captionHash) | 0);
            // The CostCenter hashes take the caller's comparer, while the caption hash ignores it.
            combineHash = -1640531527 + ((((combineHash << 6) + (combineHash >> 2)) + tupledArg.GetHashCode(comp)) | 0);
            combineHash = -1640531527 + ((((combineHash << 6) + (combineHash >> 2)) + tupledArg_1.GetHashCode(comp)) | 0);
            // Integer fields are added as their own values, with no separate hashing.
            combineHash = -1640531527 + (((((combineHash << 6) + (combineHash >> 2)) + this.accountNrFrom) | 0) | 0);
            combineHash = -1640531527 + (((((combineHash << 6) + (combineHash >> 2)) + this.accountNrTo) | 0) | 0);
            combineHash = -1640531527 + (((((combineHash << 6) + (combineHash >> 2)) + this.userRoleId) | 0) | 0);
            combineHash = -1640531527 + (((((combineHash << 6) + (combineHash >> 2)) + this.actionTypeNr) | 0) | 0);
            // Each step feeds the previous h through the shifts, so the same values in different
            // fields or a different order give a different hash.
            return -1640531527 + (((((combineHash <<6 ) + (combineHash >> 2)) + this.nr) | 0) | 0);
        }
        else
            return 0;
    }

    /// <summary>
    /// Fixes the comparer to F#'s generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Tests the integer fields first, then both CostCenter objects with the caller's comparer,
    /// then caption by ordinal string equality, and returns false at the first mismatch; when this
    /// is null, only a null argument counts as equal.
    /// </summary>
    public
        bool
        Equals(TransactionWithCostCenter obj, System.Collections.IEqualityComparer comp) {
        if ((object)this is object) {
            if ((object)obj is object) {
                if (this.nr == obj.nr) {
                    if (this.actionTypeNr == obj.actionTypeNr) {
                        if (this.userRoleId == obj.userRoleId) {
                            if (this.accountNrTo == obj.accountNrTo) {
                                if (this.accountNrFrom == obj.accountNrFrom) {
                                    if (this.accountNrToNavigation.Equals(obj.accountNrToNavigation, comp)) {
                                        return this.accountNrFromNavigation.Equals(obj.accountNrFromNavigation, comp)
                                            ? string.Equals(this.caption, obj.caption)
                                            : false;
                                    }
                                    else
                                        return false;
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return (object)obj is null;
    }

    /// <summary>
    /// Type-tests before delegating, so null or any other type gives false rather than an
    /// exception.
    /// </summary>
    public
        bool
        Equals(object obj, System.Collections.IEqualityComparer comp) {
        TransactionWithCostCenter tupledArg = this;
        return (object)obj is TransactionWithCostCenter transactionWithCostCenter
            ? tupledArg.Equals(transactionWithCostCenter, comp)
            : false;
    }

    /// <summary>
    /// Builds a RoleActionAccountCuo from nr, action type, role and caption, reading both account
    /// numbers from the CostCenter objects' costCenterNumber instead of accountNrTo and
    /// accountNrFrom; a null CostCenter throws NullReferenceException here.
    /// </summary>
    public
        RoleActionAccountCuo
        ToTransaction() =>
        new RoleActionAccountCuo(
            this.nr,
            this.actionTypeNr,
            this.userRoleId,
            this.accountNrToNavigation.costCenterNumber,
            this.accountNrFromNavigation.costCenterNumber,
            this.caption
        );

    /// <summary>
    /// Uses the same field order as the comparer overload, but compares the CostCenter objects with
    /// their own Equals(object) instead of a supplied comparer.
    /// </summary>
    public bool Equals(TransactionWithCostCenter obj) {
        if ((object)this is object) {
            if ((object)obj is object) {
                if (this.nr == obj.nr) {
                    if (this.actionTypeNr == obj.actionTypeNr) {
                        if (this.userRoleId == obj.userRoleId) {
                            if (this.accountNrTo == obj.accountNrTo) {
                                if (this.accountNrFrom == obj.accountNrFrom) {
                                    return this.accountNrToNavigation.Equals(obj.accountNrToNavigation) && this.accountNrFromNavigation.Equals(obj.accountNrFromNavigation) && string.Equals(this.caption, obj.caption);
                                }
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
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
        Equals(object obj) => (object)obj is TransactionWithCostCenter transactionWithCostCenter && this.Equals(transactionWithCostCenter);
}
