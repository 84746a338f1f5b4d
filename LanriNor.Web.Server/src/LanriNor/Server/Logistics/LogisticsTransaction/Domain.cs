/*
 * Defines the value types of a logistics transaction: a union of transaction errors, cost-center
 * and site-part records, a part-or-tool number union, validated and unvalidated action records, a
 * bundle pairing an action with its site parts, and four enums. Equality, hashing and ordering are
 * written out by hand. Each record compares its fields in declaration order and returns at the
 * first nonzero result. Several records hand the tail of that chain to the module helpers above
 * them or to bvp, bvq, bvr, bvt, bvx and bvz. Every GetHashCode() override routes through its
 * IEqualityComparer overload with FSharp.Core's generic comparer, and every class prints through
 * Print.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace LanriNor.Server.Logistics.LogisticsTransaction
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Domain
    {
        /// <summary>
        /// Mixes value into the running hash. It adds the hash shifted left by six, the hash
        /// shifted right by two, value and a fixed constant. The right shift is arithmetic, so a
        /// negative hash keeps its sign bits. For hash 0 and value 5 the shifts give 0, so the
        /// result is -1640531527 + 5 = -1640531522. For hash 1 and value 0 the shifts give 64 + 0,
        /// so the result is -1640531463. Because the fold depends on order, equal values in swapped
        /// positions usually hash differently.
        /// </summary>
        internal static int CombineHash(int hash, int value)
        {
            // unchecked makes overflow wrap around instead of throwing OverflowException, even
            // when the project turns on checked arithmetic.
            return unchecked(-1640531527 + (value + ((hash << 6) + (hash >> 2))));
        }

        /// <summary>
        /// A null string hashes to 0, so a missing string field still feeds CombineHash. Non-null
        /// strings use string.GetHashCode, which .NET does not promise to keep the same across
        /// processes, so none of these hashes should be stored or sent elsewhere.
        /// </summary>
        internal static int HashString(string value)
        {
            return value == null ? 0 : value.GetHashCode();
        }

        /// <summary>
        /// Formats any value with FSharp.Core's "%+A" structured printer. It builds the format
        /// object, gets back a function from T to string, and applies that function to value. Every
        /// ToString below calls this, so the output of records and unions follows F# structured
        /// formatting.
        /// </summary>
        internal static string Print<T>(T value)
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<T, string>>(
                new PrintfFormat<FSharpFunc<T, string>, Unit, string, string, T>("%+A")).Invoke(value);
        }

        /// <summary>
        /// Orders two cost centers by Nr, then SiteNr, then Caption in ordinal order, then Type by
        /// its number, and returns at the first difference. A null other sorts below any instance,
        /// giving 1. The left side must not be null; in the shown callers it is this. Example: (Nr
        /// 3, SiteNr 1) against (Nr 3, SiteNr 2) ties on Nr and returns -1 at SiteNr, before
        /// Caption is looked at. unitVar is not read.
        /// </summary>
        internal static int CompareCostCenters(CostCenter costCenter, CostCenter other, Unit unitVar)
        {
            if (other == null)
            {
                return 1;
            }
            int result = costCenter.nrValue.CompareTo(other.nrValue);
            if (result != 0)
            {
                return result;
            }
            result = costCenter.siteNrValue.CompareTo(other.siteNrValue);
            if (result != 0)
            {
                return result;
            }
            // CompareOrdinal compares by char code, regardless of culture, and treats null as
            // smaller than any string, so a null caption sorts first without throwing.
            result = string.CompareOrdinal(costCenter.captionValue, other.captionValue);
            if (result != 0)
            {
                return result;
            }
            // Casting to int makes the order numeric: Stock (1) comes before Availability (2), and
            // so on up to Outflow (5). Aliases such as Supplier and Orders tie.
            return ((int)costCenter.typeValue).CompareTo((int)other.typeValue);
        }

        /// <summary>
        /// Entry point for the IStructuralComparable path of CostCenter. obj and other are the same
        /// object, and only the typed other is used. The IComparer given to
        /// CostCenter.CompareTo(object, IComparer) is never passed on, so cost centers order the
        /// same under any comparer.
        /// </summary>
        internal static int CompareCostCenterObjects(CostCenter costCenter, object obj, CostCenter other, Unit unitVar)
        {
            return CompareCostCenters(costCenter, other, unitVar);
        }

        /// <summary>
        /// Second half of Action.CompareTo. It runs once Nr, TID, PartNr, Type, From, To, StartDate
        /// and EndDate have tied. It continues with State, Value, Debit and UserName, then hands
        /// the rest to bvr. other is not checked for null, because Action.CompareTo has already
        /// returned 1 in that case.
        /// </summary>
        internal static int CompareActions(Action action, Action other, Unit unitVar)
        {
            // State compares by number: None (-1) < Done (0) < Planned (1) < Active, also named
            // Open (2).
            int result = ((int)action.stateValue).CompareTo((int)other.stateValue);
            if (result != 0)
            {
                return result;
            }
            result = action.quantityValue.CompareTo(other.quantityValue);
            if (result != 0)
            {
                return result;
            }
            // Debit is optional. Under FSharp.Core's generic comparer a None sorts before any
            // Some, and two Somes compare their ints.
            result = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, action.debitValue, other.debitValue);
            if (result != 0)
            {
                return result;
            }
            // Ordinal string order; a null user name sorts before any non-null one.
            result = string.CompareOrdinal(action.userNameValue, other.userNameValue);
            if (result != 0)
            {
                return result;
            }
            // When every earlier field ties, whatever bvr returns is the final order.
            return bvr(action, other, null);
        }

        /// <summary>
        /// Same chain as CompareActions, but the caller's IComparer is passed into the Debit
        /// comparison and into bvt. This keeps Action.CompareTo(object, IComparer) consistent with
        /// the comparer it was given. State, Value and UserName do not use comp, because they are
        /// ints and ordinal strings.
        /// </summary>
        internal static int CompareActionsWithComparer(IComparer comp, Action action, Action other, Unit unitVar)
        {
            int result = ((int)action.stateValue).CompareTo((int)other.stateValue);
            if (result != 0)
            {
                return result;
            }
            result = action.quantityValue.CompareTo(other.quantityValue);
            if (result != 0)
            {
                return result;
            }
            result = GenericComparisonWithComparerIntrinsic(comp, action.debitValue, other.debitValue);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(action.userNameValue, other.userNameValue);
            if (result != 0)
            {
                return result;
            }
            // The comparer-aware counterpart of bvr closes the chain with the same comp.
            return bvt(comp, action, other, null);
        }

        /// <summary>
        /// Tail of Action.Equals(Action, IEqualityComparer). It checks State, Value, Debit,
        /// UserName, BySideUser, Comment, CommissionNr, Price and AddressNr, and stops at the first
        /// mismatch. EndDate is not checked here because the caller compares it just before calling
        /// in. Option fields go through comp. With FSharp.Core's default GenericEqualityComparer,
        /// Some NaN as a Price does not equal another Some NaN, whereas ActionsEqual treats the two
        /// as equal.
        /// </summary>
        internal static bool ActionsEqualWithComparer(Action action, Action other, IEqualityComparer comp, Unit unitVar)
        {
            // string.Equals is ordinal and case-sensitive, and two null user names count as equal.
            return action.stateValue == other.stateValue
                && action.quantityValue == other.quantityValue
                && GenericEqualityWithComparerIntrinsic(comp, action.debitValue, other.debitValue)
                && string.Equals(action.userNameValue, other.userNameValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.bySideUserValue, other.bySideUserValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.commentValue, other.commentValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.commissionNrValue, other.commissionNrValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.priceValue, other.priceValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.addressNrValue, other.addressNrValue);
        }

        /// <summary>
        /// Orders unvalidated actions with FSharp.Core's default generic comparer; the field order
        /// is in the comparer overload.
        /// </summary>
        internal static int CompareUnValidatedActions(UnValidatedAction action, UnValidatedAction other, Unit unitVar)
        {
            return CompareUnValidatedActionsWithComparer(LanguagePrimitives.GenericComparer, action, other, unitVar);
        }

        /// <summary>
        /// Compares UserName in ordinal order, then Comment, CommissionNr, Price and AddressNr
        /// through comp, and returns at the first difference. Only these five fields are looked at.
        /// Two actions that differ only in Type, From, To or Value compare as 0 here, so a caller
        /// that needs those fields must compare them first. Under the generic comparer, None sorts
        /// before any Some: for example, no comment sorts before Some "x".
        /// </summary>
        internal static int CompareUnValidatedActionsWithComparer(IComparer comp, UnValidatedAction action, UnValidatedAction other, Unit unitVar)
        {
            int result = string.CompareOrdinal(action.userNameValue, other.userNameValue);
            if (result != 0)
            {
                return result;
            }
            result = GenericComparisonWithComparerIntrinsic(comp, action.commentValue, other.commentValue);
            if (result != 0)
            {
                return result;
            }
            result = GenericComparisonWithComparerIntrinsic(comp, action.commissionNrValue, other.commissionNrValue);
            if (result != 0)
            {
                return result;
            }
            result = GenericComparisonWithComparerIntrinsic(comp, action.priceValue, other.priceValue);
            if (result != 0)
            {
                return result;
            }
            // Last field; a 0 here means the two actions tie on all five fields this method
            // examines.
            return GenericComparisonWithComparerIntrinsic(comp, action.addressNrValue, other.addressNrValue);
        }

        /// <summary>
        /// Hashes all eleven fields of an UnValidatedAction in reverse declaration order, from
        /// AddressNr down to TID. Actions that UnValidatedAction.Equals(UnValidatedAction,
        /// IEqualityComparer) treats as equal, given the same comp, therefore get equal hashes. It
        /// starts from 0. Option fields go through comp, and the user name goes through HashString,
        /// where null gives 0.
        /// </summary>
        internal static int HashUnValidatedAction(IEqualityComparer comp, UnValidatedAction action, Unit unitVar)
        {
            int hash = 0;
            hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, action.addressNrValue));
            hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, action.priceValue));
            hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, action.commissionNrValue));
            hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, action.commentValue));
            hash = CombineHash(hash, HashString(action.userNameValue));
            hash = CombineHash(hash, action.quantityValue);
            hash = CombineHash(hash, action.toValue);
            hash = CombineHash(hash, action.fromValue);
            // The enum is hashed as its number, so aliases such as Order and Purchase (both 3)
            // hash alike, matching equality, which compares the numbers as well.
            hash = CombineHash(hash, (int)action.typeValue);
            hash = CombineHash(hash, action.partNrValue);
            hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, action.tidValue));
            return hash;
        }

        /// <summary>
        /// Tail of UnValidatedAction.Equals(UnValidatedAction, IEqualityComparer). It covers Type,
        /// From, To, Value, UserName and the four options, while the caller checks TID and PartNr.
        /// From and To are plain ints here and are compared with ==.
        /// </summary>
        internal static bool UnValidatedActionsEqualWithComparer(UnValidatedAction action, UnValidatedAction other, IEqualityComparer comp, Unit unitVar)
        {
            return action.typeValue == other.typeValue
                && action.fromValue == other.fromValue
                && action.toValue == other.toValue
                && action.quantityValue == other.quantityValue
                && string.Equals(action.userNameValue, other.userNameValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.commentValue, other.commentValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.commissionNrValue, other.commissionNrValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.priceValue, other.priceValue)
                && GenericEqualityWithComparerIntrinsic(comp, action.addressNrValue, other.addressNrValue);
        }

        /// <summary>
        /// Tail of Action.Equals(Action). Unlike the comparer version it starts with EndDate,
        /// because the typed Equals stops at StartDate before calling in. Options use FSharp.Core's
        /// ER equality, under which Some NaN equals Some NaN for Price and None equals only None.
        /// </summary>
        internal static bool ActionsEqual(Action action, Action other, Unit unitVar)
        {
            return GenericEqualityERIntrinsic(action.endDateValue, other.endDateValue)
                && action.stateValue == other.stateValue
                && action.quantityValue == other.quantityValue
                && GenericEqualityERIntrinsic(action.debitValue, other.debitValue)
                && string.Equals(action.userNameValue, other.userNameValue)
                && GenericEqualityERIntrinsic(action.bySideUserValue, other.bySideUserValue)
                && GenericEqualityERIntrinsic(action.commentValue, other.commentValue)
                && GenericEqualityERIntrinsic(action.commissionNrValue, other.commissionNrValue)
                && GenericEqualityERIntrinsic(action.priceValue, other.priceValue)
                && GenericEqualityERIntrinsic(action.addressNrValue, other.addressNrValue);
        }

        /// <summary>
        /// Tail of UnValidatedAction.Equals(UnValidatedAction). The caller checks only TID, so
        /// PartNr is compared here, unlike in UnValidatedActionsEqualWithComparer, whose caller has
        /// already checked PartNr. Options use ER equality, as in ActionsEqual.
        /// </summary>
        internal static bool UnValidatedActionsEqual(UnValidatedAction action, UnValidatedAction other, Unit unitVar)
        {
            return action.partNrValue == other.partNrValue
                && action.typeValue == other.typeValue
                && action.fromValue == other.fromValue
                && action.toValue == other.toValue
                && action.quantityValue == other.quantityValue
                && string.Equals(action.userNameValue, other.userNameValue)
                && GenericEqualityERIntrinsic(action.commentValue, other.commentValue)
                && GenericEqualityERIntrinsic(action.commissionNrValue, other.commissionNrValue)
                && GenericEqualityERIntrinsic(action.priceValue, other.priceValue)
                && GenericEqualityERIntrinsic(action.addressNrValue, other.addressNrValue);
        }

        /// <summary>
        /// Union of the transaction errors, identified by the integer in _tag, from 0 to 8 as
        /// listed in Tags. Cases 0 to 4 and case 6 carry no data and are single shared instances
        /// held in the static _unique_ fields, so each property returns the same object every time.
        /// Cases 5, 7 and 8 carry an Exception or a string and are nested subclasses. The New
        /// factories create them, and each subclass passes its own number to the base constructor.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public class TrasactError : IEquatable<TrasactError>, IStructuralEquatable
        {
            /// <summary>
            /// Case number. It is set once, and Tag, equality and hashing all read it. It must
            /// match the Tags constants and the UnionCase attribute numbers.
            /// </summary>
            internal readonly int _tag;
            /// <summary>
            /// Shared instances exist only for the cases without data. Cases 5, 7 and 8 are missing
            /// from this list because each of their values carries a payload.
            /// </summary>
            internal static readonly TrasactError _unique_TransactionIsNotSupportted = new TrasactError(0);
            internal static readonly TrasactError _unique_StockIsTooLow = new TrasactError(1);
            internal static readonly TrasactError _unique_SitePartNotFound = new TrasactError(2);
            internal static readonly TrasactError _unique_UserNameIsNotValid = new TrasactError(3);
            internal static readonly TrasactError _unique_CostCenterDoesNotExist = new TrasactError(4);
            internal static readonly TrasactError _unique_ActionNotFound = new TrasactError(6);

            /// <summary>
            /// Internal, so only code in this assembly can create cases. Subclasses call it with
            /// their fixed tag.
            /// </summary>
            internal TrasactError(int tag)
            {
                _tag = tag;
            }

            /// The case numbers, under the names Dtos reads them by.
            public static class Tags
            {
                /// <summary>
                /// Each constant must equal the number the matching case stores in _tag, because
                /// Tag returns that number. StockTooLow and CannotFindSitePart are the names here
                /// for the StockIsTooLow and SitePartNotFound cases.
                /// </summary>
                public const int TransactionIsNotSupportted = 0;
                public const int StockTooLow = 1;
                public const int CannotFindSitePart = 2;
                public const int UserNameIsNotValid = 3;
                public const int CostCenterDoesNotExist = 4;
                public const int GetOrCreateCostCenterError = 5;
                public const int ActionNotFound = 6;
                public const int ReceiveFailed = 7;
                public const int DtoError = 8;
            }

            /// <summary>
            /// The cases without data are exposed as properties that return the shared instance, so
            /// comparing them by reference also works.
            /// </summary>
            public static TrasactError TransactionIsNotSupportted
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
                get { return _unique_TransactionIsNotSupportted; }
            }

            public bool IsTransactionIsNotSupportted => Tag == 0;

            public static TrasactError StockIsTooLow
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
                get { return _unique_StockIsTooLow; }
            }

            public bool IsStockIsTooLow => Tag == 1;

            public static TrasactError SitePartNotFound
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
                get { return _unique_SitePartNotFound; }
            }

            public bool IsSitePartNotFound => Tag == 2;

            public static TrasactError UserNameIsNotValid
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
                get { return _unique_UserNameIsNotValid; }
            }

            public bool IsUserNameIsNotValid => Tag == 3;

            public static TrasactError CostCenterDoesNotExist
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
                get { return _unique_CostCenterDoesNotExist; }
            }

            public bool IsCostCenterDoesNotExist => Tag == 4;

            [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
            public static TrasactError NewGetOrCreateCostCenterError(Exception item)
            {
                return new GetOrCreateCostCenterError(item);
            }

            public bool IsGetOrCreateCostCenterError => Tag == 5;

            public static TrasactError ActionNotFound
            {
                [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
                get { return _unique_ActionNotFound; }
            }

            public bool IsActionNotFound => Tag == 6;

            [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
            public static TrasactError NewReceiveFailed(string item)
            {
                return new ReceiveFailed(item);
            }

            public bool IsReceiveFailed => Tag == 7;

            [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
            public static TrasactError NewDtoError(string item)
            {
                return new DtoError(item);
            }

            public bool IsDtoError => Tag == 8;

            /// <summary>
            /// Every Is... property reads through this, so the stored number is the single source
            /// of case identity.
            /// </summary>
            public int Tag => _tag;

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// A case with data hashes as CombineHash(tag, payload hash). A case without data
            /// returns its tag, so StockIsTooLow hashes to 1 and ActionNotFound to 6.
            /// ReceiveFailed("x") and DtoError("x") hash differently because the seed differs (7
            /// against 8).
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is GetOrCreateCostCenterError createError)
                {
                    return CombineHash(5, GenericHashWithComparerIntrinsic(comp, createError.item));
                }
                if (this is ReceiveFailed receiveFailed)
                {
                    return CombineHash(7, HashString(receiveFailed.item));
                }
                if (this is DtoError dtoError)
                {
                    return CombineHash(8, HashString(dtoError.item));
                }
                // Reached only when this is none of the three payload subclasses.
                return _tag;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Tags must match first, so different cases are never equal, even when their payloads
            /// match. For a case with data, both sides are then the same subclass and their items
            /// are compared through comp or in ordinal order. For a case without data, the matching
            /// tags alone lead to true at the end. Two null string items count as equal.
            /// </summary>
            public bool Equals(TrasactError obj, IEqualityComparer comp)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }
                if (this is GetOrCreateCostCenterError createError && obj is GetOrCreateCostCenterError otherCreateError)
                {
                    return GenericEqualityWithComparerIntrinsic(comp, createError.item, otherCreateError.item);
                }
                if (this is ReceiveFailed receiveFailed && obj is ReceiveFailed otherReceiveFailed)
                {
                    return string.Equals(receiveFailed.item, otherReceiveFailed.item);
                }
                if (this is DtoError dtoError && obj is DtoError otherDtoError)
                {
                    return string.Equals(dtoError.item, otherDtoError.item);
                }
                // Reached when the tags match and neither side is a payload subclass, so matching
                // tags mean the same case.
                return true;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Anything that is not a TrasactError, null included, is unequal.
                return obj is TrasactError error && Equals(error, comp);
            }

            /// <summary>
            /// Same as the comparer overload, except that the Exception payload is compared with
            /// FSharp.Core ER equality instead of comp.
            /// </summary>
            public bool Equals(TrasactError obj)
            {
                if (obj == null || _tag != obj._tag)
                {
                    return false;
                }
                if (this is GetOrCreateCostCenterError createError && obj is GetOrCreateCostCenterError otherCreateError)
                {
                    return GenericEqualityERIntrinsic(createError.item, otherCreateError.item);
                }
                if (this is ReceiveFailed receiveFailed && obj is ReceiveFailed otherReceiveFailed)
                {
                    return string.Equals(receiveFailed.item, otherReceiveFailed.item);
                }
                if (this is DtoError dtoError && obj is DtoError otherDtoError)
                {
                    return string.Equals(dtoError.item, otherDtoError.item);
                }
                return true;
            }

            public sealed override bool Equals(object obj)
            {
                return obj is TrasactError error && Equals(error);
            }

            /// <summary>
            /// Case 5. The exception is stored as given, null included, and read back through Item.
            /// </summary>
            [Serializable]
            public class GetOrCreateCostCenterError : TrasactError
            {
                internal readonly Exception item;

                internal GetOrCreateCostCenterError(Exception item) : base(5)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
                public Exception Item => item;
            }

            [Serializable]
            public class ReceiveFailed : TrasactError
            {
                internal readonly string item;

                /// <summary>
                /// The string is kept as given, null included; hashing maps a null string to 0.
                /// </summary>
                internal ReceiveFailed(string item) : base(7)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
                public string Item => item;
            }

            [Serializable]
            public class DtoError : TrasactError
            {
                internal readonly string item;

                internal DtoError(string item) : base(8)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
                public string Item => item;
            }
        }

        /// <summary>
        /// Record of a cost center: a number, a site number, a caption and a CostCenterType.
        /// Equality and hashing use all four fields, and ordering is CompareCostCenters. The fields
        /// are internal and not readonly, so code in this assembly can change them. Doing so while
        /// the instance is a dictionary key or sits in a sorted set would strand it, because its
        /// hash and order move with its fields.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class CostCenter : IEquatable<CostCenter>, IStructuralEquatable, IComparable<CostCenter>, IComparable, IStructuralComparable
        {
            internal int nrValue;
            internal int siteNrValue;
            internal string captionValue;
            internal CostCenterType typeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Nr => nrValue;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int SiteNr => siteNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Caption => captionValue;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public CostCenterType Type => typeValue;

            /// <summary>
            /// Stores the arguments without checks. caption may be null, which equality, hashing
            /// and ordering all handle.
            /// </summary>
            public CostCenter(int nr, int siteNr, string caption, CostCenterType type)
            {
                nrValue = nr;
                siteNrValue = siteNr;
                captionValue = caption;
                typeValue = type;
            }

            public override string ToString()
            {
                return Print(this);
            }

            public int CompareTo(CostCenter obj)
            {
                return CompareCostCenters(this, obj, null);
            }

            /// <summary>
            /// The cast throws InvalidCastException for an argument that is not a CostCenter. A
            /// null argument casts to null and gives 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((CostCenter)obj);
            }

            /// <summary>
            /// The comparer is not used, so the result matches CompareTo(CostCenter).
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareCostCenterObjects(this, obj, (CostCenter)obj, null);
            }

            /// <summary>
            /// Hashes Type, Caption, SiteNr and Nr in that order, starting from 0; comp is unused.
            /// With Type Stock (1), the first step is CombineHash(0, 1) = -1640531526.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, (int)typeValue);
                hash = CombineHash(hash, HashString(captionValue));
                hash = CombineHash(hash, siteNrValue);
                hash = CombineHash(hash, nrValue);
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// comp is ignored, so equality is the same under any comparer.
            /// </summary>
            public bool Equals(CostCenter obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is CostCenter costCenter && Equals(costCenter, comp);
            }

            /// <summary>
            /// Null is never equal. Caption is compared in ordinal order, with null equal to null,
            /// and Type by its number.
            /// </summary>
            public bool Equals(CostCenter obj)
            {
                return obj != null
                    && nrValue == obj.nrValue
                    && siteNrValue == obj.siteNrValue
                    && string.Equals(captionValue, obj.captionValue)
                    && typeValue == obj.typeValue;
            }

            public sealed override bool Equals(object obj)
            {
                return obj is CostCenter costCenter && Equals(costCenter);
            }
        }

        /// <summary>
        /// Record of a part at one site: site number, part id, stock and available counts, the
        /// Psused flag, a float price and a WearType. Ordering compares SiteNr, PartId and Stock,
        /// then hands the rest to bvp, or to bvq in the comparer overload. Equality and hashing
        /// cover all seven fields. The fields are internal and not readonly, with the same hashing
        /// caution as CostCenter.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SitePart : IEquatable<SitePart>, IStructuralEquatable, IComparable<SitePart>, IComparable, IStructuralComparable
        {
            internal int siteNrValue;
            internal int partIdValue;
            internal int stockValue;
            internal int availableValue;
            internal bool psusedValue;
            internal float priceValue;
            internal WearType wearTypeValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int SiteNr => siteNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int PartId => partIdValue;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int Stock => stockValue;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int Available => availableValue;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool Psused => psusedValue;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public float Price => priceValue;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public WearType WearType => wearTypeValue;

            /// <summary>
            /// Stores every argument as given; no range checks are made on stock, available or
            /// price.
            /// </summary>
            public SitePart(int siteNr, int partId, int stock, int available, bool psused, float price, WearType wearType)
            {
                siteNrValue = siteNr;
                partIdValue = partId;
                stockValue = stock;
                availableValue = available;
                psusedValue = psused;
                priceValue = price;
                wearTypeValue = wearType;
            }

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// Null sorts below any instance. Example: site 1, part 10 against site 1, part 12 ties
            /// on SiteNr and returns -1 at PartId, without reaching Stock.
            /// </summary>
            public int CompareTo(SitePart obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = siteNrValue.CompareTo(obj.siteNrValue);
                if (result != 0)
                {
                    return result;
                }
                result = partIdValue.CompareTo(obj.partIdValue);
                if (result != 0)
                {
                    return result;
                }
                result = stockValue.CompareTo(obj.stockValue);
                if (result != 0)
                {
                    return result;
                }
                return bvp(this, obj, null);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((SitePart)obj);
            }

            /// <summary>
            /// Same chain as CompareTo(SitePart), but hands comp to bvq for the remaining fields.
            /// The cast throws for an argument that is not a SitePart.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                SitePart other = (SitePart)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = siteNrValue.CompareTo(other.siteNrValue);
                if (result != 0)
                {
                    return result;
                }
                result = partIdValue.CompareTo(other.partIdValue);
                if (result != 0)
                {
                    return result;
                }
                result = stockValue.CompareTo(other.stockValue);
                if (result != 0)
                {
                    return result;
                }
                return bvq(comp, this, other, null);
            }

            /// <summary>
            /// Hashes the fields in reverse order, from WearType to SiteNr. Psused enters as 1 or
            /// 0, and the float price goes through comp, the only field that uses it.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, (int)wearTypeValue);
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, priceValue));
                hash = CombineHash(hash, psusedValue ? 1 : 0);
                hash = CombineHash(hash, availableValue);
                hash = CombineHash(hash, stockValue);
                hash = CombineHash(hash, partIdValue);
                hash = CombineHash(hash, siteNrValue);
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// comp is not used. Price is compared with ==, so a part with a NaN price is unequal
            /// to itself here. Equals(SitePart) uses float.Equals instead, which treats two NaNs as
            /// equal, so the two overloads disagree on such parts.
            /// </summary>
            public bool Equals(SitePart obj, IEqualityComparer comp)
            {
                return obj != null
                    && siteNrValue == obj.siteNrValue
                    && partIdValue == obj.partIdValue
                    && stockValue == obj.stockValue
                    && availableValue == obj.availableValue
                    && psusedValue == obj.psusedValue
                    && priceValue == obj.priceValue
                    && wearTypeValue == obj.wearTypeValue;
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is SitePart sitePart && Equals(sitePart, comp);
            }

            /// <summary>
            /// float.Equals returns true for two NaN prices, so this overload, and Equals(object)
            /// built on it, keeps a part equal to itself.
            /// </summary>
            public bool Equals(SitePart obj)
            {
                return obj != null
                    && siteNrValue == obj.siteNrValue
                    && partIdValue == obj.partIdValue
                    && stockValue == obj.stockValue
                    && availableValue == obj.availableValue
                    && psusedValue == obj.psusedValue
                    && priceValue.Equals(obj.priceValue)
                    && wearTypeValue == obj.wearTypeValue;
            }

            public sealed override bool Equals(object obj)
            {
                return obj is SitePart sitePart && Equals(sitePart);
            }
        }

        /// <summary>
        /// Union of a part number and a tool number, each wrapping one int in a nested subclass
        /// built by NewPartNr or NewToolNr. The base class has no tag field: Tag and CaseItem are
        /// worked out from the runtime type, with PartNr as 0 and ToolNr as 1. Two values are equal
        /// only when both the case and the number match, so PartNr 5 and ToolNr 5 differ.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class TargetNr : IEquatable<TargetNr>, IStructuralEquatable, IComparable<TargetNr>, IComparable, IStructuralComparable
        {
            internal TargetNr()
            {
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static TargetNr NewPartNr(int item)
            {
                return new PartNr(item);
            }

            public bool IsPartNr => this is PartNr;

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static TargetNr NewToolNr(int item)
            {
                return new ToolNr(item);
            }

            public bool IsToolNr => this is ToolNr;

            /// <summary>
            /// Any instance that is not a ToolNr counts as case 0.
            /// </summary>
            public int Tag => this is ToolNr ? 1 : 0;

            /// <summary>
            /// Returns the wrapped int of either case. The fallback casts to ToolNr, so a new case
            /// must be added here, or this throws InvalidCastException.
            /// </summary>
            private int CaseItem
            {
                get
                {
                    if (this is PartNr partNr)
                    {
                        return partNr.item;
                    }
                    return ((ToolNr)this).item;
                }
            }

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// Orders by case first, as the difference of the tags, then by the number. Example:
            /// PartNr 7 against ToolNr 3 gives 0 - 1 = -1, so every part number sorts before every
            /// tool number. PartNr 7 against PartNr 3 gives 1 from the int comparison.
            /// </summary>
            public int CompareTo(TargetNr obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int tag = Tag;
                int otherTag = obj.Tag;
                if (tag != otherTag)
                {
                    return tag - otherTag;
                }
                return CaseItem.CompareTo(obj.CaseItem);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((TargetNr)obj);
            }

            /// <summary>
            /// comp is ignored because the items are plain ints. The cast throws for an argument
            /// that is not a TargetNr.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                return CompareTo((TargetNr)obj);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                // PartNr 5 hashes to -1640531527 + 5 + 0 = -1640531522. ToolNr 5 starts from 1 and
                // adds 64 from the shift, giving -1640531458.
                return CombineHash(Tag, CaseItem);
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(TargetNr obj, IEqualityComparer comp)
            {
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is TargetNr targetNr && Equals(targetNr, comp);
            }

            public bool Equals(TargetNr obj)
            {
                // Checking Tag before CaseItem keeps a part number and a tool number with the same
                // int apart.
                return obj != null && Tag == obj.Tag && CaseItem == obj.CaseItem;
            }

            public sealed override bool Equals(object obj)
            {
                return obj is TargetNr targetNr && Equals(targetNr);
            }

            [Serializable]
            public class PartNr : TargetNr
            {
                internal readonly int item;

                internal PartNr(int item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public int Item => item;
            }

            [Serializable]
            public class ToolNr : TargetNr
            {
                internal readonly int item;

                internal ToolNr(int item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public int Item => item;
            }
        }

        /// <summary>
        /// Record of a validated action with seventeen fields. They are optional Nr and TID,
        /// PartNr, an ActionType, From and To CostCenter records, StartDate and an optional
        /// EndDate, an ActionState, the quantity exposed as Value, and optional Debit, BySideUser,
        /// Comment, CommissionNr, Price and AddressNr. Equality and hashing cover all seventeen
        /// fields, split between the methods here and the module helpers. Ordering compares twelve
        /// fields and then defers to bvr or bvt. A new field therefore needs adding in several
        /// places.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Action : IEquatable<Action>, IStructuralEquatable, IComparable<Action>, IComparable, IStructuralComparable
        {
            internal FSharpOption<int> nrValue;
            internal FSharpOption<int> tidValue;
            internal int partNrValue;
            internal ActionType typeValue;
            internal CostCenter fromValue;
            internal CostCenter toValue;
            internal DateTime startDateValue;
            internal FSharpOption<DateTime> endDateValue;
            internal ActionState stateValue;
            /// <summary>
            /// Backing field of the Value property and of the value constructor argument; the
            /// module helpers refer to it by this name.
            /// </summary>
            internal int quantityValue;
            internal FSharpOption<int> debitValue;
            internal string userNameValue;
            internal FSharpOption<string> bySideUserValue;
            internal FSharpOption<string> commentValue;
            internal FSharpOption<int> commissionNrValue;
            internal FSharpOption<double> priceValue;
            internal FSharpOption<int> addressNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<int> Nr => nrValue;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<int> TID => tidValue;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int PartNr => partNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public ActionType Type => typeValue;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public CostCenter From => fromValue;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public CostCenter To => toValue;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public DateTime StartDate => startDateValue;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpOption<DateTime> EndDate => endDateValue;

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public ActionState State => stateValue;

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public int Value => quantityValue;

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public FSharpOption<int> Debit => debitValue;

            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public string UserName => userNameValue;

            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public FSharpOption<string> BySideUser => bySideUserValue;

            [CompilationMapping(SourceConstructFlags.Field, 13)]
            public FSharpOption<string> Comment => commentValue;

            [CompilationMapping(SourceConstructFlags.Field, 14)]
            public FSharpOption<int> CommissionNr => commissionNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 15)]
            public FSharpOption<double> Price => priceValue;

            [CompilationMapping(SourceConstructFlags.Field, 16)]
            public FSharpOption<int> AddressNr => addressNrValue;

            /// <summary>
            /// Stores every argument without checks. from and to must be non-null, because
            /// CompareTo, GetHashCode and Equals call methods on them directly.
            /// </summary>
            public Action(FSharpOption<int> nr, FSharpOption<int> tID, int partNr, ActionType type, CostCenter from, CostCenter to, DateTime startDate, FSharpOption<DateTime> endDate, ActionState state, int value, FSharpOption<int> debit, string userName, FSharpOption<string> bySideUser, FSharpOption<string> comment, FSharpOption<int> commissionNr, FSharpOption<double> price, FSharpOption<int> addressNr)
            {
                nrValue = nr;
                tidValue = tID;
                partNrValue = partNr;
                typeValue = type;
                fromValue = from;
                toValue = to;
                startDateValue = startDate;
                endDateValue = endDate;
                stateValue = state;
                quantityValue = value;
                debitValue = debit;
                userNameValue = userName;
                bySideUserValue = bySideUser;
                commentValue = comment;
                commissionNrValue = commissionNr;
                priceValue = price;
                addressNrValue = addressNr;
            }

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// Compares Nr, TID, PartNr, Type, From, To, StartDate and EndDate here with
            /// FSharp.Core's generic comparer, then continues in CompareActions. Example: an action
            /// with Nr None against one with Nr Some 4 returns -1 at the first step, because None
            /// sorts first.
            /// </summary>
            public int CompareTo(Action obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                IComparer comparer = LanguagePrimitives.GenericComparer;
                int result = GenericComparisonWithComparerIntrinsic(comparer, nrValue, obj.nrValue);
                if (result != 0)
                {
                    return result;
                }
                result = GenericComparisonWithComparerIntrinsic(comparer, tidValue, obj.tidValue);
                if (result != 0)
                {
                    return result;
                }
                result = partNrValue.CompareTo(obj.partNrValue);
                if (result != 0)
                {
                    return result;
                }
                result = ((int)typeValue).CompareTo((int)obj.typeValue);
                if (result != 0)
                {
                    return result;
                }
                // Goes through CostCenter's IStructuralComparable overload, which ignores the
                // comparer and orders by Nr, SiteNr, Caption and Type.
                result = fromValue.CompareTo((object)obj.fromValue, comparer);
                if (result != 0)
                {
                    return result;
                }
                result = toValue.CompareTo((object)obj.toValue, comparer);
                if (result != 0)
                {
                    return result;
                }
                // DateTime.Compare looks only at ticks, not at Kind, so a UTC time and a local
                // time with the same ticks tie.
                result = DateTime.Compare(startDateValue, obj.startDateValue);
                if (result != 0)
                {
                    return result;
                }
                result = GenericComparisonWithComparerIntrinsic(comparer, endDateValue, obj.endDateValue);
                if (result != 0)
                {
                    return result;
                }
                return CompareActions(this, obj, null);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Action)obj);
            }

            /// <summary>
            /// Same field chain as CompareTo(Action), but every option comparison, and the tail in
            /// CompareActionsWithComparer, uses the caller's comp.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                Action other = (Action)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = GenericComparisonWithComparerIntrinsic(comp, nrValue, other.nrValue);
                if (result != 0)
                {
                    return result;
                }
                result = GenericComparisonWithComparerIntrinsic(comp, tidValue, other.tidValue);
                if (result != 0)
                {
                    return result;
                }
                result = partNrValue.CompareTo(other.partNrValue);
                if (result != 0)
                {
                    return result;
                }
                result = ((int)typeValue).CompareTo((int)other.typeValue);
                if (result != 0)
                {
                    return result;
                }
                result = fromValue.CompareTo((object)other.fromValue, comp);
                if (result != 0)
                {
                    return result;
                }
                result = toValue.CompareTo((object)other.toValue, comp);
                if (result != 0)
                {
                    return result;
                }
                result = DateTime.Compare(startDateValue, other.startDateValue);
                if (result != 0)
                {
                    return result;
                }
                result = GenericComparisonWithComparerIntrinsic(comp, endDateValue, other.endDateValue);
                if (result != 0)
                {
                    return result;
                }
                return CompareActionsWithComparer(comp, this, other, null);
            }

            /// <summary>
            /// Folds all seventeen fields from AddressNr back to Nr, the reverse of declaration
            /// order. The cost centers contribute their own GetHashCode(comp), options and dates go
            /// through comp, and the user name goes through HashString.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, addressNrValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, priceValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, commissionNrValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, commentValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, bySideUserValue));
                hash = CombineHash(hash, HashString(userNameValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, debitValue));
                hash = CombineHash(hash, quantityValue);
                hash = CombineHash(hash, (int)stateValue);
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, endDateValue));
                // StartDate is not optional, but it is still hashed through comp, which for a
                // DateTime comes down to its own GetHashCode.
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, startDateValue));
                hash = CombineHash(hash, toValue.GetHashCode(comp));
                hash = CombineHash(hash, fromValue.GetHashCode(comp));
                hash = CombineHash(hash, (int)typeValue);
                hash = CombineHash(hash, partNrValue);
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, tidValue));
                hash = CombineHash(hash, GenericHashWithComparerIntrinsic(comp, nrValue));
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks Nr through EndDate here and the other nine fields in
            /// ActionsEqualWithComparer, with options going through comp. From and To use
            /// CostCenter.Equals, which ignores comp.
            /// </summary>
            public bool Equals(Action obj, IEqualityComparer comp)
            {
                return obj != null
                    && GenericEqualityWithComparerIntrinsic(comp, nrValue, obj.nrValue)
                    && GenericEqualityWithComparerIntrinsic(comp, tidValue, obj.tidValue)
                    && partNrValue == obj.partNrValue
                    && typeValue == obj.typeValue
                    && fromValue.Equals(obj.fromValue, comp)
                    && toValue.Equals(obj.toValue, comp)
                    && DateTime.Equals(startDateValue, obj.startDateValue)
                    && GenericEqualityWithComparerIntrinsic(comp, endDateValue, obj.endDateValue)
                    && ActionsEqualWithComparer(this, obj, comp, null);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Action action && Equals(action, comp);
            }

            /// <summary>
            /// Checks Nr through StartDate here, then EndDate and the rest in ActionsEqual, using
            /// ER equality for the options. DateTime.Equals compares ticks only and ignores Kind.
            /// </summary>
            public bool Equals(Action obj)
            {
                return obj != null
                    && GenericEqualityERIntrinsic(nrValue, obj.nrValue)
                    && GenericEqualityERIntrinsic(tidValue, obj.tidValue)
                    && partNrValue == obj.partNrValue
                    && typeValue == obj.typeValue
                    && fromValue.Equals(obj.fromValue)
                    && toValue.Equals(obj.toValue)
                    && DateTime.Equals(startDateValue, obj.startDateValue)
                    && ActionsEqual(this, obj, null);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is Action action && Equals(action);
            }
        }

        /// <summary>
        /// Record of an action with eleven fields. From and To are plain ints, where Action holds
        /// CostCenter records, and there is no Nr, date, state, Debit or BySideUser. Ordering
        /// compares TID, then PartNr, and defers to bvx, or to bvz with a comparer. Equality and
        /// hashing cover all eleven fields through UnValidatedActionsEqual,
        /// UnValidatedActionsEqualWithComparer and HashUnValidatedAction.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class UnValidatedAction : IEquatable<UnValidatedAction>, IStructuralEquatable, IComparable<UnValidatedAction>, IComparable, IStructuralComparable
        {
            internal FSharpOption<int> tidValue;
            internal int partNrValue;
            internal ActionType typeValue;
            /// <summary>
            /// A plain int, compared with == and hashed as the int itself.
            /// </summary>
            internal int fromValue;
            internal int toValue;
            internal int quantityValue;
            internal string userNameValue;
            internal FSharpOption<string> commentValue;
            internal FSharpOption<int> commissionNrValue;
            internal FSharpOption<double> priceValue;
            internal FSharpOption<int> addressNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<int> TID => tidValue;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int PartNr => partNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public ActionType Type => typeValue;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int From => fromValue;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public int To => toValue;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public int Value => quantityValue;

            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string UserName => userNameValue;

            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public FSharpOption<string> Comment => commentValue;

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpOption<int> CommissionNr => commissionNrValue;

            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public FSharpOption<double> Price => priceValue;

            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public FSharpOption<int> AddressNr => addressNrValue;

            public UnValidatedAction(FSharpOption<int> tID, int partNr, ActionType type, int from, int to, int value, string userName, FSharpOption<string> comment, FSharpOption<int> commissionNr, FSharpOption<double> price, FSharpOption<int> addressNr)
            {
                tidValue = tID;
                partNrValue = partNr;
                typeValue = type;
                fromValue = from;
                toValue = to;
                quantityValue = value;
                userNameValue = userName;
                commentValue = comment;
                commissionNrValue = commissionNr;
                priceValue = price;
                addressNrValue = addressNr;
            }

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// Example: TID Some 2 against TID Some 2 ties, then PartNr 8 against 9 returns -1
            /// before bvx is called. A TID of None sorts before any Some.
            /// </summary>
            public int CompareTo(UnValidatedAction obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, tidValue, obj.tidValue);
                if (result != 0)
                {
                    return result;
                }
                result = partNrValue.CompareTo(obj.partNrValue);
                if (result != 0)
                {
                    return result;
                }
                return bvx(this, obj, null);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((UnValidatedAction)obj);
            }

            /// <summary>
            /// Same first two steps as CompareTo(UnValidatedAction), but with the caller's comp,
            /// which bvz also receives.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                UnValidatedAction other = (UnValidatedAction)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = GenericComparisonWithComparerIntrinsic(comp, tidValue, other.tidValue);
                if (result != 0)
                {
                    return result;
                }
                result = partNrValue.CompareTo(other.partNrValue);
                if (result != 0)
                {
                    return result;
                }
                return bvz(comp, this, other, null);
            }

            /// <summary>
            /// All hashing sits in HashUnValidatedAction, next to the equality helpers that cover
            /// the same fields.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return HashUnValidatedAction(comp, this, null);
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(UnValidatedAction obj, IEqualityComparer comp)
            {
                // TID and PartNr are checked here; the other nine fields are checked in
                // UnValidatedActionsEqualWithComparer.
                return obj != null
                    && GenericEqualityWithComparerIntrinsic(comp, tidValue, obj.tidValue)
                    && partNrValue == obj.partNrValue
                    && UnValidatedActionsEqualWithComparer(this, obj, comp, null);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is UnValidatedAction action && Equals(action, comp);
            }

            /// <summary>
            /// Only TID is checked here; PartNr and the rest are checked in
            /// UnValidatedActionsEqual.
            /// </summary>
            public bool Equals(UnValidatedAction obj)
            {
                return obj != null
                    && GenericEqualityERIntrinsic(tidValue, obj.tidValue)
                    && UnValidatedActionsEqual(this, obj, null);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is UnValidatedAction action && Equals(action);
            }
        }

        /// <summary>
        /// Pairs an Action with a TransactSitePart. Ordering compares the actions and looks at the
        /// site parts only on a tie, and equality requires both to match. The hash folds the site
        /// part first, then the action. Both fields are used without null checks, so both must be
        /// set.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TransactBundle : IEquatable<TransactBundle>, IStructuralEquatable, IComparable<TransactBundle>, IComparable, IStructuralComparable
        {
            internal Action actionValue;
            internal TransactSitePart sitePartValue;

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public Action Action => actionValue;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public TransactSitePart SitePart => sitePartValue;

            public TransactBundle(Action action, TransactSitePart sitePart)
            {
                actionValue = action;
                sitePartValue = sitePart;
            }

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// The typed CompareTo calls both members' IStructuralComparable overloads with
            /// FSharp.Core's generic comparer, so it matches CompareTo(object, IComparer) when
            /// given that comparer.
            /// </summary>
            public int CompareTo(TransactBundle obj)
            {
                if (obj == null)
                {
                    return 1;
                }
                int result = actionValue.CompareTo((object)obj.actionValue, LanguagePrimitives.GenericComparer);
                if (result != 0)
                {
                    return result;
                }
                return sitePartValue.CompareTo((object)obj.sitePartValue, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((TransactBundle)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                TransactBundle other = (TransactBundle)obj;
                if (other == null)
                {
                    return 1;
                }
                int result = actionValue.CompareTo((object)other.actionValue, comp);
                if (result != 0)
                {
                    return result;
                }
                return sitePartValue.CompareTo((object)other.sitePartValue, comp);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // The reverse field order matches the other records: the last field is folded
                // first.
                hash = CombineHash(hash, sitePartValue.GetHashCode(comp));
                hash = CombineHash(hash, actionValue.GetHashCode(comp));
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(TransactBundle obj, IEqualityComparer comp)
            {
                return obj != null
                    && actionValue.Equals(obj.actionValue, comp)
                    && sitePartValue.Equals(obj.sitePartValue, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is TransactBundle bundle && Equals(bundle, comp);
            }

            public bool Equals(TransactBundle obj)
            {
                return obj != null
                    && actionValue.Equals(obj.actionValue)
                    && sitePartValue.Equals(obj.sitePartValue);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is TransactBundle bundle && Equals(bundle);
            }
        }

        /// <summary>
        /// Union of the site-part data: InternalTransactSitePart wraps one SitePart, and
        /// TransferSitePart wraps a from SitePart and a to SitePart. As with TargetNr, the case is
        /// read from the runtime type, with Internal as 0 and Transfer as 1. Comparison, hashing
        /// and equality first separate the cases, then work on the wrapped parts.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class TransactSitePart : IEquatable<TransactSitePart>, IStructuralEquatable, IComparable<TransactSitePart>, IComparable, IStructuralComparable
        {
            internal TransactSitePart()
            {
            }

            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static TransactSitePart NewInternalTransactSitePart(SitePart item)
            {
                return new InternalTransactSitePart(item);
            }

            public bool IsInternalTransactSitePart => this is InternalTransactSitePart;

            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static TransactSitePart NewTransferSitePart(SitePart _fromSitePart, SitePart _toSitePart)
            {
                return new TransferSitePart(_fromSitePart, _toSitePart);
            }

            public bool IsTransferSitePart => this is TransferSitePart;

            /// <summary>
            /// Anything that is not a TransferSitePart reports 0. The methods below cast to
            /// TransferSitePart whenever a value is not internal, so a new case must be handled in
            /// each of them.
            /// </summary>
            public int Tag => this is TransferSitePart ? 1 : 0;

            public override string ToString()
            {
                return Print(this);
            }

            /// <summary>
            /// Forwards to the comparer overload with FSharp.Core's generic comparer, so the
            /// ordering has a single implementation.
            /// </summary>
            public int CompareTo(TransactSitePart obj)
            {
                return CompareTo((object)obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((TransactSitePart)obj);
            }

            /// <summary>
            /// Internal parts sort before transfers, since the tag difference is 0 - 1 = -1. Two
            /// internal parts compare their SitePart. Two transfers compare the from parts and, on
            /// a tie, the to parts.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                TransactSitePart other = (TransactSitePart)obj;
                if (other == null)
                {
                    return 1;
                }
                int tag = Tag;
                int otherTag = other.Tag;
                if (tag != otherTag)
                {
                    return tag - otherTag;
                }
                if (this is InternalTransactSitePart internalPart && other is InternalTransactSitePart otherInternalPart)
                {
                    return internalPart.item.CompareTo((object)otherInternalPart.item, comp);
                }
                // Reached only when both tags are 1, so both casts succeed.
                TransferSitePart transfer = (TransferSitePart)this;
                TransferSitePart otherTransfer = (TransferSitePart)other;
                int result = transfer._fromSitePart.CompareTo((object)otherTransfer._fromSitePart, comp);
                if (result != 0)
                {
                    return result;
                }
                return transfer._toSitePart.CompareTo((object)otherTransfer._toSitePart, comp);
            }

            /// <summary>
            /// An internal part hashes as CombineHash(0, part hash). A transfer is seeded with 1,
            /// then folds in the to part and the from part. Swapping from and to therefore usually
            /// changes the hash, which matches equality: a swapped transfer counts as a different
            /// value.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this is InternalTransactSitePart internalPart)
                {
                    return CombineHash(0, internalPart.item.GetHashCode(comp));
                }
                TransferSitePart transfer = (TransferSitePart)this;
                int hash = 1;
                hash = CombineHash(hash, transfer._toSitePart.GetHashCode(comp));
                hash = CombineHash(hash, transfer._fromSitePart.GetHashCode(comp));
                return hash;
            }

            public sealed override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// A tag mismatch returns false before any cast, so the casts below run only when both
            /// sides are transfers.
            /// </summary>
            public bool Equals(TransactSitePart obj, IEqualityComparer comp)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }
                if (this is InternalTransactSitePart internalPart && obj is InternalTransactSitePart otherInternalPart)
                {
                    return internalPart.item.Equals(otherInternalPart.item, comp);
                }
                TransferSitePart transfer = (TransferSitePart)this;
                TransferSitePart otherTransfer = (TransferSitePart)obj;
                return transfer._fromSitePart.Equals(otherTransfer._fromSitePart, comp)
                    && transfer._toSitePart.Equals(otherTransfer._toSitePart, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is TransactSitePart sitePart && Equals(sitePart, comp);
            }

            /// <summary>
            /// Uses SitePart.Equals(SitePart), which compares prices with float.Equals, while the
            /// comparer overload reaches the == form. The two differ only for NaN prices.
            /// </summary>
            public bool Equals(TransactSitePart obj)
            {
                if (obj == null || Tag != obj.Tag)
                {
                    return false;
                }
                if (this is InternalTransactSitePart internalPart && obj is InternalTransactSitePart otherInternalPart)
                {
                    return internalPart.item.Equals(otherInternalPart.item);
                }
                TransferSitePart transfer = (TransferSitePart)this;
                TransferSitePart otherTransfer = (TransferSitePart)obj;
                return transfer._fromSitePart.Equals(otherTransfer._fromSitePart)
                    && transfer._toSitePart.Equals(otherTransfer._toSitePart);
            }

            public sealed override bool Equals(object obj)
            {
                return obj is TransactSitePart sitePart && Equals(sitePart);
            }

            /// <summary>
            /// Case 0; its one SitePart is held in item and read back through Item.
            /// </summary>
            [Serializable]
            public class InternalTransactSitePart : TransactSitePart
            {
                internal readonly SitePart item;

                internal InternalTransactSitePart(SitePart item)
                {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public SitePart Item => item;
            }

            /// <summary>
            /// Case 1. _fromSitePart and _toSitePart are read back through the lower-case
            /// properties fromSitePart and toSitePart.
            /// </summary>
            [Serializable]
            public class TransferSitePart : TransactSitePart
            {
                internal readonly SitePart _fromSitePart;
                internal readonly SitePart _toSitePart;

                internal TransferSitePart(SitePart _fromSitePart, SitePart _toSitePart)
                {
                    this._fromSitePart = _fromSitePart;
                    this._toSitePart = _toSitePart;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public SitePart fromSitePart => _fromSitePart;

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                public SitePart toSitePart => _toSitePart;
            }
        }

        /// <summary>
        /// States of an Action, compared by their numbers: None (-1), Done (0), Planned (1) and
        /// Active (2). Because Open shares 2 with Active, Enum.ToString on that value may return
        /// either name, and parsing either name gives the same value.
        /// </summary>
        [Serializable]
        public enum ActionState
        {
            /// <summary>
            /// default(ActionState) is 0, which is Done rather than None, so a state that was never
            /// set reads as Done.
            /// </summary>
            None = -1,
            Done = 0,
            Planned = 1,
            Active = 2,
            /// An order not yet tied to a commission (Implementations' name for Active).
            Open = Active,
        }

        /// <summary>
        /// Action kinds numbered 1 to 12. There is no member for 0, so default(ActionType) holds a
        /// value with no name. Each alias shares its number with an earlier member, so the two
        /// cannot be told apart at run time: equality, hashing and ordering see only the number,
        /// and formatting may print either name.
        /// </summary>
        [Serializable]
        public enum ActionType
        {
            Issue = 1,
            Return = 2,
            Purchase = 3,
            Receive = 4,
            IncreaseInventory = 5,
            ReduceInventory = 6,
            Cancel = 7,
            Extra = 8,
            Transfer = 9,
            Pass = 10,
            Scrap = 11,
            ExternalService = 12,
            // The names Implementations books with: a purchase order, the delivery of an order,
            // a write-off from stock, a move between sites, a repair by a supplier.
            Order = Purchase,
            Deliver = Receive,
            WriteOff = ReduceInventory,
            Move = Transfer,
            Repair = ExternalService,
        }

        /// <summary>
        /// Kinds of cost center numbered 1 to 5, with no member for 0. Each alias equals one of the
        /// first five, so CostCenterType.Supplier == CostCenterType.Orders is true, and both sort
        /// as 3 in CompareCostCenters.
        /// </summary>
        [Serializable]
        public enum CostCenterType
        {
            Stock = 1,
            Availability = 2,
            Orders = 3,
            Inflow = 4,
            Outflow = 5,
            // The names Implementations books with (the account types of the client's booking
            // form: stock, machines, suppliers, corrections, scrap).
            Inventory = Stock,
            Production = Availability,
            Supplier = Orders,
            StockCorrection = Inflow,
            Scrap = Outflow,
        }

        /// <summary>
        /// Numbered 1 to 3, with no member for 0. SitePart equality and hashing use only the
        /// number.
        /// </summary>
        [Serializable]
        public enum WearType
        {
            /// <summary>
            /// Cosumable is the member name as declared. Renaming it would change the names that
            /// Enum.Parse accepts and that ToString produces.
            /// </summary>
            Cosumable = 1,
            Return = 2,
            Inspect = 3,
        }
    }
}
