/*
 * Immutable record describing a part article: an id, an optional Unr number, an optional Uid text,
 * a Mid string, an optional description, two integer fields, an active flag, an optional date and
 * a list of SitePart entries. Some comparison and equality overloads test Id, and sometimes Unr,
 * inline, then pass the rest of the work and the partial result to helpers in
 * App.Ordering.RecordComparers. Hashing and the plain typed Equals go to those helpers entirely.
 * The static create builds an Article from a part, seeded with the part's first SitePart if there
 * is one. The object-typed overloads forward to the typed ones after a cast or type test.
 */
#pragma warning disable 1591
namespace LanriNor.Client.Logistics.SmartBooker
{
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class PartArticle : System.IEquatable<PartArticle>, System.Collections.IStructuralEquatable, System.IComparable<PartArticle>, System.IComparable, System.Collections.IStructuralComparable
  {
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int id;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<int> unr;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<string> uid;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string mid;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<string> descript;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int following;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int wearPart;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool uactiv;
    /// <summary>
    /// Optional date; None is stored as null, as with the other option fields.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> umdate;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Logistics.SmartBooker.SitePart> siteParts;
    /// <summary>
    /// Stores every argument as given, with no null or range checks, and the record never changes
    /// after construction.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Logistics.SmartBooker.PartArticle))]
    public PartArticle(int id, global::Microsoft.FSharp.Core.FSharpOption<int> unr, global::Microsoft.FSharp.Core.FSharpOption<string> uid, string mid, global::Microsoft.FSharp.Core.FSharpOption<string> descript, int following, int wearPart, bool uactiv, global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> umdate, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Logistics.SmartBooker.SitePart> siteParts)
    {
      this.id = id;
      this.unr = unr;
      this.uid = uid;
      this.mid = mid;
      this.descript = descript;
      this.following = following;
      this.wearPart = wearPart;
      this.uactiv = uactiv;
      this.umdate = umdate;
      this.siteParts = siteParts;
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Id
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.id;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Core.FSharpOption<int> Unr
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.unr;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Uid
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.uid;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public string Mid
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.mid;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public global::Microsoft.FSharp.Core.FSharpOption<string> Descript
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.descript;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public int Following
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.following;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
    public int WearPart
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.wearPart;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
    public bool Uactiv
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.uactiv;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
    public global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> Umdate
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.umdate;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Client.Logistics.SmartBooker.SitePart> SiteParts
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.siteParts;
      }
    }
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.PartArticle, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.PartArticle, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Logistics.SmartBooker.PartArticle>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by id, then Unr under F# generic comparison, where None sorts before any Some. Only a
    /// negative result from those steps returns directly. A zero or positive result is handed to
    /// ComparePartArticles, and its return value is the final answer.
    /// </summary>
    public int CompareTo(global::LanriNor.Client.Logistics.SmartBooker.PartArticle obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          int result;
          int left = this.id;
          int right = obj.id;
          // Gives -1, 0 or 1; for example, id 7 against 7 gives 0, so the Unr step runs next.
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          if (result < 0)
          {
            return result;
          }
          else
          {
            // A greater id returns 1 at once, before any option or helper work.
            if (result > 0)
            {
              return result;
            }
            else
            {
              // Uses the default F# generic comparer rather than a caller-supplied one, because
              // this overload has none.
              result = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.unr, obj.unr);
              if (result < 0)
              {
                return result;
              }
              else
              {
                // The trailing null argument is passed through unchanged to the helper.
                return global::App.Ordering.RecordComparers.ComparePartArticles(this, obj, result, null);
              }
            }
          }
        }
        else
        {
          // A non-null instance sorts after null, and two nulls compare equal below.
          return 1;
        }
      }
      else
      {
        if ((object)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// A null argument casts to null and yields 1, while any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Client.Logistics.SmartBooker.PartArticle)obj);
    }
    /// <summary>
    /// Unlike the typed CompareTo, this overload compares only id inline. A zero or positive id
    /// result goes straight to ComparePartArticlesFrom together with the caller's comparer, so Unr
    /// is left to that helper here.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      LanriNor.Client.Logistics.SmartBooker.PartArticle other = (global::LanriNor.Client.Logistics.SmartBooker.PartArticle)obj;
      if ((object)this != null)
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.PartArticle)obj != null)
        {
          int result;
          int left = this.id;
          int right = other.id;
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          // Only a lower id short-circuits; a higher id, giving 1, is still passed to the helper
          // as its result argument.
          if (result < 0)
          {
            return result;
          }
          else
          {
            return global::App.Ordering.RecordComparers.ComparePartArticlesFrom(comp, this, other, result, null);
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.PartArticle)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// The whole structural hash comes from RecordComparers.HashPartArticle with the caller's
    /// comparer. A null receiver hashes to 0.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        return global::App.Ordering.RecordComparers.HashPartArticle(comp, this, null);
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Uses the F# generic equality comparer for the default hash, so the result lines up with the
    /// comparer-based Equals path.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equality checks id, then Unr under the given comparer (two Nones are equal), and only then
    /// asks EqualPartArticles about the remaining fields, stopping at the first mismatch.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.PartArticle obj, global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          if (this.id == obj.id)
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.unr, obj.unr))
            {
              return global::App.Ordering.RecordComparers.EqualPartArticles(this, obj, comp, null);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (object)obj == null;
      }
    }
    /// <summary>
    /// A null argument or one of another type gives false; otherwise it forwards to the
    /// comparer-taking Equals above.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      global::LanriNor.Client.Logistics.SmartBooker.PartArticle self = this;
      global::LanriNor.Client.Logistics.SmartBooker.PartArticle other = obj as global::LanriNor.Client.Logistics.SmartBooker.PartArticle;
      if (other != null)
      {
        return self.Equals(other, comp);
      }
      else
      {
        return false;
      }
    }
    /// <summary>
    /// Wraps the part in a new Article, passing zero for the three integer arguments and null for
    /// the last three. The site-part argument is ListModule.TryHead of siteParts, which gives Some
    /// of the first entry or None for an empty list; for example, siteParts [a; b] gives Some a.
    /// The part is stored by reference, not copied.
    /// </summary>
    public static global::LanriNor.Client.Logistics.SmartBooker.Article create(global::LanriNor.Client.Logistics.SmartBooker.PartArticle part)
    {
      return new global::LanriNor.Client.Logistics.SmartBooker.Article(part, 0, 0, 0, global::Microsoft.FSharp.Collections.ListModule.TryHead<global::LanriNor.Client.Logistics.SmartBooker.SitePart>(part.siteParts), null, null, null);
    }
    /// <summary>
    /// Unlike the comparer-taking overload, this one does no inline field checks: once both sides
    /// are non-null, EqualPartArticlesDefault decides the result alone.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.PartArticle obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          return global::App.Ordering.RecordComparers.EqualPartArticlesDefault(this, obj, null);
        }
        else
        {
          return false;
        }
      }
      else
      {
        // A null receiver equals only a null argument.
        return (object)obj == null;
      }
    }
    /// <summary>
    /// Type-tests with as, so only another PartArticle can be equal. It then forwards to the typed
    /// Equals, which delegates to the default-equality helper.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Client.Logistics.SmartBooker.PartArticle other = obj as global::LanriNor.Client.Logistics.SmartBooker.PartArticle;
      if (other != null)
      {
        return this.Equals(other);
      }
      else
      {
        return false;
      }
    }
  }
}
#pragma warning restore 1591
