/*
 * Wraps a request payload with an optional content type and an optional sequence flag, and gives
 * the wrapper F#-record-style structural equality, ordering, hashing and `%+A` printing. The
 * constructor sets the three fields, and the properties only read them back. Comparison and
 * equality check Payload, then ContentTypeField, then IsSequenceFlag, stopping at the first
 * difference. Hashing mixes the same fields in reverse order. The overloads without a comparer
 * pass the F# generic comparer to their comparer-taking counterparts, except strongly typed
 * Equals, which calls generic equality directly.
 */
namespace LanriNor.Share.UserData;

using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

/// <summary>
/// 配置请求包装器
/// </summary>
/// <typeparam name="T">请求数据类型</typeparam>
[Serializable]
public sealed class CreateConfigReq<T> : IEquatable<CreateConfigReq<T>>,
               IStructuralEquatable,
               IComparable<CreateConfigReq<T>>,
               IComparable,
               IStructuralComparable
{
    /// <summary>
    /// Compared and hashed through F# generic comparison, so T needs no IComparable or Equals
    /// override of its own for these calls to run.
    /// </summary>
    internal T Payload;

    /// <summary>
    /// An F# option, so "none" is a value distinct from any string, and it takes part in comparison
    /// and hashing like the other fields.
    /// </summary>
    internal FSharpOption<string> ContentTypeField;

    internal FSharpOption<bool> IsSequenceFlag;

    /// <summary>
    /// 请求数据对象
    /// </summary>
    public T Data => Payload;
    
    /// <summary>
    /// 内容类型（可选）
    /// </summary>
    public FSharpOption<string> ContentType => ContentTypeField;
    
    /// <summary>
    /// 指示数据是否为序列（多个数据项）
    /// </summary>
    public FSharpOption<bool> IsSequence => IsSequenceFlag;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">请求数据</param>
    /// <param name="contentType">内容类型（可选）</param>
    /// <param name="isSequence">是否为数据序列（可选）</param>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
        DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(CreateConfigReq<>))]
    public CreateConfigReq(T data, FSharpOption<string> contentType, FSharpOption<bool> isSequence)
    {
        this.Payload = data;
        this.ContentTypeField = contentType;
        this.IsSequenceFlag = isSequence;
    }

    /// <summary>
    /// 格式化输出，类似于F#的%+A格式
    /// </summary>
    public override string ToString()
    {
        // Formats the whole instance with the F# `%+A` specifier, which prints the record fields
        // by name.
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<CreateConfigReq<T>, string>, Unit, string, string, CreateConfigReq<T>>("%+A"))
            .Invoke(this);
    }

    /// <summary>
    /// 比较两个实例
    /// </summary>
    public int CompareTo(CreateConfigReq<T> obj)
    {
        return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// 非泛型比较
    /// </summary>
    public int CompareTo(object obj)
    {
        // A null obj casts to null and yields 1; an object of another type makes the cast throw
        // InvalidCastException.
        return this.CompareTo((CreateConfigReq<T>)obj);
    }

    /// <summary>
    /// 使用自定义比较器比较实例
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        return this.CompareTo((CreateConfigReq<T>)obj, comp);
    }

    private int CompareTo(CreateConfigReq<T> other, IComparer comp)
    {
        // Any instance sorts after null.
        if (other == null)
        {
            return 1;
        }

        // Payload is the primary sort key; later fields only break ties.
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.Payload, other.Payload);
        if (result != 0)
        {
            return result;
        }

        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.ContentTypeField, other.ContentTypeField);
        if (result != 0)
        {
            return result;
        }

        // Last tie-breaker, so two instances compare as 0 only when all three fields compare
        // equal.
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.IsSequenceFlag, other.IsSequenceFlag);
    }

    /// <summary>
    /// 使用自定义比较器计算哈希码
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        // Mixes each field hash into the running value as `-1640531527 + fieldHash + (hash << 6) +
        // (hash >> 2)`, with int arithmetic wrapping on overflow.
        int hash = 0;
        // Starting from 0, if the IsSequenceFlag hash is 0 the running value becomes -1640531527.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.IsSequenceFlag) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.ContentTypeField) + ((hash << 6) + (hash >> 2)));
        // Payload is mixed last, so it is shifted least in the result.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.Payload) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// 计算哈希码
    /// </summary>
    public sealed override int GetHashCode()
    {
        // Uses the same generic comparer family as the non-generic Equals path, so equal instances
        // hash alike.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// 使用自定义比较器检查相等性
    /// </summary>
    public bool Equals(CreateConfigReq<T> obj, IEqualityComparer comp)
    {
        return obj != null &&
              LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.Payload, obj.Payload) &&
              LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ContentTypeField, obj.ContentTypeField) &&
              LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.IsSequenceFlag, obj.IsSequenceFlag);
    }

    /// <summary>
    /// 使用自定义比较器和弱类型检查相等性
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        // A type test rather than a cast, so null or a different type gives false instead of
        // throwing.
        return obj is CreateConfigReq<T> && this.Equals((CreateConfigReq<T>)obj, comp);
    }

    /// <summary>
    /// 强类型相等性
    /// </summary>
    public bool Equals(CreateConfigReq<T> obj)
    {
        // Calls generic equality without a comparer, checking the same fields in the same order as
        // the comparer overload.
        return obj != null &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.Payload, obj.Payload) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ContentTypeField, obj.ContentTypeField) &&
              LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.IsSequenceFlag, obj.IsSequenceFlag);
    }

    /// <summary>
    /// 弱类型Equals方法覆写
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        return obj is CreateConfigReq<T> && this.Equals((CreateConfigReq<T>)obj);
    }
}
