/*
 * Comparison, equality and hash tails for SitePartSummary, LogisticsAnalysisReq,
 * KeyWithValueAndPrice and TransactionItem. Each ordering chain compares fields in turn and
 * returns the first non-zero result, so a later field matters only when every earlier one ties.
 * Methods that take a comparer use it for the generic fields, and the ones without pass F#'s
 * GenericComparer. The hashes fold fields from last to first into one int with a shift-and-add
 * step, while the equality checks read them first to last. The Unit parameter is never read, and
 * callers pass null.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.LogisticsAnalysis;

namespace Comparers
{
    /// <summary>
    /// Equality, ordering and hashing helpers of the logistics analysis records. Each record checks
    /// its first fields itself and hands the rest over here, in declaration order.
    /// </summary>
    internal static class AnalysisComparers
    {
        /// <summary>
        /// Tail of SitePartSummary ordering: the caller compared stock and passes the place result
        /// (never negative here); then ordered, available and price follow.
        /// </summary>
        internal static int CompareSitePartSummary(SitePartSummary @this, SitePartSummary obj, int placeOrder, Unit unitVar)
        {
            // A positive place result has already decided. Zero means the places tie and the
            // counts decide, so placeOrder 0 with ordered 4 against 7 gives a negative result.
            if (placeOrder > 0)
            {
                return placeOrder;
            }
            return CompareSitePartCounts(LanguagePrimitives.GenericComparer, @this, obj);
        }

        /// <summary>
        /// Tail of SitePartSummary ordering after stock, with the caller's comparer for the price.
        /// </summary>
        internal static int CompareSitePartSummaryUsing(IComparer comp, SitePartSummary @this, SitePartSummary obj, Unit unitVar)
        {
            // Ordinal order compares UTF-16 code units, so culture and case rules play no part and
            // "B" sorts before "a".
            int num = string.CompareOrdinal(@this.place, obj.place);
            if (num != 0)
            {
                return num;
            }
            return CompareSitePartCounts(comp, @this, obj);
        }

        /// <summary>
        /// Shared tail of both SitePartSummary paths: ordered, then available, then price. Only
        /// price goes through comp.
        /// </summary>
        private static int CompareSitePartCounts(IComparer comp, SitePartSummary @this, SitePartSummary obj)
        {
            // Uses the field type's own CompareTo, so comp has no effect here.
            int num = @this.ordered.CompareTo(obj.ordered);
            if (num != 0)
            {
                return num;
            }
            // Reached only when ordered ties.
            num = @this.available.CompareTo(obj.available);
            if (num != 0)
            {
                return num;
            }
            // Price is a float compared through the comparer passed in.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<float>(comp, @this.price, obj.price);
        }

        /// <summary>
        /// Hash of an analysis request, fields mixed from the last (SiteNumber) back to the first.
        /// </summary>
        internal static int ComputeRequestHash(IEqualityComparer comp, LogisticsAnalysisReq @this, Unit unitVar)
        {
            int num = 0;
            // Each step shifts the running value left by 6 and right by 2, adds both to the field
            // hash, then adds the constant. On this first step num is 0, so num becomes the
            // constant plus SiteNumber's hash.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<short?>(comp, @this.SiteNumber) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<short?>(comp, @this.WearPartCode) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.ToAccount) + ((num << 6) + (num >> 2)));
            // The comparer hashes nullable fields, so a missing account still adds a defined
            // value.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.FromAccount) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.PageOption) + ((num << 6) + (num >> 2)));
            // The bool adds 1 for true and 0 for false instead of a hash.
            num = -1640531527 + ((@this.PriceOrAmountFlag ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.TopCount) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, @this.ToDate) + ((num << 6) + (num >> 2)));
            // FromDate comes last, so it goes through the fewest shifts.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, @this.FromDate) + ((num << 6) + (num >> 2)));
            return num;
        }

        internal static bool RequestEqualsWithComparer(LogisticsAnalysisReq @this, LogisticsAnalysisReq obj, IEqualityComparer comp, Unit unitVar)
        {
            // Fields run in declaration order, FromDate first, and && stops at the first mismatch.
            // obj is read without a null check, so it must not be null.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, @this.FromDate, obj.FromDate)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, @this.ToDate, obj.ToDate)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.TopCount, obj.TopCount)
                && @this.PriceOrAmountFlag == obj.PriceOrAmountFlag
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.PageOption, obj.PageOption)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.FromAccount, obj.FromAccount)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, @this.ToAccount, obj.ToAccount)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<short?>(comp, @this.WearPartCode, obj.WearPartCode)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<short?>(comp, @this.SiteNumber, obj.SiteNumber);
        }

        /// <summary>
        /// Plain (ER) equality of two requests; a null second argument gives false.
        /// </summary>
        internal static bool RequestEquals(LogisticsAnalysisReq @this, LogisticsAnalysisReq obj, Unit unitVar)
        {
            // Only obj is checked; @this is read directly and must not be null.
            if (obj == null)
            {
                return false;
            }
            // Same field order as RequestEqualsWithComparer, but uses F# ER equality instead of a
            // caller's comparer.
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.FromDate, obj.FromDate)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.ToDate, obj.ToDate)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.TopCount, obj.TopCount)
                && @this.PriceOrAmountFlag == obj.PriceOrAmountFlag
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.PageOption, obj.PageOption)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.FromAccount, obj.FromAccount)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(@this.ToAccount, obj.ToAccount)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<short?>(@this.WearPartCode, obj.WearPartCode)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<short?>(@this.SiteNumber, obj.SiteNumber);
        }

        /// <summary>
        /// Tail of KeyWithValueAndPrice ordering once the numbers tie: key (ordinal), value, price.
        /// </summary>
        internal static int CompareKeyWithValue(KeyWithValueAndPrice @this, KeyWithValueAndPrice obj, Unit unitVar)
        {
            // Passes F#'s GenericComparer and null for the unused Unit.
            return CompareKeyWithValueUsing(LanguagePrimitives.GenericComparer, @this, obj, null);
        }

        internal static int CompareKeyWithValueUsing(IComparer comp, KeyWithValueAndPrice @this, KeyWithValueAndPrice obj, Unit unitVar)
        {
            // Key text decides first by ordinal order. The doubles ValueAmount and PriceAmount go
            // through comp only when the keys match.
            int num = string.CompareOrdinal(@this.KeyText, obj.KeyText);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.ValueAmount, obj.ValueAmount);
            if (num != 0)
            {
                return num;
            }
            // Reached only when key and value tie; zero means the two entries order the same.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.PriceAmount, obj.PriceAmount);
        }

        /// <summary>
        /// Hash of a TransactionItem, fields mixed from the last (Mid) back to PartId.
        /// </summary>
        internal static int ComputeItemHash(IEqualityComparer comp, TransactionItem @this, Unit unitVar)
        {
            int num = 0;
            // Strings go through HashString, not comp, so a null field adds 0. For example, a null
            // MidField on the first step leaves num equal to the constant.
            num = -1640531527 + (HashString(@this.MidField) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, @this.DateEndField) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime?>(comp, @this.DateStartField) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashString(@this.UserNameField) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashString(@this.TextField) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.ValueField) + ((num << 6) + (num >> 2)));
            // The plain int fields add their own value instead of a hash.
            num = -1640531527 + (@this.ActionTypeNrField + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.AccountNrToField + ((num << 6) + (num >> 2)));
            num = -1640531527 + (@this.AccountNrFromField + ((num << 6) + (num >> 2)));
            // PartUNr is nullable and is hashed through comp.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, @this.PartUNrField) + ((num << 6) + (num >> 2)));
            // PartIdField is mixed in last and ends the fold.
            num = -1640531527 + (@this.PartIdField + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// TransactionItem equality after PartId and PartUNr, through the caller's comparer.
        /// </summary>
        internal static bool ItemEqualsWithComparer(TransactionItem @this, TransactionItem obj, IEqualityComparer comp, Unit unitVar)
        {
            // ValueField uses ==, so on this path a NaN value never equals another NaN. The
            // strings use string.Equals, which is ordinal and treats two nulls as equal.
            return @this.AccountNrFromField == obj.AccountNrFromField
                && @this.AccountNrToField == obj.AccountNrToField
                && @this.ActionTypeNrField == obj.ActionTypeNrField
                && @this.ValueField == obj.ValueField
                && string.Equals(@this.TextField, obj.TextField)
                && string.Equals(@this.UserNameField, obj.UserNameField)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, @this.DateStartField, obj.DateStartField)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTime?>(comp, @this.DateEndField, obj.DateEndField)
                && string.Equals(@this.MidField, obj.MidField);
        }

        /// <summary>
        /// TransactionItem (ER) equality after PartId, PartUNr and AccountNrFrom; a NaN value
        /// equals NaN.
        /// </summary>
        internal static bool ItemEquals(TransactionItem @this, TransactionItem obj, Unit unitVar)
        {
            double value = @this.ValueField;
            double other = obj.ValueField;
            // value != value holds only for NaN, so two NaN values count as equal. 1.0 against 1.0
            // is true, NaN against NaN is true, and NaN against 1.0 is false.
            return @this.AccountNrToField == obj.AccountNrToField
                && @this.ActionTypeNrField == obj.ActionTypeNrField
                && (value == other || (value != value && other != other))
                && string.Equals(@this.TextField, obj.TextField)
                && string.Equals(@this.UserNameField, obj.UserNameField)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.DateStartField, obj.DateStartField)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTime?>(@this.DateEndField, obj.DateEndField)
                && string.Equals(@this.MidField, obj.MidField);
        }

        /// <summary>
        /// Null maps to 0, so missing text still hashes; other strings use string.GetHashCode.
        /// </summary>
        private static int HashString(string value)
        {
            return value == null ? 0 : value.GetHashCode();
        }
    }
}
