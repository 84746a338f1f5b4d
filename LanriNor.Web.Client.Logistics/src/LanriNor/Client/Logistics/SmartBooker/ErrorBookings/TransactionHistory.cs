/*
 * Immutable F#-style records for the error-bookings view: a history row, its part, the pair of
 * both, an id-only brief and the paging filter. Equality compares field by field. Hashing mixes
 * fields in reverse declaration order with a constant and shifts. TransactionHistory and PartInfo
 * sort through App.Ordering.BookingComparers, while HistoryWithPart sorts by its history first and
 * its part second. The brief and the filter implement only equality, so they can be keys but
 * cannot be sorted.
 */
using System;
using System.Collections;
using System.Diagnostics;
using LanriNor.Share.Logistics;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker.ErrorBookings;

using CostCenter = LanriNor.Share.Logistics.CostCenter;

/// <summary>
/// One booking of the transaction history as the error-bookings view reads it: its transaction id,
/// the part and quantity, the cost centres it went from and to, and when it started. Ordering is
/// App.Ordering.BookingComparers' (part, quantity, to, from, start).
/// </summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TransactionHistory : IEquatable<TransactionHistory>, IStructuralEquatable, IComparable<TransactionHistory>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int transactionId;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int partId;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int quantity;
  /// <summary>
  /// A None option is held as null. The equality below still treats two Nones as equal.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<CostCenter> accountToCostCenter;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<CostCenter> accountFromCostCenter;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<DateTime> dateStart;

  /// <summary>
  /// The mapping index fixes the field order for F# reflection and for the %+A printing.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)] public int TransactionId => transactionId;
  [CompilationMapping(SourceConstructFlags.Field, 1)] public int PartId => partId;
  [CompilationMapping(SourceConstructFlags.Field, 2)] public int Quantity => quantity;
  [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<CostCenter> AccountToCostCenter => accountToCostCenter;
  [CompilationMapping(SourceConstructFlags.Field, 4)] public FSharpOption<CostCenter> AccountFromCostCenter => accountFromCostCenter;
  [CompilationMapping(SourceConstructFlags.Field, 5)] public FSharpOption<DateTime> DateStart => dateStart;

  /// <summary>
  /// Takes the values as given without any checks; None options arrive as null.
  /// </summary>
  public TransactionHistory(int transactionId, int partId, int quantity, FSharpOption<CostCenter> accountToCostCenter, FSharpOption<CostCenter> accountFromCostCenter, FSharpOption<DateTime> dateStart)
  {
    this.transactionId = transactionId;
    this.partId = partId;
    this.quantity = quantity;
    this.accountToCostCenter = accountToCostCenter;
    this.accountFromCostCenter = accountFromCostCenter;
    this.dateStart = dateStart;
  }

  /// <summary>
  /// %+A prints the record with its field names.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TransactionHistory, string>, Unit, string, string, TransactionHistory>("%+A")).Invoke(this);
  /// <summary>
  /// Any instance sorts after null.
  /// </summary>
  public int CompareTo(TransactionHistory obj) => obj == null ? 1 : App.Ordering.BookingComparers.CompareTransactionHistory(this, obj, null);
  /// <summary>
  /// Casts directly, so an object of another type throws InvalidCastException. A null passes the
  /// cast and yields 1.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((TransactionHistory)obj);
  /// <summary>
  /// Unlike the overload above, another type or null returns 1 instead of throwing.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) => obj is TransactionHistory other ? App.Ordering.BookingComparers.CompareTransactionHistoryWithComparer(comp, this, other, null) : 1;
  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    // The last field is mixed first and transactionId last. The shifts make swapping two field
    // values change the result. In the default unchecked context the sums wrap on overflow instead
    // of throwing.
    num = -1640531527 + (comp.GetHashCode(dateStart) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(accountFromCostCenter) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(accountToCostCenter) + (num << 6) + (num >> 2));
    num = -1640531527 + (quantity + (num << 6) + (num >> 2));
    num = -1640531527 + (partId + (num << 6) + (num >> 2));
    return -1640531527 + (transactionId + (num << 6) + (num >> 2));
  }
  /// <summary>
  /// The F# generic equality comparer hashes the options and the DateTime structurally.
  /// </summary>
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// The comp argument plays no part; equality is always the field-wise check below.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as TransactionHistory);
  /// <summary>
  /// The integer fields are compared first and the options only when all three ints match.
  /// </summary>
  public bool Equals(TransactionHistory obj) =>
    obj != null && transactionId == obj.transactionId && partId == obj.partId && quantity == obj.quantity
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(accountToCostCenter, obj.accountToCostCenter)
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(accountFromCostCenter, obj.accountFromCostCenter)
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(dateStart, obj.dateStart);
  public sealed override bool Equals(object obj) => Equals(obj as TransactionHistory);
}

/// <summary>
/// The part of a history row as the error-bookings table shows it. Ordering is
/// App.Ordering.BookingComparers' (id, uid, unit number, description, wear part).
/// </summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PartInfo : IEquatable<PartInfo>, IStructuralEquatable, IComparable<PartInfo>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int id;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> uid;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> unitNumber;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> descript;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int wearPart;

  [CompilationMapping(SourceConstructFlags.Field, 0)] public int Id => id;
  [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<string> Uid => uid;
  [CompilationMapping(SourceConstructFlags.Field, 2)] public FSharpOption<int> UnitNumber => unitNumber;
  [CompilationMapping(SourceConstructFlags.Field, 3)] public FSharpOption<string> Descript => descript;
  [CompilationMapping(SourceConstructFlags.Field, 4)] public int WearPart => wearPart;

  public PartInfo(int id, FSharpOption<string> uid, FSharpOption<int> unitNumber, FSharpOption<string> descript, int wearPart)
  {
    this.id = id;
    this.uid = uid;
    this.unitNumber = unitNumber;
    this.descript = descript;
    this.wearPart = wearPart;
  }

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PartInfo, string>, Unit, string, string, PartInfo>("%+A")).Invoke(this);
  /// <summary>
  /// Any instance sorts after null; otherwise the order comes from BookingComparers.
  /// </summary>
  public int CompareTo(PartInfo obj) => obj == null ? 1 : App.Ordering.BookingComparers.ComparePartInfo(this, obj, null);
  public int CompareTo(object obj) => CompareTo((PartInfo)obj);
  /// <summary>
  /// Another type or null gives 1 rather than an exception.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) => obj is PartInfo other ? App.Ordering.BookingComparers.ComparePartInfoWithComparer(comp, this, other, null) : 1;
  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    // Same reverse-order mixing as the history row, with id last. The option fields go through
    // comp.
    num = -1640531527 + (wearPart + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(descript) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(unitNumber) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(uid) + (num << 6) + (num >> 2));
    return -1640531527 + (id + (num << 6) + (num >> 2));
  }
  /// <summary>
  /// The default hash uses F# generic equality, so it agrees with Equals below.
  /// </summary>
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// comp is not consulted; equality is the field-wise one.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as PartInfo);
  public bool Equals(PartInfo obj) =>
    obj != null && id == obj.id && wearPart == obj.wearPart
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(uid, obj.uid)
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(unitNumber, obj.unitNumber)
    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(descript, obj.descript);
  public sealed override bool Equals(object obj) => Equals(obj as PartInfo);
}

/// <summary>A history row with its part, once the part has been looked up.</summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class HistoryWithPart : IEquatable<HistoryWithPart>, IStructuralEquatable, IComparable<HistoryWithPart>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TransactionHistory history;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<PartInfo> part;

  [CompilationMapping(SourceConstructFlags.Field, 0)] public TransactionHistory History => history;
  [CompilationMapping(SourceConstructFlags.Field, 1)] public FSharpOption<PartInfo> Part => part;

  public HistoryWithPart(TransactionHistory history, FSharpOption<PartInfo> part)
  {
    this.history = history;
    this.part = part;
  }

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<HistoryWithPart, string>, Unit, string, string, HistoryWithPart>("%+A")).Invoke(this);
  /// <summary>
  /// Goes through the F# generic comparer, so the typed and untyped comparisons agree.
  /// </summary>
  public int CompareTo(HistoryWithPart obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
  public int CompareTo(object obj) => CompareTo((HistoryWithPart)obj);
  public int CompareTo(object obj, IComparer comp)
  {
    // A null or another type sorts this instance after it.
    if (obj is not HistoryWithPart other) return 1;
    // The history decides first, using the same comparer.
    int result = history.CompareTo(other.history, comp);
    // Only on a tie does the part decide; as F# options compare, None sorts before Some.
    return result != 0 ? result : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, part, other.part);
  }
  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    // The part is mixed first and the history's own hash last, using the same comparer.
    num = -1640531527 + (comp.GetHashCode(part) + (num << 6) + (num >> 2));
    return -1640531527 + (history.GetHashCode(comp) + (num << 6) + (num >> 2));
  }
  public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as HistoryWithPart);
  /// <summary>
  /// Two rows are equal only when both the history and the part option match.
  /// </summary>
  public bool Equals(HistoryWithPart obj) =>
    obj != null && history.Equals(obj.history) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(part, obj.part);
  public sealed override bool Equals(object obj) => Equals(obj as HistoryWithPart);
}

/// <summary>
/// Transaction id of a booking whose analysis is cached (the id list is paged from the server).
/// </summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class TransactionHistoryBrief : IEquatable<TransactionHistoryBrief>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int transactionId;

  [CompilationMapping(SourceConstructFlags.Field, 0)] public int TransactionId => transactionId;

  /// <summary>
  /// Holds only the id, so equality and hashing rest on it alone.
  /// </summary>
  public TransactionHistoryBrief(int transactionId) => this.transactionId = transactionId;

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TransactionHistoryBrief, string>, Unit, string, string, TransactionHistoryBrief>("%+A")).Invoke(this);
  /// <summary>
  /// The id itself serves as the hash, which agrees with Equals comparing only the id.
  /// </summary>
  public sealed override int GetHashCode() => transactionId;
  public bool Equals(TransactionHistoryBrief obj) => obj != null && transactionId == obj.transactionId;
  public sealed override bool Equals(object obj) => Equals(obj as TransactionHistoryBrief);
}

/// <summary>Paging of the error-bookings table: current page, page size and the total row count.</summary>
[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ErrorBookingFilter : IEquatable<ErrorBookingFilter>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int page;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int pageSize;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int totalCount;

  [CompilationMapping(SourceConstructFlags.Field, 0)] public int Page => page;
  [CompilationMapping(SourceConstructFlags.Field, 1)] public int PageSize => pageSize;
  [CompilationMapping(SourceConstructFlags.Field, 2)] public int TotalCount => totalCount;

  /// <summary>
  /// No range checks: a zero page size or a negative page is kept as given.
  /// </summary>
  public ErrorBookingFilter(int page, int pageSize, int totalCount)
  {
    this.page = page;
    this.pageSize = pageSize;
    this.totalCount = totalCount;
  }

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ErrorBookingFilter, string>, Unit, string, string, ErrorBookingFilter>("%+A")).Invoke(this);
  /// <summary>
  /// HashCode.Combine is seeded per process, so these hashes must not be stored or compared across
  /// runs.
  /// </summary>
  public sealed override int GetHashCode() => HashCode.Combine(page, pageSize, totalCount);
  public bool Equals(ErrorBookingFilter obj) => obj != null && page == obj.page && pageSize == obj.pageSize && totalCount == obj.totalCount;
  public sealed override bool Equals(object obj) => Equals(obj as ErrorBookingFilter);
}
