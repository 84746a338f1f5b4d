/*
 * Carries a partial update of a CNC file as three optional values (comment, content bytes and file
 * name) and gives it F# record semantics: structural equality, a matching hash, ordering and a %+A
 * text form. Ordering and equality both walk comment, content and fileName in that order and stop
 * at the first difference, while the hash folds the same fields in reverse. Each interface method
 * has a comparer-taking form and a default form. The default forms plug in F# generic comparison
 * or ER equality, and the object overloads cast or type-test before calling the typed ones.
 */
namespace LanriNor.Share.CNC
{
    /// <summary>
    /// An edit of a CNC file (UpdateNCFile): new comment, new content and new file name; None keeps
    /// the stored value.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class NCFileUpdateDto : global::System.IEquatable<global::LanriNor.Share.CNC.NCFileUpdateDto>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.CNC.NCFileUpdateDto>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Only the constructor in this class assigns these fields, so an instance keeps the values
      /// it was built with.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> comment;
      /// <summary>
      /// content wraps a byte array, so the equality and hashing below go through F# generic
      /// equality and compare the bytes themselves, not the array reference.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<byte[]> content;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> fileName;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Comment { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.comment; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::Microsoft.FSharp.Core.FSharpOption<byte[]> Content { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.content; } }
      /// <summary>
      /// Name exposes the fileName field, which is where the constructor's name parameter lands.
      /// </summary>
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Name { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.fileName; } }
      public NCFileUpdateDto(global::Microsoft.FSharp.Core.FSharpOption<string> comment, global::Microsoft.FSharp.Core.FSharpOption<byte[]> content, global::Microsoft.FSharp.Core.FSharpOption<string> name)
      {
        this.comment = comment;
        this.content = content;
        this.fileName = name;
      }
      public override string ToString()
      {
        // Formats the record with its field values through F# %+A, building a new format object on
        // every call.
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NCFileUpdateDto, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NCFileUpdateDto, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.CNC.NCFileUpdateDto>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.CNC.NCFileUpdateDto obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // comment decides first; under F# generic comparison None sorts before Some, and strings
        // inside Some compare ordinally.
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.comment, obj.comment);
        if (c0 != 0) return c0;
        // Reached only when the comments are equal; the byte arrays are compared by F# generic
        // comparison rather than by reference.
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<byte[]>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.content, obj.content);
        if (c1 != 0) return c1;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.fileName, obj.fileName);
      }
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for an argument of another type, while a null
        // argument casts to null and gets 1 from the typed overload.
        return this.CompareTo((global::LanriNor.Share.CNC.NCFileUpdateDto)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // Same walk as the typed CompareTo, but every field uses the caller's comparer, and a
        // foreign type throws on this cast.
        global::LanriNor.Share.CNC.NCFileUpdateDto other = (global::LanriNor.Share.CNC.NCFileUpdateDto)obj;
        if (other == null) return 1;
        int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.comment, other.comment);
        if (c0 != 0) return c0;
        int c1 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<byte[]>>(comp, this.content, other.content);
        if (c1 != 0) return c1;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.fileName, other.fileName);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // Folds fileName first and comment last, the reverse of the compare order. Each step
        // shifts the running value left 6 and right 2 before adding the field hash and the
        // constant; for example, a running value of 1 feeds 64 + 0 = 64 into the next step.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.fileName) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<byte[]>>(comp, this.content) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.comment) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        // Routes through the comparer overload with F# generic equality hashing, so the hash
        // follows the same structural view of the fields, byte contents included, as Equals.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.CNC.NCFileUpdateDto obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // All three options must match under comp, and the && chain stops at the first mismatch.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.comment, obj.comment)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<byte[]>>(comp, this.content, obj.content)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(comp, this.fileName, obj.fileName);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // as gives null for a null or foreign argument, which yields false instead of throwing.
        global::LanriNor.Share.CNC.NCFileUpdateDto that = obj as global::LanriNor.Share.CNC.NCFileUpdateDto;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.CNC.NCFileUpdateDto obj)
      {
        if (obj == null) return false;
        // Under ER equality None matches only None, and two byte arrays holding the same bytes are
        // equal.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.comment, obj.comment)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<byte[]>>(this.content, obj.content)
          && global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<string>>(this.fileName, obj.fileName);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.CNC.NCFileUpdateDto that = obj as global::LanriNor.Share.CNC.NCFileUpdateDto;
        return that != null && this.Equals(that);
      }
    }
}
