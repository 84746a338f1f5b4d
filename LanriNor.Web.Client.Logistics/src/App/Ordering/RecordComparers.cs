/*
 * Finishes the structural comparison, hashing and equality of the smart booker's records
 * (SitePart, RoleActionAccountDetail, PartArticle, UserConfig, Article) through the F# core's
 * generic primitives. Each comparison comes in two forms: one that passes
 * LanguagePrimitives.GenericComparer and one that takes the comparer to use. Methods with a result
 * parameter continue a comparison the record has already begun, so they return that result
 * untouched unless it is 0. UserConfig and Article start from scratch instead. Hashes fold the
 * fields from last to first through one shared mixing step, and equality short-circuits at the
 * first differing field.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Logistics.SmartBooker;

namespace App.Ordering
{
  /// <summary>
  /// The rest of the record comparisons of the smart booker's records: the records compare their
  /// first fields themselves and hand the running result on; a non-zero result stays, a zero tie
  /// is settled by the remaining fields in declaration order.
  /// </summary>
  internal static class RecordComparers
  {
    /// <summary>
    /// Compares two values of any field type with the given comparer under the F# generic
    /// comparison rules, so options, lists and nested records are compared structurally and not by
    /// reference.
    /// </summary>
    static int Cmp<T>(IComparer comp, T left, T right) =>
      LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, left, right);

    /// <summary>
    /// Hashes a field through the given comparer with F# generic hashing, so structural fields such
    /// as lists and options hash by content.
    /// </summary>
    static int Hash<T>(IEqualityComparer comp, T value) =>
      LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, value);

    /// <summary>
    /// Tests a field for equality with the given comparer under F# generic equality. It is used by
    /// the comparer-taking Equal methods.
    /// </summary>
    static bool Eq<T>(IEqualityComparer comp, T left, T right) =>
      LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, left, right);

    /// <summary>
    /// Tests a field for equality in the F# core's ER mode, which needs no comparer. It is used by
    /// the default equality.
    /// </summary>
    static bool EqER<T>(T left, T right) =>
      LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(left, right);

    /// <summary>
    /// Mixes one field's hash into the running value: the value shifted left by 6, plus the value
    /// shifted right by 2, plus the field hash and the constant. For example, num 0 and hash 5 give
    /// -1640531527 + 5 = -1640531522, and that result becomes num for the next field.
    /// </summary>
    static int Combine(int num, int hash) => -1640531527 + (hash + ((num << 6) + (num >> 2)));

    /// <summary>
    /// Continues a comparison with F#'s generic comparer. The Unit argument carries no data.
    /// </summary>
    internal static int CompareSiteParts(SitePart @this, SitePart obj, int result, Unit unitVar) =>
      CompareSitePartsWith(LanguagePrimitives.GenericComparer, @this, obj, result, unitVar);

    internal static int CompareSitePartsWith(IComparer comp, SitePart @this, SitePart other, int result, Unit unitVar)
    {
      // A non-zero result means the fields before this point already decided the order, so it is
      // passed through. For example, an incoming -1 comes back as -1 without reading any field
      // here.
      if (result != 0) return result;
      result = @this.OrderMinValue.CompareTo(other.OrderMinValue);
      if (result != 0) return result;
      result = @this.OrderMaxValue.CompareTo(other.OrderMaxValue);
      if (result != 0) return result;
      result = @this.OrderQuantValue.CompareTo(other.OrderQuantValue);
      if (result != 0) return result;
      // PlaceValue goes through the generic comparison so that it is ordered structurally; it is
      // the last tie-breaker.
      return Cmp(comp, @this.PlaceValue, other.PlaceValue);
    }

    internal static int CompareRoleActionAccountDetails(RoleActionAccountDetail @this, RoleActionAccountDetail obj, int result, Unit unitVar) =>
      CompareRoleActionAccountDetailsWith(LanguagePrimitives.GenericComparer, @this, obj, result, unitVar);

    internal static int CompareRoleActionAccountDetailsWith(IComparer comp, RoleActionAccountDetail @this, RoleActionAccountDetail other, int result, Unit unitVar)
    {
      if (result != 0) return result;
      // The user role id decides first. Both accounts are compared structurally only when the role
      // ids are equal.
      result = @this.userRoleId.CompareTo(other.userRoleId);
      if (result != 0) return result;
      result = Cmp(comp, @this.accountFrom, other.accountFrom);
      if (result != 0) return result;
      result = Cmp(comp, @this.accountTo, other.accountTo);
      if (result != 0) return result;
      // Ordinal comparison works on UTF-16 code units, independent of culture, and a null caption
      // sorts before any non-null caption.
      return string.CompareOrdinal(@this.caption, other.caption);
    }

    internal static int ComparePartArticles(PartArticle @this, PartArticle obj, int result, Unit unitVar) =>
      ComparePartArticlesFrom(LanguagePrimitives.GenericComparer, @this, obj, result, unitVar);

    internal static int ComparePartArticlesFrom(IComparer comp, PartArticle @this, PartArticle other, int result, Unit unitVar)
    {
      if (result != 0) return result;
      // After the incoming result, uid decides first and mid second. mid is compared ordinally
      // like a plain string.
      result = Cmp(comp, @this.uid, other.uid);
      if (result != 0) return result;
      result = string.CompareOrdinal(@this.mid, other.mid);
      if (result != 0) return result;
      result = Cmp(comp, @this.descript, other.descript);
      if (result != 0) return result;
      // following, wearPart and uactiv are compared with their own CompareTo, so for uactiv false
      // sorts before true.
      result = @this.following.CompareTo(other.following);
      if (result != 0) return result;
      result = @this.wearPart.CompareTo(other.wearPart);
      if (result != 0) return result;
      result = @this.uactiv.CompareTo(other.uactiv);
      if (result != 0) return result;
      result = Cmp(comp, @this.umdate, other.umdate);
      if (result != 0) return result;
      // siteParts is compared last and through the comparer, so a list is compared element by
      // element.
      return Cmp(comp, @this.siteParts, other.siteParts);
    }

    internal static int HashPartArticle(IEqualityComparer comp, PartArticle @this, Unit unitVar)
    {
      // The hash starts at 0 and folds from siteParts back to id, so id is mixed in last.
      int num = 0;
      num = Combine(num, Hash(comp, @this.siteParts));
      num = Combine(num, Hash(comp, @this.umdate));
      // The boolean counts as 1 or 0 in the hash.
      num = Combine(num, @this.uactiv ? 1 : 0);
      num = Combine(num, @this.wearPart);
      num = Combine(num, @this.following);
      num = Combine(num, Hash(comp, @this.descript));
      // mid is hashed with its own GetHashCode instead of the comparer; a null mid adds 0.
      num = Combine(num, @this.mid?.GetHashCode() ?? 0);
      num = Combine(num, Hash(comp, @this.uid));
      num = Combine(num, Hash(comp, @this.unr));
      return Combine(num, @this.id);
    }

    /// <summary>
    /// Uses the given comparer for the structural fields and ordinal string equality for mid,
    /// stopping at the first mismatch.
    /// </summary>
    internal static bool EqualPartArticles(PartArticle @this, PartArticle obj, IEqualityComparer comp, Unit unitVar) =>
      Eq(comp, @this.uid, obj.uid) && string.Equals(@this.mid, obj.mid) && Eq(comp, @this.descript, obj.descript)
      && @this.following == obj.following && @this.wearPart == obj.wearPart && @this.uactiv == obj.uactiv
      && Eq(comp, @this.umdate, obj.umdate) && Eq(comp, @this.siteParts, obj.siteParts);

    /// <summary>
    /// Default equality with no comparer: it checks id and unr first, then the remaining fields in
    /// declaration order, all structural ones in ER mode.
    /// </summary>
    internal static bool EqualPartArticlesDefault(PartArticle @this, PartArticle obj, Unit unitVar) =>
      @this.id == obj.id && EqER(@this.unr, obj.unr) && EqER(@this.uid, obj.uid) && string.Equals(@this.mid, obj.mid)
      && EqER(@this.descript, obj.descript) && @this.following == obj.following && @this.wearPart == obj.wearPart
      && @this.uactiv == obj.uactiv && EqER(@this.umdate, obj.umdate) && EqER(@this.siteParts, obj.siteParts);
    internal static int CompareUserConfigs(UserConfig @this, UserConfig obj, Unit unitVar) =>
      CompareUserConfigsWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    /// <summary>
    /// This comparison takes no incoming result. It orders by the from cost centre, then the to
    /// cost centre, then reason, mergeParts and scale.
    /// </summary>
    internal static int CompareUserConfigsWith(IComparer comp, UserConfig @this, UserConfig other, Unit unitVar)
    {
      int result = Cmp(comp, @this.fromCostCenter, other.fromCostCenter);
      if (result != 0) return result;
      result = Cmp(comp, @this.toCostCenter, other.toCostCenter);
      if (result != 0) return result;
      result = Cmp(comp, @this.reason, other.reason);
      if (result != 0) return result;
      result = @this.mergeParts.CompareTo(other.mergeParts);
      if (result != 0) return result;
      return @this.scale.CompareTo(other.scale);
    }

    internal static int CompareArticles(Article @this, Article obj, Unit unitVar) =>
      CompareArticlesWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareArticlesWith(IComparer comp, Article @this, Article other, Unit unitVar)
    {
      // ordered is compared first, so it decides before every other field; jobName is the last
      // tie-breaker.
      int result = @this.ordered.CompareTo(other.ordered);
      if (result != 0) return result;
      result = Cmp(comp, @this.sitePart, other.sitePart);
      if (result != 0) return result;
      result = Cmp(comp, @this.assemblyNr, other.assemblyNr);
      if (result != 0) return result;
      result = Cmp(comp, @this.toolListIdent, other.toolListIdent);
      if (result != 0) return result;
      return Cmp(comp, @this.jobName, other.jobName);
    }

    internal static int HashArticle(IEqualityComparer comp, Article @this, Unit unitVar)
    {
      // Folds from jobName back to part. ordered, available and amount are mixed in as their raw
      // values.
      int num = 0;
      num = Combine(num, Hash(comp, @this.jobName));
      num = Combine(num, Hash(comp, @this.toolListIdent));
      num = Combine(num, Hash(comp, @this.assemblyNr));
      num = Combine(num, Hash(comp, @this.sitePart));
      num = Combine(num, @this.ordered);
      num = Combine(num, @this.available);
      num = Combine(num, @this.amount);
      // part hashes with its own comparer-aware GetHashCode; a null part adds 0.
      return Combine(num, @this.part?.GetHashCode(comp) ?? 0);
    }

    /// <summary>
    /// part is checked first, then the value fields, then the structural fields through the
    /// comparer. Evaluation stops at the first mismatch.
    /// </summary>
    internal static bool EqualArticles(Article @this, Article obj, IEqualityComparer comp, Unit unitVar) =>
      Eq(comp, @this.part, obj.part) && @this.amount == obj.amount && @this.available == obj.available
      && @this.ordered == obj.ordered && Eq(comp, @this.sitePart, obj.sitePart) && Eq(comp, @this.assemblyNr, obj.assemblyNr)
      && Eq(comp, @this.toolListIdent, obj.toolListIdent) && Eq(comp, @this.jobName, obj.jobName);
  }
}
