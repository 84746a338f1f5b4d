/*
 * Implements ordering, hashing and equality for the ToolDuplo and LocationPlace records as static
 * helpers that take the record as @this and end with a Unit argument, for which callers here pass
 * null. For each record, a Keys comparer checks the leading fields and, when they tie, ends by
 * calling the matching Details comparer for the remaining fields. The plain variants use
 * LanguagePrimitives.GenericComparer, while the With variants pass a caller-supplied comparer to
 * every generic field comparison. Hashing folds every field, id included, into one int. Equality
 * comes in two forms: one driven by an IEqualityComparer and one with no comparer argument.
 */
using Microsoft.FSharp.Core;

namespace ToolDuploColumns;

static class RecordComparers
{
  /// <summary>
  /// Compares uniqueText, curLoc, curPlace, toolNr and then toolNrNavigation, returning the first
  /// non-zero result; CompareDuploKeys calls it once typeCode, duploNr and toolLife all tie.
  /// </summary>
  internal static int CompareDuploDetails(global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo obj, Unit unitVar) {
    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.uniqueText, obj.uniqueText);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.curLoc, obj.curLoc);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, @this.curPlace, obj.curPlace);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    int num4;
    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
    int num5 = @this.toolNr;
    int num6 = obj.toolNr;
    // Gives -1, 0 or 1 by comparing rather than subtracting, so extremes cannot overflow: toolNr 3
    // vs 7 gives 0 - 1 = -1, 7 vs 3 gives 1 - 0 = 1, and int.MinValue vs 1 still gives -1.
    num4 = ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    NrNavigation<string, int> navigation = @this.toolNrNavigation;
    NrNavigation<string, int> otherNavigation = obj.toolNrNavigation;
    // Final tie-breaker: the NrNavigation values go to the generic comparer, whose result is
    // returned as is, zero included.
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<NrNavigation<string, int>>(genericComparer, navigation, otherNavigation);
  }
  /// <summary>
  /// Orders ToolDuplo records by typeCode, then duploNr, then toolLife, and on a full tie continues
  /// with CompareDuploDetails. id takes no part, so two records that differ only in id compare as 0
  /// here.
  /// </summary>
  internal static int CompareDuploKeys(global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo obj, Unit unitVar) {
    int num;
    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
    int num2 = @this.typeCode;
    int num3 = obj.typeCode;
    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    num3 = @this.duploNr;
    int num4 = obj.duploNr;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    double toolLife = @this.toolLife;
    double otherToolLife = obj.toolLife;
    int num5;
    // The <, > and == tests settle every pair of ordinary doubles, for example 2.5 vs 4.0 gives
    // -1. All three fail only when a NaN is involved, and then the else branch lets the comparer
    // decide.
    if (toolLife < otherToolLife) {
      num5 = -1;
    }
    else if (toolLife > otherToolLife) {
      num5 = 1;
    }
    else if (toolLife == otherToolLife) {
      num5 = 0;
    }
    else {
      num5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer, toolLife, otherToolLife);
    }
    num3 = num5;
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    return RecordComparers.CompareDuploDetails(@this, obj, null);
  }
  /// <summary>
  /// Same field order and early-return rule as CompareDuploDetails, but the option and NrNavigation
  /// fields are compared with the supplied comp; toolNr is still compared directly as an int.
  /// </summary>
  internal static int CompareDuploDetailsWith(System.Collections.IComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo objTemp, Unit unitVar) {
    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.uniqueText, objTemp.uniqueText);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curLoc, objTemp.curLoc);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    int num3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curPlace, objTemp.curPlace);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    int num4;
    int num5 = @this.toolNr;
    int num6 = objTemp.toolNr;
    num4 = ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    NrNavigation<string, int> navigation = @this.toolNrNavigation;
    NrNavigation<string, int> otherNavigation = objTemp.toolNrNavigation;
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<NrNavigation<string, int>>(comp, navigation, otherNavigation);
  }
  /// <summary>
  /// Mirrors CompareDuploKeys with comp, which is consulted for toolLife only when a NaN is
  /// involved and is then handed on to CompareDuploDetailsWith.
  /// </summary>
  internal static int CompareDuploKeysWith(System.Collections.IComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo objTemp, Unit unitVar) {
    int num;
    int num2 = @this.typeCode;
    int num3 = objTemp.typeCode;
    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    num3 = @this.duploNr;
    int num4 = objTemp.duploNr;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    double toolLife = @this.toolLife;
    double otherToolLife = objTemp.toolLife;
    int num5;
    if (toolLife < otherToolLife) {
      num5 = -1;
    }
    else if (toolLife > otherToolLife) {
      num5 = 1;
    }
    else if (toolLife == otherToolLife) {
      num5 = 0;
    }
    else {
      num5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, toolLife, otherToolLife);
    }
    num3 = num5;
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    return RecordComparers.CompareDuploDetailsWith(comp, @this, objTemp, null);
  }
  /// <summary>
  /// Folds all nine fields into one hash, from toolNrNavigation through to id. Each step computes C
  /// + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)) with the fixed C = -1640531527, so the
  /// running value is shifted and mixed at every field and the order of fields changes the result.
  /// </summary>
  internal static int GetDuploHashCode(System.Collections.IEqualityComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, Unit unitVar) {
    int num = 0;
    int num2 = -1640531527;
    NrNavigation<string, int> navigation = @this.toolNrNavigation;
    // num is still 0 here, so both shift terms vanish and the first value is just C plus the hash
    // of toolNrNavigation.
    num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<NrNavigation<string, int>>(comp, navigation) + ((num << 6) + (num >> 2)));
    // Int fields such as toolNr, duploNr, typeCode and id are added by their own value instead of
    // being hashed.
    num = -1640531527 + (@this.toolNr + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curPlace) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curLoc) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.uniqueText) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, @this.toolLife) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.duploNr + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.typeCode + ((num << 6) + (num >> 2)));
    return -1640531527 + (@this.id + ((num << 6) + (num >> 2)));
  }
  /// <summary>
  /// Tests id, typeCode, duploNr, toolLife, the three option fields, toolNr and toolNrNavigation in
  /// that order, returning false at the first mismatch. toolLife is compared with ==, so two NaN
  /// values make the records unequal here, unlike in DuploEqualityER.
  /// </summary>
  internal static bool DuploValueEquals(global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo obj, System.Collections.IEqualityComparer comp, Unit unitVar) {
    if (@this.id == obj.id) {
      if (@this.typeCode == obj.typeCode) {
        if (@this.duploNr == obj.duploNr) {
          if (@this.toolLife == obj.toolLife) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.uniqueText, obj.uniqueText)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curLoc, obj.curLoc)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.curPlace, obj.curPlace)) {
                  if (@this.toolNr == obj.toolNr) {
                    NrNavigation<string, int> navigation = @this.toolNrNavigation;
                    NrNavigation<string, int> otherNavigation = obj.toolNrNavigation;
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<NrNavigation<string, int>>(comp, navigation, otherNavigation);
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
  /// Equality used for plain Equals. Like DuploValueEquals it checks id, and it treats two NaN
  /// toolLife values as equal, so Equals stays reflexive.
  /// </summary>
  internal static bool DuploEqualityER(global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo @this, global::LanriNor.Client.Process.DuplicatesTransfer.ToolDuplo obj, Unit unitVar) {
    if (@this.id == obj.id && @this.typeCode == obj.typeCode) {
      if (@this.duploNr == obj.duploNr) {
        double toolLife = @this.toolLife;
        double otherToolLife = obj.toolLife;
        bool flag;
        if (toolLife == otherToolLife) {
          flag = true;
        }
        else if (toolLife != toolLife) {
          flag = !(otherToolLife == otherToolLife);
        }
        else {
          flag = false;
        }
        if (flag) {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.uniqueText, obj.uniqueText)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.curLoc, obj.curLoc)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(@this.curPlace, obj.curPlace)) {
                if (@this.toolNr == obj.toolNr) {
                  NrNavigation<string, int> navigation = @this.toolNrNavigation;
                  NrNavigation<string, int> otherNavigation = obj.toolNrNavigation;
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<NrNavigation<string, int>>(navigation, otherNavigation);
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
  /// n is the dim3 result from the Keys comparer, which has already returned when it was negative.
  /// A positive n is returned at once; 0 moves on to name, defTool, defDuploNr and finally the
  /// toolDuplosCurPlaceNavigation list.
  /// </summary>
  internal static int CompareLocationDetails(global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace obj, int n, Unit unitVar) {
    if (n > 0) {
      return n;
    }
    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, @this.name, obj.name);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2;
    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
    int num3 = @this.defTool;
    int num4 = obj.defTool;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    num4 = @this.defDuploNr;
    int num5 = obj.defDuploNr;
    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    // The F# list compares element by element through its structural CompareTo with the given
    // comparer. The first unequal IntPair decides the result, and a list that is a prefix of the
    // other sorts first.
    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> duplos = @this.toolDuplosCurPlaceNavigation;
    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> otherDuplos = obj.toolDuplosCurPlaceNavigation;
    return duplos.CompareTo(otherDuplos, genericComparer);
  }
  /// <summary>
  /// Orders LocationPlace records by locationId, dim1, dim2 and dim3, then by the fields checked in
  /// CompareLocationDetails. id takes no part in the ordering.
  /// </summary>
  internal static int CompareLocationKeys(global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace obj, Unit unitVar) {
    int num;
    System.Collections.IComparer genericComparer = LanguagePrimitives.GenericComparer;
    int num2 = @this.locationId;
    int num3 = obj.locationId;
    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    num3 = @this.dim1;
    int num4 = obj.dim1;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    num4 = @this.dim2;
    int num5 = obj.dim2;
    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    genericComparer = LanguagePrimitives.GenericComparer;
    num5 = @this.dim3;
    int num6 = obj.dim3;
    num4 = ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    // Only a negative dim3 result returns here; 0 or 1 is passed on as n. For example, dim3 5 vs 2
    // gives n = 1, which CompareLocationDetails returns unchanged, while 2 vs 2 gives n = 0 and
    // the comparison moves on to name.
    if (num4 < 0) {
      return num4;
    }
    return RecordComparers.CompareLocationDetails(@this, obj, num4, null);
  }
  /// <summary>
  /// Same steps as CompareLocationDetails, with comp used for name and for the list comparison;
  /// defTool and defDuploNr are still compared directly as ints.
  /// </summary>
  internal static int CompareLocationDetailsWith(System.Collections.IComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace objTemp, int n, Unit unitVar) {
    if (n > 0) {
      return n;
    }
    int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, @this.name, objTemp.name);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2;
    int num3 = @this.defTool;
    int num4 = objTemp.defTool;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    num4 = @this.defDuploNr;
    int num5 = objTemp.defDuploNr;
    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> duplos = @this.toolDuplosCurPlaceNavigation;
    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> otherDuplos = objTemp.toolDuplosCurPlaceNavigation;
    return duplos.CompareTo(otherDuplos, comp);
  }
  /// <summary>
  /// Mirrors CompareLocationKeys and hands comp, together with the dim3 result, to
  /// CompareLocationDetailsWith.
  /// </summary>
  internal static int CompareLocationKeysWith(System.Collections.IComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace objTemp, Unit unitVar) {
    int num;
    int num2 = @this.locationId;
    int num3 = objTemp.locationId;
    num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    num3 = @this.dim1;
    int num4 = objTemp.dim1;
    num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    num4 = @this.dim2;
    int num5 = objTemp.dim2;
    num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    num5 = @this.dim3;
    int num6 = objTemp.dim3;
    num4 = ((num5 > num6) ? 1 : 0) - ((num5 < num6) ? 1 : 0);
    if (num4 < 0) {
      return num4;
    }
    return RecordComparers.CompareLocationDetailsWith(comp, @this, objTemp, num4, null);
  }
  /// <summary>
  /// Folds all nine fields with the same mixing step as GetDuploHashCode, starting with the list
  /// and ending with id. The list computes its own structural hash through comp.
  /// </summary>
  internal static int GetLocationHashCode(System.Collections.IEqualityComparer comp, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, Unit unitVar) {
    int num = 0;
    num = -1640531527 + (@this.toolDuplosCurPlaceNavigation.GetHashCode(comp) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.defDuploNr + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.defTool + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.name) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.dim3 + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.dim2 + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.dim1 + ((num << 6) + (num >> 2)));
    num = -1640531527 + (@this.locationId + ((num << 6) + (num >> 2)));
    return -1640531527 + (@this.id + ((num << 6) + (num >> 2)));
  }
  /// <summary>
  /// Tests id, locationId, dim1 to dim3, name, defTool, defDuploNr and the list in that order,
  /// returning false at the first mismatch. The list uses its structural Equals with comp.
  /// </summary>
  internal static bool LocationValueEquals(global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace obj, System.Collections.IEqualityComparer comp, Unit unitVar) {
    if (@this.id == obj.id) {
      if (@this.locationId == obj.locationId) {
        if (@this.dim1 == obj.dim1) {
          if (@this.dim2 == obj.dim2) {
            if (@this.dim3 == obj.dim3) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.name, obj.name)) {
                if (@this.defTool == obj.defTool) {
                  if (@this.defDuploNr == obj.defDuploNr) {
                    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> duplos = @this.toolDuplosCurPlaceNavigation;
                    Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>> otherDuplos = obj.toolDuplosCurPlaceNavigation;
                    return duplos.Equals(otherDuplos, comp);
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
  internal static bool LocationEqualityER(global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace @this, global::LanriNor.Client.Process.DuplicatesTransfer.LocationPlace obj, Unit unitVar) {
    // A null obj gives false at once. Otherwise the fields are checked in the same order as
    // LocationValueEquals, but with generic equality and no comparer argument.
    if (obj != null) {
      if (@this.id == obj.id) {
        if (@this.locationId == obj.locationId) {
          if (@this.dim1 == obj.dim1) {
            if (@this.dim2 == obj.dim2) {
              if (@this.dim3 == obj.dim3) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(@this.name, obj.name)) {
                  if (@this.defTool == obj.defTool) {
                    if (@this.defDuploNr == obj.defDuploNr) {
                      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Collections.FSharpList<IntPair<int, int>>>(@this.toolDuplosCurPlaceNavigation, obj.toolDuplosCurPlaceNavigation);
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
