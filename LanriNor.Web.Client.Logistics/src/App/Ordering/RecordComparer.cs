/*
 * Provides structural hashing and field-by-field equality for TransactionItem, PartInfo and
 * CommissionNrNavigation records, in two flavours: methods that route every non-string field
 * through a supplied IEqualityComparer, and methods that use ER equality with no comparer. Each
 * hash starts at zero and folds fields in one at a time with the same shift-and-add mix. The
 * fields are visited in the reverse of the order in which the matching comparer-based equality
 * checks them. String fields skip the comparer on both sides: they hash through GetHashCode and
 * compare with string.Equals, so records that compare equal also hash alike.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace App.Ordering {
  internal static class RecordComparer {
    /// <summary>
    /// Folds all eighteen TransactionItem fields into one int. Nested records (addressNavigation,
    /// commissionNavigation, partInfo) go through GenericHashWithComparerIntrinsic with the same
    /// comp, not through the other hash methods here. Adding, removing or reordering a fold changes
    /// every hash, and any field added here must also be checked in both equality methods.
    /// </summary>
    internal static int GetTransactionItemHash(IEqualityComparer comp, LanriNor.Client.Logistics.Histories.TransactionItem @this, Unit unitVar) {
      // Starting from zero means the first fold reduces to the constant plus the first field's
      // hash.
      int hash = 0;
      {
        // Each step computes constant + fieldHash + (hash << 6) + (hash >> 2), so earlier fields
        // are smeared into later ones. For example, with hash 100 and a field hash of 7: 6400 + 25
        // + 7 = 6432, giving -1640525095. Overflow wraps in the default unchecked context, and >>
        // on a negative int keeps the sign.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.addressNavigation) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.commissionNavigation) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.totalPriceValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.priceValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.dateEndValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.dateStartValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.stateValue) + ((hash << 6) + (hash >> 2)));
        // A null string contributes 0 here, and a second null string also compares equal in
        // string.Equals, so the two rules agree.
        hash = -1640531527 + ((object)@this.userNameValue != null ? ((object)@this.userNameValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + ((object)@this.textValue != null ? ((object)@this.textValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.debitAmount) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.valueAmount) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.actionTypeNrValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.accountNrFromValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.accountNrToValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.partInfo) + ((hash << 6) + (hash >> 2)));
        // partIdValue is added as its own value rather than hashed, matching the plain == test
        // used for it in both equality methods.
        hash = -1640531527 + (@this.partIdValue + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.tidValue) + ((hash << 6) + (hash >> 2)));
        // nrValue is folded last, so it gets the least mixing before the result is returned.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.nrValue) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
    }

    /// <summary>
    /// These are the second half of the comparer-based field checks, split off from
    /// TransactionItemComparerEquals. nrValue is compared there, before these fields.
    /// </summary>
    internal static bool TransactionItemFieldsEqual(LanriNor.Client.Logistics.Histories.TransactionItem @this,
        LanriNor.Client.Logistics.Histories.TransactionItem obj, IEqualityComparer comp,
        Unit unitVar) {
      // Static string.Equals is ordinal and null-tolerant: two nulls are equal, and one null
      // against a non-null string is not. The chain stops at the first differing field, so
      // addressNavigation is compared only when every earlier field already matched.
      return string.Equals(@this.textValue, obj.textValue)
          && string.Equals(@this.userNameValue, obj.userNameValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.stateValue, obj.stateValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dateStartValue, obj.dateStartValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.dateEndValue, obj.dateEndValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.priceValue, obj.priceValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.totalPriceValue, obj.totalPriceValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.commissionNavigation, obj.commissionNavigation)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.addressNavigation, obj.addressNavigation);
    }

    /// <summary>
    /// Comparer-based equality for TransactionItem. Both arguments are read directly, so neither
    /// may be null. The same comp flows into the nested record comparisons and into
    /// TransactionItemFieldsEqual, so one comparer governs the whole object graph.
    /// </summary>
    internal static bool TransactionItemComparerEquals(LanriNor.Client.Logistics.Histories.TransactionItem @this,
      LanriNor.Client.Logistics.Histories.TransactionItem obj, IEqualityComparer comp, Unit unitVar) {
      // The key-like fields come first, so a differing nrValue ends the check before any nested
      // partInfo comparison or string comparison runs. The final call passes null for the Unit
      // argument.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.nrValue, obj.nrValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.tidValue, obj.tidValue)
          && @this.partIdValue == obj.partIdValue
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.partInfo, obj.partInfo)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.accountNrToValue, obj.accountNrToValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.accountNrFromValue, obj.accountNrFromValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.actionTypeNrValue, obj.actionTypeNrValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.valueAmount, obj.valueAmount)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.debitAmount, obj.debitAmount)
          && TransactionItemFieldsEqual(@this, obj, comp, null);
    }

    /// <summary>
    /// Hashes PartInfo with the same fold as GetTransactionItemHash, visiting fields from
    /// wearPartValue up to idValue. This is the reverse of the order used in
    /// PartInfoComparerEquals.
    /// </summary>
    internal static int GetPartInfoHash(IEqualityComparer comp, LanriNor.Client.Logistics.Histories.PartInfo @this,
        Unit unitVar) {
      int hash = 0;
      {
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.wearPartValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.cutterValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.uactivValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.umdateValue) + ((hash << 6) + (hash >> 2)));
        // descriptValue, uidValue and midValue are strings hashed without comp, matching the
        // string.Equals checks used for them in both equality methods.
        hash = -1640531527 + ((object)@this.descriptValue != null ? ((object)@this.descriptValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + ((object)@this.uidValue != null ? ((object)@this.uidValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + ((object)@this.midValue != null ? ((object)@this.midValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.unrValue) + ((hash << 6) + (hash >> 2)));
        // idValue is folded last, mirroring its position as the first field checked in
        // PartInfoComparerEquals.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.idValue) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
    }

    internal static bool PartInfoComparerEquals(LanriNor.Client.Logistics.Histories.PartInfo @this,
        LanriNor.Client.Logistics.Histories.PartInfo obj, IEqualityComparer comp, Unit unitVar) {
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.idValue, obj.idValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.unrValue, obj.unrValue)
          && string.Equals(@this.midValue, obj.midValue)
          && string.Equals(@this.uidValue, obj.uidValue)
          && string.Equals(@this.descriptValue, obj.descriptValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.umdateValue, obj.umdateValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.uactivValue, obj.uactivValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.cutterValue, obj.cutterValue)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.wearPartValue, obj.wearPartValue);
    }

    /// <summary>
    /// Mixes CommissionNrNavigation's six fields the same way, with textValue, subjectValue and
    /// captionValue hashed as strings, where null gives 0. No matching equality method appears
    /// here, so any field changed here must also be kept consistent with whatever comparison that
    /// record uses.
    /// </summary>
    internal static int GetCommissionNavigationHash(IEqualityComparer comp, LanriNor.Client.Logistics.Histories.CommissionNrNavigation @this,
        Unit unitVar) {
      int hash = 0;
      {
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.dateEndValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.dateStartValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((object)@this.textValue != null ? ((object)@this.textValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + ((object)@this.subjectValue != null ? ((object)@this.subjectValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        hash = -1640531527 + ((object)@this.captionValue != null ? ((object)@this.captionValue).GetHashCode() :
          0) + ((hash << 6) + (hash >> 2));
        // nrValue again comes last in the fold.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp,
              @this.nrValue) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
    }

    /// <summary>
    /// This is ER-semantics equality with no comparer. Under ER semantics a NaN float field equals
    /// itself, so an item with NaN amounts still equals its own copy. This version checks the same
    /// fields as TransactionItemComparerEquals.
    /// </summary>
    internal static bool TransactionItemEquals(LanriNor.Client.Logistics.Histories.TransactionItem @this,
      LanriNor.Client.Logistics.Histories.TransactionItem obj, Unit unitVar) {
      // The checks run in a different order from TransactionItemComparerEquals, starting with
      // debitAmount. Because every term is joined with &&, only the point where a mismatch stops
      // the chain differs, not the result. obj is dereferenced without a null test.
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.debitAmount, obj.debitAmount)
          && string.Equals(@this.textValue, obj.textValue)
          && string.Equals(@this.userNameValue, obj.userNameValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.stateValue, obj.stateValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dateStartValue, obj.dateStartValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.dateEndValue, obj.dateEndValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.priceValue, obj.priceValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.totalPriceValue, obj.totalPriceValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.commissionNavigation, obj.commissionNavigation)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.addressNavigation, obj.addressNavigation)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.valueAmount, obj.valueAmount)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.actionTypeNrValue, obj.actionTypeNrValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.accountNrFromValue, obj.accountNrFromValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.accountNrToValue, obj.accountNrToValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.partInfo, obj.partInfo)
          && @this.partIdValue == obj.partIdValue
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.tidValue, obj.tidValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.nrValue, obj.nrValue);
    }

    internal static bool PartInfoEquals(LanriNor.Client.Logistics.Histories.PartInfo @this,
        LanriNor.Client.Logistics.Histories.PartInfo obj, Unit unitVar) {
      return obj != null
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.idValue, obj.idValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.unrValue, obj.unrValue)
          && string.Equals(@this.midValue, obj.midValue)
          && string.Equals(@this.uidValue, obj.uidValue)
          && string.Equals(@this.descriptValue, obj.descriptValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.umdateValue, obj.umdateValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.uactivValue, obj.uactivValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.cutterValue, obj.cutterValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.wearPartValue, obj.wearPartValue);
    }
  }
}
