/*
 * Defines three immutable value records for logistics reference data: cost centre types (number
 * and caption), role-action account rules (number, action type, user role, target and source
 * account, caption) and transaction types (number, caption, colour). Each record fixes its fields
 * in the constructor and exposes them only through read-only properties. Equality, hashing and
 * ordering all work on field values rather than on references, so instances can serve as
 * dictionary keys, set members and sort inputs. The role-action rule hands part of its ordering to
 * ValueComparers in the Comparers namespace; the other two types order themselves field by field.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Comparers;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Share.Logistics;

namespace LanriNor.Share.Logistics
{
    /// <summary>
    /// A cost centre type is identified by its number and caption together. Two instances are equal
    /// only when both match, and they sort by number first with the caption breaking ties.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CostCenterType : IEquatable<CostCenterType>, IStructuralEquatable, IComparable<CostCenterType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing value for Number. It is both the first sort key and the first equality test.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int CostCenterNumber;

        /// <summary>
        /// Backing value for Caption. It may be null: comparison, hashing and equality each handle
        /// null without throwing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string CostCenterCaption;

        // The server's cost centre types (/api/v1/CostCenterTypes, AccountTypes rows) name the key "Nr".
        [System.Text.Json.Serialization.JsonPropertyName("nr")]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Number
        {
            [DebuggerNonUserCode]
            get
            {
                return CostCenterNumber;
            }
        }

        /// <summary>
        /// Unlike Number, this property carries no JSON name attribute, so its key follows whatever
        /// naming the serializer options apply.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Caption
        {
            [DebuggerNonUserCode]
            get
            {
                return CostCenterCaption;
            }
        }

        /// <summary>
        /// Stores both arguments exactly as given, with no validation, so a null or empty caption
        /// is kept. The DynamicDependency attribute keeps this type's fields and properties in
        /// place when the application is trimmed, because serializers and the formatter reach them
        /// by reflection.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CostCenterType))]
        public CostCenterType(int nr, string caption)
        {
            CostCenterNumber = nr;
            CostCenterCaption = caption;
        }

        /// <summary>
        /// Uses F# "%+A" structured formatting, which prints the record with its named field
        /// values; this output is meant for display and debugging, not for parsing.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CostCenterType, string>, Unit, string, string, CostCenterType>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by Number, then by Caption with an ordinal comparison. For example, (2,"z")
        /// against (3,"a") gives -1 from the numbers alone, while (3,"b") against (3,"a") ties on
        /// number and falls through to CompareOrdinal, which is positive. A null argument sorts
        /// before this instance and gives 1.
        /// </summary>
        public int CompareTo(CostCenterType obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    int num = CostCenterNumber;
                    int num2 = obj.CostCenterNumber;
                    // Computes the sign as (greater) minus (less) instead of num - num2. That
                    // keeps the result in -1..1 and avoids overflow: int.MinValue against 1 gives
                    // 0 - 1 = -1, where subtraction would wrap.
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    // Only the numeric step is limited to -1, 0 or 1. This step returns
                    // CompareOrdinal's raw value, so callers should test the sign and never
                    // compare against exactly 1.
                    return string.CompareOrdinal(CostCenterCaption, obj.CostCenterCaption);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of another type. A null argument
        /// passes the cast and yields 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((CostCenterType)obj);
        }

        /// <summary>
        /// Uses the same order as the typed CompareTo. The supplied comparer is not consulted, so
        /// structural comparison of a containing tuple or array sorts these records the same way as
        /// a plain sort.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            CostCenterType costCenterType = (CostCenterType)obj;
            object obj2 = this;
            if (obj2 != null)
            {
                if ((CostCenterType)obj != null)
                {
                    int num = CostCenterNumber;
                    int num2 = costCenterType.CostCenterNumber;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return string.CompareOrdinal(CostCenterCaption, costCenterType.CostCenterCaption);
                }
                return 1;
            }
            if ((CostCenterType)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Mixes the caption hash and then the number into one value, each time adding a fixed
        /// constant plus shifted copies of the running total; int arithmetic wraps on overflow. The
        /// comparer argument is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            object obj = this;
            if (obj != null)
            {
                int num = 0;
                // A null caption adds 0 instead of throwing. string.GetHashCode is randomized per
                // process on .NET Core, so this hash must not be stored or sent between runs.
                int num2 = -1640531527 + ((CostCenterCaption != null) ? CostCenterCaption.GetHashCode() : 0);
                num = num2 + ((num << 6) + (num >> 2));
                num2 = -1640531527 + (CostCenterNumber + ((num << 6) + (num >> 2)));
                return num2;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Routes through the comparer overload so that both hash paths produce the same value.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True only when the numbers match and the captions are equal by ordinal comparison. Two
        /// null captions count as equal. This agrees with CompareTo returning 0.
        /// </summary>
        public bool Equals(CostCenterType obj, IEqualityComparer comp)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (CostCenterNumber == obj.CostCenterNumber)
                    {
                        return string.Equals(CostCenterCaption, obj.CostCenterCaption);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Returns false for null or for any other type before the typed comparison runs.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            CostCenterType costCenterType = this;
            CostCenterType costCenterType2 = obj as CostCenterType;
            if (costCenterType2 != null)
            {
                return costCenterType.Equals(costCenterType2, comp);
            }
            return false;
        }

        public bool Equals(CostCenterType obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (CostCenterNumber == obj.CostCenterNumber)
                    {
                        return string.Equals(CostCenterCaption, obj.CostCenterCaption);
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Overriding Equals together with GetHashCode keeps dictionaries and HashSet consistent:
        /// equal records always hash alike.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            CostCenterType costCenterType = obj as CostCenterType;
            if (costCenterType != null)
            {
                return Equals(costCenterType);
            }
            return false;
        }
    }

    /// <summary>
    /// A role-action account rule links a numbered rule and an action type to a user role and a
    /// pair of accounts, destination first and source second. Equality covers all six fields.
    /// Ordering covers the number and action type here and hands the remaining fields to
    /// ValueComparers.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RoleActionAccountCuo : IEquatable<RoleActionAccountCuo>, IStructuralEquatable, IComparable<RoleActionAccountCuo>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing value for Number and Nr. It is the first sort key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int RoleActionNumber;

        /// <summary>
        /// Backing value for ActionTypeNr. It is the second sort key, and its sign is passed on to
        /// ValueComparers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int ActionTypeCode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int UserRoleKey;

        /// <summary>
        /// The destination account is stored ahead of the source account, both here and in the
        /// constructor's argument order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int AccountToNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int AccountFromNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string RoleActionCaption;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Number
        {
            [DebuggerNonUserCode]
            get
            {
                return RoleActionNumber;
            }
        }

        /// <summary>The rule number under the name the constructor and the callers use.</summary>
        public int Nr => Number;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int ActionTypeNr
        {
            [DebuggerNonUserCode]
            get
            {
                return ActionTypeCode;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int UserRoleId
        {
            [DebuggerNonUserCode]
            get
            {
                return UserRoleKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int AccountNrTo
        {
            [DebuggerNonUserCode]
            get
            {
                return AccountToNumber;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int AccountNrFrom
        {
            [DebuggerNonUserCode]
            get
            {
                return AccountFromNumber;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string Caption
        {
            [DebuggerNonUserCode]
            get
            {
                return RoleActionCaption;
            }
        }

        /// <summary>
        /// Arguments are positional, and the "to" account comes before the "from" account. Swapping
        /// them compiles silently but breaks equality with rules built elsewhere. No argument is
        /// validated.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(RoleActionAccountCuo))]
        public RoleActionAccountCuo(int nr, int actionTypeNr, int userRoleId, int accountNrTo, int accountNrFrom, string caption)
        {
            RoleActionNumber = nr;
            ActionTypeCode = actionTypeNr;
            UserRoleKey = userRoleId;
            AccountToNumber = accountNrTo;
            AccountFromNumber = accountNrFrom;
            RoleActionCaption = caption;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RoleActionAccountCuo, string>, Unit, string, string, RoleActionAccountCuo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Returns early when the numbers differ, or when this rule's action type is lower.
        /// Otherwise it returns whatever CompareRoleActionAccounts yields, passing it the
        /// action-type sign (0 or 1). For example, numbers 5 and 5 with action types 2 and 7 give
        /// -1 directly; action types 7 and 2 pass 1 to the helper.
        /// </summary>
        public int CompareTo(RoleActionAccountCuo obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    int num = RoleActionNumber;
                    int num2 = obj.RoleActionNumber;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    num2 = ActionTypeCode;
                    int num4 = obj.ActionTypeCode;
                    num = ((num2 > num4) ? 1 : 0) - ((num2 < num4) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    // Covers both the tie and the greater case on action type. The result is
                    // returned unchanged, so the sign and range rules are set by the helper.
                    return ValueComparers.CompareRoleActionAccounts(this, obj, num, null);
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
            // A non-matching type throws InvalidCastException. Null yields 1 through the typed
            // overload.
            return CompareTo((RoleActionAccountCuo)obj);
        }

        /// <summary>
        /// Follows the same steps as the typed CompareTo but delegates to the boxed helper variant.
        /// The comparer argument is not forwarded: null is passed in its place.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            RoleActionAccountCuo other = (RoleActionAccountCuo)obj;
            object obj2 = this;
            if (obj2 != null)
            {
                if ((RoleActionAccountCuo)obj != null)
                {
                    int num = RoleActionNumber;
                    int num2 = other.RoleActionNumber;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num2 = ActionTypeCode;
                    int num4 = other.ActionTypeCode;
                    num = ((num2 > num4) ? 1 : 0) - ((num2 < num4) ? 1 : 0);
                    if (num < 0)
                    {
                        return num;
                    }
                    return ValueComparers.CompareRoleActionAccountsBoxed(this, other, num, null);
                }
                return 1;
            }
            if ((RoleActionAccountCuo)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Chains the fields in reverse declaration order: caption, source account, destination
        /// account, user role, action type, number. Each step adds a fixed constant plus shifted
        /// copies of the running total, with int overflow wrapping.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            object obj = this;
            if (obj != null)
            {
                int num = 0;
                // A null caption contributes 0. Because string hashes are randomized per process,
                // the result is only stable within one run.
                int num2 = -1640531527 + ((RoleActionCaption != null) ? RoleActionCaption.GetHashCode() : 0);
                num = num2 + ((num << 6) + (num >> 2));
                // Starts the chain from the caption-derived total in num. Every later step feeds
                // on num2.
                num2 = -1640531527 + (AccountFromNumber + ((num << 6) + (num >> 2)));
                num2 = -1640531527 + (AccountToNumber + ((num2 << 6) + (num2 >> 2)));
                num2 = -1640531527 + (UserRoleKey + ((num2 << 6) + (num2 >> 2)));
                num2 = -1640531527 + (ActionTypeCode + ((num2 << 6) + (num2 >> 2)));
                num2 = -1640531527 + (RoleActionNumber + ((num2 << 6) + (num2 >> 2)));
                return num2;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Requires all five numbers to match and the captions to be equal by ordinal comparison,
        /// with null equal to null. It checks number first and stops at the first mismatch. The
        /// comparer argument is not used.
        /// </summary>
        public bool Equals(RoleActionAccountCuo obj, IEqualityComparer comp)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (RoleActionNumber == obj.RoleActionNumber)
                    {
                        if (ActionTypeCode == obj.ActionTypeCode)
                        {
                            if (UserRoleKey == obj.UserRoleKey)
                            {
                                if (AccountToNumber == obj.AccountToNumber)
                                {
                                    if (AccountFromNumber == obj.AccountFromNumber)
                                    {
                                        return string.Equals(RoleActionCaption, obj.RoleActionCaption);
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
            return obj == null;
        }

        /// <summary>
        /// Null or another type gives false without reaching the field checks.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            RoleActionAccountCuo roleActionAccountCuo = this;
            RoleActionAccountCuo roleActionAccountCuo2 = obj as RoleActionAccountCuo;
            if (roleActionAccountCuo2 != null)
            {
                return roleActionAccountCuo.Equals(roleActionAccountCuo2, comp);
            }
            return false;
        }

        /// <summary>
        /// Builds a new instance on every read, with all numbers 0 and an empty caption. Two reads
        /// are equal by Equals but are different references.
        /// </summary>
        public static RoleActionAccountCuo defaultValue => new RoleActionAccountCuo(0, 0, 0, 0, 0, "");

        /// <summary>
        /// Same field-by-field test as the comparer overload. It backs both the IEquatable
        /// interface and the object Equals override.
        /// </summary>
        public bool Equals(RoleActionAccountCuo obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (RoleActionNumber == obj.RoleActionNumber)
                    {
                        if (ActionTypeCode == obj.ActionTypeCode)
                        {
                            if (UserRoleKey == obj.UserRoleKey)
                            {
                                if (AccountToNumber == obj.AccountToNumber)
                                {
                                    if (AccountFromNumber == obj.AccountFromNumber)
                                    {
                                        return string.Equals(RoleActionCaption, obj.RoleActionCaption);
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
            return obj == null;
        }

        /// <summary>
        /// Forwards to the typed Equals after a type check, so the hash and equality contracts stay
        /// paired.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            RoleActionAccountCuo roleActionAccountCuo = obj as RoleActionAccountCuo;
            if (roleActionAccountCuo != null)
            {
                return Equals(roleActionAccountCuo);
            }
            return false;
        }
    }

    /// <summary>
    /// A transaction type is a numbered, captioned entry with an int colour. All three fields take
    /// part in equality, hashing and ordering, in the order number, caption, colour.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TransactionType : IEquatable<TransactionType>, IStructuralEquatable, IComparable<TransactionType>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int TransactionNumber;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string TransactionCaption;

        /// <summary>
        /// Backing value for Color, kept as a plain int. It is the last sort key and is also
        /// checked in equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int TransactionColor;

        // The server's action types (/api/v1/ActionTypes, ActionTypes rows) name the key "Nr".
        [System.Text.Json.Serialization.JsonPropertyName("nr")]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Number
        {
            [DebuggerNonUserCode]
            get
            {
                return TransactionNumber;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Caption
        {
            [DebuggerNonUserCode]
            get
            {
                return TransactionCaption;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Color
        {
            [DebuggerNonUserCode]
            get
            {
                return TransactionColor;
            }
        }

        /// <summary>
        /// Stores the arguments unchanged. A null caption is allowed and handled by the comparison
        /// and hashing code. The attribute keeps members reachable by reflection after trimming.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactionType))]
        public TransactionType(int nr, string caption, int color)
        {
            TransactionNumber = nr;
            TransactionCaption = caption;
            TransactionColor = color;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TransactionType, string>, Unit, string, string, TransactionType>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Compares number, then caption (ordinal), then colour, stopping at the first difference.
        /// For example, (4,"In",1) against (4,"In",9) ties twice and returns -1 from the colour
        /// step. A null argument gives 1.
        /// </summary>
        public int CompareTo(TransactionType obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    IComparer genericComparer = LanguagePrimitives.GenericComparer;
                    int num = TransactionNumber;
                    int num2 = obj.TransactionNumber;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    // Ordinal comparison is culture-independent, so "B" sorts before "a" (code 66
                    // before 97), and a null caption sorts before any non-null one.
                    num3 = string.CompareOrdinal(TransactionCaption, obj.TransactionCaption);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    genericComparer = LanguagePrimitives.GenericComparer;
                    num2 = TransactionColor;
                    int num4 = obj.TransactionColor;
                    return ((num2 > num4) ? 1 : 0) - ((num2 < num4) ? 1 : 0);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A non-matching type throws InvalidCastException. Null reaches the typed overload and
        /// gives 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((TransactionType)obj);
        }

        /// <summary>
        /// Mirrors the typed CompareTo step for step. The comparer argument plays no part in the
        /// result.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            TransactionType transactionType = (TransactionType)obj;
            object obj2 = this;
            if (obj2 != null)
            {
                if ((TransactionType)obj != null)
                {
                    int num = TransactionNumber;
                    int num2 = transactionType.TransactionNumber;
                    int num3 = ((num > num2) ? 1 : 0) - ((num < num2) ? 1 : 0);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num3 = string.CompareOrdinal(TransactionCaption, transactionType.TransactionCaption);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    num2 = TransactionColor;
                    int num4 = transactionType.TransactionColor;
                    return ((num2 > num4) ? 1 : 0) - ((num2 < num4) ? 1 : 0);
                }
                return 1;
            }
            if ((TransactionType)obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Hashes colour first, then caption, then number, the reverse of the sort order. Each step
        /// wraps on int overflow, and a null caption adds 0. Since this hash includes the
        /// process-randomized string hash, it must not be persisted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            object obj = this;
            if (obj != null)
            {
                int num = 0;
                num = -1640531527 + (TransactionColor + ((num << 6) + (num >> 2)));
                int num2 = -1640531527 + ((TransactionCaption != null) ? TransactionCaption.GetHashCode() : 0);
                num = num2 + ((num << 6) + (num >> 2));
                num2 = -1640531527 + (TransactionNumber + ((num << 6) + (num >> 2)));
                return num2;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// True only when number, ordinal caption and colour all match, so two types that differ
        /// only in colour are distinct keys. The comparer argument is ignored.
        /// </summary>
        public bool Equals(TransactionType obj, IEqualityComparer comp)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (TransactionNumber == obj.TransactionNumber)
                    {
                        if (string.Equals(TransactionCaption, obj.TransactionCaption))
                        {
                            return TransactionColor == obj.TransactionColor;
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
        /// Null or a different type gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            TransactionType transactionType = this;
            TransactionType transactionType2 = obj as TransactionType;
            if (transactionType2 != null)
            {
                return transactionType.Equals(transactionType2, comp);
            }
            return false;
        }

        /// <summary>
        /// Uses the same field sequence as the comparer overload. It agrees with CompareTo
        /// returning 0.
        /// </summary>
        public bool Equals(TransactionType obj)
        {
            object obj2 = this;
            if (obj2 != null)
            {
                if (obj != null)
                {
                    if (TransactionNumber == obj.TransactionNumber)
                    {
                        if (string.Equals(TransactionCaption, obj.TransactionCaption))
                        {
                            return TransactionColor == obj.TransactionColor;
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
        /// Forwards to the typed Equals once the argument is confirmed to be a TransactionType.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            TransactionType transactionType = obj as TransactionType;
            if (transactionType != null)
            {
                return Equals(transactionType);
            }
            return false;
        }
    }
}
