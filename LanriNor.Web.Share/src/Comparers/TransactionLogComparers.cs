/*
 * Holds the field-by-field ordering, hashing and equality bodies that UnValidatedActionDto and
 * TransactLog call once their own leading checks are done. Ordering walks an action's fields from
 * actionTypeNr to price and returns the first non-zero result. Hashing folds every field, tid and
 * partId included, into one running int. The two equality helpers differ in whether partId is
 * checked and in which equality mode the option fields use. The TransactLog hash reads the case's
 * text through its tag and mixes the tag in, and no helper reads its trailing Unit argument.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.LogisticsTransaction;

namespace Comparers
{
    /// <summary>
    /// Equality, ordering and hashing helpers of the transaction records (UnValidatedActionDto,
    /// TransactLog). The records check their leading fields and hand the rest over here.
    /// </summary>
    internal static class TransactionLogComparers
    {
        /// <summary>
        /// Ordering of an action after Tid and PartId: the remaining fields in declaration order.
        /// </summary>
        internal static int CompareActionDtoByMetrics(UnValidatedActionDto @this, UnValidatedActionDto obj, Unit unitVar)
        {
            // Fixes the comparer to F# generic comparison; it only reaches the three option
            // fields, because the numbers and strings are compared directly.
            return CompareActionDtoMetricsUsing(LanguagePrimitives.GenericComparer, @this, obj, null);
        }

        internal static int CompareActionDtoMetricsUsing(IComparer comp, UnValidatedActionDto @this, UnValidatedActionDto obj, Unit unitVar)
        {
            // Each step returns at the first field that differs, so actionTypeNr decides first and
            // price last; reordering these lines changes the sort order.
            int num = @this.actionTypeNr.CompareTo(obj.actionTypeNr);
            if (num != 0) return num;
            num = @this.accountNrFrom.CompareTo(obj.accountNrFrom);
            if (num != 0) return num;
            num = @this.accountNrTo.CompareTo(obj.accountNrTo);
            if (num != 0) return num;
            num = @this.value.CompareTo(obj.value);
            if (num != 0) return num;
            // Strings compare ordinally by character code, not by culture, and a null string sorts
            // before any non-null one.
            num = string.CompareOrdinal(@this.userName, obj.userName);
            if (num != 0) return num;
            num = string.CompareOrdinal(@this.text, obj.text);
            if (num != 0) return num;
            // Option fields go through F# generic comparison with comp, under which None sorts
            // before any Some.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.addressNr, obj.addressNr);
            if (num != 0) return num;
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.commissionNr, obj.commissionNr);
            if (num != 0) return num;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.price, obj.price);
        }

        /// <summary>
        /// Hash of an action, fields mixed from the last (price) back to Tid.
        /// </summary>
        internal static int ComputeActionDtoHash(IEqualityComparer comp, UnValidatedActionDto @this, Unit unitVar)
        {
            int num = 0;
            // Each step shifts the running value left by six and right by two (arithmetic, keeping
            // the sign), then adds the field's hash and the fixed constant, so the order of these
            // lines is part of the result; for example, a running value of 1 contributes (1 << 6)
            // + (1 >> 2) = 64.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.price) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.commissionNr) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.addressNr) + ((num << 6) + (num >> 2)));
            // text and userName use string.GetHashCode directly rather than comp, and a null
            // string contributes 0.
            num = -1640531527 + ((@this.text == null ? 0 : @this.text.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((@this.userName == null ? 0 : @this.userName.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.value + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.accountNrTo + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.accountNrFrom + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.actionTypeNr + ((num << 6) + (num >> 2)));
            // partId and tid enter last, so they receive the fewest shifts.
            num = -1640531527 + (@this.partId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.tid) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Equality after Tid and PartId, through the caller's comparer.
        /// </summary>
        internal static bool ActionDtoEqualsWithComparer(UnValidatedActionDto @this, UnValidatedActionDto obj, IEqualityComparer comp, Unit unitVar)
        {
            // Uses plain == on the numeric fields and string.Equals for strings, where two nulls
            // are equal; only the option fields use comp, and partId is not checked here.
            return @this.actionTypeNr == obj.actionTypeNr
                && @this.accountNrFrom == obj.accountNrFrom
                && @this.accountNrTo == obj.accountNrTo
                && @this.value == obj.value
                && string.Equals(@this.userName, obj.userName)
                && string.Equals(@this.text, obj.text)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.addressNr, obj.addressNr)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.commissionNr, obj.commissionNr)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.price, obj.price);
        }

        /// <summary>
        /// ER equality after Tid, from PartId on; a NaN price equals NaN.
        /// </summary>
        internal static bool ActionDtoEquals(UnValidatedActionDto @this, UnValidatedActionDto obj, Unit unitVar)
        {
            // Unlike the comparer version, this checks partId first, and the option fields use F#
            // ER equality with no comparer.
            return @this.partId == obj.partId
                && @this.actionTypeNr == obj.actionTypeNr
                && @this.accountNrFrom == obj.accountNrFrom
                && @this.accountNrTo == obj.accountNrTo
                && @this.value == obj.value
                && string.Equals(@this.userName, obj.userName)
                && string.Equals(@this.text, obj.text)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.addressNr, obj.addressNr)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.commissionNr, obj.commissionNr)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<double>>(@this.price, obj.price);
        }

        /// <summary>
        /// Hash of a log entry: the case tag, then its text mixed in; the same text under another
        /// case hashes differently, as Equals tells them apart.
        /// </summary>
        internal static int ComputeTransactLogHash(TransactLog @this, Unit unitVar)
        {
            string item;
            // Tags 1 to 3 pick the Successed, Failed and Ignored cases, and any other tag is read
            // as Started.
            switch (@this.Tag)
            {
                case 1: item = ((TransactLog.Successed)@this).item; break;
                case 2: item = ((TransactLog.Failed)@this).item; break;
                case 3: item = ((TransactLog.Ignored)@this).item; break;
                default: item = ((TransactLog.Started)@this).item; break;
            }
            // The tag is mixed in like a previous hash value: a null text under Started (tag 0)
            // hashes to the constant itself, while under Successed (tag 1) it adds (1 << 6) + (1
            // >> 2) = 64 to it.
            int num = @this.Tag;
            return -1640531527 + ((item == null ? 0 : item.GetHashCode()) + ((num << 6) + (num >> 2)));
        }
    }
}
