/*
 * An immutable one-field F# record holding an ident string, whose equality, hash code and ordering
 * all come down to comparing that one string with the F# generic routines. The constructor is the
 * only code in the class that writes the field.
 */
namespace LanriNor.Share.Tool
{
    /// <summary>
    /// The copy settings of POST ToolLists/{nr}/Duplication (CopyToolList): the ident the new copy of
    /// the list gets, as a tool list needs its own ident.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class CopyToolListDto : global::System.IEquatable<global::LanriNor.Share.Tool.CopyToolListDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Tool.CopyToolListDto>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// No check is made on the ident here, so null, "" and duplicates of existing idents are all
      /// stored as given.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string ident;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string Ident { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.ident; } }
      public CopyToolListDto(string ident)
      {
        this.ident = ident;
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.CopyToolListDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Tool.CopyToolListDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Tool.CopyToolListDto>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Tool.CopyToolListDto obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // The string comparison is ordinal and goes character by character, so "T-10" sorts before
        // "T-9": the first two characters match, and '1' (49) is less than '9' (57). A null ident
        // sorts before any non-null one.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ident, obj.ident);
      }
      public int CompareTo(object obj)
      {
        // A non-CopyToolListDto argument throws on the cast, and null returns 1 through the typed
        // overload.
        return this.CompareTo((global::LanriNor.Share.Tool.CopyToolListDto)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        global::LanriNor.Share.Tool.CopyToolListDto other = (global::LanriNor.Share.Tool.CopyToolListDto)obj;
        if (other == null) return 1;
        // Same single step as the typed overload, but with the caller's comparer deciding how the
        // two idents order.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, this.ident, other.ident);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // Since num starts at 0, the hash is just the constant plus the ident's hash, so equal
        // idents always produce equal hashes.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, this.ident) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Tool.CopyToolListDto obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // The supplied comparer alone decides whether the two idents match; a null argument gives
        // false before that comparer is used.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, this.ident, obj.ident);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::LanriNor.Share.Tool.CopyToolListDto that = obj as global::LanriNor.Share.Tool.CopyToolListDto;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Tool.CopyToolListDto obj)
      {
        if (obj == null) return false;
        // Ordinal, case-sensitive equality: "abc" and "ABC" count as different idents.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(this.ident, obj.ident);
      }
      public sealed override bool Equals(object obj)
      {
        // Null or an object of another type gives false, never an exception.
        global::LanriNor.Share.Tool.CopyToolListDto that = obj as global::LanriNor.Share.Tool.CopyToolListDto;
        return that != null && this.Equals(that);
      }
    }
}
