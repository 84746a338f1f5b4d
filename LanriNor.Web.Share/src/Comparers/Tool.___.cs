/*
 * Provides the field-by-field ordering, hashing and equality helpers for PartCuo and ToolCuo
 * values. Each ordering is split into a chain of stages. A stage without an int parameter compares
 * a run of fields and, once its last result is not negative, passes that result on as n. The next
 * stage returns a positive n at once and otherwise goes on with its own fields, so the first
 * differing field decides the order. The part equality links nest the same way: each returns false
 * on the first mismatch and calls the next link only when all its fields match. The trailing unit
 * parameters are passed null by the callers here and are never read.
 */
using System;
using Microsoft.FSharp.Core;
namespace Comparers
{
  internal static partial class BriefEquality
  {
    /// <summary>
    /// Second stage of the part ordering. n is the result of the preceding stage. A positive n is
    /// returned unchanged; zero means the earlier fields tied, so comparison resumes with design,
    /// sort, adapt and wearPart. For example, when ComparePartHeader passes n = 1, the result is 1
    /// and design is never read.
    /// </summary>
    internal static int CompareParts(System.Collections.IComparer comp, LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo objTemp, int n, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      // Only a positive n short-circuits. A negative n is not returned but treated like a tie, so
      // the caller must return negative results itself, as ComparePartHeader does.
      if (n > 0)
        return n;
      else
      {
        // Optional strings are compared through the caller's comp. Under F# generic comparison
        // None orders before any Some, and two Some values order by their strings.
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.design, objTemp.design);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.sort, objTemp.sort);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.adapt, objTemp.adapt);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              // Computes a three-way sign without subtracting the two ints, which could overflow
              // for values far apart. For wearPart 2 against 7 it gives 0 - 1 = -1, and equal
              // values give 0, so ac is only ever -1, 0 or 1.
              ac = (@this.wearPart > objTemp.wearPart ? 1 : 0) - (@this.wearPart < objTemp.wearPart ? 1 : 0);
              // Only a full tie on design, sort, adapt and wearPart reaches
              // ComparePartCountsWithComparer, which is handed ac = 0 and the same comp.
              if (ac < 0)
                return ac;
              else if (ac > 0)
                return ac;
              else
                return ComparePartCountsWithComparer(comp, @this, objTemp, ac, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// First stage of the part ordering: number, then mid, externalId, externalNumber and descript.
    /// Together with CompareParts, the key runs number, mid, externalId, externalNumber, descript,
    /// design, sort, adapt and wearPart before ComparePartCountsWithComparer.
    /// </summary>
    internal static int ComparePartHeader(System.Collections.IComparer comp, LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo objTemp, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      // Same overflow-free sign trick as for wearPart: number 10 against 4 gives 1 - 0 = 1.
      ac = (@this.number > objTemp.number ? 1 : 0) - (@this.number < objTemp.number ? 1 : 0);
      if (ac < 0)
        return ac;
      else if (ac > 0)
        return ac;
      else
      {
        // Ordinal comparison by UTF-16 code units, with no culture rules. A null mid orders before
        // any non-null one and two nulls tie. The result can be any negative or positive int, not
        // just -1 or 1.
        ac = string.CompareOrdinal(@this.mid, objTemp.mid);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.externalId, objTemp.externalId);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            // externalNumber is an optional int: None orders before Some, and two Some values
            // order by their numbers.
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.externalNumber, objTemp.externalNumber);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.descript, objTemp.descript);
              // A negative descript result is returned here. Zero or positive is passed as n, so
              // CompareParts hands back a positive value unchanged and continues only on a tie.
              if (ac < 0)
                return ac;
              else
                return CompareParts(comp, @this, objTemp, ac, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Folds the part's fields into one int, from userSign through to id. Each step sets ac to the
    /// constant -1640531527 plus the field's hash plus (ac &lt;&lt; 6) plus (ac &gt;&gt; 2), so
    /// every later step shifts and mixes the fields folded before it. Sums wrap around on overflow
    /// in C#'s default unchecked context.
    /// </summary>
    internal static int GetPartHashCode(System.Collections.IEqualityComparer comp, LanriNor.Share.Tool.PartCuo @this, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      // First step, starting from ac = 0: both shifted terms are 0, so ac becomes -1640531527 plus
      // userSign's hash, or -1640531527 when userSign is null.
      ac = (-1640531527) + (((@this.userSign == null) ? 0 : @this.userSign.GetHashCode()) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + (((@this.groupSign == null) ? 0 : @this.groupSign.GetHashCode()) + ((((ac << 6) + (ac >> 2)))));
      // Optional values and doubles are hashed through comp. Plain strings such as userSign,
      // groupSign and mid use GetHashCode, with null mapped to 0.
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.updateDate)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.groupDate)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.weight)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.packageSize)) + ((((ac << 6) + (ac >> 2)))));
      // Adds followCount's low 16 bits OR'd with followCount shifted 16 bits left. For example, a
      // value of 3 gives 3 | 196608 = 196611.
      ac = (-1640531527) + (((ushort)@this.followCount | @this.followCount << 16) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom9)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom8)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom7)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom6)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom5)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom4)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom3)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom2)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom1)) + ((((ac << 6) + (ac >> 2)))));
      // Booleans contribute 1 for true and 0 for false, as isActive does below.
      ac = (-1640531527) + ((@this.hasCutter ? 1 : 0) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.isoStandard)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.dinStandard)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark2)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark1)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remarkText)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.mainArc)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<double>>(comp, @this.cornerRadius)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.length)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.cutLength)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.diameter)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((@this.isActive ? 1 : 0) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.classCode)) + ((((ac << 6) + (ac >> 2)))));
      // wearPart, number and id are added as their own int values, with no hashing.
      ac = (-1640531527) + ((@this.wearPart) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.adapt)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.sort)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.design)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.descript)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.externalNumber)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.externalId)) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + (((@this.mid == null) ? 0 : @this.mid.GetHashCode()) + ((((ac << 6) + (ac >> 2)))));
      ac = (-1640531527) + ((@this.number) + ((((ac << 6) + (ac >> 2)))));
      // id is mixed in last and no later step shifts it. So two parts that differ only in id have
      // hashes that differ by exactly the difference of their ids, modulo 2^32.
      ac = (-1640531527) + ((@this.id) + ((((ac << 6) + (ac >> 2)))));
      return ac;
    }
    /// <summary>
    /// Last equality link, reached from PartMidEquals. Checks custom8, custom9, followCount,
    /// packageSize, weight, groupDate, updateDate and groupSign in turn, then returns the userSign
    /// result once all of them match.
    /// </summary>
    internal static bool PartTailEquals(LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
    {
      if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom8, obj.custom8))
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom9, obj.custom9))
        {
          if (@this.followCount == obj.followCount)
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.packageSize, obj.packageSize))
            {
              // weight uses the == operator, so a NaN weight on both sides compares unequal and
              // the parts count as different.
              if (@this.weight == obj.weight)
              {
                // Optional dates go through comp, so two None values match and None never matches
                // a Some.
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.groupDate, obj.groupDate))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<DateTime>>(comp, @this.updateDate, obj.updateDate))
                  {
                    // string.Equals(string, string) is ordinal: two nulls are equal, but null and
                    // any non-null string are not.
                    if (string.Equals(@this.groupSign, obj.groupSign))
                      return string.Equals(@this.userSign, obj.userSign);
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
        return false;
    }
    /// <summary>
    /// Third equality link: hasCutter and custom1 through custom7 must all match before
    /// PartTailEquals is called with the same comp.
    /// </summary>
    internal static bool PartMidEquals(LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
    {
      if (@this.hasCutter == obj.hasCutter)
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom1, obj.custom1))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom2, obj.custom2))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom3, obj.custom3))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom4, obj.custom4))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom5, obj.custom5))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom6, obj.custom6))
                  {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.custom7, obj.custom7))
                      return PartTailEquals(@this, obj, comp, null);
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
        return false;
    }
    /// <summary>
    /// Second equality link, called from PartEquals. Checks length with ==, then the optional
    /// cornerRadius, mainArc, remark and standard strings through comp, and goes on to
    /// PartMidEquals only when all match.
    /// </summary>
    internal static bool PartLeadEquals(LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
    {
      // As with weight, == makes a NaN length unequal to itself.
      if (@this.length == obj.length)
      {
        // Optional doubles go through comp rather than ==, so whether two Some NaN values match
        // depends on comp's semantics.
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.cornerRadius, obj.cornerRadius))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<double>>(comp, @this.mainArc, obj.mainArc))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remarkText, obj.remarkText))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark1, obj.remark1))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.remark2, obj.remark2))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.dinStandard, obj.dinStandard))
                  {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.isoStandard, obj.isoStandard))
                      return PartMidEquals(@this, obj, comp, null);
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
        return false;
    }
    /// <summary>
    /// Head of the equality chain PartEquals, PartLeadEquals, PartMidEquals, PartTailEquals. It
    /// checks design, sort, adapt, wearPart, classCode, isActive, diameter and cutLength, then
    /// hands on. True comes back only when every field checked in all four links matches; the first
    /// mismatch skips the rest.
    /// </summary>
    internal static bool PartEquals(LanriNor.Share.Tool.PartCuo @this, LanriNor.Share.Tool.PartCuo obj, System.Collections.IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar)
    {
      if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.design, obj.design))
      {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.sort, obj.sort))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.adapt, obj.adapt))
          {
            if (@this.wearPart == obj.wearPart)
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.classCode, obj.classCode))
              {
                if (@this.isActive == obj.isActive)
                {
                  // diameter and cutLength use ==, so NaN on either side gives false.
                  if (@this.diameter == obj.diameter)
                  {
                    if (@this.cutLength == obj.cutLength)
                      return PartLeadEquals(@this, obj, comp, null);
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
        return false;
    }
    /// <summary>
    /// Last stage of the tool ordering, reached from CompareToolMetrics on a tie. Compares
    /// annotation3, createdDate, modifiedDate and groupCode, then returns the machineCode result as
    /// is, so a full tie yields 0. Like every tool stage, it uses
    /// LanguagePrimitives.GenericComparer instead of a comparer from the caller.
    /// </summary>
    internal static int CompareToolIdentity(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.annotation3, obj.annotation3);
      if (ac < 0)
        return ac;
      else if (ac > 0)
        return ac;
      else
      {
        // Optional dates: None orders before any Some, and two Some values order by DateTime
        // comparison, which looks at ticks only and ignores Kind.
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, @this.createdDate, obj.createdDate);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<DateTime>>(LanguagePrimitives.GenericComparer, @this.modifiedDate, obj.modifiedDate);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            // groupCode and machineCode are compared ordinally, with null ordering before any
            // non-null string.
            ac = string.CompareOrdinal(@this.groupCode, obj.groupCode);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
              return string.CompareOrdinal(@this.machineCode, obj.machineCode);
          }
        }
      }
    }
    /// <summary>
    /// Fourth tool stage. A positive n from CompareToolScales is returned at once. Otherwise it
    /// compares entryAngle, exitAngle, annotation1 and annotation2, and a full tie goes on to
    /// CompareToolIdentity. A negative n would be treated as a tie, not returned.
    /// </summary>
    internal static int CompareToolMetrics(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, int n, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      if (n > 0)
        return n;
      else
      {
        // entryAngle and exitAngle are optional floats, which in C# is the 32-bit single-precision
        // type.
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.entryAngle, obj.entryAngle);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.exitAngle, obj.exitAngle);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.annotation1, obj.annotation1);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.annotation2, obj.annotation2);
              if (ac < 0)
                return ac;
              else if (ac > 0)
                return ac;
              else
                return CompareToolIdentity(@this, obj, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Third tool stage: pitch, lengthValue, startX, startZ and startRadius. A negative result is
    /// returned here; zero or positive goes to CompareToolMetrics as n.
    /// </summary>
    internal static int CompareToolScales(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.pitch, obj.pitch);
      if (ac < 0)
        return ac;
      else if (ac > 0)
        return ac;
      else
      {
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.lengthValue, obj.lengthValue);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.startX, obj.startX);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.startZ, obj.startZ);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              // Only the startRadius result decides whether this stage ends or CompareToolMetrics
              // continues; earlier non-zero results have already returned.
              ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.startRadius, obj.startRadius);
              if (ac < 0)
                return ac;
              else
                return CompareToolMetrics(@this, obj, ac, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Second tool stage, fed by CompareToolLevels. A positive n is returned unchanged. Otherwise
    /// it compares leftCollar, cornerRadius, mainArcLength and arcLength, and a tie continues in
    /// CompareToolScales.
    /// </summary>
    internal static int CompareToolRatios(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, int n, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      if (n > 0)
        return n;
      else
      {
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.leftCollar, obj.leftCollar);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          // This cornerRadius belongs to ToolCuo and is an optional float, unlike the optional
          // double of the same name on PartCuo.
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.cornerRadius, obj.cornerRadius);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.mainArcLength, obj.mainArcLength);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              // A tie on arcLength starts a new run in CompareToolScales, which takes no n because
              // every earlier result here was zero.
              ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.arcLength, obj.arcLength);
              if (ac < 0)
                return ac;
              else if (ac > 0)
                return ac;
              else
                return CompareToolScales(@this, obj, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Tool stage compared after weight and price: remark, toolNumber, diameter, cutLength and
    /// rightCollar. A negative result returns here; zero or positive becomes n for
    /// CompareToolRatios.
    /// </summary>
    internal static int CompareToolLevels(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.remark, obj.remark);
      if (ac < 0)
        return ac;
      else if (ac > 0)
        return ac;
      else
      {
        // toolNumber is an optional int: a missing number orders before any present one.
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.toolNumber, obj.toolNumber);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.diameter, obj.diameter);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
          {
            ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.cutLength, obj.cutLength);
            if (ac < 0)
              return ac;
            else if (ac > 0)
              return ac;
            else
            {
              ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<float>>(LanguagePrimitives.GenericComparer, @this.rightCollar, obj.rightCollar);
              if (ac < 0)
                return ac;
              else
                return CompareToolRatios(@this, obj, ac, null);
            }
          }
        }
      }
    }
    /// <summary>
    /// Earliest tool stage in this class, receiving n from a preceding comparison; a positive n is
    /// returned as is. Together with the later stages, the key runs weight, price, remark,
    /// toolNumber, diameter, cutLength, rightCollar, leftCollar, cornerRadius, mainArcLength,
    /// arcLength, pitch, lengthValue, startX, startZ, startRadius, entryAngle, exitAngle, the three
    /// annotations, createdDate, modifiedDate, groupCode and machineCode.
    /// </summary>
    internal static int CompareToolBase(LanriNor.Share.Tool.ToolCuo @this, LanriNor.Share.Tool.ToolCuo obj, int n, Microsoft.FSharp.Core.Unit unitVar)
    {
      int ac = 0;
      if (n > 0)
        return n;
      else
      {
        // weight and price are plain doubles, not options, compared through GenericComparer. A tie
        // on both moves on to CompareToolLevels.
        ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(LanguagePrimitives.GenericComparer, @this.weight, obj.weight);
        if (ac < 0)
          return ac;
        else if (ac > 0)
          return ac;
        else
        {
          ac = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(LanguagePrimitives.GenericComparer, @this.price, obj.price);
          if (ac < 0)
            return ac;
          else if (ac > 0)
            return ac;
          else
            return CompareToolLevels(@this, obj, null);
        }
      }
    }
  }
}
