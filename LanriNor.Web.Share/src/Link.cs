  /// <summary>
  /// A navigation link as the API returns it for a link row (SiteUserRoleLinks: the linked site
  /// under SiteNrNavigation).
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class Link<T> : global::System.IEquatable<global::Link<T>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Link<T>>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Backing field of the record's only field. Equality, hashing and ordering below all read it
    /// directly, so two links compare only by their SiteNrNavigation value.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal T siteNrNavigation;
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public T SiteNrNavigation { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.siteNrNavigation; } }
    /// <summary>
    /// Stores the value as given. A null T is accepted and reaches the comparison and hash helpers
    /// unchanged.
    /// </summary>
    public Link(T siteNrNavigation)
    {
      this.siteNrNavigation = siteNrNavigation;
    }
    public override string ToString()
    {
      // Formats with F#'s %+A structural printer, so the text shows the record with its field name
      // and value.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Link<T>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Link<T>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Link<T>>("%+A")).Invoke(this);
    }
    public int CompareTo(global::Link<T> obj)
    {
      // A null argument sorts before any instance.
      if (obj == null) return 1;
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.siteNrNavigation, obj.siteNrNavigation);
    }
    public int CompareTo(object obj)
    {
      // A null argument casts to null and returns 1 through the overload above. An object that is
      // not a Link<T> makes the cast throw InvalidCastException.
      return this.CompareTo((global::Link<T>)obj);
    }
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      global::Link<T> other = (global::Link<T>)obj;
      if (other == null) return 1;
      // Same ordering as CompareTo(Link<T>), but the field values are compared with the supplied
      // comparer instead of F#'s generic comparer.
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, this.siteNrNavigation, other.siteNrNavigation);
    }
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      int num = 0;
      // num starts at 0, so both shift terms add nothing and the result is the constant plus the
      // field's hash. For a field hashing to 5, that is -1640531527 + 5 = -1640531522.
      num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, this.siteNrNavigation) + ((num << 6) + (num >> 2)));
      return num;
    }
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(global::Link<T> obj, global::System.Collections.IEqualityComparer comp)
    {
      if (obj == null) return false;
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, this.siteNrNavigation, obj.siteNrNavigation);
    }
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      // Unlike CompareTo(object), null or a value of another type gives false here rather than
      // throwing, because as yields null.
      global::Link<T> that = obj as global::Link<T>;
      return that != null && this.Equals(that, comp);
    }
    public bool Equals(global::Link<T> obj)
    {
      if (obj == null) return false;
      // Uses equivalence-relation equality, under which a float NaN equals itself. A link holding
      // NaN therefore equals a link with the same value through this overload.
      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(this.siteNrNavigation, obj.siteNrNavigation);
    }
    public sealed override bool Equals(object obj)
    {
      global::Link<T> that = obj as global::Link<T>;
      return that != null && this.Equals(that);
    }
  }
