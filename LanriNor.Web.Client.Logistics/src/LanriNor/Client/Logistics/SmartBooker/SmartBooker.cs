/*
 * Defines two immutable F# record types for the SmartBooker client. UserConfig holds optional
 * default cost centers and reason, a merge flag and a scale. Article describes a part with its
 * amount, availability and ordered count, plus optional site, assembly, tool list and job data.
 * Each record sets its fields once in the constructor and exposes them through read-only
 * properties. Equality, hashing and ordering are structural: UserConfig checks equality and hashes
 * inline but leaves ordering wholly to App.Ordering.RecordComparers, while Article compares Part,
 * Amount and Available itself and hands the remaining work to the same helper.
 */
namespace LanriNor.Client.Logistics.SmartBooker;

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class UserConfig : IEquatable<UserConfig>, IStructuralEquatable, IComparable<UserConfig>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> fromCostCenter;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> toCostCenter;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> reason;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal bool mergeParts;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int scale;

  /// <summary>
  /// The CompilationMapping indices 0 to 4 give each property's position in the F# record, matching
  /// the constructor's parameter order.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public FSharpOption<string> DefaultFromCostCenter => fromCostCenter;
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public FSharpOption<string> DefaultToCostCenter => toCostCenter;
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public FSharpOption<string> DefaultReason => reason;
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public bool MergeDuplicateParts => mergeParts;
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public int Scale => scale;

  /// <summary>
  /// DynamicDependency keeps every field and property of this type through trimming, so
  /// reflection-based code such as F# "%A" printing can still find them.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UserConfig))]
  public UserConfig(
    FSharpOption<string> defaultFromCostCenter,
    FSharpOption<string> defaultToCostCenter,
    FSharpOption<string> defaultReason,
    bool mergeDuplicateParts,
    int scale)
  {
    this.fromCostCenter = defaultFromCostCenter;
    this.toCostCenter = defaultToCostCenter;
    this.reason = defaultReason;
    this.mergeParts = mergeDuplicateParts;
    this.scale = scale;
  }

  /// <summary>
  /// Renders the record with F# structured printing using the "%+A" format.
  /// </summary>
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<UserConfig, string>, Unit, string, string, UserConfig>("%+A")).Invoke(this);
  /// <summary>
  /// A null instance sorts before any non-null one, and two nulls compare equal; otherwise
  /// CompareUserConfigs alone decides the order.
  /// </summary>
  public int CompareTo(UserConfig obj) => this == null ? (obj == null ? 0 : -1) : (obj == null ? 1 : App.Ordering.RecordComparers.CompareUserConfigs(this, obj, null));
  /// <summary>
  /// An argument that is not a UserConfig makes the cast throw InvalidCastException; a null
  /// argument casts to null and yields 1.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((UserConfig)obj);
  public int CompareTo(object obj, IComparer comp)
  {
    UserConfig other = (UserConfig)obj;
    // This has the same null rules as CompareTo(UserConfig), but it passes the caller's comparer
    // on to CompareUserConfigsWith.
    return this == null ? (other == null ? 0 : -1) : (other == null ? 1 : App.Ordering.RecordComparers.CompareUserConfigsWith(comp, this, other, null));
  }
  /// <summary>
  /// The option fields are hashed through comp, so the result depends on the comparer supplied.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this == null)
      return 0;
    // Fields are mixed in reverse declaration order, starting with Scale. Each step adds the
    // field's hash to num shifted left 6 and right 2, then adds the constant. With Scale 100, the
    // first step from 0 gives the constant plus 100.
    int num = 0;
    num = -1640531527 + (this.Scale + (num << 6) + (num >> 2));
    num = -1640531527 + ((this.MergeDuplicateParts ? 1 : 0) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(this.DefaultReason) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(this.DefaultToCostCenter) + (num << 6) + (num >> 2));
    num = -1640531527 + (comp.GetHashCode(this.DefaultFromCostCenter) + (num << 6) + (num >> 2));
    return num;
  }
  /// <summary>
  /// The parameterless hash applies F#'s generic equality comparer to the option fields.
  /// </summary>
  public sealed override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  public bool Equals(UserConfig obj, IEqualityComparer comp)
  {
    if (this == null)
      return obj == null;
    if (obj == null)
      return false;
    // Checks stop at the first differing field; the option fields go through comp, while the bool
    // and int are compared directly.
    if (!comp.Equals(this.DefaultFromCostCenter, obj.DefaultFromCostCenter)) return false;
    if (!comp.Equals(this.DefaultToCostCenter, obj.DefaultToCostCenter)) return false;
    if (!comp.Equals(this.DefaultReason, obj.DefaultReason)) return false;
    if (this.MergeDuplicateParts != obj.MergeDuplicateParts) return false;
    return this.Scale == obj.Scale;
  }
  /// <summary>
  /// Returns false for null or any non-UserConfig object instead of throwing.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp)
  {
    UserConfig other = this;
    var obj2 = obj as UserConfig;
    return obj2 != null && other.Equals(obj2, comp);
  }
  /// <summary>
  /// Each access builds a new instance. Null is the runtime form of FSharpOption None, so all three
  /// defaults are None, merging is on and scale is 100.
  /// </summary>
  public static UserConfig DefaultValue => new(
    defaultFromCostCenter: null!,
    defaultToCostCenter: null!,
    defaultReason: null!,
    mergeDuplicateParts: true,
    scale: 100);
  public bool Equals(UserConfig obj)
  {
    if (this == null)
      return obj == null;
    if (obj == null)
      return false;
    // Compares the backing fields with F# ER equality, so two None options are equal.
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.fromCostCenter, obj.fromCostCenter)) return false;
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.toCostCenter, obj.toCostCenter)) return false;
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.reason, obj.reason)) return false;
    if (this.mergeParts != obj.mergeParts) return false;
    return this.scale == obj.scale;
  }
  /// <summary>
  /// Two distinct instances whose fields are equal under the rules above count as equal.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    var obj2 = obj as UserConfig;
    return obj2 != null && Equals(obj2);
  }
}

[Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Article : IEquatable<Article>, IStructuralEquatable, IComparable<Article>, IComparable, IStructuralComparable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal PartArticle part;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int amount;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int available;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal int ordered;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<SitePart> sitePart;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<int> assemblyNr;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> toolListIdent;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal FSharpOption<string> jobName;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public PartArticle Part => part;
  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public int Amount => amount;
  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public int Available => available;
  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public int Ordered => ordered;
  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public FSharpOption<SitePart> SitePart => sitePart;
  [CompilationMapping(SourceConstructFlags.Field, 5)]
  public FSharpOption<int> AssemblyNr => assemblyNr;
  [CompilationMapping(SourceConstructFlags.Field, 6)]
  public FSharpOption<string> ToolListIdent => toolListIdent;
  [CompilationMapping(SourceConstructFlags.Field, 7)]
  public FSharpOption<string> JobName => jobName;

  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Article))]
  public Article(
    PartArticle part,
    int amount,
    int available,
    int ordered,
    FSharpOption<SitePart> sitePart,
    FSharpOption<int> assemblyNr,
    FSharpOption<string> toolListIdent,
    FSharpOption<string> jobName)
  {
    this.part = part;
    this.amount = amount;
    this.available = available;
    this.ordered = ordered;
    this.sitePart = sitePart;
    this.assemblyNr = assemblyNr;
    this.toolListIdent = toolListIdent;
    this.jobName = jobName;
  }

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Article, string>, Unit, string, string, Article>("%+A")).Invoke(this);
  /// <summary>
  /// Sorts by Part using F# generic comparison, then by Amount, then by Available. Only a tie on
  /// all three reaches CompareArticles, which orders the rest.
  /// </summary>
  public int CompareTo(Article obj)
  {
    if (this == null) return obj == null ? 0 : -1;
    if (obj == null) return 1;
    int num = LanguagePrimitives.GenericComparer.Compare(this.Part, obj.Part);
    // Any nonzero result, of either sign, ends the comparison at once.
    if (num < 0) return num;
    if (num > 0) return num;
    int n = this.Amount;
    int num2 = obj.Amount;
    // Taking the difference of two boolean tests yields -1, 0 or 1 without subtracting the ints,
    // so extreme values cannot overflow. For example, Amount 3 against 5 gives 0 - 1 = -1.
    num = (n > num2 ? 1 : 0) - (n < num2 ? 1 : 0);
    if (num < 0) return num;
    if (num > 0) return num;
    n = this.Available;
    num2 = obj.Available;
    num = (n > num2 ? 1 : 0) - (n < num2 ? 1 : 0);
    if (num < 0) return num;
    if (num > 0) return num;
    return App.Ordering.RecordComparers.CompareArticles(this, obj, null);
  }
  public int CompareTo(object obj) => CompareTo((Article)obj);
  /// <summary>
  /// This keeps the same order as CompareTo(Article), but Part and the tail use the supplied
  /// comparer; an obj that is not an Article throws on the cast.
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    Article other = (Article)obj;
    if (this == null) return other == null ? 0 : -1;
    if (other == null) return 1;
    int num = comp.Compare(this.Part, other.Part);
    if (num < 0) return num;
    if (num > 0) return num;
    num = (this.Amount > other.Amount ? 1 : 0) - (this.Amount < other.Amount ? 1 : 0);
    if (num < 0) return num;
    if (num > 0) return num;
    num = (this.Available > other.Available ? 1 : 0) - (this.Available < other.Available ? 1 : 0);
    if (num < 0) return num;
    if (num > 0) return num;
    // Only a tie on Part, Amount and Available reaches CompareArticlesWith.
    return App.Ordering.RecordComparers.CompareArticlesWith(comp, this, other, null);
  }
  /// <summary>
  /// Hashing is done entirely by HashArticle, and a null instance hashes to 0.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) => this == null ? 0 : App.Ordering.RecordComparers.HashArticle(comp, this, null);
  public sealed override int GetHashCode() => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  /// <summary>
  /// A null instance equals only null; otherwise EqualArticles decides using the supplied comparer.
  /// </summary>
  public bool Equals(Article obj, IEqualityComparer comp) => this == null ? obj == null : (obj != null && App.Ordering.RecordComparers.EqualArticles(this, obj, comp, null));
  public bool Equals(object obj, IEqualityComparer comp)
  {
    var other = obj as Article;
    // Returns false for null or any object that is not an Article.
    return other != null && Equals(other, comp);
  }
  public bool Equals(Article obj)
  {
    if (this == null)
      return obj == null;
    if (obj == null)
      return false;
    // Part is compared through its own Equals, so this record's Part must be non-null or the call
    // throws.
    if (!this.Part.Equals(obj.Part)) return false;
    // The three counts are compared as plain ints before any of the option fields.
    if (this.Amount != obj.Amount) return false;
    if (this.Available != obj.Available) return false;
    if (this.Ordered != obj.Ordered) return false;
    // The four option fields use F# ER equality, so None equals None and Some values compare by
    // their contents.
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.SitePart, obj.SitePart)) return false;
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.AssemblyNr, obj.AssemblyNr)) return false;
    if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ToolListIdent, obj.ToolListIdent)) return false;
    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.JobName, obj.JobName);
  }
  public sealed override bool Equals(object obj)
  {
    var other = obj as Article;
    // Object equality follows the same field-by-field rules as Equals(Article).
    return other != null && Equals(other);
  }
}
