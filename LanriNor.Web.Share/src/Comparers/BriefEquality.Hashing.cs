/*
 * Computes structural hash codes and field-by-field equality for the CutDataCuo, PartBrief,
 * ToolBrief and ToolListBrief records. Non-string fields go through the F#
 * LanguagePrimitives.HashCompare helpers together with the caller's IEqualityComparer. Each Hash
 * method folds its fields one at a time into a running int by adding a fixed constant, the field's
 * hash and a shifted copy of the running value, so the result depends on the order in which fields
 * are visited. String fields are hashed with their own GetHashCode, with null giving 0, and are
 * compared with the static string.Equals. Equality for a record may be split across several
 * methods, each of which calls the next only when all of its own tests match, so a full comparison
 * starts at the first method of the chain.
 */
using Microsoft.FSharp.Core;
using System.Collections;
using System;
using LanriNor.Share.Tool;
using LanriNor.Share;
using System.Collections.Generic;
using LanriNor.Share.SitePart;


namespace Comparers
{
    internal static partial class BriefEquality
    {
        /// <summary>
        /// Builds a CutDataCuo hash by folding twenty fields into one int in a fixed order. Most
        /// fields go through comp. The bool, the short and the int fields are mixed in directly.
        /// Reordering any step changes every hash this method produces.
        /// </summary>
        internal static int HashCutDataCuo(IEqualityComparer comp, CutDataCuo @this, Unit unitVar)
        {
            // Because both shifts of 0 are 0, the first step below reduces to the constant plus
            // the hash of typeOfCut.
            int num = 0;
            // Each step adds the constant, the field hash and (num << 6) + (num >> 2). For
            // example, if num is 8, then 512 + 2 = 514 is added. The >> on a negative int is
            // arithmetic and keeps the sign, and the additions wrap on overflow in an unchecked
            // context.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.typeOfCut) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.coolentType) + ((num << 6) + (num >> 2));
            // The bool contributes exactly 1 or 0, and comp plays no part in it.
            num = -1640531527 + ((@this.metric ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.toolCorrection) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.length) + ((num << 6) + (num >> 2));
            int num2 = -1640531527;
            short teeth = @this.teeth;
            // Copies the 16-bit teeth value into both halves of an int. Teeth 4 gives 0x00040004,
            // which is 262148. The mask is needed because a short sign-extends when widened. With
            // teeth -1, the mask gives 0x0000FFFF, the shift gives 0xFFFF0000, and the OR gives
            // -1.
            num = num2 + (((teeth & 0xFFFF) | (teeth << 16)) + ((num << 6) + (num >> 2)));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.feedRate) + ((num << 6) + (num >> 2));
            // spindleSpeed is added as it stands, so its own integer value serves as its hash.
            num = -1640531527 + @this.spindleSpeed + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.power) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.time) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.feedPerTooth) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cuttingSpeed) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.remark) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.diameter) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.radialWidth) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cutDepth) + ((num << 6) + (num >> 2));
            // matClassNumber, like number below, is mixed in as a raw integer rather than through
            // comp.
            num = -1640531527 + @this.matClassNumber + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.toolNumber) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.partId) + ((num << 6) + (num >> 2));
            num = -1640531527 + @this.number + ((num << 6) + (num >> 2));
            // The returned value is only meaningful for comparing hashes made by this same method
            // with the same comp.
            return num;
        }

        /// <summary>
        /// Second stage of CutDataCuo equality, called from EqualCutDataCuoOuter once the first
        /// stage has matched. It compares seven fields with == and coolentType through comp.
        /// typeOfCut through comp decides the final result. The &amp;&amp; chain stops at the first
        /// mismatch.
        /// </summary>
        internal static bool EqualCutDataCuoInner(CutDataCuo @this, CutDataCuo obj, IEqualityComparer comp, Unit unitVar)
        {

            // The scalar fields are tested with == before the generic coolentType test. Any
            // difference therefore returns false before comp is consulted for coolentType or
            // typeOfCut.
            if (@this.power == obj.power && @this.spindleSpeed == obj.spindleSpeed && @this.feedRate == obj.feedRate && @this.teeth == obj.teeth && @this.length == obj.length && @this.toolCorrection == obj.toolCorrection && @this.metric == obj.metric && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.coolentType, obj.coolentType))
            {
                // All earlier tests have matched at this point, so typeOfCut alone decides the
                // result.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.typeOfCut, obj.typeOfCut);
            }
            return false;
        }
        /// <summary>
        /// First stage of CutDataCuo equality. It checks toolNumber and remark through comp and the
        /// numeric fields with ==, then time, and only then hands over to EqualCutDataCuoInner. It
        /// returns true only when both stages match.
        /// </summary>
        internal static bool EqualCutDataCuoOuter(CutDataCuo @this, CutDataCuo obj, IEqualityComparer comp, Unit unitVar)
        {

            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.toolNumber, obj.toolNumber) && @this.matClassNumber == obj.matClassNumber && @this.cutDepth == obj.cutDepth && @this.radialWidth == obj.radialWidth && @this.diameter == obj.diameter && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.remark, obj.remark) && @this.cuttingSpeed == obj.cuttingSpeed && @this.feedPerTooth == obj.feedPerTooth)
            {
                // time is tested on its own after the main condition, and a mismatch here returns
                // false without entering the inner stage.
                if (@this.time == obj.time)
                {
                    // Passes null for the Unit argument, which is how the F# unit value appears in
                    // .NET.
                    return EqualCutDataCuoInner(@this, obj, comp, null);
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Builds a PartBrief hash with the same fold as HashCutDataCuo. String fields use their
        /// own GetHashCode, and comp is not consulted for them. All other fields use comp, except
        /// id, which is added raw at the end.
        /// </summary>
        internal static int HashPartBrief(IEqualityComparer comp, PartBrief @this, Unit unitVar)
        {
            int num = 0;
            // siteParts is the first field folded in, so it goes through the most mixing steps of
            // any field.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.siteParts) + ((num << 6) + (num >> 2));
            int num2 = -1640531527;
            string u9 = @this.u9;
            int num4;
            // The null check keeps GetHashCode from being called on null. A null string
            // contributes 0, so it folds in the same way as a string whose hash happens to be 0.
            if (u9 == null)
            {
                num4 = 0;
            }
            else
            {
                // This value depends only on the string's content and the runtime's string
                // hashing. The comp passed in does not affect it.
                num4 = u9.GetHashCode();
               
            }
            // Same step as in HashCutDataCuo: the constant, the string's hash and the shifted
            // running value, wrapping on overflow.
            num = num2 + num4 + ((num << 6) + (num >> 2));
            int num7 = -1640531527;
            string u8 = @this.u8;
            int num10;
            if (u8 == null)
            {
                num10 = 0;
            }
            else
            {
                num10 = u8.GetHashCode();
               
            }
            num = num7 + num10 + ((num << 6) + (num >> 2));
            int num13 = -1640531527;
            string u7 = @this.u7;
            int num16;
            if (u7 == null)
            {
                num16 = 0;
            }
            else
            {
                num16 = u7.GetHashCode();
               
            }
            num = num13 + num16 + ((num << 6) + (num >> 2));
            int num19 = -1640531527;
            string u6 = @this.u6;
            int num22;
            if (u6 == null)
            {
                num22 = 0;
            }
            else
            {
                num22 = u6.GetHashCode();
                
            }
            num = num19 + num22 + ((num << 6) + (num >> 2));
            int num25 = -1640531527;
            string u5 = @this.u5;
            int num28;
            if (u5 == null)
            {
                num28 = 0;
            }
            else
            {
                num28 = u5.GetHashCode();
               
            }
            num = num25 + num28 + ((num << 6) + (num >> 2));
            int num31 = -1640531527;
            string u4 = @this.u4;
            int num34;
            if (u4 == null)
            {
                num34 = 0;
            }
            else
            {
                num34 = u4.GetHashCode();
               
            }
            num = num31 + num34 + ((num << 6) + (num >> 2));
            int num37 = -1640531527;
            string u3 = @this.u3;
            int num40;
            if (u3 == null)
            {
                num40 = 0;
            }
            else
            {
                num40 = u3.GetHashCode();
               
            }
            num = num37 + num40 + ((num << 6) + (num >> 2));
            int num43 = -1640531527;
            string u2 = @this.u2;
            int num46;
            if (u2 == null)
            {
                num46 = 0;
            }
            else
            {
                num46 = u2.GetHashCode();
               
            }
            num = num43 + num46 + ((num << 6) + (num >> 2));
            int num49 = -1640531527;
            string u1 = @this.u1;
            int num52;
            if (u1 == null)
            {
                num52 = 0;
            }
            else
            {
                num52 = u1.GetHashCode();
                
            }
            // u1 is the last of the u-fields, which are folded in the order u9 down to u1.
            num = num49 + num52 + ((num << 6) + (num >> 2));
            // rcparts sits between plain string fields but is hashed through comp, like the other
            // non-string fields.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.rcparts) + ((num << 6) + (num >> 2));
            int num55 = -1640531527;
            string infoLink2 = @this.infoLink2;
            int num58;
            if (infoLink2 == null)
            {
                num58 = 0;
            }
            else
            {
                num58 = infoLink2.GetHashCode();
                
            }
            // infoLink2 follows the same null-means-0 rule as the u-fields.
            num = num55 + num58 + ((num << 6) + (num >> 2));
            // The date, flag and measure fields from here to dmc all go through comp, so their
            // hashes follow whatever comp does for their types.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.gdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.umdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.wearPart) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cutter) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.uactiv) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cmainArc) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cradius) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.length) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.clength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.dmc) + ((num << 6) + (num >> 2));
            int num61 = -1640531527;
            string descript = @this.descript;
            int num64;
            if (descript == null)
            {
                num64 = 0;
            }
            else
            {
               
                num64 = descript.GetHashCode();
               
            }
            // descript, design, uid and mid follow, each with the same null-to-0 handling.
            num = num61 + num64 + ((num << 6) + (num >> 2));
            int num67 = -1640531527;
            string design = @this.design;
            int num70;
            if (design == null)
            {
                num70 = 0;
            }
            else
            {
                num70 = design.GetHashCode();
               
            }
            num = num67 + num70 + ((num << 6) + (num >> 2));
            int num73 = -1640531527;
            string uid = @this.uid;
            int num76;
            if (uid == null)
            {
                num76 = 0;
            }
            else
            {
                num76 = uid.GetHashCode();
                
            }
            num = num73 + num76 + ((num << 6) + (num >> 2));
            int num79 = -1640531527;
            string mid = @this.mid;
            int num82;
            if (mid == null)
            {
                num82 = 0;
            }
            else
            {
                num82 = mid.GetHashCode();
                
            }
            num = num79 + num82 + ((num << 6) + (num >> 2));
            // unr goes through comp, while id on the next line is added as a raw int.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.unr) + ((num << 6) + (num >> 2));
            // id is folded in last, so it passes through no further shifting before the return.
            num = -1640531527 + @this.id + ((num << 6) + (num >> 2));
            return num;
        }
        /// <summary>
        /// Last stage of PartBrief equality, reached from EqualPartBriefFlags. It compares u2
        /// through u9 with string.Equals, where two nulls are equal and a null never equals a
        /// non-null string. siteParts through comp then decides the result.
        /// </summary>
        internal static bool EqualPartBriefText(PartBrief @this, PartBrief obj, IEqualityComparer comp, Unit unitVar)
        {
           
            // string.Equals here is the ordinal comparison and does not consult comp. Strings that
            // differ only in case are therefore unequal.
            if (string.Equals(@this.u2, obj.u2) && string.Equals(@this.u3, obj.u3) && string.Equals(@this.u4, obj.u4) && string.Equals(@this.u5, obj.u5) && string.Equals(@this.u6, obj.u6) && string.Equals(@this.u7, obj.u7) && string.Equals(@this.u8, obj.u8) && string.Equals(@this.u9, obj.u9))
            {
                // siteParts is compared only after all eight strings have matched.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.siteParts, obj.siteParts);
            }
            return false;
        }

        /// <summary>
        /// Middle stage of PartBrief equality, called from EqualPartBriefMeasures. It checks the
        /// flag and date fields through comp, along with infoLink2, rcparts and u1. It continues to
        /// EqualPartBriefText only if every test matches.
        /// </summary>
        internal static bool EqualPartBriefFlags(PartBrief @this, PartBrief obj, IEqualityComparer comp, Unit unitVar)
        {
            

            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.uactiv, obj.uactiv) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cutter, obj.cutter) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.wearPart, obj.wearPart) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.umdate, obj.umdate) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.gdate, obj.gdate) && string.Equals(@this.infoLink2, obj.infoLink2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.rcparts, obj.rcparts) && string.Equals(@this.u1, obj.u1))
            {
                // Hands the remaining text fields and siteParts to the last stage, again passing
                // null for the Unit argument.
                return EqualPartBriefText(@this, obj, comp, null);
            }
            return false;
        }
        /// <summary>
        /// First stage of PartBrief equality. It compares uid, design and descript as strings, then
        /// five measure fields through comp. A false result at any point ends the chain, so the
        /// later stages run only when this stage fully matches.
        /// </summary>
        internal static bool EqualPartBriefMeasures(PartBrief @this, PartBrief obj, IEqualityComparer comp, Unit unitVar)
        {
           

            if (string.Equals(@this.uid, obj.uid) && string.Equals(@this.design, obj.design) && string.Equals(@this.descript, obj.descript) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dmc, obj.dmc) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.clength, obj.clength) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.length, obj.length) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cradius, obj.cradius) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cmainArc, obj.cmainArc))
            {
                // Continues the chain into EqualPartBriefFlags, which in turn calls
                // EqualPartBriefText.
                return EqualPartBriefFlags(@this, obj, comp, null);
            }
            return false;
        }
        /// <summary>
        /// Builds a ToolBrief hash with the same fold. It visits the dates, lengths, radii and
        /// diameter through comp, then the string fields with null giving 0. It ends with
        /// toolNumber added raw.
        /// </summary>
        internal static int HashToolBrief(IEqualityComparer comp, ToolBrief @this, Unit unitVar)
        {
            int num = 0;
            // mdate is folded in first. Like every field here, changing its position would change
            // all resulting hashes.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.mdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.gdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.toolLife) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.overallLength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.pitch) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.arcLength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.mainArcLength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cornerRadius) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.collarLength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.collarRadius) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.cuttingLength) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.diameter) + ((num << 6) + (num >> 2));
            int num2 = -1640531527;
            string oldName = @this.oldName;
            int num4;
            // A null oldName contributes 0 instead of calling GetHashCode.
            if (oldName == null)
            {
                num4 = 0;
            }
            else
            {
                
                num4 = oldName.GetHashCode();
              
            }
            num = num2 + num4 + ((num << 6) + (num >> 2));
            // rcTools and toolPosition go through comp, and the strings around them use their own
            // hash.
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.rcTools) + ((num << 6) + (num >> 2));
            int num7 = -1640531527;
            string toolInfoLink2 = @this.toolInfoLink2;
            int num10;
            if (toolInfoLink2 == null)
            {
                num10 = 0;
            }
            else
            {
                num10 = toolInfoLink2.GetHashCode();
                
            }
            num = num7 + num10 + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.toolPosition) + ((num << 6) + (num >> 2));
            // sort, design and descript are each hashed with string.GetHashCode, and a null value
            // gives 0.
            int num13 = -1640531527;
            string sort = @this.sort;
            int num16;
            if (sort == null)
            {
                num16 = 0;
            }
            else
            {
                num16 = sort.GetHashCode();
                
            }
            num = num13 + num16 + ((num << 6) + (num >> 2));
            int num19 = -1640531527;
            string design = @this.design;
            int num22;
            if (design == null)
            {
                num22 = 0;
            }
            else
            {
                num22 = design.GetHashCode();

            }
            num = num19 + num22 + ((num << 6) + (num >> 2));
            int num25 = -1640531527;
            string descript = @this.descript;
            int num28;
            if (descript == null)
            {
                num28 = 0;
            }
            else
            {
                num28 = descript.GetHashCode();

            }
            num = num25 + num28 + ((num << 6) + (num >> 2));
            // toolNumber is the last step and is added as a plain int.
            num = -1640531527 + @this.toolNumber + ((num << 6) + (num >> 2));
            return num;
        }

        /// <summary>
        /// Second stage of ToolBrief equality, called from EqualToolBriefFields. It compares the
        /// radius, arc, pitch, length, life and gdate fields through comp. mdate decides the final
        /// result.
        /// </summary>
        internal static bool EqualToolBriefDates(ToolBrief @this, ToolBrief obj, IEqualityComparer comp, Unit unitVar)
        {
           

            // Each test goes through comp, so equality of these fields follows comp's rules for
            // their types.
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cornerRadius, obj.cornerRadius) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.mainArcLength, obj.mainArcLength) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.arcLength, obj.arcLength) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.pitch, obj.pitch) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.overallLength, obj.overallLength) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.toolLife, obj.toolLife) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.gdate, obj.gdate))
            {
                // Reached only when every earlier field matched, so mdate alone decides the
                // result.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.mdate, obj.mdate);
            }
            return false;
        }

        /// <summary>
        /// First stage of ToolBrief equality. It checks toolPosition and rcTools through comp and
        /// toolInfoLink2 and oldName with ordinal string.Equals. It also checks diameter and the
        /// cutting and collar sizes through comp. Only if all of these match does it continue to
        /// EqualToolBriefDates.
        /// </summary>
        internal static bool EqualToolBriefFields(ToolBrief @this, ToolBrief obj, IEqualityComparer comp, Unit unitVar)
        {
           
            // The two strings use string.Equals, under which two nulls are equal, while the other
            // fields use comp.
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.toolPosition, obj.toolPosition) && string.Equals(@this.toolInfoLink2, obj.toolInfoLink2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.rcTools, obj.rcTools) && string.Equals(@this.oldName, obj.oldName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.diameter, obj.diameter) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cuttingLength, obj.cuttingLength) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.collarRadius, obj.collarRadius) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.collarLength, obj.collarLength))
            {
                // Passes null for the Unit argument and returns whatever the date stage returns.
                return EqualToolBriefDates(@this, obj, comp, null);
            }
            return false;
        }

        /// <summary>
        /// Builds a ToolListBrief hash. It folds in mdate, gdate and rctoolLists through comp, then
        /// order, ncProgram, descript and ident as strings with null giving 0, and then toolNumber
        /// raw.
        /// </summary>
        internal static int HashToolListBrief(IEqualityComparer comp, ToolListBrief @this, Unit unitVar)
        {
            int num = 0;
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.mdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.gdate) + ((num << 6) + (num >> 2));
            num = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.rctoolLists) + ((num << 6) + (num >> 2));
            int num2 = -1640531527;
            string order = @this.order;
            
            int num4;
            // A null order contributes 0, as every string field does in these hashes.
            if (order == null)
            {
                num4 = 0;
            }
            else
            {
                num4 = order.GetHashCode();
                
            }
            num = num2 + num4 + ((num << 6) + (num >> 2));
            int num7 = -1640531527;
            string ncProgram = @this.ncProgram;
            int num10;
            if (ncProgram == null)
            {
                num10 = 0;
            }
            else
            {
                num10 = ncProgram.GetHashCode();
              
            }
            num = num7 + num10 + ((num << 6) + (num >> 2));
            int num13 = -1640531527;
            string descript = @this.descript;
            int num16;
            if (descript == null)
            {
                num16 = 0;
            }
            else
            {
                num16 = descript.GetHashCode();
             
            }
            num = num13 + num16 + ((num << 6) + (num >> 2));
            int num19 = -1640531527;
            string ident = @this.ident;
            int num22;
            if (ident == null)
            {
                num22 = 0;
            }
            else
            {
                num22 = ident.GetHashCode();
               
            }
            num = num19 + num22 + ((num << 6) + (num >> 2));
            // toolNumber is added directly as an int and is the last step before the return.
            num = -1640531527 + @this.toolNumber + ((num << 6) + (num >> 2));
            return num;
        }

        internal static bool EqualToolListBrief(ToolListBrief @this, ToolListBrief obj, IEqualityComparer comp, Unit unitVar)
        {
           

            // The null test on obj comes first so that the field reads after it never touch a null
            // obj. toolNumber is then compared with ==, the four strings with ordinal
            // string.Equals, and rctoolLists and gdate through comp.
            if (obj!= null && @this.toolNumber == obj.toolNumber && string.Equals(@this.ident, obj.ident) && string.Equals(@this.descript, obj.descript) && string.Equals(@this.ncProgram, obj.ncProgram) && string.Equals(@this.order, obj.order) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.rctoolLists, obj.rctoolLists) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.gdate, obj.gdate))
            {
                // Every earlier test has matched at this point, so mdate through comp decides the
                // result.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.mdate, obj.mdate);
            }
            return false;
        }
    }


}
