/*
 * Field-by-field equality tests for PartBrief and ToolBrief values, each written as a chain of
 * nested checks that returns false at the first field that differs and true only when every listed
 * field matches. Strings are compared with the static string.Equals, which is ordinal and treats
 * two nulls as equal. Nullable numbers, dates and the option-wrapped list go through F# generic
 * equality, under which two nulls match and a null never matches a value. Each chain ends by
 * handing the rest of the test to a second method, so the full answer is the conjunction of both
 * halves.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share;
using LanriNor.Share.Tool;

namespace Comparers;

internal static partial class BriefEquality
{
    /// <summary>
    /// Checks id, unr, mid, uid, design, descript, dmc, clength and length in that order. Only when
    /// all nine match does ArePartBriefsEqual, given the same two values, decide the result. The
    /// Unit argument is not read.
    /// </summary>
    internal static bool PartBriefEquals(PartBrief @this, PartBrief obj, Unit unitVar)
    {
        if (@this.id == obj.id)
        {
            // unr is an int?, so a null on one side only is a mismatch. For example, null against
            // 0 returns false here, while null against null passes.
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.unr, obj.unr))
            {
                if (string.Equals(@this.mid, obj.mid))
                {
                    if (string.Equals(@this.uid, obj.uid))
                    {
                        if (string.Equals(@this.design, obj.design))
                        {
                            if (string.Equals(@this.descript, obj.descript))
                            {
                                // The three double? fields use the F# generic equality intrinsic
                                // rather than ==, so two nulls pass and a null against a number
                                // fails.
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<double>>(@this.dmc, obj.dmc))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<double>>(
                                            @this.clength, obj.clength))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<double>>(
                                                @this.length, obj.length))
                                        {
                                            // Reached only when all nine fields above match, and
                                            // whatever ArePartBriefsEqual returns becomes the
                                            // result.
                                            return ArePartBriefsEqual(@this, obj, null);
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
    /// <summary>
    /// Second half of the ToolBrief test. It compares the seven float? measurements, then the
    /// double? toolLife, then the two DateTime? stamps. ToolBriefEquals calls it after its own
    /// fields match, and it can also be called alone to compare only these metrics.
    /// </summary>
    internal static bool ToolBriefMetricsEquals(ToolBrief @this, ToolBrief obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.collarRadius, obj.collarRadius))
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.collarLength, obj.collarLength))
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.cornerRadius, obj.cornerRadius))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.mainArcLength, obj.mainArcLength))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.arcLength, obj.arcLength))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.pitch,
                                    obj.pitch))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.overallLength,
                                        obj.overallLength))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<double>>(
                                            @this.toolLife, obj.toolLife))
                                    {
                                        // DateTime equality compares ticks only, so two stamps
                                        // with the same ticks but a different Kind count as equal
                                        // here.
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<
                                                DateTime>>(@this.gdate, obj.gdate))
                                        {
                                            // The last field decides the result directly: the
                                            // method returns true exactly when mdate also matches.
                                            return LanguagePrimitives.HashCompare
                                                .GenericEqualityERIntrinsic<Nullable<DateTime>>(@this.mdate,
                                                    obj.mdate);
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
    /// <summary>
    /// Compares the descriptive and identifying fields first, then diameter and cuttingLength. The
    /// remaining measurements and dates are left to ToolBriefMetricsEquals, so two ToolBrief values
    /// are equal only if both methods agree.
    /// </summary>
    internal static bool ToolBriefEquals(ToolBrief @this, ToolBrief obj, Microsoft.FSharp.Core.Unit unitVar)
    {
        if (string.Equals(@this.descript, obj.descript))
        {
            if (string.Equals(@this.design, obj.design))
            {
                if (string.Equals(@this.sort, obj.sort))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(@this.toolPosition, obj.toolPosition))
                    {
                        if (string.Equals(@this.toolInfoLink2, obj.toolInfoLink2))
                        {
                            // rcTools is an optional F# list, and None matches only None. Two Some
                            // lists match when they have the same length and each pair of
                            // RCHistory items is equal under generic equality, so element order
                            // matters.
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<
                                    FSharpOption<
                                        FSharpList<RCHistory>>>(@this.rcTools, obj.rcTools))
                            {
                                if (string.Equals(@this.oldName, obj.oldName))
                                {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(@this.diameter,
                                            obj.diameter))
                                    {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<float>>(
                                                @this.cuttingLength, obj.cuttingLength))
                                        {
                                            return ToolBriefMetricsEquals(@this, obj, null);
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
