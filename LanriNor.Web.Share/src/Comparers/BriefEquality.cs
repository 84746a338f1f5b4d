/*
 * Orders, hashes and compares ToolCuo records field by field, in the style of F# structural
 * comparison. Each comparison method checks a few fields in a fixed order and returns the first
 * nonzero result. On a tie it hands the same pair to the next method, so the full ordering is one
 * lexicographic walk split across methods. Methods that take an int n return it unchanged when it
 * is positive and otherwise compare their own fields; every call to them shown here passes 0. One
 * chain uses F#'s shared GenericComparer and ends in CompareToolBase; the other threads a
 * caller-supplied IComparer from CompareIntsAndKeyStrings down to CompareDatesAndOrdinals, while
 * ComputeFieldHash and the two equality methods cover hashing and grouped equality.
 */
using System;
using System.Collections;

namespace Comparers
{
    internal static partial class BriefEquality
    {
        /// <summary>
        /// Compares oldName, keyWord, coolant and centerCut in that order, using F#'s shared
        /// GenericComparer rather than a caller-supplied one, and passes a final tie on to
        /// CompareToolBase. The n argument is a verdict the caller already reached: a positive n is
        /// returned as it is, and zero or below lets the fields here decide. CompareIntsAndStrings
        /// calls it only after sort compared equal, so n is 0 on that path.
        /// </summary>
        internal static int CompareNameAndFlags(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Only a positive earlier result short-circuits. A negative n falls through and is
            // replaced by this method's own field results, so a negative verdict cannot be carried
            // through this method.
            if (n <= 0)
            {
                // With F# generic comparison, None orders before any Some, and two Some strings
                // compare ordinally, by character code rather than culture.
                int oldNameResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.oldName), (obj.oldName));
                // The two nested tests split the three outcomes: a negative result fails the first
                // test and is returned, a positive one fails the second and is returned, and only
                // an exact 0 moves on to the next field. Every field in this file uses the same
                // shape.
                if (oldNameResult >= 0)
                {
                    if (oldNameResult <= 0)
                    {
                        // keyWord is reached only when both oldName values match, including when
                        // both are None.
                        int keyWordResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.keyWord), (obj.keyWord));
                        if (keyWordResult >= 0)
                        {
                            if (keyWordResult <= 0)
                            {
                                int coolantCompare;
                                {
                                    IComparer comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                    bool thisCoolant;
                                    thisCoolant = @this.coolant;
                                    bool otherCoolant;
                                    otherCoolant = obj.coolant;
                                    // Flags compare as 1 and 0 subtracted, so false sorts before
                                    // true. This false and other true gives 0 - 1 = -1, true
                                    // against false gives 1, and equal flags give 0, so the result
                                    // is always -1, 0 or 1.
                                    coolantCompare = (thisCoolant ? (1) : (0)) - (otherCoolant ? 1 : 0);
                                }
                                // The inner block only computes coolantCompare; coolantResult
                                // carries that value into the usual two-test split.
                                int coolantResult = coolantCompare;
                                if (coolantResult >= 0)
                                {
                                    if (coolantResult <= 0)
                                    {
                                        IComparer comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                                        bool thisCenterCut;
                                        thisCenterCut = @this.centerCut;
                                        bool otherCenterCut;
                                        otherCenterCut = obj.centerCut;
                                        // centerCut uses the same 1/0 subtraction, so for example
                                        // true against false gives r = 1.
                                        int r = (thisCenterCut ? (1) : (0)) - (otherCenterCut ? 1 : 0);
                                        // Unlike the earlier fields, only a negative centerCut
                                        // result stops here. A zero or positive r is passed to
                                        // CompareToolBase as its n, so what that method does with
                                        // a positive n decides whether this positive verdict
                                        // survives.
                                        if (r < 0)
                                        {
                                            return r;
                                        }
                                        else
                                        {
                                            // The tie, or the positive r, continues into
                                            // CompareToolBase with the same two records and
                                            // GenericComparer semantics.
                                            return CompareToolBase(@this, obj, r, null);
                                        }
                                    }
                                    else
                                    {
                                        return coolantResult;
                                    }
                                }
                                else
                                {
                                    return coolantResult;
                                }
                            }
                            else
                            {
                                return keyWordResult;
                            }
                        }
                        else
                        {
                            return keyWordResult;
                        }
                    }
                    else
                    {
                        return oldNameResult;
                    }
                }
                else
                {
                    return oldNameResult;
                }
            }
            else
            {
                // A positive n from the caller wins without any field being read.
                return n;
            }
        }
        /// <summary>
        /// Entry of the GenericComparer chain. It compares machineNumber, classNumber, descript,
        /// design and sort, then moves on to oldName and the rest through CompareNameAndFlags. It
        /// takes no comparer and no n, so it always begins with the first field.
        /// </summary>
        internal static int CompareIntsAndStrings(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, Microsoft.FSharp.Core.Unit unitVar)
        {
            // machineNumber is an int option: None sorts first, and Some 3 against Some 7 gives a
            // negative result that returns at once without reading classNumber.
            int machineNumberResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.machineNumber), (obj.machineNumber));
            if (machineNumberResult >= 0)
            {
                if (machineNumberResult <= 0)
                {
                    // classNumber is compared only when both machineNumber values are equal or
                    // both are None.
                    int classNumberResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.classNumber), (obj.classNumber));
                    if (classNumberResult >= 0)
                    {
                        if (classNumberResult <= 0)
                        {
                            // descript and design are string options, so they use the same
                            // None-first, ordinal rule as the other optional strings.
                            int descriptResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.descript), (obj.descript));
                            if (descriptResult >= 0)
                            {
                                if (descriptResult <= 0)
                                {
                                    int designResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.design), (obj.design));
                                    if (designResult >= 0)
                                    {
                                        if (designResult <= 0)
                                        {
                                            // sort is the last field in this method; its tie is
                                            // the only way into the rest of the chain.
                                            int sortResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, (@this.sort), (obj.sort));
                                            if (sortResult >= 0)
                                            {
                                                if (sortResult <= 0)
                                                {
                                                    // sortResult is 0 here, so CompareNameAndFlags
                                                    // always compares its own fields rather than echoing
                                                    // n.
                                                    return CompareNameAndFlags(@this, obj, sortResult, null);
                                                }
                                                else
                                                {
                                                    return sortResult;
                                                }
                                            }
                                            else
                                            {
                                                return sortResult;
                                            }
                                        }
                                        else
                                        {
                                            return designResult;
                                        }
                                    }
                                    else
                                    {
                                        return designResult;
                                    }
                                }
                                else
                                {
                                    return descriptResult;
                                }
                            }
                            else
                            {
                                return descriptResult;
                            }
                        }
                        else
                        {
                            return classNumberResult;
                        }
                    }
                    else
                    {
                        return classNumberResult;
                    }
                }
                else
                {
                    return machineNumberResult;
                }
            }
            else
            {
                return machineNumberResult;
            }
        }
        /// <summary>
        /// Final link of the comparer-driven chain, reached only when every earlier field tied. It
        /// compares annotation3, createdDate and modifiedDate through comp, then groupCode and
        /// machineCode as plain strings. Its result is final because nothing is called after it.
        /// </summary>
        internal static int CompareDatesAndOrdinals(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // annotation3 comes first here, so across this method and CompareFloatAndStringPair
            // the annotations are compared in the order 1, 2, 3.
            int annotation3Result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation3, objTemp.annotation3);
            if (annotation3Result >= 0)
            {
                if (annotation3Result <= 0)
                {
                    // The date fields are DateTime options, so a record with no createdDate sorts
                    // before one that has a date.
                    int createdDateResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.createdDate, objTemp.createdDate);
                    if (createdDateResult >= 0)
                    {
                        if (createdDateResult <= 0)
                        {
                            // modifiedDate breaks ties only between records whose createdDate
                            // values are equal or both None.
                            int modifiedDateResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.modifiedDate, objTemp.modifiedDate);
                            if (modifiedDateResult >= 0)
                            {
                                if (modifiedDateResult <= 0)
                                {
                                    // groupCode and machineCode are plain strings, not options, so
                                    // CompareOrdinal is called directly. It compares UTF-16 code
                                    // units and treats null as less than any string and two nulls
                                    // as equal. Only the sign of its result is meaningful, so it
                                    // need not be -1 or 1.
                                    int groupCodeResult = string.CompareOrdinal(@this.groupCode, objTemp.groupCode);
                                    if (groupCodeResult >= 0)
                                    {
                                        if (groupCodeResult <= 0)
                                        {
                                            // machineCode is the very last field of the
                                            // comparer-driven order.
                                            int machineCodeResult = string.CompareOrdinal(@this.machineCode, objTemp.machineCode);
                                            if (machineCodeResult >= 0)
                                            {
                                                if (machineCodeResult <= 0)
                                                {
                                                    // All three branches return machineCodeResult, so
                                                    // this method's result at this point is simply the
                                                    // ordinal comparison of machineCode.
                                                    return machineCodeResult;
                                                }
                                                else
                                                {
                                                    return machineCodeResult;
                                                }
                                            }
                                            else
                                            {
                                                return machineCodeResult;
                                            }
                                        }
                                        else
                                        {
                                            return groupCodeResult;
                                        }
                                    }
                                    else
                                    {
                                        return groupCodeResult;
                                    }
                                }
                                else
                                {
                                    return modifiedDateResult;
                                }
                            }
                            else
                            {
                                return modifiedDateResult;
                            }
                        }
                        else
                        {
                            return createdDateResult;
                        }
                    }
                    else
                    {
                        return createdDateResult;
                    }
                }
                else
                {
                    return annotation3Result;
                }
            }
            else
            {
                return annotation3Result;
            }
        }
        /// <summary>
        /// Continues the comparer chain after startRadius: it compares entryAngle, exitAngle,
        /// annotation1 and annotation2, then hands off to CompareDatesAndOrdinals.
        /// CompareFloatGroupOne passes its startRadius result as n, and that result is 0 on the
        /// only path that calls this method.
        /// </summary>
        internal static int CompareFloatAndStringPair(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // A positive n is returned as it is; zero or a negative n lets the angle and
            // annotation fields decide.
            if (n <= 0)
            {
                // The angles are float options compared through comp. How a Some NaN orders
                // therefore depends on the comparer the caller supplies, not on this method.
                int entryAngleResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.entryAngle, objTemp.entryAngle);
                if (entryAngleResult >= 0)
                {
                    if (entryAngleResult <= 0)
                    {
                        // exitAngle counts only when entryAngle tied.
                        int exitAngleResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.exitAngle, objTemp.exitAngle);
                        if (exitAngleResult >= 0)
                        {
                            if (exitAngleResult <= 0)
                            {
                                // annotation1 and annotation2 are string options, so None sorts
                                // before any text and text compares ordinally.
                                int annotation1Result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation1, objTemp.annotation1);
                                if (annotation1Result >= 0)
                                {
                                    if (annotation1Result <= 0)
                                    {
                                        // annotation2 is the last field decided in this method
                                        // before the dates and codes.
                                        int annotation2Result = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation2, objTemp.annotation2);
                                        if (annotation2Result >= 0)
                                        {
                                            if (annotation2Result <= 0)
                                            {
                                                // The callee takes no n, so a tie here always leads
                                                // to annotation3 and the dates being compared.
                                                return CompareDatesAndOrdinals(comp, @this, objTemp, null);
                                            }
                                            else
                                            {
                                                return annotation2Result;
                                            }
                                        }
                                        else
                                        {
                                            return annotation2Result;
                                        }
                                    }
                                    else
                                    {
                                        return annotation1Result;
                                    }
                                }
                                else
                                {
                                    return annotation1Result;
                                }
                            }
                            else
                            {
                                return exitAngleResult;
                            }
                        }
                        else
                        {
                            return exitAngleResult;
                        }
                    }
                    else
                    {
                        return entryAngleResult;
                    }
                }
                else
                {
                    return entryAngleResult;
                }
            }
            else
            {
                return n;
            }
        }
        /// <summary>
        /// Compares pitch, lengthValue, startX, startZ and startRadius in that order, each a float
        /// option compared through comp. It is reached from CompareFloatGroupTwo once arcLength
        /// ties, and it passes its own tie to CompareFloatAndStringPair.
        /// </summary>
        internal static int CompareFloatGroupOne(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Example: Some 1.5 against Some 2.0 for pitch gives a negative result, which is
            // returned without reading lengthValue.
            int pitchResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.pitch, objTemp.pitch);
            if (pitchResult >= 0)
            {
                if (pitchResult <= 0)
                {
                    // lengthValue is read only when both pitch values are equal or both are None.
                    int lengthValueResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.lengthValue, objTemp.lengthValue);
                    if (lengthValueResult >= 0)
                    {
                        if (lengthValueResult <= 0)
                        {
                            // startX and then startZ are compared as separate fields, so startZ
                            // matters only when startX ties.
                            int startXResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startX, objTemp.startX);
                            if (startXResult >= 0)
                            {
                                if (startXResult <= 0)
                                {
                                    int startZResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startZ, objTemp.startZ);
                                    if (startZResult >= 0)
                                    {
                                        if (startZResult <= 0)
                                        {
                                            // startRadius is the last field here; its result is
                                            // forwarded as n rather than being dropped.
                                            int startRadiusResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startRadius, objTemp.startRadius);
                                            if (startRadiusResult >= 0)
                                            {
                                                if (startRadiusResult <= 0)
                                                {
                                                    // startRadiusResult is 0 on this path, so the callee
                                                    // starts at entryAngle instead of returning n.
                                                    return CompareFloatAndStringPair(comp, @this, objTemp, startRadiusResult, null);
                                                }
                                                else
                                                {
                                                    return startRadiusResult;
                                                }
                                            }
                                            else
                                            {
                                                return startRadiusResult;
                                            }
                                        }
                                        else
                                        {
                                            return startZResult;
                                        }
                                    }
                                    else
                                    {
                                        return startZResult;
                                    }
                                }
                                else
                                {
                                    return startXResult;
                                }
                            }
                            else
                            {
                                return startXResult;
                            }
                        }
                        else
                        {
                            return lengthValueResult;
                        }
                    }
                    else
                    {
                        return lengthValueResult;
                    }
                }
                else
                {
                    return pitchResult;
                }
            }
            else
            {
                return pitchResult;
            }
        }
        /// <summary>
        /// Compares leftCollar, cornerRadius, mainArcLength and arcLength through comp.
        /// CompareMixedGroupOne passes its rightCollar result as n, which is 0 on that path, so in
        /// the full order rightCollar comes before leftCollar.
        /// </summary>
        internal static int CompareFloatGroupTwo(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // A positive n is returned at once; otherwise the four float options decide.
            if (n <= 0)
            {
                // leftCollar is the first field of this method and the next field after
                // rightCollar in the chain.
                int leftCollarResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.leftCollar, objTemp.leftCollar);
                if (leftCollarResult >= 0)
                {
                    if (leftCollarResult <= 0)
                    {
                        // cornerRadius breaks only leftCollar ties.
                        int cornerRadiusResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.cornerRadius, objTemp.cornerRadius);
                        if (cornerRadiusResult >= 0)
                        {
                            if (cornerRadiusResult <= 0)
                            {
                                // mainArcLength is compared before arcLength, so a difference in
                                // mainArcLength hides any difference in arcLength.
                                int mainArcLengthResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.mainArcLength, objTemp.mainArcLength);
                                if (mainArcLengthResult >= 0)
                                {
                                    if (mainArcLengthResult <= 0)
                                    {
                                        // arcLength is the last field in this method; a tie here
                                        // moves on to pitch.
                                        int arcLengthResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.arcLength, objTemp.arcLength);
                                        if (arcLengthResult >= 0)
                                        {
                                            if (arcLengthResult <= 0)
                                            {
                                                // The tie goes on to CompareFloatGroupOne without an
                                                // n, and that method always compares its fields.
                                                return CompareFloatGroupOne(comp, @this, objTemp, null);
                                            }
                                            else
                                            {
                                                return arcLengthResult;
                                            }
                                        }
                                        else
                                        {
                                            return arcLengthResult;
                                        }
                                    }
                                    else
                                    {
                                        return mainArcLengthResult;
                                    }
                                }
                                else
                                {
                                    return mainArcLengthResult;
                                }
                            }
                            else
                            {
                                return cornerRadiusResult;
                            }
                        }
                        else
                        {
                            return cornerRadiusResult;
                        }
                    }
                    else
                    {
                        return leftCollarResult;
                    }
                }
                else
                {
                    return leftCollarResult;
                }
            }
            else
            {
                return n;
            }
        }
        /// <summary>
        /// Compares fields of mixed types through comp: remark as a string option, toolNumber as an
        /// int option, then diameter, cutLength and rightCollar as float options. It is reached
        /// from CompareDoubles once weight and price tie.
        /// </summary>
        internal static int CompareMixedGroupOne(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // remark is checked first, so two tools whose remarks differ are ordered by remark
            // even when their toolNumber values differ.
            int remarkResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.remark, objTemp.remark);
            if (remarkResult >= 0)
            {
                if (remarkResult <= 0)
                {
                    // toolNumber is an int option, so None sorts before any Some number.
                    int toolNumberResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.toolNumber, objTemp.toolNumber);
                    if (toolNumberResult >= 0)
                    {
                        if (toolNumberResult <= 0)
                        {
                            // The three float options that follow are compared only while the
                            // earlier fields keep tying.
                            int diameterResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.diameter, objTemp.diameter);
                            if (diameterResult >= 0)
                            {
                                if (diameterResult <= 0)
                                {
                                    int cutLengthResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.cutLength, objTemp.cutLength);
                                    if (cutLengthResult >= 0)
                                    {
                                        if (cutLengthResult <= 0)
                                        {
                                            // rightCollar is the last field here; its result is
                                            // forwarded into CompareFloatGroupTwo as n.
                                            int rightCollarResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.rightCollar, objTemp.rightCollar);
                                            if (rightCollarResult >= 0)
                                            {
                                                if (rightCollarResult <= 0)
                                                {
                                                    // rightCollarResult is 0 on this path, so
                                                    // CompareFloatGroupTwo goes on to compare
                                                    // leftCollar.
                                                    return CompareFloatGroupTwo(comp, @this, objTemp, rightCollarResult, null);
                                                }
                                                else
                                                {
                                                    return rightCollarResult;
                                                }
                                            }
                                            else
                                            {
                                                return rightCollarResult;
                                            }
                                        }
                                        else
                                        {
                                            return cutLengthResult;
                                        }
                                    }
                                    else
                                    {
                                        return cutLengthResult;
                                    }
                                }
                                else
                                {
                                    return diameterResult;
                                }
                            }
                            else
                            {
                                return diameterResult;
                            }
                        }
                        else
                        {
                            return toolNumberResult;
                        }
                    }
                    else
                    {
                        return toolNumberResult;
                    }
                }
                else
                {
                    return remarkResult;
                }
            }
            else
            {
                return remarkResult;
            }
        }
        /// <summary>
        /// Compares the plain double fields weight and then price, or returns n when n is positive.
        /// Each pair is first tested with &lt;, &gt; and ==, which settle every pair of ordinary
        /// numbers. Only when none of the three holds, which for doubles means at least one side is
        /// NaN, is the pair handed to comp.
        /// </summary>
        internal static int CompareDoubles(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Zero or a negative n falls through to the weight comparison.
            if (n <= 0)
            {
                int result;
                {
                    // weight and price are not options, so no None case arises here; only NaN
                    // needs special handling.
                    double thisWeight = @this.weight;
                    double otherWeight = objTemp.weight;
                    int weightCompare;
                    // Example: weight 2.5 against 4.0 gives -1 here, 4.0 against 4.0 gives 0
                    // through ==, and 4.0 against NaN fails all three tests and is passed to comp.
                    if (thisWeight < otherWeight)
                    {
                        weightCompare = -1;
                    }
                    else
                    {
                        // Infinities compare normally here, since they satisfy < or > against
                        // finite values.
                        if (thisWeight > otherWeight)
                        {
                            weightCompare = 1;
                        }
                        else
                        {
                            // Positive and negative zero are equal under ==, so 0.0 against -0.0
                            // gives 0.
                            if (thisWeight == otherWeight)
                            {
                                weightCompare = 0;
                            }
                            else
                            {
                                // This method does not choose an order for NaN itself; the
                                // comparer supplied by the caller does.
                                weightCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, thisWeight, otherWeight);
                            }
                        }
                    }
                    // result is reused below as scratch space for price; weightResult keeps the
                    // weight verdict.
                    result = weightCompare;
                }
                int weightResult = result;
                if (weightResult >= 0)
                {
                    if (weightResult <= 0)
                    {
                        {
                            // price is compared in exactly the same way and is reached only when
                            // weightResult is 0.
                            double thisPrice = @this.price;
                            double otherPrice = objTemp.price;
                            int priceCompare;
                            if (thisPrice < otherPrice)
                            {
                                priceCompare = -1;
                            }
                            else
                            {
                                if (thisPrice > otherPrice)
                                {
                                    priceCompare = 1;
                                }
                                else
                                {
                                    // As with weight, the final else is reached only when a NaN is
                                    // involved.
                                    if (thisPrice == otherPrice)
                                    {
                                        priceCompare = 0;
                                    }
                                    else
                                    {
                                        // The NaN case for price is again left to comp.
                                        priceCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, thisPrice, otherPrice);
                                    }
                                }
                            }
                            // result now holds the price verdict; weightResult is known to be 0 at
                            // this point.
                            result = priceCompare;
                        }
                        int priceResult = result;
                        // Only a price tie continues the chain; any other price result is
                        // returned.
                        if (priceResult >= 0)
                        {
                            if (priceResult <= 0)
                            {
                                // Once both doubles tie, the comparison moves on to remark with no
                                // n.
                                return CompareMixedGroupOne(comp, @this, objTemp, null);
                            }
                            else
                            {
                                return priceResult;
                            }
                        }
                        else
                        {
                            return priceResult;
                        }
                    }
                    else
                    {
                        return weightResult;
                    }
                }
                else
                {
                    return weightResult;
                }
            }
            else
            {
                return n;
            }
        }
        /// <summary>
        /// Compares sort, oldName, keyWord, coolant and centerCut with the supplied comparer. It
        /// follows the same order as the GenericComparer chain but continues to CompareDoubles
        /// instead of CompareToolBase.
        /// </summary>
        internal static int CompareStringsAndFlags(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // sort is compared through comp here, while CompareIntsAndStrings compares it through
            // GenericComparer.
            int sortResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.sort, objTemp.sort);
            if (sortResult >= 0)
            {
                if (sortResult <= 0)
                {
                    // oldName is read only when the sort values are equal or both None.
                    int oldNameResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.oldName, objTemp.oldName);
                    if (oldNameResult >= 0)
                    {
                        if (oldNameResult <= 0)
                        {
                            // keyWord is the last optional string before the two flags.
                            int keyWordResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.keyWord, objTemp.keyWord);
                            if (keyWordResult >= 0)
                            {
                                if (keyWordResult <= 0)
                                {
                                    int coolantCompare;
                                    {
                                        // Booleans give 1 or 0 and are subtracted, so false sorts
                                        // before true and the result is -1, 0 or 1.
                                        bool thisCoolant;
                                        thisCoolant = @this.coolant;
                                        bool otherCoolant;
                                        otherCoolant = objTemp.coolant;
                                        coolantCompare = (thisCoolant ? (1) : (0)) - (otherCoolant ? 1 : 0);
                                    }
                                    int coolantResult = coolantCompare;
                                    if (coolantResult >= 0)
                                    {
                                        if (coolantResult <= 0)
                                        {
                                            {
                                                bool thisCenterCut;
                                                thisCenterCut = @this.centerCut;
                                                bool otherCenterCut;
                                                otherCenterCut = objTemp.centerCut;
                                                int centerCutCompare;
                                                // centerCut uses the same subtraction, so true
                                                // against false gives 1.
                                                centerCutCompare = (thisCenterCut ? (1) : (0)) - (otherCenterCut ? 1 : 0);
                                                int centerCutResult = centerCutCompare;
                                                // Unlike CompareNameAndFlags, here a positive
                                                // centerCut result is returned at once instead of
                                                // being passed on.
                                                if (centerCutResult >= 0)
                                                {
                                                    if (centerCutResult <= 0)
                                                    {
                                                        // centerCutResult is 0 here, so CompareDoubles
                                                        // compares weight rather than echoing n.
                                                        return CompareDoubles(comp, @this, objTemp, centerCutResult, null);
                                                    }
                                                    else
                                                    {
                                                        return centerCutResult;
                                                    }
                                                }
                                                else
                                                {
                                                    return centerCutResult;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            return coolantResult;
                                        }
                                    }
                                    else
                                    {
                                        return coolantResult;
                                    }
                                }
                                else
                                {
                                    return keyWordResult;
                                }
                            }
                            else
                            {
                                return keyWordResult;
                            }
                        }
                        else
                        {
                            return oldNameResult;
                        }
                    }
                    else
                    {
                        return oldNameResult;
                    }
                }
                else
                {
                    return sortResult;
                }
            }
            else
            {
                return sortResult;
            }
        }
        /// <summary>
        /// Head of the comparer-driven chain. It returns a positive n unchanged; otherwise it
        /// compares machineNumber, classNumber, descript and design, then hands off to
        /// CompareStringsAndFlags. Following the calls, the full field order is machineNumber,
        /// classNumber, descript, design, sort, oldName, keyWord, coolant, centerCut, weight,
        /// price, remark, toolNumber, diameter, cutLength, rightCollar, leftCollar, cornerRadius,
        /// mainArcLength, arcLength, pitch, lengthValue, startX, startZ, startRadius, entryAngle,
        /// exitAngle, annotation1, annotation2, annotation3, createdDate, modifiedDate, groupCode,
        /// machineCode.
        /// </summary>
        internal static int CompareIntsAndKeyStrings(IComparer comp, LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The caller supplies n; a negative n is treated like 0 and the fields decide.
            if (n <= 0)
            {
                // The int options compare through comp, so None sorts before Some, and Some 1
                // against Some 2 returns a negative result at once.
                int machineNumberResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.machineNumber, objTemp.machineNumber);
                if (machineNumberResult >= 0)
                {
                    if (machineNumberResult <= 0)
                    {
                        // classNumber is read only when both machineNumber values are equal or
                        // both are None.
                        int classNumberResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.classNumber, objTemp.classNumber);
                        if (classNumberResult >= 0)
                        {
                            if (classNumberResult <= 0)
                            {
                                // descript and design are string options compared through comp.
                                int descriptResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.descript, objTemp.descript);
                                if (descriptResult >= 0)
                                {
                                    if (descriptResult <= 0)
                                    {
                                        // design is the last field here; a tie restarts at sort in
                                        // the next method.
                                        int designResult = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.design, objTemp.design);
                                        if (designResult >= 0)
                                        {
                                            if (designResult <= 0)
                                            {
                                                // The callee takes no n, so a tie on design always
                                                // goes on to compare sort.
                                                return CompareStringsAndFlags(comp, @this, objTemp, null);
                                            }
                                            else
                                            {
                                                return designResult;
                                            }
                                        }
                                        else
                                        {
                                            return designResult;
                                        }
                                    }
                                    else
                                    {
                                        return descriptResult;
                                    }
                                }
                                else
                                {
                                    return descriptResult;
                                }
                            }
                            else
                            {
                                return classNumberResult;
                            }
                        }
                        else
                        {
                            return classNumberResult;
                        }
                    }
                    else
                    {
                        return machineNumberResult;
                    }
                }
                else
                {
                    return machineNumberResult;
                }
            }
            else
            {
                return n;
            }
        }
        /// <summary>
        /// Combines the fields into one int in roughly the reverse of the comparison order,
        /// starting with machineCode and ending with number, one CombineFieldHash step per field.
        /// Each step shifts the running hash, so reordering any two lines changes the hashes
        /// produced.
        /// </summary>
        internal static int ComputeFieldHash(IEqualityComparer comp, LanriNor.Share.Tool.ToolCuo @this, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Starting from 0, the first step gives -1640531527 plus the machineCode hash, since
            // both shifts of 0 are 0.
            int hash = 0;
            // machineCode and groupCode are plain strings: a null one adds 0 and a non-null one
            // adds its own GetHashCode. The option and double fields go through the F# generic
            // hasher with comp.
            hash = CombineFieldHash(hash, (@this.machineCode == null) ? 0 : @this.machineCode.GetHashCode());
            hash = CombineFieldHash(hash, (@this.groupCode == null) ? 0 : @this.groupCode.GetHashCode());
            // The date options are hashed through comp, so records with equal dates under comp get
            // the same contribution.
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.modifiedDate));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.createdDate));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation3));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation2));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation1));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.exitAngle));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.entryAngle));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startRadius));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startZ));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startX));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.lengthValue));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.pitch));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.arcLength));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.mainArcLength));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.cornerRadius));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.leftCollar));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.rightCollar));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.cutLength));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.diameter));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.toolNumber));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.remark));
            // price and weight are plain doubles, also hashed through comp rather than directly.
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.price));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.weight));
            // Flags add 1 for true and 0 for false.
            hash = CombineFieldHash(hash, @this.centerCut ? 1 : 0);
            hash = CombineFieldHash(hash, @this.coolant ? 1 : 0);
            // The optional strings from keyWord to descript are hashed through comp, in the order
            // written here.
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.keyWord));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.oldName));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.sort));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.design));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.descript));
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.classNumber));
            // machineNumber is the last option field hashed before number.
            hash = CombineFieldHash(hash, Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, @this.machineNumber));
            // number is added directly without the generic hasher, as the final step.
            hash = CombineFieldHash(hash, @this.number);
            return hash;
        }
        /// <summary>
        /// Mixes one field hash into the running total: shift left by 6, shift right by 2 (an
        /// arithmetic shift, so a negative total keeps its sign), then add the value and the fixed
        /// constant. Additions wrap on overflow in C#'s default unchecked context. Example: hash 0
        /// and value 10 gives -1640531517; hash 1 and value 0 gives 64 + 0 - 1640531527 =
        /// -1640531463.
        /// </summary>
        private static int CombineFieldHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }
        /// <summary>
        /// Returns true only when entryAngle, exitAngle, the three annotations, both dates and the
        /// two plain string codes all match. Because &amp;&amp; short-circuits, the first mismatch
        /// stops the check and later fields are not read. It forms the tail of AreFloatGroupsEqual.
        /// </summary>
        internal static bool AreFirstGroupEqual(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, IEqualityComparer comp,
            Microsoft.FSharp.Core.Unit unitVar)
        {
            // Option fields use F# generic equality with comp, under which None equals only None.
            // The two plain strings use the static string.Equals, which is ordinal, treats two
            // nulls as equal, and does not throw on null.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.entryAngle, obj.entryAngle)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.exitAngle, obj.exitAngle)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation1, obj.annotation1)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation2, obj.annotation2)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.annotation3, obj.annotation3)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.createdDate, obj.createdDate)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<DateTime>>(comp, @this.modifiedDate, obj.modifiedDate)
                   && string.Equals(@this.groupCode, obj.groupCode)
                   && string.Equals(@this.machineCode, obj.machineCode);
        }
        /// <summary>
        /// Checks the eight float options from cornerRadius to startRadius and then delegates to
        /// AreFirstGroupEqual. It reads neither leftCollar, rightCollar, weight, price, the names
        /// nor the flags, so records that differ only in those fields still return true here.
        /// </summary>
        internal static bool AreFloatGroupsEqual(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
        {
            // Whether a Some NaN matches another Some NaN depends on the comparer passed in as
            // comp, not on this method.
            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.cornerRadius, obj.cornerRadius)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.mainArcLength, obj.mainArcLength)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.arcLength, obj.arcLength)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.pitch, obj.pitch)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.lengthValue, obj.lengthValue)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startX, obj.startX)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startZ, obj.startZ)
                   && Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<float>>(comp, @this.startRadius, obj.startRadius)
                   && AreFirstGroupEqual(@this, obj, comp, null);
        }
    }
}
