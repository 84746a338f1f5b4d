/*
 * Orders TransactionHistory and PartInfo records by comparing their fields one after another and
 * returning at the first field that differs, so a later field only matters when every earlier one
 * is equal. Each record type has two entry points. One uses LanguagePrimitives.GenericComparer for
 * its option fields. The other takes a caller-supplied IComparer for those fields. In both, plain
 * int fields are compared directly without any comparer. The Unit argument is never read.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Unit = Microsoft.FSharp.Core.Unit;

namespace App.Ordering
{
  internal static class BookingComparers
  {
    /// <summary>
    /// Compares by partId, then quantity, then accountToCostCenter, then accountFromCostCenter,
    /// then dateStart, and returns -1, 0 or 1 from the int steps or the generic comparison's sign
    /// otherwise. Both records are dereferenced, so a null argument throws.
    /// </summary>
    internal static int CompareTransactionHistory(LanriNor.Client.Logistics.SmartBooker.ErrorBookings.TransactionHistory @this, LanriNor.Client.Logistics.SmartBooker.ErrorBookings.TransactionHistory obj, Unit unitVar)
    {
      int k1 = @this.partId;
      int o1 = obj.partId;
      // Builds -1, 0 or 1 from two flags instead of subtracting, so extreme values cannot
      // overflow. Example: partId 3 against 7 gives 0 - 1 = -1, which is returned at once.
      int num1 = ((k1 > o1) ? 1 : 0) - ((k1 < o1) ? 1 : 0);
      // The two sign checks return on any difference, so only equal values reach the next field.
      // Example: equal partId 5, then quantity 10 against 2 gives 1.
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      int o2 = @this.quantity;
      int o3 = obj.quantity;
      int num2 = ((o2 > o3) ? 1 : 0) - ((o2 < o3) ? 1 : 0);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> o4 = @this.accountToCostCenter;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp1 = obj.accountToCostCenter;
      // F# generic comparison orders None before any Some and compares Some values by their
      // contents, here the CostCenter values.
      int objB1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, o4, objTemp1);
      if (objB1 < 0)
        return objB1;
      if (objB1 > 0)
        return objB1;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp2 = @this.accountFromCostCenter;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp3 = obj.accountFromCostCenter;
      int objB2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, objTemp2, objTemp3);
      if (objB2 < 0)
        return objB2;
      if (objB2 > 0)
        return objB2;
      FSharpOption<DateTime> o5 = @this.dateStart;
      FSharpOption<DateTime> objTemp4 = obj.dateStart;
      // The last key, so its result is returned directly, and 0 here means the two records are
      // equal on every compared field.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, o5, objTemp4);
    }

    /// <summary>
    /// Uses the same field order as CompareTransactionHistory. The only difference is that the
    /// option fields are compared with comp, so both methods give the same order when comp behaves
    /// like the generic comparer.
    /// </summary>
    internal static int CompareTransactionHistoryWithComparer(
      IComparer comp,
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.TransactionHistory @this,
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.TransactionHistory objTemp,
      Unit unitVar)
    {
      int k1 = @this.partId;
      int o1 = objTemp.partId;
      int num1 = ((k1 > o1) ? 1 : 0) - ((k1 < o1) ? 1 : 0);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      int o2 = @this.quantity;
      int o3 = objTemp.quantity;
      int num2 = ((o2 > o3) ? 1 : 0) - ((o2 < o3) ? 1 : 0);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp1 = @this.accountToCostCenter;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp2 = objTemp.accountToCostCenter;
      // comp is passed into the structural comparison, so it also governs how the CostCenter
      // values inside Some are compared.
      int objB1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, objTemp1, objTemp2);
      if (objB1 < 0)
        return objB1;
      if (objB1 > 0)
        return objB1;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> o4 = @this.accountFromCostCenter;
      FSharpOption<LanriNor.Share.Logistics.CostCenter> objTemp3 = objTemp.accountFromCostCenter;
      int objB2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, o4, objTemp3);
      if (objB2 < 0)
        return objB2;
      if (objB2 > 0)
        return objB2;
      FSharpOption<DateTime> o5 = @this.dateStart;
      FSharpOption<DateTime> objTemp4 = objTemp.dateStart;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, o5, objTemp4);
    }

    /// <summary>
    /// Compares PartInfo by id, then uid, unitNumber and descript as options, and finally wearPart.
    /// The comparer locals are not used in the result.
    /// </summary>
    internal static int ComparePartInfo(
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.PartInfo @this,
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.PartInfo obj,
      Unit unitVar)
    {
      IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
      int k1 = @this.id;
      int o1 = obj.id;
      int num1 = ((k1 > o1) ? 1 : 0) - ((k1 < o1) ? 1 : 0);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      FSharpOption<string> o2 = @this.uid;
      FSharpOption<string> objTemp1 = obj.uid;
      // A missing uid (None) sorts before any present uid, and present strings are ordered by the
      // generic comparer.
      int objB1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, o2, objTemp1);
      if (objB1 < 0)
        return objB1;
      if (objB1 > 0)
        return objB1;
      FSharpOption<int> o3 = @this.unitNumber;
      FSharpOption<int> objTemp2 = obj.unitNumber;
      int objB2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, o3, objTemp2);
      if (objB2 < 0)
        return objB2;
      if (objB2 > 0)
        return objB2;
      FSharpOption<string> o4 = @this.descript;
      FSharpOption<string> objTemp3 = obj.descript;
      int objB3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, o4, objTemp3);
      if (objB3 < 0)
        return objB3;
      if (objB3 > 0)
        return objB3;
      IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
      int num2 = @this.wearPart;
      int objA = obj.wearPart;
      // wearPart is the final key and uses the same flag arithmetic as id, so the result is always
      // -1, 0 or 1.
      return (num2 > objA ? 1 : 0) - (num2 < objA ? 1 : 0);
    }

    /// <summary>
    /// Mirrors ComparePartInfo, except that the three option fields go through comp. id and
    /// wearPart are still compared as plain ints.
    /// </summary>
    internal static int ComparePartInfoWithComparer(
      IComparer comp,
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.PartInfo @this,
      LanriNor.Client.Logistics.SmartBooker.ErrorBookings.PartInfo objTemp,
      Unit unitVar)
    {
      int k1 = @this.id;
      int o1 = objTemp.id;
      int num1 = ((k1 > o1) ? 1 : 0) - ((k1 < o1) ? 1 : 0);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;
      FSharpOption<string> o2 = @this.uid;
      FSharpOption<string> objTemp1 = objTemp.uid;
      // Depending on comp, uid strings may be ordered differently from ComparePartInfo, while None
      // still falls under the generic option ordering.
      int objB1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, o2, objTemp1);
      if (objB1 < 0)
        return objB1;
      if (objB1 > 0)
        return objB1;
      FSharpOption<int> o3 = @this.unitNumber;
      FSharpOption<int> objTemp2 = objTemp.unitNumber;
      int objB2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, o3, objTemp2);
      if (objB2 < 0)
        return objB2;
      if (objB2 > 0)
        return objB2;
      FSharpOption<string> o4 = @this.descript;
      FSharpOption<string> objTemp3 = objTemp.descript;
      int objB3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, o4, objTemp3);
      if (objB3 < 0)
        return objB3;
      if (objB3 > 0)
        return objB3;
      // Reached only when id, uid, unitNumber and descript all compare equal.
      int num2 = @this.wearPart;
      int objA = objTemp.wearPart;
      return (num2 > objA ? 1 : 0) - (num2 < objA ? 1 : 0);
    }
  }
}
