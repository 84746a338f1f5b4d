/*
 * Orders, compares and hashes ToolCuo, PartCuo, ClassGroups2Cuo and ToolListToolUpdateDto, each
 * method taking over where the record's own checks stop. Ordering chains walk fields in
 * declaration order and return the first non-zero result. Stages that take n return it at once
 * when it is positive, so a stage runs only after the earlier ones tie. Equality methods join
 * fields with &&, stopping at the first mismatch, and hashes fold fields from last to first.
 * Methods without a comparer pass F#'s GenericComparer, and the Unit parameters are never read.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;

namespace Comparers
{
    /// <summary>
    /// The BriefEquality helpers that ToolCuo, PartCuo, ClassGroups2Cuo and ToolListToolUpdateDto call and
    /// that the other BriefEquality files lack. Fields are taken in declaration order, as the
    /// stages before them do.
    /// </summary>
    internal static partial class BriefEquality
    {
        /// <summary>
        /// PartCuo ordering after the id, with the default comparer: the header chain of
        /// ComparePartHeader and the stages after it.
        /// </summary>
        internal static int ComparePartHeaders(PartCuo @this, PartCuo obj, Unit unitVar)
        {
            // Only forwards with the default comparer and a null Unit; the field order is set by
            // ComparePartHeader.
            return ComparePartHeader(LanguagePrimitives.GenericComparer, @this, obj, null);
        }

        /// <summary>
        /// Last stage of the PartCuo ordering, after wearPart: classCode through userSign. n is the
        /// previous stage's result; a positive one has decided already.
        /// </summary>
        internal static int ComparePartCountsWithComparer(IComparer comp, PartCuo @this, PartCuo objTemp, int n, Unit unitVar)
        {
            // n is the result of the earlier stages: positive has decided and zero means they
            // tied. For example, n 0 with equal classCode and isActive true against false gives a
            // positive result at the isActive step.
            if (n > 0)
                return n;
            int ac;
            // Option fields follow F# rules, where None sorts before any Some, so a part without a
            // classCode orders before one that has it.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.classCode, objTemp.classCode);
            if (ac != 0) return ac;
            // bool orders false before true.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, @this.isActive, objTemp.isActive);
            if (ac != 0) return ac;
            // The doubles go through comp, so the comparer passed in decides their order.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.diameter, objTemp.diameter);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.cutLength, objTemp.cutLength);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.length, objTemp.length);
            if (ac != 0) return ac;
            // cornerRadius and mainArc are double options: a missing value sorts first, and two
            // present values compare through comp.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.cornerRadius, objTemp.cornerRadius);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.mainArc, objTemp.mainArc);
            if (ac != 0) return ac;
            // The remark and standard texts are string options, so None sorts before any text.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remarkText, objTemp.remarkText);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark1, objTemp.remark1);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark2, objTemp.remark2);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.dinStandard, objTemp.dinStandard);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.isoStandard, objTemp.isoStandard);
            if (ac != 0) return ac;
            // hasCutter sits between the standards and the custom fields in the order.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<bool>(comp, @this.hasCutter, objTemp.hasCutter);
            if (ac != 0) return ac;
            // custom1 to custom9 are compared one by one, so custom9 matters only when the first
            // eight tie.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom1, objTemp.custom1);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom2, objTemp.custom2);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom3, objTemp.custom3);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom4, objTemp.custom4);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom5, objTemp.custom5);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom6, objTemp.custom6);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom7, objTemp.custom7);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom8, objTemp.custom8);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom9, objTemp.custom9);
            if (ac != 0) return ac;
            // followCount is a short, and packageSize after it is an int option.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<short>(comp, @this.followCount, objTemp.followCount);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.packageSize, objTemp.packageSize);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, @this.weight, objTemp.weight);
            if (ac != 0) return ac;
            // groupDate and updateDate are DateTime options, and a missing date sorts before any
            // date.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.groupDate, objTemp.groupDate);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.updateDate, objTemp.updateDate);
            if (ac != 0) return ac;
            // groupSign and userSign are plain strings in ordinal order, where null sorts before
            // any string.
            ac = string.CompareOrdinal(@this.groupSign, objTemp.groupSign);
            if (ac != 0) return ac;
            ac = string.CompareOrdinal(@this.userSign, objTemp.userSign);
            if (ac != 0) return ac;
            // Zero only when every field from classCode to userSign ties.
            return 0;
        }

        /// <summary>
        /// ToolCuo equality through the caller's comparer after number and machineNumber:
        /// classNumber through leftCollar here, then AreFloatGroupsEqual for cornerRadius onward.
        /// </summary>
        internal static bool CuoBaseEquals(ToolCuo @this, ToolCuo obj, IEqualityComparer comp, Unit unitVar)
        {
            // && stops at the first unequal field, so AreFloatGroupsEqual runs only when
            // classNumber through leftCollar all match. coolant and centerCut use ==, not comp,
            // while the other fields go through comp.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.classNumber, obj.classNumber)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.descript, obj.descript)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.design, obj.design)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.sort, obj.sort)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.oldName, obj.oldName)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.keyWord, obj.keyWord)
                && @this.coolant == obj.coolant
                && @this.centerCut == obj.centerCut
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double>(comp, @this.weight, obj.weight)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<double>(comp, @this.price, obj.price)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark, obj.remark)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.toolNumber, obj.toolNumber)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<float>>(comp, @this.diameter, obj.diameter)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<float>>(comp, @this.cutLength, obj.cutLength)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<float>>(comp, @this.rightCollar, obj.rightCollar)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<float>>(comp, @this.leftCollar, obj.leftCollar)
                && AreFloatGroupsEqual(@this, obj, comp, null);
        }

        /// <summary>
        /// ClassGroups2Cuo ordering: number, name, parent group, then the class lists. Null sorts
        /// first.
        /// </summary>
        internal static int CompareGroupRecords(ClassGroups2Cuo @this, ClassGroups2Cuo obj, Unit unitVar)
        {
            // Passes obj twice, as the object argument and as the typed record, with the default
            // comparer.
            return CompareGroupRecordsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, obj, null);
        }

        internal static int CompareGroupRecordsWithComparer(IComparer comp, ClassGroups2Cuo @this, object obj, ClassGroups2Cuo other, Unit unitVar)
        {
            // Nulls order first: null against null gives 0, null against a record -1, and a record
            // against null 1.
            if (@this == null)
                return other == null ? 0 : -1;
            if (other == null)
                return 1;
            // number first, then name in ordinal order, then parentNumber.
            int ac = @this.number.CompareTo(other.number);
            if (ac != 0) return ac;
            ac = string.CompareOrdinal(@this.name, other.name);
            if (ac != 0) return ac;
            ac = @this.parentNumber.CompareTo(other.parentNumber);
            if (ac != 0) return ac;
            // entries are compared only when the three fields before tie, through their own
            // CompareTo with comp passed on.
            return @this.entries.CompareTo(other.entries, comp);
        }

        /// <summary>
        /// ToolListToolUpdateDto ordering after nr, list and tool number (n, never negative here):
        /// movePosDown through orientation.
        /// </summary>
        internal static int ToolUpdateDtoCompareTextGroup(ToolListToolUpdateDto @this, ToolListToolUpdateDto obj, int n, Unit unitVar)
        {
            // Forwards with the default comparer; n comes from the earlier stages.
            return ToolUpdateDtoCompareTextGroupWithComparer(LanguagePrimitives.GenericComparer, @this, obj, n, null);
        }

        internal static int ToolUpdateDtoCompareTextGroupWithComparer(IComparer comp, ToolListToolUpdateDto @this, ToolListToolUpdateDto obj, int n, Unit unitVar)
        {
            // A positive n has decided and zero continues. For example, n 0 with movePosDown None
            // against Some true gives a negative result, since None sorts first.
            if (n > 0)
                return n;
            int ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.movePosDown, obj.movePosDown);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.type, obj.type);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem, obj.rem);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.how, obj.how);
            if (ac != 0) return ac;
            // time, operatingTime and toolQuantity are double options compared through comp.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.time, obj.time);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.operatingTime, obj.operatingTime);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.toolQuantity, obj.toolQuantity);
            if (ac != 0) return ac;
            // The three diameters and then the three heights are int options, each deciding only
            // when all earlier fields tie.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter, obj.diameter);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter2, obj.diameter2);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter3, obj.diameter3);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height, obj.height);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height2, obj.height2);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height3, obj.height3);
            if (ac != 0) return ac;
            // speed and revolver are short options; station and orientation after them are int
            // options.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, @this.speed, obj.speed);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<double>>(comp, @this.size, obj.size);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<short>>(comp, @this.revolver, obj.revolver);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.station, obj.station);
            if (ac != 0) return ac;
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.orientation, obj.orientation);
            if (ac != 0) return ac;
            // Zero means every field from movePosDown to orientation ties.
            return 0;
        }

        /// <summary>
        /// Hash of a ToolListToolUpdateDto, fields mixed from orientation back to nr.
        /// </summary>
        internal static int ToolUpdateDtoHashCode(IEqualityComparer comp, ToolListToolUpdateDto @this, Unit unitVar)
        {
            // Starts from 0 and mixes orientation first. Each step adds the constant, the field
            // hash and the running value shifted left by 6 and right by 2, so the order of the
            // fields affects the result.
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.orientation) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.station) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, @this.revolver) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.size) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<short>>(comp, @this.speed) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height3) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter3) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.toolQuantity) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.operatingTime) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.time) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.how) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.type) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, @this.movePosDown) + ((num << 6) + (num >> 2)));
            // The plain ints toolNr, toolListNr and nr are mixed in last, with nr at the very end.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, @this.toolNr) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, @this.toolListNr) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, @this.nr) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// ToolListToolUpdateDto equality after the numbers, movePosDown and type, through the
        /// caller's comparer.
        /// </summary>
        internal static bool AreToolUpdatesEqualWithComparer(ToolListToolUpdateDto @this, ToolListToolUpdateDto obj, IEqualityComparer comp, Unit unitVar)
        {
            // Covers rem through orientation. Two option fields are equal when both are None, or
            // both are Some with contents equal under comp.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.rem, obj.rem)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.how, obj.how)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.time, obj.time)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.operatingTime, obj.operatingTime)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.toolQuantity, obj.toolQuantity)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter, obj.diameter)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter2, obj.diameter2)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.diameter3, obj.diameter3)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height, obj.height)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height2, obj.height2)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.height3, obj.height3)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, @this.speed, obj.speed)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.size, obj.size)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<short>>(comp, @this.revolver, obj.revolver)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.station, obj.station)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.orientation, obj.orientation);
        }
    }
}
