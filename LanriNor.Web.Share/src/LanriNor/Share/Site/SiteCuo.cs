/*
 * Defines an immutable two-field site record, number and name, marked as an F# record type, with
 * equality, hashing and ordering over Nr and then Name. The typed methods use the F# generic
 * comparer and equality comparer. The overloads that take an IComparer or IEqualityComparer repeat
 * the same walk over the fields with the caller's comparer. Equals(object) and GetHashCode() are
 * built on those typed methods.
 */
namespace LanriNor.Share.Site
{
    /// <summary>
    /// Site record sent to create (Nr 0) or update a site (SitesController, SiteDialog).
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class SiteCuo : global::System.IEquatable<global::LanriNor.Share.Site.SiteCuo>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Site.SiteCuo>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// The constructor is the only place in this class that writes siteNr and siteName, so
      /// equality and the hash code stay fixed for the whole life of an instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int siteNr;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string siteName;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.siteNr; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public string Name { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.siteName; } }
      /// <summary>
      /// There is no validation: Nr 0, negative numbers and a null name are stored exactly as
      /// passed.
      /// </summary>
      public SiteCuo(int nr, string name)
      {
        this.siteNr = nr;
        this.siteName = name;
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Site.SiteCuo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Site.SiteCuo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Site.SiteCuo>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Site.SiteCuo obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // Nr decides the order first, and the name is only looked at when the numbers are equal.
        // For example, (1, "Site B") sorts before (2, "Site A") even though "Site A" is the
        // smaller name.
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.siteNr, obj.siteNr);
        if (c0 != 0) return c0;
        // Names compare ordinally and case-sensitively, and a null name sorts before any non-null
        // one, including "".
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.siteName, obj.siteName);
      }
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for a non-SiteCuo object, while null reaches the
        // typed overload and returns 1.
        return this.CompareTo((global::LanriNor.Share.Site.SiteCuo)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // These are the same two steps as the typed overload, with the caller's comparer deciding
        // each field.
        global::LanriNor.Share.Site.SiteCuo other = (global::LanriNor.Share.Site.SiteCuo)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, this.siteNr, other.siteNr);
        if (c0 != 0) return c0;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.siteName, other.siteName);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // The name is hashed first and the number last. The first step gives constant +
        // hash(name), and the second adds hash(Nr) and the shifted previous value to the constant.
        // If a field is added to Equals, it must also be folded in here to keep equal sites
        // hashing alike.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.siteName) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, this.siteNr) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Site.SiteCuo obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // Null never equals an instance, and the name is only compared when the numbers match.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, this.siteNr, obj.siteNr)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.siteName, obj.siteName);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::LanriNor.Share.Site.SiteCuo that = obj as global::LanriNor.Share.Site.SiteCuo;
        // An argument of another type becomes null through "as", so the result is false rather
        // than an exception.
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Site.SiteCuo obj)
      {
        if (obj == null) return false;
        // ER equality on both fields, stopping at the first mismatch; "Hall" and "hall" are
        // different names here.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int>(this.siteNr, obj.siteNr)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.siteName, obj.siteName);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Site.SiteCuo that = obj as global::LanriNor.Share.Site.SiteCuo;
        return that != null && this.Equals(that);
      }
    }
}
