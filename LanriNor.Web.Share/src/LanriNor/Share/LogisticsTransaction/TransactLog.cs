/*
 * Represents one posting outcome as exactly one of four cases, Started, Successed, Failed or
 * Ignored, each carrying a single string item. The abstract base holds an integer tag (0 to 3)
 * that each nested case class fixes in its constructor. Because every constructor is internal,
 * code outside the assembly builds values only through the static New* methods. Equality and
 * ordering read the tag first and then cast both operands to the case class for that tag to
 * compare items, while hashing is delegated to a separate comparer helper. Nested debug-view
 * classes give the debugger an Item property for each case.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LanriNor.Share.LogisticsTransaction;

/// <summary>
/// 过账类
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class TransactLog :
  IEquatable<TransactLog>
  , IStructuralEquatable
  , IComparable<TransactLog>
  , IComparable
  , System.Collections.IStructuralComparable
{
    /// <summary>
    /// Case discriminator, where 0 is Started, 1 is Successed, 2 is Failed and 3 is Ignored, as
    /// passed by the case constructors. The Is* properties, CompareTo and Equals all branch on this
    /// value rather than on the runtime type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Keeps TransactLog's fields, properties and nested case classes when the assembly is trimmed,
    /// so members that are reached only through reflection are not removed.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
       System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
    [DebuggerNonUserCode()]
    internal TransactLog(int _tag)
    {
        // The tag is readonly and set only here, so a value never changes case after it is built.
        this._tag = _tag;
    }

    /// <summary>
    /// Builds the tag-0 case. The item is stored as given, so a null item is accepted and later
    /// compares and tests equal to another null item.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode()]
    public static TransactLog NewStarted(string item)
    {
        return new TransactLog.Started(item);
    }

    /// <summary>
    /// Tests the tag, not the runtime type. Started passes tag 0 to the base constructor.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStarted
    {
        [DebuggerNonUserCode()]
        get
        {
            return this.Tag == 0;
        }
    }

    /// <summary>
    /// Builds the tag-1 case, which sorts after Started and before Failed and Ignored.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode()]
    public static TransactLog NewSuccessed(string item)
    {
        return new TransactLog.Successed(item);
    }

    /// <summary>
    /// True when the tag is 1, which the Successed constructor passes.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSuccessed
    {
        [DebuggerNonUserCode()]
        get
        {
            return this.Tag == 1;
        }
    }

    /// <summary>
    /// Builds the tag-2 case, which sorts after Started and Successed.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode()]
    public static TransactLog NewFailed(string item)
    {
        return new TransactLog.Failed(item);
    }

    /// <summary>
    /// True when the tag is 2, which the Failed constructor passes.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFailed
    {
        [DebuggerNonUserCode()]
        get
        {
            return this.Tag == 2;
        }
    }

    /// <summary>
    /// Builds the tag-3 case, which sorts last among the four cases.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode()]
    public static TransactLog NewIgnored(string item)
    {
        return new TransactLog.Ignored(item);
    }

    /// <summary>
    /// True when the tag is 3, which the Ignored constructor passes.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIgnored
    {
        [DebuggerNonUserCode()]
        get
        {
            return this.Tag == 3;
        }
    }

    /// <summary>
    /// Public read-only view of _tag. The switches in CompareTo and Equals use it to choose which
    /// case class to cast both operands to.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        [DebuggerNonUserCode()]
        get
        {
            return this._tag;
        }
    }

    /// <summary>
    /// union 转换成 sting
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode()]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactLog, string>>(new PrintfFormat<FSharpFunc<TransactLog, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// union 转换成 sting
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TransactLog, string>>(new PrintfFormat<FSharpFunc<TransactLog, string>, Unit, string, string, TransactLog>("%+A")).Invoke(this);

    /// <summary>
    /// Orders values by case first, then by item within the same case. Cases compare by tag
    /// difference, so Started against Failed returns 0 − 2 = −2, and callers should read only the
    /// sign of the result. A null argument ranks below any value and gives 1.
    /// </summary>
    public int CompareTo(TransactLog? obj)
    {
        if (this != null)
            if (obj != null)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                // When the cases differ, the items are never examined, so the casts below only run
                // when both operands share a tag.
                if (tag != tag2)
                    return tag - tag2;
                // Tag 0 falls to the default branch. Each cast assumes that a value's tag matches
                // its case class and throws InvalidCastException if the two disagree.
                switch (this.Tag)
                {
                    case 1:
                        TransactLog.Successed successed = (TransactLog.Successed)this;
                        TransactLog.Successed successed2 = (TransactLog.Successed)obj;
                        // CompareOrdinal compares UTF-16 code units with no culture rules. A null
                        // item sorts before any non-null item, and two nulls compare as 0. For
                        // example, Successed "A" against Successed "a" is negative because 'A' has
                        // a lower code than 'a'.
                        return string.CompareOrdinal(successed.item, successed2.item);
                    case 2:
                        TransactLog.Failed failed = (TransactLog.Failed)this;
                        TransactLog.Failed failed2 = (TransactLog.Failed)obj;
                        return string.CompareOrdinal(failed.item, failed2.item);
                    case 3:
                        TransactLog.Ignored ignored = (TransactLog.Ignored)this;
                        TransactLog.Ignored ignored2 = (TransactLog.Ignored)obj;
                        return string.CompareOrdinal(ignored.item, ignored2.item);
                    default:
                        TransactLog.Started started = (TransactLog.Started)this;
                        TransactLog.Started started2 = (TransactLog.Started)obj;
                        return string.CompareOrdinal(started.item, started2.item);
                }
            }
            else
                return 1;
        else if (obj != null)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException when obj is a non-null object of another type. A null
    /// obj casts to null, so the result is 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return this.CompareTo((TransactLog)obj);
    }

    /// <summary>
    /// Produces the same ordering as CompareTo(TransactLog): tag difference first, then an ordinal
    /// item comparison. The same cast rules apply to obj.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        TransactLog other = (TransactLog)obj;
        if (this != null)
            if (other != null)
            {
                int tag = this._tag;
                int tag2 = other._tag;
                // For example, Successed against Ignored gives 1 − 3 = −2 without looking at
                // either item. Equal tags pick the case class for the ordinal comparison.
                return tag != tag2 ? tag - tag2 : this.Tag switch
                {
                    1 => string.CompareOrdinal(((TransactLog.Successed)this).item, ((TransactLog.Successed)other).item),
                    2 => string.CompareOrdinal(((TransactLog.Failed)this).item, ((TransactLog.Failed)other).item),
                    3 => string.CompareOrdinal(((TransactLog.Ignored)this).item, ((TransactLog.Ignored)other).item),
                    _ => string.CompareOrdinal(((TransactLog.Started)this).item, ((TransactLog.Started)other).item),
                };
            }
            else
                return 1;
        else if (other != null)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Hash codes come from TransactionLogComparers.ComputeTransactLogHash. Any change to Equals
    /// must stay consistent with it, because values that are equal must produce equal hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => this != null ? Comparers.TransactionLogComparers.ComputeTransactLogHash(this, null) : 0;

    /// <summary>
    /// Sealed, so every case class shares this hash together with the sealed Equals below.
    /// </summary>
    public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Two values are equal only when they have the same tag and equal items. Started "x" and
    /// Failed "x" are therefore different. string.Equals compares ordinally and treats two null
    /// items as equal.
    /// </summary>
    public bool Equals(TransactLog? obj, IEqualityComparer comp)
    => this != null ? obj != null && this._tag == obj._tag && this.Tag switch
    {
        1 => string.Equals(((TransactLog.Successed)this).item, ((TransactLog.Successed)obj).item),
        2 => string.Equals(((TransactLog.Failed)this).item, ((TransactLog.Failed)obj).item),
        3 => string.Equals(((TransactLog.Ignored)this).item, ((TransactLog.Ignored)obj).item),
        _ => string.Equals(((TransactLog.Started)this).item, ((TransactLog.Started)obj).item),
    }
     : obj == null;

    /// <summary>
    /// The as-cast turns an object of any other type into null, which gives false for a non-null
    /// instance.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as TransactLog, comp);

    /// <summary>
    /// Applies the same rule as the comparer overload: the tags must match first, then the items
    /// are compared with ordinal string.Equals. Equals(object) routes through this overload.
    /// </summary>
    public bool Equals(TransactLog? obj) => this != null ? obj != null && this._tag == obj._tag && this.Tag switch
    {
        1 => string.Equals(((TransactLog.Successed)this).item, ((TransactLog.Successed)obj).item),
        2 => string.Equals(((TransactLog.Failed)this).item, ((TransactLog.Failed)obj).item),
        3 => string.Equals(((TransactLog.Ignored)this).item, ((TransactLog.Ignored)obj).item),
        _ => string.Equals(((TransactLog.Started)this).item, ((TransactLog.Started)obj).item),
    }
     : obj == null;

    /// <summary>
    /// Sealed, so all cases share one equality rule. A TransactLog compared with null or with an
    /// object of another type returns false.
    /// </summary>
    public sealed override bool Equals(object? obj) => this.Equals(obj as TransactLog);
    /// <summary>
    /// 过账开始
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TransactLog.StartedDebugView))]
    public class Started : TransactLog
    {
        /// <summary>
        /// Payload of the Started case. It is readonly, and the Item property, the debug view and
        /// the base-class comparisons all read it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        /// <summary>
        /// Keeps TransactLog's fields and properties when trimming, so reflection can still reach
        /// this case's item.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
       System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        internal Started(string item) : base(0)
        {
            // Stores the item unchanged, including null. The base constructor has already fixed
            // tag 0.
            this.item = item;
        }

        /// <summary>
        /// Marks this property as field 0 of case 0, the same positions that the base class's
        /// CompilationMapping attributes use for Started.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this.item;
            }
        }
    }
    /// <summary>
    /// 过账成功
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TransactLog.SuccessedDebugView))]
    public class Successed : TransactLog
    {
        /// <summary>
        /// Payload of the Successed case, compared by the base class when both tags are 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
       System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        internal Successed(string item) : base(1)
        {
            // Stores the item unchanged. The base constructor has already fixed tag 1.
            this.item = item;
        }

        /// <summary>
        /// Marks this property as field 0 of case 1, matching NewSuccessed.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this.item;
            }
        }
    }
    /// <summary>
    /// 过账失败
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TransactLog.FailedDebugView))]
    public class Failed : TransactLog
    {
        /// <summary>
        /// Payload of the Failed case, compared by the base class when both tags are 2.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
       System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        internal Failed(string item) : base(2)
        {
            // Stores the item unchanged. The base constructor has already fixed tag 2.
            this.item = item;
        }

        /// <summary>
        /// Marks this property as field 0 of case 2, matching NewFailed.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this.item;
            }
        }
    }
    /// <summary>
    /// 过账被忽略
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TransactLog.IgnoredDebugView))]
    public class Ignored : TransactLog
    {
        /// <summary>
        /// Payload of the Ignored case, compared by the base class when both tags are 3.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
       System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
       | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        internal Ignored(string item) : base(3)
        {
            // Stores the item unchanged. The base constructor has already fixed tag 3.
            this.item = item;
        }

        /// <summary>
        /// Marks this property as field 0 of case 3, matching NewIgnored.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this.item;
            }
        }
    }

    /// <summary>
    /// Proxy named by the DebuggerTypeProxy attribute on Started. The debugger shows its Item
    /// property in place of the hidden item field.
    /// </summary>
    [SpecialName]
    internal class StartedDebugView
    {
        /// <summary>
        /// The Started value being inspected. The debugger passes it in and the constructor sets it
        /// once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TransactLog.Started _obj;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        public StartedDebugView(TransactLog.Started obj)
        {
            this._obj = obj;
        }

        /// <summary>
        /// Reads the case's internal item directly, so it shows the same value as Started.Item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._obj.item;
            }
        }
    }

    /// <summary>
    /// Proxy named by the DebuggerTypeProxy attribute on Successed. The debugger shows its Item
    /// property in place of the hidden field.
    /// </summary>
    [SpecialName]
    internal class SuccessedDebugView
    {
        /// <summary>
        /// The Successed value being inspected, set by the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TransactLog.Successed _obj;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        public SuccessedDebugView(TransactLog.Successed obj)
        {
            this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._obj.item;
            }
        }
    }

    /// <summary>
    /// Proxy named by the DebuggerTypeProxy attribute on Failed. The debugger shows its Item
    /// property in place of the hidden field.
    /// </summary>
    [SpecialName]
    internal class FailedDebugView
    {
        /// <summary>
        /// The Failed value being inspected, set by the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TransactLog.Failed _obj;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        public FailedDebugView(TransactLog.Failed obj)
        {
            this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                return this._obj.item;
            }
        }
    }

    /// <summary>
    /// Proxy named by the DebuggerTypeProxy attribute on Ignored. The debugger shows its Item
    /// property in place of the hidden field.
    /// </summary>
    [SpecialName]
    internal class IgnoredDebugView
    {
        /// <summary>
        /// The Ignored value being inspected, set by the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal TransactLog.Ignored _obj;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TransactLog))]
        [DebuggerNonUserCode()]
        public IgnoredDebugView(TransactLog.Ignored obj)
        {
            this._obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        [DebuggerNonUserCode()]
        public string Item
        {
            [DebuggerNonUserCode()]
            get
            {
                // Returns the wrapped case's item unchanged, null included.
                return this._obj.item;
            }
        }
    }
}
