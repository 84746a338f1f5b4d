/*
 * Compares, hashes and checks equality for the smart booker's records with F#'s generic helpers.
 * Cmp wraps generic comparison, and Combine is the hashing step used to fold each field into the
 * running value. The Steps comparison takes the result the caller has already computed and only
 * goes on when that result is zero. The SiteCostCenterConfig comparison starts at costCenterSpent,
 * while its hash and its equality also cover siteNr.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Logistics.SmartBooker;

namespace App.Ordering.CostCenterViews
{
  /// <summary>
  /// Record comparisons of the smart booker's Steps and SiteCostCenterConfig: the record compares
  /// its first field itself and hands the rest on here, fields in declaration order.
  /// </summary>
  internal static class RecordComparers
  {
    static int Cmp<T>(IComparer comp, T left, T right) =>
      LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, left, right);

    /// <summary>
    /// Example: Combine(0, 5) is -1640531527 + 5 = -1640531522; overflowing sums wrap in C#'s
    /// default unchecked context.
    /// </summary>
    static int Combine(int num, int hash) => -1640531527 + (hash + ((num << 6) + (num >> 2)));

    /// <summary>
    /// Starts with a result of 0 and the generic comparer, so every field here is compared.
    /// </summary>
    internal static int CompareSteps(Steps @this, Steps obj, Unit unitVar) =>
      CompareStepsFrom(LanguagePrimitives.GenericComparer, @this, obj, 0, unitVar);

    internal static int CompareStepsFrom(IComparer comp, Steps @this, Steps other, int result, Unit unitVar)
    {
      // A non-zero result passed in by the caller is returned unchanged, so the fields here only
      // break ties.
      if (result != 0) return result;
      result = Cmp(comp, @this.fromCostCenter, other.fromCostCenter);
      if (result != 0) return result;
      result = Cmp(comp, @this.toCostCenter, other.toCostCenter);
      if (result != 0) return result;
      result = Cmp(comp, @this.reason, other.reason);
      if (result != 0) return result;
      return Cmp(comp, @this.command, other.command);
    }

    internal static int CompareSiteCostCenterConfigs(SiteCostCenterConfig @this, SiteCostCenterConfig obj, Unit unitVar) =>
      CompareSiteCostCenterConfigsWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareSiteCostCenterConfigsWith(IComparer comp, SiteCostCenterConfig @this, SiteCostCenterConfig other, Unit unitVar)
    {
      // The cost center numbers are compared directly, in declaration order; the first difference
      // decides.
      int result = @this.costCenterSpent.CompareTo(other.costCenterSpent);
      if (result != 0) return result;
      result = @this.costCenterScrap.CompareTo(other.costCenterScrap);
      if (result != 0) return result;
      result = @this.costCenterToolStore.CompareTo(other.costCenterToolStore);
      if (result != 0) return result;
      result = @this.costCenterRackStore.CompareTo(other.costCenterRackStore);
      if (result != 0) return result;
      result = @this.costCenterInspection.CompareTo(other.costCenterInspection);
      if (result != 0) return result;
      result = @this.costCenterNotBookable.CompareTo(other.costCenterNotBookable);
      if (result != 0) return result;
      // enableIfh is the one field that goes through the generic comparer.
      result = Cmp(comp, @this.enableIfh, other.enableIfh);
      if (result != 0) return result;
      return @this.costCenterIfh.CompareTo(other.costCenterIfh);
    }

    /// <summary>
    /// Folds from costCenterIfh back to siteNr, the reverse of declaration order. Number fields are
    /// combined as they are, and enableIfh is hashed with comp.
    /// </summary>
    internal static int HashSiteCostCenterConfig(IEqualityComparer comp, SiteCostCenterConfig @this, Unit unitVar)
    {
      int num = 0;
      num = Combine(num, @this.costCenterIfh);
      num = Combine(num, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.enableIfh));
      num = Combine(num, @this.costCenterNotBookable);
      num = Combine(num, @this.costCenterInspection);
      num = Combine(num, @this.costCenterRackStore);
      num = Combine(num, @this.costCenterToolStore);
      num = Combine(num, @this.costCenterScrap);
      num = Combine(num, @this.costCenterSpent);
      return Combine(num, @this.siteNr);
    }

    /// <summary>
    /// A null obj gives false; number fields are compared with ==, and enableIfh with the comparer
    /// that was passed in.
    /// </summary>
    internal static bool EqualSiteCostCenterConfigs(SiteCostCenterConfig @this, SiteCostCenterConfig obj, IEqualityComparer comp, Unit unitVar) =>
      obj != null
      && @this.siteNr == obj.siteNr
      && @this.costCenterSpent == obj.costCenterSpent
      && @this.costCenterScrap == obj.costCenterScrap
      && @this.costCenterToolStore == obj.costCenterToolStore
      && @this.costCenterRackStore == obj.costCenterRackStore
      && @this.costCenterInspection == obj.costCenterInspection
      && @this.costCenterNotBookable == obj.costCenterNotBookable
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.enableIfh, obj.enableIfh)
      && @this.costCenterIfh == obj.costCenterIfh;

    /// <summary>
    /// The default equality uses the ER equality comparer for enableIfh.
    /// </summary>
    internal static bool EqualSiteCostCenterConfigsDefault(SiteCostCenterConfig @this, SiteCostCenterConfig obj, Unit unitVar) =>
      EqualSiteCostCenterConfigs(@this, obj, LanguagePrimitives.GenericEqualityERComparer, unitVar);
  }
}
