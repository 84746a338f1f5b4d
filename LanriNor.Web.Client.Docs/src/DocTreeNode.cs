/*
 * Models a documentation tree as a two-case union: a Category holds an index brief, a list of file
 * briefs and a list of child nodes, and a Doc holds one brief. Nodes are created through
 * NewCategory and NewDoc, and every field is readonly. Equality, hashing and ordering are
 * structural. Cases are checked by tag first (Category 0, Doc 1), then fields in declaration
 * order, and childNodes lists recurse into the same methods for each child. The nested debug view
 * classes let the debugger show the hidden fields of each case.
 */
#pragma warning disable 1182
namespace LanriNor.Client.Docs
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  [RequireQualifiedAccess]
  public abstract class DocTreeNode : IEquatable<DocTreeNode>, IStructuralEquatable, IComparable<DocTreeNode>, IComparable, IStructuralComparable
  {
    [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DocTreeNode))]
    internal DocTreeNode()
    {
    }
    
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DocTreeNode NewCategory(DocBrief _index, FSharpList<DocBrief> _files, FSharpList<DocTreeNode> _childNodes)
    {
      return new DocTreeNode.Category(_index, _files, _childNodes);
    }
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCategory
    {
      [DebuggerNonUserCode]
      get
      {
        return this is DocTreeNode.Category;
      }
    }
    
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DocTreeNode NewDoc(DocBrief _doc)
    {
      return new DocTreeNode.Doc(_doc);
    }
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDoc
    {
      [DebuggerNonUserCode]
      get
      {
        return this is DocTreeNode.Doc;
      }
    }
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int tag;
        if (this is DocTreeNode.Doc)
        {
          tag = 1;
        }
        else
        {
          tag = 0;
        }
        return tag;
      }
    }
    
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DocTreeNode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    public override string ToString()
    {
      // Uses F# %A structured printing, so nested childNodes are written out recursively and a
      // deep tree produces a long string.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DocTreeNode, string>, Unit, string, string, DocTreeNode>("%+A")).Invoke(this);
    }
    
    public int CompareTo(DocTreeNode obj)
    {
      // The structural comparison runs only when both sides are non-null. Otherwise null sorts
      // lowest: a non-null this against a null obj gives 1, the reverse gives -1, and both null
      // gives 0.
      if (!(this == null) ? !(obj == null) : false)
      {
        DocTreeNode _obj = this;
        int tag;
        if (_obj is DocTreeNode.Doc)
        {
          tag = 1;
        }
        else
        {
          tag = 0;
        }
        int oTag;
        DocTreeNode _obj2 = obj;
        if (_obj2 is DocTreeNode.Doc)
        {
          oTag = 1;
        }
        else
        {
          oTag = 0;
        }
        // When the cases differ, the result is the tag difference. For example, Category (0)
        // against Doc (1) gives -1, so every Category orders before every Doc regardless of its
        // fields.
        if (tag == oTag)
        {
          DocTreeNode.Category category;
          int num;
          IComparer genericComparer;
          DocBrief this2;
          DocBrief obj2;
          int num2;
          FSharpList<DocBrief> this3;
          FSharpList<DocBrief> obj3;
          FSharpList<DocTreeNode> this4;
          FSharpList<DocTreeNode> obj4;
          if (this is DocTreeNode.Category)
          {
            category = (DocTreeNode.Category)this;
            DocTreeNode.Category category2 = (DocTreeNode.Category)obj;
            // This overload always compares fields with LanguagePrimitives.GenericComparer. The
            // IComparer overload passes its caller's comparer down instead.
            genericComparer = LanguagePrimitives.GenericComparer;
            this2 = category._index;
            obj2 = category2._index;
            // Comparison is lexicographic over index, then files, then childNodes, and the first
            // nonzero result is returned. For example, with equal indexes and files [a] against
            // [a; b], the list comparison is negative because the shorter list is a prefix.
            num = this2.CompareTo(obj2, genericComparer);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            this3 = category._files;
            obj3 = category2._files;
            num2 = this3.CompareTo(obj3, genericComparer);
            if (num2 < 0)
            {
              return num2;
            }
            if (num2 > 0)
            {
              return num2;
            }
            genericComparer = LanguagePrimitives.GenericComparer;
            this4 = category._childNodes;
            obj4 = category2._childNodes;
            // Comparing the childNodes lists reaches each child node's own comparison, so the
            // ordering covers the whole subtree and its cost grows with the tree's size.
            return this4.CompareTo(obj4, genericComparer);
          }
          // The tags are equal and this is not a Category, so both sides are Doc and these casts
          // cannot fail.
          DocTreeNode.Doc doc = (DocTreeNode.Doc)this;
          DocTreeNode.Doc doc2 = (DocTreeNode.Doc)obj;
          genericComparer = LanguagePrimitives.GenericComparer;
          this2 = doc._doc;
          obj2 = doc2._doc;
          return this2.CompareTo(obj2, genericComparer);
        }
        return tag - oTag;
      }
      if (this != null)
      {
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }
    
    public int CompareTo(object obj)
    {
      // An obj that is not a DocTreeNode throws InvalidCastException here. A null obj casts to
      // null and compares as less than this.
      return this.CompareTo((DocTreeNode)obj);
    }
    
    public int CompareTo(object obj, IComparer comp)
    {
      // Follows the same algorithm as CompareTo(DocTreeNode), but comp is threaded into every
      // field comparison, so nested lists and child nodes use the caller's comparer too.
      DocTreeNode y = (DocTreeNode)obj;
      if (!(this == null) ? !((DocTreeNode)obj == null) : false)
      {
        DocTreeNode _obj = this;
        int tag;
        if (_obj is DocTreeNode.Doc)
        {
          tag = 1;
        }
        else
        {
          tag = 0;
        }
        int oTag;
        DocTreeNode _obj2 = y;
        if (_obj2 is DocTreeNode.Doc)
        {
          oTag = 1;
        }
        else
        {
          oTag = 0;
        }
        if (tag == oTag)
        {
          DocTreeNode.Category category;
          int num;
          DocBrief this2;
          DocBrief obj2;
          int num2;
          FSharpList<DocBrief> this3;
          FSharpList<DocBrief> obj3;
          FSharpList<DocTreeNode> this4;
          FSharpList<DocTreeNode> obj4;
          if (this is DocTreeNode.Category)
          {
            category = (DocTreeNode.Category)this;
            DocTreeNode.Category category2 = (DocTreeNode.Category)y;
            this2 = category._index;
            obj2 = category2._index;
            num = this2.CompareTo(obj2, comp);
            if (num < 0)
            {
              return num;
            }
            if (num > 0)
            {
              return num;
            }
            this3 = category._files;
            obj3 = category2._files;
            num2 = this3.CompareTo(obj3, comp);
            if (num2 < 0)
            {
              return num2;
            }
            if (num2 > 0)
            {
              return num2;
            }
            this4 = category._childNodes;
            obj4 = category2._childNodes;
            return this4.CompareTo(obj4, comp);
          }
          DocTreeNode.Doc doc = (DocTreeNode.Doc)this;
          DocTreeNode.Doc doc2 = (DocTreeNode.Doc)y;
          this2 = doc._doc;
          obj2 = doc2._doc;
          return this2.CompareTo(obj2, comp);
        }
        return tag - oTag;
      }
      if (this != null)
      {
        return 1;
      }
      if ((DocTreeNode)obj != null)
      {
        return -1;
      }
      return 0;
    }
    
    public int GetHashCode(IEqualityComparer comp)
    {
      // A null instance hashes to 0, which mirrors the null branches of Equals and CompareTo.
      if (this != null)
      {
        int num = 0;
        DocTreeNode.Category category;
        if (this is DocTreeNode.Category)
        {
          category = (DocTreeNode.Category)this;
          num = 0;
          // Fields are mixed in reverse declaration order (childNodes, files, index), with each
          // step computing -1640531527 + (fieldHash + (num << 6) + (num >> 2)). The Category seed
          // is 0, so the first step adds nothing from the seed.
          num = -1640531527 + (category._childNodes.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (category._files.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (category._index.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        DocTreeNode.Doc doc = (DocTreeNode.Doc)this;
        // The seed is the Doc tag, 1, so the shift terms give 64 + 0. A brief hashing to h
        // therefore yields -1640531527 + (h + 64), which keeps it apart from a Category built from
        // the same hash.
        num = 1;
        num = -1640531527 + (doc._doc.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    
    public sealed override int GetHashCode()
    {
      // Hashing through the generic equality comparer keeps GetHashCode in line with
      // Equals(object), so structurally equal nodes hash equally and can serve as dictionary or
      // set keys.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Checks short-circuit in the order index, files, then childNodes, and nodes of different
    /// cases are never equal. A null this counts as equal only to a null obj.
    /// </summary>
    public bool Equals(DocTreeNode obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          DocTreeNode _obj = this;
          int tag;
          if (_obj is DocTreeNode.Doc)
          {
            tag = 1;
          }
          else
          {
            tag = 0;
          }
          int oTag;
          DocTreeNode _obj2 = obj;
          if (_obj2 is DocTreeNode.Doc)
          {
            oTag = 1;
          }
          else
          {
            oTag = 0;
          }
          if (tag == oTag)
          {
            DocTreeNode.Category category;
            DocBrief this2;
            DocBrief obj2;
            FSharpList<DocBrief> this3;
            FSharpList<DocBrief> obj3;
            FSharpList<DocTreeNode> this4;
            FSharpList<DocTreeNode> obj4;
            if (this is DocTreeNode.Category)
            {
              category = (DocTreeNode.Category)this;
              DocTreeNode.Category category2 = (DocTreeNode.Category)obj;
              this2 = category._index;
              obj2 = category2._index;
              if (this2.Equals(obj2, comp))
              {
                this3 = category._files;
                obj3 = category2._files;
                if (this3.Equals(obj3, comp))
                {
                  this4 = category._childNodes;
                  obj4 = category2._childNodes;
                  return this4.Equals(obj4, comp);
                }
                return false;
              }
              return false;
            }
            DocTreeNode.Doc doc = (DocTreeNode.Doc)this;
            DocTreeNode.Doc doc2 = (DocTreeNode.Doc)obj;
            this2 = doc._doc;
            obj2 = doc2._doc;
            return this2.Equals(obj2, comp);
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    
    /// <summary>
    /// An obj that is null or not a DocTreeNode returns false instead of throwing, unlike the cast
    /// in CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      DocTreeNode docTreeNode = obj as DocTreeNode;
      if (docTreeNode != null)
      {
        return this.Equals(docTreeNode, comp);
      }
      return false;
    }
    
    /// <summary>
    /// Takes no comparer, so index and brief use DocBrief.Equals. The two lists go through
    /// GenericEqualityERIntrinsic, which compares each element structurally and descends into child
    /// nodes.
    /// </summary>
    public bool Equals(DocTreeNode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          DocTreeNode _obj = this;
          int tag;
          if (_obj is DocTreeNode.Doc)
          {
            tag = 1;
          }
          else
          {
            tag = 0;
          }
          int oTag;
          DocTreeNode _obj2 = obj;
          if (_obj2 is DocTreeNode.Doc)
          {
            oTag = 1;
          }
          else
          {
            oTag = 0;
          }
          if (tag == oTag)
          {
            DocTreeNode.Category category;
            if (this is DocTreeNode.Category)
            {
              category = (DocTreeNode.Category)this;
              DocTreeNode.Category category2 = (DocTreeNode.Category)obj;
              if (category._index.Equals(category2._index))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<DocBrief>>(category._files, category2._files))
                {
                  return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<DocTreeNode>>(category._childNodes, category2._childNodes);
                }
                return false;
              }
              return false;
            }
            DocTreeNode.Doc doc = (DocTreeNode.Doc)this;
            DocTreeNode.Doc doc2 = (DocTreeNode.Doc)obj;
            // The tags matched and this is not a Category, so both sides are Doc and only their
            // single brief decides equality.
            return doc._doc.Equals(doc2._doc);
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    
    public sealed override bool Equals(object obj)
    {
      DocTreeNode docTreeNode = obj as DocTreeNode;
      if (docTreeNode != null)
      {
        return this.Equals(docTreeNode);
      }
      return false;
    }
    
    /// <summary>
    /// Branch case of the tree. Its three fields are set once in the internal constructor, and the
    /// index, files and childNodes properties return them unchanged.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(CategoryDebugView))]
    public class Category : DocTreeNode
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly DocBrief _index;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<DocBrief> _files;
      
      /// <summary>
      /// This is the recursive link: each element is again a Category or a Doc, which is how
      /// categories nest to any depth.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<DocTreeNode> _childNodes;
      
      [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DocTreeNode))]
      internal Category(DocBrief _index, FSharpList<DocBrief> _files, FSharpList<DocTreeNode> _childNodes)
      {
        this._index = _index;
        this._files = _files;
        this._childNodes = _childNodes;
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public DocBrief index
      {
        [DebuggerNonUserCode]
        get
        {
          return _index;
        }
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      public FSharpList<DocBrief> files
      {
        [DebuggerNonUserCode]
        get
        {
          return _files;
        }
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
      public FSharpList<DocTreeNode> childNodes
      {
        [DebuggerNonUserCode]
        get
        {
          return _childNodes;
        }
      }
    }
    
    [Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(DocDebugView))]
    public class Doc : DocTreeNode
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly DocBrief _doc;
      
      [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DocTreeNode))]
      internal Doc(DocBrief _doc)
      {
        this._doc = _doc;
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public DocBrief doc
      {
        [DebuggerNonUserCode]
        get
        {
          return _doc;
        }
      }
    }
    
    [SpecialName]
    internal class CategoryDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DocTreeNode.Category _obj;
      
      [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DocTreeNode))]
      public CategoryDebugView(DocTreeNode.Category obj)
      {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public DocBrief index
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj._index;
        }
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      public FSharpList<DocBrief> files
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj._files;
        }
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
      public FSharpList<DocTreeNode> childNodes
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj._childNodes;
        }
      }
    }
    
    [SpecialName]
    internal class DocDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal DocTreeNode.Doc _obj;
      
      [DebuggerNonUserCode, DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DocTreeNode))]
      public DocDebugView(DocTreeNode.Doc obj)
      {
        this._obj = obj;
      }
      
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public DocBrief doc
      {
        [DebuggerNonUserCode]
        get
        {
          return _obj._doc;
        }
      }
    }
  }
}
