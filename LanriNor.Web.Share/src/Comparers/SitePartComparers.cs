/*
 * Ordering, equality and hashing for SitePartCuo, plus equality and hashing for SitePartBrief. The
 * ordering sorts by four integer quantity keys and, only when all four tie, falls through to a
 * detail comparison of place, price, preference and duration; each key returns as soon as it
 * differs. Every compare method comes in two forms: one uses the F# GenericComparer, and the With
 * form threads a caller-supplied IComparer down the same chain. The hash methods fold fields one
 * at a time into a running int. The equality methods walk nested field checks that return false at
 * the first mismatch.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.SitePart;

namespace Comparers;

internal static class SitePartComparers
{
    /// <summary>
    /// Tie-breaker used by CompareSitePartPositions: placeName, then unitPrice, then isPreferred,
    /// then durationText, returning the first non-zero result. placeName and durationText are F#
    /// options and are compared with the generic comparer.
    /// </summary>
    internal static int CompareSitePartDetails(SitePartCuo @this, SitePartCuo obj, Unit unitVar)
    {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(
            LanguagePrimitives.GenericComparer, @this.placeName, obj.placeName);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        var comparer = LanguagePrimitives.GenericComparer;
        var left = @this.unitPrice;
        var right = obj.unitPrice;
        int num2;
        // The three direct tests settle every ordinary double; for example, 2.5 against 4.0 gives
        // -1 at the first test. NaN fails <, > and ==, so the final else is reached only when at
        // least one price is NaN, and the generic comparer then decides.
        if (left < right)
        {
            num2 = -1;
        }
        else
        {
            if (left > right)
            {
                num2 = 1;
            }
            else
            {
                if (left == right)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(
                        comparer, left, right);
                }
            }
        }

        int num3 = num2;
        if (num3 < 0)
        {
            return num3;
        }

        if (num3 > 0)
        {
            return num3;
        }

        comparer = LanguagePrimitives.GenericComparer;
        // false sorts before true: false against true gives 0 - 1 = -1, and true against false
        // gives 1.
        int num4 = (@this.isPreferred ? 1 : 0) - (obj.isPreferred ? 1 : 0);
        if (num4 < 0)
        {
            return num4;
        }

        if (num4 > 0)
        {
            return num4;
        }

        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(
            LanguagePrimitives.GenericComparer, @this.durationText, obj.durationText);
    }
    /// <summary>
    /// Primary ordering of SitePartCuo: orderMaximum, orderQuantity, stockLevel, availableCount,
    /// then CompareSitePartDetails. orderMinimum, partIdentifier and siteNumber play no part, so
    /// two values that differ only in those fields compare as 0.
    /// </summary>
    internal static int CompareSitePartPositions(SitePartCuo @this, SitePartCuo obj, Unit unitVar)
    {
        var comparer = LanguagePrimitives.GenericComparer;
        int first = @this.orderMaximum;
        int second = obj.orderMaximum;
        // Builds -1, 0 or 1 from two comparisons instead of subtracting, so extreme values cannot
        // overflow. For example, int.MinValue against 1 gives 0 - 1 = -1, whereas first - second
        // would overflow.
        int num = ((first > second) ? 1 : 0) - ((first < second) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        comparer = LanguagePrimitives.GenericComparer;
        // The locals are reused across keys with shifted roles; at each step the pair being
        // compared is the one assigned just above.
        second = @this.orderQuantity;
        int third = obj.orderQuantity;
        first = ((second > third) ? 1 : 0) - ((second < third) ? 1 : 0);
        if (first < 0)
        {
            return first;
        }

        if (first > 0)
        {
            return first;
        }

        comparer = LanguagePrimitives.GenericComparer;
        third = @this.stockLevel;
        int fourth = obj.stockLevel;
        second = ((third > fourth) ? 1 : 0) - ((third < fourth) ? 1 : 0);
        if (second < 0)
        {
            return second;
        }

        if (second > 0)
        {
            return second;
        }

        comparer = LanguagePrimitives.GenericComparer;
        fourth = @this.availableCount;
        int fifth = obj.availableCount;
        third = ((fourth > fifth) ? 1 : 0) - ((fourth < fifth) ? 1 : 0);
        if (third < 0)
        {
            return third;
        }

        if (third > 0)
        {
            return third;
        }

        // Reached only on a full tie across all four quantities, at which point the detail keys
        // decide.
        return CompareSitePartDetails(@this, obj, null);
    }
    /// <summary>
    /// Same keys and order as CompareSitePartDetails. Here both option fields, and any price
    /// comparison involving NaN, use the supplied comp, so the caller's comparer decides those
    /// cases.
    /// </summary>
    internal static int CompareSitePartDetailsWith(IComparer comp, SitePartCuo @this, SitePartCuo objTemp, Unit unitVar)
    {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(
            comp, @this.placeName, objTemp.placeName);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        var left = @this.unitPrice;
        var right = objTemp.unitPrice;
        int num2;
        // The same three-way test with the branches inverted: -1 for less, 1 for greater and 0 for
        // equal. comp is used only when a NaN makes all three tests false.
        if (!(left < right))
        {
            if (!(left > right))
            {
                if (left == right)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp,
                        left, right);
                }
            }
            else
            {
                num2 = 1;
            }
        }
        else
        {
            num2 = -1;
        }

        int num3 = num2;
        if (num3 < 0)
        {
            return num3;
        }

        if (num3 > 0)
        {
            return num3;
        }

        int num4 = (@this.isPreferred ? 1 : 0) - (objTemp.isPreferred ? 1 : 0);
        if (num4 < 0)
        {
            return num4;
        }

        if (num4 > 0)
        {
            return num4;
        }

        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp,
            @this.durationText, objTemp.durationText);
    }
    /// <summary>
    /// Mirror of CompareSitePartPositions that passes comp on to CompareSitePartDetailsWith. The
    /// four integer keys are compared directly and do not use comp.
    /// </summary>
    internal static int CompareSitePartPositionsWith(IComparer comp, SitePartCuo @this, SitePartCuo objTemp, Unit unitVar)
    {
        int first = @this.orderMaximum;
        int second = objTemp.orderMaximum;
        int num = ((first > second) ? 1 : 0) - ((first < second) ? 1 : 0);
        if (num < 0)
        {
            return num;
        }

        if (num > 0)
        {
            return num;
        }

        second = @this.orderQuantity;
        int third = objTemp.orderQuantity;
        first = ((second > third) ? 1 : 0) - ((second < third) ? 1 : 0);
        if (first < 0)
        {
            return first;
        }

        if (first > 0)
        {
            return first;
        }

        third = @this.stockLevel;
        int fourth = objTemp.stockLevel;
        second = ((third > fourth) ? 1 : 0) - ((third < fourth) ? 1 : 0);
        if (second < 0)
        {
            return second;
        }

        if (second > 0)
        {
            return second;
        }

        fourth = @this.availableCount;
        int fifth = objTemp.availableCount;
        third = ((fourth > fifth) ? 1 : 0) - ((fourth < fifth) ? 1 : 0);
        if (third < 0)
        {
            return third;
        }

        if (third > 0)
        {
            return third;
        }

        return CompareSitePartDetailsWith(comp, @this, objTemp, null);
    }
    /// <summary>
    /// Hashes a SitePartCuo by folding eleven fields, from durationText through siteNumber. Each
    /// step computes constant + (field hash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), so earlier
    /// fields are shifted and mixed again by later steps, and field order changes the result.
    /// Example starting from num = 0 with durationText hash h: num becomes C + h, then C +
    /// isPreferred + ((C + h) &lt;&lt; 6) + ((C + h) &gt;&gt; 2), where C is the constant shown.
    /// </summary>
    internal static int ComputeSitePartHash(IEqualityComparer comp, SitePartCuo @this, Unit unitVar)
    {
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(
            comp, @this.durationText) + ((num << 6) + (num >> 2)));
        // isPreferred adds 1 when true and 0 when false.
        num = -1640531527 + ((@this.isPreferred ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.unitPrice) +
                             ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(
            comp, @this.placeName) + ((num << 6) + (num >> 2)));
        // The int fields enter the mix as their own values, without being hashed first.
        num = -1640531527 + (@this.availableCount + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.stockLevel + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.orderQuantity + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.orderMaximum + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.orderMinimum + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.partIdentifier + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.siteNumber + ((num << 6) + (num >> 2)));
        return num;
    }
    /// <summary>
    /// Equality under a caller-supplied comparer. placeName and durationText go through comp,
    /// unitPrice uses ==, and the integer fields and isPreferred are compared directly; it stops at
    /// the first mismatch. partIdentifier and siteNumber are not compared.
    /// </summary>
    internal static bool SitePartEqualsWithComparer(SitePartCuo @this, SitePartCuo obj, IEqualityComparer comp, Unit unitVar)
    {
        if (@this.orderMinimum == obj.orderMinimum)
        {
            if (@this.orderMaximum == obj.orderMaximum)
            {
                if (@this.orderQuantity == obj.orderQuantity)
                {
                    if (@this.stockLevel == obj.stockLevel)
                    {
                        if (@this.availableCount == obj.availableCount)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(
                                    comp, @this.placeName, obj.placeName))
                            {
                                // Plain == on double, so a NaN price never equals anything, itself
                                // included. This differs from the NaN-aware test in
                                // SitePartEquals.
                                if (@this.unitPrice == obj.unitPrice)
                                {
                                    if (@this.isPreferred == obj.isPreferred)
                                    {
                                        return LanguagePrimitives.HashCompare
                                            .GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.durationText,
                                                obj.durationText);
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

            return false;
        }

        return false;
    }
    /// <summary>
    /// Same folding scheme as ComputeSitePartHash, over ten SitePartBrief fields. placeName and
    /// durationText use their own GetHashCode, with null counting as 0, and ignore comp. The
    /// nullable fields go through comp, and siteNumber is added directly.
    /// </summary>
    internal static int ComputeSitePartBriefHash(IEqualityComparer comp, SitePartBrief @this, Unit unitVar)
    {
        int num = 0;
        num = -1640531527 + ((@this.durationText?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<bool>>(comp,
            @this.isPreferred) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<double>>(comp,
            @this.unitPrice) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((@this.placeName?.GetHashCode() ?? 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp,
            @this.availableCount) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp,
            @this.stockLevel) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp,
            @this.orderQuantity) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp,
            @this.orderMaximum) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp,
            @this.orderMinimum) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.siteNumber + ((num << 6) + (num >> 2)));
        return num;
    }
    /// <summary>
    /// The nullable fields are checked through comp, and placeName and durationText with ordinal
    /// string.Equals. siteNumber is not compared here, whereas SitePartBriefEquals checks it first.
    /// </summary>
    internal static bool SitePartBriefEqualsWithComparer(SitePartBrief @this, SitePartBrief obj, IEqualityComparer comp, Unit unitVar)
    {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp, @this.orderMinimum, obj.orderMinimum))
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp, @this.orderMaximum,
                    obj.orderMaximum))
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp, @this.orderQuantity,
                        obj.orderQuantity))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp, @this.stockLevel,
                            obj.stockLevel))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp,
                                @this.availableCount, obj.availableCount))
                        {
                            if (string.Equals(@this.placeName, obj.placeName))
                            {
                                if (LanguagePrimitives.HashCompare
                                        .GenericEqualityWithComparerIntrinsic<Nullable<double>>(comp, @this.unitPrice,
                                            obj.unitPrice))
                                {
                                    if (LanguagePrimitives.HashCompare
                                            .GenericEqualityWithComparerIntrinsic<Nullable<bool>>(comp, @this.isPreferred,
                                                obj.isPreferred))
                                    {
                                        return string.Equals(@this.durationText, obj.durationText);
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

            return false;
        }

        return false;
    }
    /// <summary>
    /// Equality without a comparer over orderMaximum, orderQuantity, stockLevel, availableCount,
    /// placeName, unitPrice, isPreferred and durationText. orderMinimum, partIdentifier and
    /// siteNumber are not compared.
    /// </summary>
    internal static bool SitePartEquals(SitePartCuo @this, SitePartCuo obj, Unit unitVar)
    {
        if (@this.orderMaximum == obj.orderMaximum)
        {
            if (@this.orderQuantity == obj.orderQuantity)
            {
                if (@this.stockLevel == obj.stockLevel)
                {
                    if (@this.availableCount == obj.availableCount)
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.placeName,
                                obj.placeName))
                        {
                            var left = @this.unitPrice;
                            var right = obj.unitPrice;
                            bool flag;
                            // Prices match when == holds or when both are NaN, because left !=
                            // left is true only for NaN. Examples: NaN against NaN gives true, NaN
                            // against 1.0 gives false, and 1.0 against 1.0 gives true at the first
                            // test.
                            if (!(left == right))
                            {
                                if (!(left != left))
                                {
                                    flag = false;
                                }
                                else
                                {
                                    flag = right != right;
                                }
                            }
                            else
                            {
                                flag = true;
                            }

                            if (flag)
                            {
                                if (@this.isPreferred == obj.isPreferred)
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<
                                            string>>(
                                        @this.durationText, obj.durationText);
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

        return false;
    }
    /// <summary>
    /// Checks siteNumber first, then the same nine fields as SitePartBriefEqualsWithComparer. The
    /// nullable fields use generic equality, so two nulls match and a null never equals a value.
    /// </summary>
    internal static bool SitePartBriefEquals(SitePartBrief @this, SitePartBrief obj, Unit unitVar)
    {
        if (@this.siteNumber == obj.siteNumber)
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.orderMinimum, obj.orderMinimum))
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.orderMaximum, obj.orderMaximum))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.orderQuantity, obj.orderQuantity))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.stockLevel, obj.stockLevel))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.availableCount,
                                    obj.availableCount))
                            {
                                if (string.Equals(@this.placeName, obj.placeName))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<double>>(
                                            @this.unitPrice, obj.unitPrice))
                                    {
                                        if (LanguagePrimitives.HashCompare
                                            .GenericEqualityERIntrinsic<Nullable<bool>>(@this.isPreferred, obj.isPreferred))
                                        {
                                            return string.Equals(@this.durationText, obj.durationText);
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

                return false;
            }

            return false;
        }

        return false;
    }
}
