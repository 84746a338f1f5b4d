/*
 * Defines ordering, hashing and equality routines for four record types: locations, tool
 * duplicates, jobs and location places. It also holds a read-only table that maps JTNrEnum values
 * to integer lists. Each type has a shallow comparison over part of its fields and a deep
 * comparison, which first checks the identifying fields and hands ties to the shallow one. Both
 * exist in two forms: one uses the default F# generic comparer and the other a caller-supplied
 * IComparer, which only reaches the option-typed fields and NaN doubles. Hash functions fold
 * fields one at a time into a running int, and equality comes in a comparer-taking form and an ER
 * value form. None of the methods reads or writes static state, so each result depends only on its
 * arguments.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Share.Process;

namespace Comparers {
    /// <summary>
    /// Every method here reads only the fields of the records passed in, plus the comparer where
    /// one is given. Methods with a trailing Unit parameter are called internally with null, and
    /// that argument is never read.
    /// </summary>
    internal static class RecordComparers {
        /// <summary>
        /// Read-only map from five JTNrEnum values to ascending int lists that start at 0 and end
        /// at 80. For example, easy maps to 0, 10, 50, 70, 80, and full holds every multiple of ten
        /// from 0 to 80. Each inner list is built from nested Cons cells, so it reads left to right
        /// in the order written. Each key appears once, so OfList keeping the last duplicate never
        /// comes into play. Looking up an unlisted JTNrEnum through the map indexer throws
        /// KeyNotFoundException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpMap<JTNrEnum, FSharpList<int>> StepOffsetsByKind = MapModule.OfList<JTNrEnum, FSharpList<int>>(
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Cons(new Tuple<JTNrEnum, FSharpList<int>>(JTNrEnum.easy, FSharpList<int>.Cons(0, FSharpList<int>.Cons(10, FSharpList<int>.Cons(50, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty)))))),
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Cons(new Tuple<JTNrEnum, FSharpList<int>>(JTNrEnum.brutto, FSharpList<int>.Cons(0, FSharpList<int>.Cons(10, FSharpList<int>.Cons(30, FSharpList<int>.Cons(40, FSharpList<int>.Cons(50, FSharpList<int>.Cons(60, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty))))))))),
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Cons(new Tuple<JTNrEnum, FSharpList<int>>(JTNrEnum.netto, FSharpList<int>.Cons(0, FSharpList<int>.Cons(10, FSharpList<int>.Cons(30, FSharpList<int>.Cons(40, FSharpList<int>.Cons(50, FSharpList<int>.Cons(60, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty))))))))),
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Cons(new Tuple<JTNrEnum, FSharpList<int>>(JTNrEnum.full, FSharpList<int>.Cons(0, FSharpList<int>.Cons(10, FSharpList<int>.Cons(20, FSharpList<int>.Cons(30, FSharpList<int>.Cons(40, FSharpList<int>.Cons(50, FSharpList<int>.Cons(60, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty)))))))))),
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Cons(new Tuple<JTNrEnum, FSharpList<int>>(JTNrEnum.toolsite, FSharpList<int>.Cons(0, FSharpList<int>.Cons(10, FSharpList<int>.Cons(40, FSharpList<int>.Cons(60, FSharpList<int>.Cons(70, FSharpList<int>.Cons(80, FSharpList<int>.Empty))))))),
            FSharpList<Tuple<JTNrEnum, FSharpList<int>>>.Empty))))));

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int LastValue;

        /// <summary>
        /// Shallow location order: LocationTypeIdValue first, then the optional AccountNr,
        /// ToolCrib, StorageLocation and ToolCart ids, returning the first nonzero result.
        /// LocationIdValue, UpLocationIdValue, NameValue and AddressValue are not consulted here.
        /// Two distinct locations with the same type and ids therefore compare as 0 unless
        /// CompareLocationDeep is used.
        /// </summary>
        internal static int CompareLocation(LocationCuo left, LocationCuo right, Unit unitVar) {
            var result = left.LocationTypeIdValue.CompareTo(right.LocationTypeIdValue);
            if (result != 0) {
                return result;
            }
            // Option comparison through the default generic comparer puts None before any Some. A
            // location without an account number sorts ahead of one with any number, and two Some
            // values compare by their int.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.AccountNrValue, right.AccountNrValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.ToolCribIdValue, right.ToolCribIdValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.StorageLocationIdValue, right.StorageLocationIdValue);
            if (result != 0) {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.ToolCartIdValue, right.ToolCartIdValue);
        }
        /// <summary>
        /// Full location order: LocationIdValue, UpLocationIdValue, NameValue and AddressValue are
        /// compared first. Only when all four tie does control pass to CompareLocation for the
        /// remaining five fields. Example: ids 3 and 5 return a negative result at once; equal ids
        /// and parents with names "A" and "B" return negative from the ordinal name step.
        /// </summary>
        internal static int CompareLocationDeep(LocationCuo left, LocationCuo right, Unit unitVar) {
            var result = left.LocationIdValue.CompareTo(right.LocationIdValue);
            if (result != 0) {
                return result;
            }
            result = left.UpLocationIdValue.CompareTo(right.UpLocationIdValue);
            if (result != 0) {
                return result;
            }
            // Ordinal comparison works on UTF-16 code units, so it ignores culture and is
            // case-sensitive ("Z" sorts before "a"). A null name sorts before any non-null name,
            // and two nulls tie.
            result = string.CompareOrdinal(left.NameValue, right.NameValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, left.AddressValue, right.AddressValue);
            if (result != 0) {
                return result;
            }
            // Reached only when the four identity fields tie, so the deep order is a strict
            // extension of the shallow one.
            return CompareLocation(left, right, null);
        }
        /// <summary>
        /// Same field order as CompareLocation, but comp is applied to the four option fields.
        /// LocationTypeIdValue still uses int.CompareTo, so the comparer cannot change how that
        /// first key orders. Adding a field to one variant without the other makes sorting with and
        /// without a comparer disagree.
        /// </summary>
        internal static int CompareLocationWithComparer(IComparer comp, LocationCuo left, LocationCuo right, Unit unitVar) {
            var result = left.LocationTypeIdValue.CompareTo(right.LocationTypeIdValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.AccountNrValue, right.AccountNrValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.ToolCribIdValue, right.ToolCribIdValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.StorageLocationIdValue, right.StorageLocationIdValue);
            if (result != 0) {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.ToolCartIdValue, right.ToolCartIdValue);
        }
        /// <summary>
        /// Comparer-taking counterpart of CompareLocationDeep. comp reaches only the AddressValue
        /// comparison and the delegated CompareLocationWithComparer; ids and name keep fixed int
        /// and ordinal comparison.
        /// </summary>
        internal static int CompareLocationDeepWithComparer(IComparer comp, LocationCuo left, LocationCuo right, Unit unitVar) {
            var result = left.LocationIdValue.CompareTo(right.LocationIdValue);
            if (result != 0) {
                return result;
            }
            result = left.UpLocationIdValue.CompareTo(right.UpLocationIdValue);
            if (result != 0) {
                return result;
            }
            result = string.CompareOrdinal(left.NameValue, right.NameValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, left.AddressValue, right.AddressValue);
            if (result != 0) {
                return result;
            }
            return CompareLocationWithComparer(comp, left, right, null);
        }
        /// <summary>
        /// Folds nine fields into one int, starting from 0 and taking them in reverse of the deep
        /// comparison order (ToolCart first, LocationId last). Each step adds the field hash to the
        /// running value shifted left by 6 plus shifted right by 2, then adds a fixed constant.
        /// Intermediate values exceed the int range and wrap. Reordering the lines changes the hash
        /// of most records.
        /// </summary>
        internal static int HashLocation(IEqualityComparer comp, LocationCuo value, Unit unitVar) {
            var num = 0;
            // With num at 0 the shift terms vanish, so this first step yields the constant plus
            // the ToolCart hash. For a running value of 64, a later step adds (64 << 6) + (64 >>
            // 2) = 4096 + 16 = 4112 before the next field hash and the constant.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.ToolCartIdValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.StorageLocationIdValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.ToolCribIdValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.AccountNrValue) + ((num << 6) + (num >> 2)));
            // Plain int fields contribute their own value as their hash, without going through
            // comp.
            num = -1640531527 + (value.LocationTypeIdValue + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.AddressValue) + ((num << 6) + (num >> 2)));
            // A null name contributes 0 instead of calling GetHashCode, which would throw on null.
            num = -1640531527 + ((value.NameValue != null ? value.NameValue.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.UpLocationIdValue + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.LocationIdValue + ((num << 6) + (num >> 2)));
            return num;
        }
        /// <summary>
        /// Covers the same nine fields that HashLocation mixes, checked identity first, with
        /// &amp;&amp; stopping at the first mismatch. comp is used only for the option fields, and
        /// neither argument is null-checked.
        /// </summary>
        internal static bool LocationEqualsWithComparer(LocationCuo left, LocationCuo right, IEqualityComparer comp, Unit unitVar) {
            return left.LocationIdValue == right.LocationIdValue
                && left.UpLocationIdValue == right.UpLocationIdValue
                && string.Equals(left.NameValue, right.NameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, left.AddressValue, right.AddressValue)
                && left.LocationTypeIdValue == right.LocationTypeIdValue
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.AccountNrValue, right.AccountNrValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.ToolCribIdValue, right.ToolCribIdValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.StorageLocationIdValue, right.StorageLocationIdValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.ToolCartIdValue, right.ToolCartIdValue);
        }
        /// <summary>
        /// Value equality using F# ER semantics for the option fields. A null obj yields false,
        /// while a null left throws NullReferenceException on the first field access.
        /// </summary>
        internal static bool LocationValueEquals(LocationCuo left, LocationCuo obj, Unit unitVar) {
            if (obj == null) {
                return false;
            }
            return left.LocationIdValue == obj.LocationIdValue
                && left.UpLocationIdValue == obj.UpLocationIdValue
                && string.Equals(left.NameValue, obj.NameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(left.AddressValue, obj.AddressValue)
                && left.LocationTypeIdValue == obj.LocationTypeIdValue
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.AccountNrValue, obj.AccountNrValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.ToolCribIdValue, obj.ToolCribIdValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.StorageLocationIdValue, obj.StorageLocationIdValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.ToolCartIdValue, obj.ToolCartIdValue);
        }
        /// <summary>
        /// Shallow tool-duplicate order over five option fields: HowText, DefPlaceValue,
        /// CurPlaceValue, CurLocValue, then UniqueTextValue. None sorts before Some, and Some
        /// strings compare ordinally under the default generic comparer.
        /// </summary>
        internal static int CompareToolDuplo(ToolDuploCuo left, ToolDuploCuo right, Unit unitVar) {
            var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, left.HowText, right.HowText);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.DefPlaceValue, right.DefPlaceValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.CurPlaceValue, right.CurPlaceValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.CurLocValue, right.CurLocValue);
            if (result != 0) {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, left.UniqueTextValue, right.UniqueTextValue);
        }
        /// <summary>
        /// Deep order compares DuploNumber, then KindCode, then LifeValue, and only when all three
        /// tie falls back to CompareToolDuplo. ToolNumber and RecordId take no part in this
        /// ordering.
        /// </summary>
        internal static int CompareToolDuploDeep(ToolDuploCuo left, ToolDuploCuo right, Unit unitVar) {
            var result = left.DuploNumber.CompareTo(right.DuploNumber);
            if (result != 0) {
                return result;
            }
            result = left.KindCode.CompareTo(right.KindCode);
            if (result != 0) {
                return result;
            }
            // The three explicit tests settle every pair of ordinary doubles. The final branch is
            // reached only when at least one value is NaN, since every comparison with NaN is
            // false. Example: 2.5 against 4.0 gives -1 from the first test, while NaN against 4.0
            // fails all three and goes to the generic comparer, which decides where NaN sorts.
            var leftLife = left.LifeValue;
            var rightLife = right.LifeValue;
            if (leftLife < rightLife) {
                result = -1;
            }
            else if (leftLife > rightLife) {
                result = 1;
            }
            else if (leftLife == rightLife) {
                result = 0;
            }
            else {
                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(LanguagePrimitives.GenericComparer, leftLife, rightLife);
            }
            if (result != 0) {
                return result;
            }
            return CompareToolDuplo(left, right, null);
        }
        /// <summary>
        /// Same five-field order as CompareToolDuplo, with comp applied to every field because all
        /// of them are options.
        /// </summary>
        internal static int CompareToolDuploWithComparer(IComparer comp, ToolDuploCuo left, ToolDuploCuo right, Unit unitVar) {
            var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, left.HowText, right.HowText);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.DefPlaceValue, right.DefPlaceValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.CurPlaceValue, right.CurPlaceValue);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.CurLocValue, right.CurLocValue);
            if (result != 0) {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, left.UniqueTextValue, right.UniqueTextValue);
        }
        /// <summary>
        /// Comparer-taking counterpart of CompareToolDuploDeep. DuploNumber and KindCode keep
        /// int.CompareTo, and comp reaches only NaN lives and the delegated option fields.
        /// </summary>
        internal static int CompareToolDuploDeepWithComparer(IComparer comp, ToolDuploCuo left, ToolDuploCuo right, Unit unitVar) {
            var result = left.DuploNumber.CompareTo(right.DuploNumber);
            if (result != 0) {
                return result;
            }
            result = left.KindCode.CompareTo(right.KindCode);
            if (result != 0) {
                return result;
            }
            var leftLife = left.LifeValue;
            var rightLife = right.LifeValue;
            if (leftLife < rightLife) {
                result = -1;
            }
            else if (leftLife > rightLife) {
                result = 1;
            }
            else if (leftLife == rightLife) {
                result = 0;
            }
            else {
                // NaN placement here follows the caller's comparer, so this method and
                // CompareToolDuploDeep can differ only for NaN lives and the option fields.
                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, leftLife, rightLife);
            }
            if (result != 0) {
                return result;
            }
            return CompareToolDuploWithComparer(comp, left, right, null);
        }
        /// <summary>
        /// Mixes ten fields, from UniqueTextValue through RecordId, with the same fold step as
        /// HashLocation. LifeValue and the option fields are hashed through comp, while KindCode,
        /// DuploNumber, ToolNumber and RecordId add their raw int values.
        /// </summary>
        internal static int HashToolDuplo(IEqualityComparer comp, ToolDuploCuo value, Unit unitVar) {
            var num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.UniqueTextValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.CurLocValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.CurPlaceValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.DefPlaceValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.HowText) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, value.LifeValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.KindCode + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.DuploNumber + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.ToolNumber + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.RecordId + ((num << 6) + (num >> 2)));
            return num;
        }
        /// <summary>
        /// Compares ToolNumber, DuploNumber, KindCode, LifeValue and five option fields, using comp
        /// for the options. LifeValue uses the double == operator, so two NaN lives count as
        /// unequal here whatever comp is.
        /// </summary>
        internal static bool ToolDuploEqualsWithComparer(ToolDuploCuo left, ToolDuploCuo right, IEqualityComparer comp, Unit unitVar) {
            return left.ToolNumber == right.ToolNumber
                && left.DuploNumber == right.DuploNumber
                && left.KindCode == right.KindCode
                && left.LifeValue == right.LifeValue
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, left.HowText, right.HowText)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.DefPlaceValue, right.DefPlaceValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.CurPlaceValue, right.CurPlaceValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.CurLocValue, right.CurLocValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, left.UniqueTextValue, right.UniqueTextValue);
        }
        /// <summary>
        /// Cheap int checks on DuploNumber and KindCode run first and return early on a mismatch.
        /// LifeValue is checked next, then the five option fields with F# ER equality. obj is not
        /// null-checked.
        /// </summary>
        internal static bool ToolDuploValueEquals(ToolDuploCuo left, ToolDuploCuo obj, Unit unitVar) {
            if (left.DuploNumber != obj.DuploNumber || left.KindCode != obj.KindCode) {
                return false;
            }
            var leftLife = left.LifeValue;
            var rightLife = obj.LifeValue;
            // Two NaNs count as equal here, unlike plain ==, so a record whose LifeValue is NaN
            // still equals itself. Example: 1.0 and 1.0 match through ==, and NaN and NaN through
            // the IsNaN pair.
            var lifeEqual = leftLife == rightLife || (double.IsNaN(leftLife) && double.IsNaN(rightLife));
            return lifeEqual
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(left.HowText, obj.HowText)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.DefPlaceValue, obj.DefPlaceValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.CurPlaceValue, obj.CurPlaceValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.CurLocValue, obj.CurLocValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(left.UniqueTextValue, obj.UniqueTextValue);
        }
        /// <summary>
        /// Shallow job order: toolCartKey and folderNumber (None before Some), then toolListNumber,
        /// then preparationDate and completionDate. orderNumber and jobId are not part of any job
        /// ordering here.
        /// </summary>
        internal static int CompareJob(JobCuo left, JobCuo right, Unit unitVar) {
            var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.toolCartKey, right.toolCartKey);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, left.folderNumber, right.folderNumber);
            if (result != 0) {
                return result;
            }
            result = left.toolListNumber.CompareTo(right.toolListNumber);
            if (result != 0) {
                return result;
            }
            // DateTime.Compare looks only at ticks, so two dates with equal ticks but different
            // Kind tie.
            result = DateTime.Compare(left.preparationDate, right.preparationDate);
            if (result != 0) {
                return result;
            }
            return DateTime.Compare(left.completionDate, right.completionDate);
        }
        /// <summary>
        /// Deep job order checks statusCode, quantity, remark and machineLocationId before
        /// delegating to CompareJob. Example: equal status codes with quantities 3 and 5 return
        /// negative without looking at remark.
        /// </summary>
        internal static int CompareJobDeep(JobCuo left, JobCuo right, Unit unitVar) {
            var result = left.statusCode.CompareTo(right.statusCode);
            if (result != 0) {
                return result;
            }
            result = left.quantity.CompareTo(right.quantity);
            if (result != 0) {
                return result;
            }
            // remark is an optional string, so a job with no remark sorts before any job that has
            // one.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, left.remark, right.remark);
            if (result != 0) {
                return result;
            }
            result = left.machineLocationId.CompareTo(right.machineLocationId);
            if (result != 0) {
                return result;
            }
            return CompareJob(left, right, null);
        }
        /// <summary>
        /// Mirrors CompareJob, but comp reaches only toolCartKey and folderNumber. toolListNumber
        /// and both dates use fixed int and DateTime comparison.
        /// </summary>
        internal static int CompareJobWithComparer(IComparer comp, JobCuo left, JobCuo right, Unit unitVar) {
            var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.toolCartKey, right.toolCartKey);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, left.folderNumber, right.folderNumber);
            if (result != 0) {
                return result;
            }
            result = left.toolListNumber.CompareTo(right.toolListNumber);
            if (result != 0) {
                return result;
            }
            result = DateTime.Compare(left.preparationDate, right.preparationDate);
            if (result != 0) {
                return result;
            }
            return DateTime.Compare(left.completionDate, right.completionDate);
        }
        /// <summary>
        /// Comparer-taking counterpart of CompareJobDeep. comp applies to remark here and to the
        /// option fields in the delegated shallow comparison.
        /// </summary>
        internal static int CompareJobDeepWithComparer(IComparer comp, JobCuo left, JobCuo right, Unit unitVar) {
            var result = left.statusCode.CompareTo(right.statusCode);
            if (result != 0) {
                return result;
            }
            result = left.quantity.CompareTo(right.quantity);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, left.remark, right.remark);
            if (result != 0) {
                return result;
            }
            result = left.machineLocationId.CompareTo(right.machineLocationId);
            if (result != 0) {
                return result;
            }
            return CompareJobWithComparer(comp, left, right, null);
        }
        /// <summary>
        /// Mixes eleven fields, from completionDate through jobId, using the same fold step as the
        /// other hashes. DateTime and option values go through comp, and int fields add their raw
        /// values.
        /// </summary>
        internal static int HashJob(IEqualityComparer comp, JobCuo value, Unit unitVar) {
            var num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, value.completionDate) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, value.preparationDate) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.toolListNumber + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.folderNumber) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, value.toolCartKey) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.machineLocationId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.remark) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.quantity + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.statusCode + ((num << 6) + (num >> 2)));
            // A null orderNumber contributes 0, so jobs with no order number still hash without
            // throwing.
            num = -1640531527 + ((value.orderNumber != null ? value.orderNumber.GetHashCode() : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.jobId + ((num << 6) + (num >> 2)));
            return num;
        }
        /// <summary>
        /// Compares nine fields through comp for options, with dates compared by ticks. orderNumber
        /// is not compared here, while JobValueEquals does check it.
        /// </summary>
        internal static bool JobEqualsWithComparer(JobCuo left, JobCuo right, IEqualityComparer comp, Unit unitVar) {
            return left.statusCode == right.statusCode
                && left.quantity == right.quantity
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, left.remark, right.remark)
                && left.machineLocationId == right.machineLocationId
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.toolCartKey, right.toolCartKey)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, left.folderNumber, right.folderNumber)
                && left.toolListNumber == right.toolListNumber
                && DateTime.Equals(left.preparationDate, right.preparationDate)
                && DateTime.Equals(left.completionDate, right.completionDate);
        }
        /// <summary>
        /// Starts with orderNumber through static string.Equals, which accepts null on either side
        /// and treats two nulls as equal. The remaining checks use F# ER equality for options, and
        /// obj itself must be non-null.
        /// </summary>
        internal static bool JobValueEquals(JobCuo left, JobCuo obj, Unit unitVar) {
            return string.Equals(left.orderNumber, obj.orderNumber)
                && left.statusCode == obj.statusCode
                && left.quantity == obj.quantity
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(left.remark, obj.remark)
                && left.machineLocationId == obj.machineLocationId
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.toolCartKey, obj.toolCartKey)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(left.folderNumber, obj.folderNumber)
                && left.toolListNumber == obj.toolListNumber
                && DateTime.Equals(left.preparationDate, obj.preparationDate)
                && DateTime.Equals(left.completionDate, obj.completionDate);
        }
        /// <summary>
        /// Second half of the location-place order. n carries the dimension2 result from the deep
        /// comparison: a positive n is returned unchanged, and zero or a negative value lets
        /// comparison continue. The remaining keys are dimension3, placeName, defaultToolId and
        /// defaultDuploNumber, in that order.
        /// </summary>
        internal static int CompareLocationPlace(LocationPlaceCuo left, LocationPlaceCuo right, int n, Unit unitVar) {
            if (n > 0) {
                return n;
            }
            var result = left.dimension3.CompareTo(right.dimension3);
            if (result != 0) {
                return result;
            }
            // placeName is optional, so None sorts before any named place, and two names compare
            // ordinally.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, left.placeName, right.placeName);
            if (result != 0) {
                return result;
            }
            result = left.defaultToolId.CompareTo(right.defaultToolId);
            if (result != 0) {
                return result;
            }
            return left.defaultDuploNumber.CompareTo(right.defaultDuploNumber);
        }
        /// <summary>
        /// Deep location-place order compares placeId, locationKey and dimension1, returning on the
        /// first difference, and then dimension2. The dimension2 result is split between this
        /// method and CompareLocationPlace.
        /// </summary>
        internal static int CompareLocationPlaceDeep(LocationPlaceCuo left, LocationPlaceCuo right, Unit unitVar) {
            var result = left.placeId.CompareTo(right.placeId);
            if (result != 0) {
                return result;
            }
            result = left.locationKey.CompareTo(right.locationKey);
            if (result != 0) {
                return result;
            }
            result = left.dimension1.CompareTo(right.dimension1);
            if (result != 0) {
                return result;
            }
            result = left.dimension2.CompareTo(right.dimension2);
            // Only a negative dimension2 result returns here; zero or positive is forwarded as n.
            // Example: dimension2 values 7 and 3 give 1, which CompareLocationPlace returns
            // unchanged. Values 3 and 3 give 0, so comparison moves on to dimension3.
            if (result < 0) {
                return result;
            }
            return CompareLocationPlace(left, right, result, null);
        }
        /// <summary>
        /// Same handling of n as CompareLocationPlace; comp is used only for the placeName option.
        /// </summary>
        internal static int CompareLocationPlaceWithComparer(IComparer comp, LocationPlaceCuo left, LocationPlaceCuo right, int n, Unit unitVar) {
            if (n > 0) {
                return n;
            }
            var result = left.dimension3.CompareTo(right.dimension3);
            if (result != 0) {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, left.placeName, right.placeName);
            if (result != 0) {
                return result;
            }
            result = left.defaultToolId.CompareTo(right.defaultToolId);
            if (result != 0) {
                return result;
            }
            return left.defaultDuploNumber.CompareTo(right.defaultDuploNumber);
        }
        /// <summary>
        /// Comparer-taking counterpart of CompareLocationPlaceDeep, with the same split of the
        /// dimension2 result.
        /// </summary>
        internal static int CompareLocationPlaceDeepWithComparer(IComparer comp, LocationPlaceCuo left, LocationPlaceCuo right, Unit unitVar) {
            var result = left.placeId.CompareTo(right.placeId);
            if (result != 0) {
                return result;
            }
            result = left.locationKey.CompareTo(right.locationKey);
            if (result != 0) {
                return result;
            }
            result = left.dimension1.CompareTo(right.dimension1);
            if (result != 0) {
                return result;
            }
            result = left.dimension2.CompareTo(right.dimension2);
            if (result < 0) {
                return result;
            }
            // A zero or positive dimension2 result is forwarded, and the callee either returns it
            // or continues with the later keys.
            return CompareLocationPlaceWithComparer(comp, left, right, result, null);
        }
        /// <summary>
        /// Mixes eight fields, from defaultDuploNumber through placeId, using the same fold step as
        /// the other hashes. Only placeName goes through comp; the seven int fields add their raw
        /// values.
        /// </summary>
        internal static int HashLocationPlace(IEqualityComparer comp, LocationPlaceCuo value, Unit unitVar) {
            var num = 0;
            num = -1640531527 + (value.defaultDuploNumber + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.defaultToolId + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, value.placeName) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.dimension3 + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.dimension2 + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.dimension1 + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.locationKey + ((num << 6) + (num >> 2)));
            num = -1640531527 + (value.placeId + ((num << 6) + (num >> 2)));
            return num;
        }
        /// <summary>
        /// Returns false for a null obj and otherwise compares the same eight fields that
        /// HashLocationPlace mixes. comp is used only for placeName, and the seven int fields
        /// compare with ==.
        /// </summary>
        internal static bool LocationPlaceEqualsWithComparer(LocationPlaceCuo left, LocationPlaceCuo obj, IEqualityComparer comp, Unit unitVar) {
            if (obj == null) {
                return false;
            }
            return left.placeId == obj.placeId
                && left.locationKey == obj.locationKey
                && left.dimension1 == obj.dimension1
                && left.dimension2 == obj.dimension2
                && left.dimension3 == obj.dimension3
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, left.placeName, obj.placeName)
                && left.defaultToolId == obj.defaultToolId
                && left.defaultDuploNumber == obj.defaultDuploNumber;
        }
    }
}
