/*
 * Defines a record of five immutable fields and gives it the structural equality, hashing and
 * ordering of an F# record, all through LanguagePrimitives.HashCompare. The overloads that take a
 * comparer do the work field by field, while the plain overloads pass in the generic comparer or
 * the ER equality comparer. Equal records always hash equally, because both equality and hashing
 * cover the same five fields.
 */
namespace LanriNor.Client.Docs
{
  using System;
  using System.Collections;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;

  /// <summary>
  /// A document of the docs tree as its readers use it: an optional id (widget docs are found by
  /// it), the titles and the contents per language, the files and the children (language or name to
  /// path). Equality, hashing and ordering are structural, field by field.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DocBrief : IEquatable<DocBrief>, IStructuralEquatable, IComparable<DocBrief>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The field indexes 0–4 match the constructor's parameter order and the order in which fields
    /// are compared.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<Guid> id { get; }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpMap<string, string> titles { get; }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpMap<string, string> Contents { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpMap<string, string> files { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpMap<string, string> children { get; }

    public DocBrief(FSharpOption<Guid> id, FSharpMap<string, string> titles, FSharpMap<string, string> Contents, FSharpMap<string, string> files, FSharpMap<string, string> children)
    {
      this.id = id;
      this.titles = titles;
      this.Contents = Contents;
      this.files = files;
      this.children = children;
    }

    /// <summary>
    /// Compares lexicographically: the first field that differs decides the result, starting with
    /// id. obj has to be a DocBrief, because both the cast and other.id rely on it.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      DocBrief other = (DocBrief)obj;
      int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, id, other.id);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, titles, other.titles);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, Contents, other.Contents);
      if (num != 0) return num;
      num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, files, other.files);
      if (num != 0) return num;
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, children, other.children);
    }

    /// <summary>
    /// The typed and the untyped overloads both use the generic comparer.
    /// </summary>
    public int CompareTo(DocBrief obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((DocBrief)obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Folds the fields from last to first, children first and id last. Each step adds a fixed
    /// constant and the field's hash to the previous value shifted left by 6 plus the previous
    /// value shifted right by 2.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, children) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, files) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, Contents) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, titles) + ((num << 6) + (num >> 2)));
      return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, id) + ((num << 6) + (num >> 2)));
    }

    /// <summary>
    /// Hashes with the generic equality comparer.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// null and any object that is not a DocBrief give false, because the pattern match fails for
    /// them.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is DocBrief other
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, id, other.id)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, titles, other.titles)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Contents, other.Contents)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, files, other.files)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, children, other.children);

    /// <summary>
    /// The typed Equals uses the ER equality comparer, while the comparer overload compares with
    /// whatever comparer it is given.
    /// </summary>
    public bool Equals(DocBrief obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public override bool Equals(object obj) => obj is DocBrief other && Equals(other);
  }
}
