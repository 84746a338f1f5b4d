/*
 * Represents one stored CNC object file: its type, folder, name and relative directory, an
 * optional tool list, modification date and user, a comment and an int revision, with F# record
 * semantics. Every comparison, equality and hash entry point hands its work to the
 * Comparers.MediaFormats helpers. The ordering and the comparer-based equality check pv here
 * first, while ER equality and hashing pass the whole instance unchecked. The default overloads
 * supply F# generic comparison or equality, and the object overloads cast or type-test before
 * calling the typed ones.
 */
namespace LanriNor.Share.CNC
{
    /// <summary>
    /// A CNC object file (Data.NcobjectsFiles) in a folder. Ordering, hashing and equality are the
    /// Comparers.MediaFormats helpers; the ordering leaves Nr out, so it is compared first here.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class NcobjectsFile : global::System.IEquatable<global::LanriNor.Share.CNC.NcobjectsFile>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.CNC.NcobjectsFile>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// pv backs Nr and is the first ordering key, compared here before any helper runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int pv;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int pw;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int px;
      /// <summary>
      /// py and pz are plain strings rather than options, so they hold whatever the constructor
      /// received, null included.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string py;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string pz;
      /// <summary>
      /// qa to qd are F# options, where None marks a missing tool list, date, user or comment.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<int> qa;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> qb;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> qc;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::Microsoft.FSharp.Core.FSharpOption<string> qd;
      /// <summary>
      /// qe backs Revision and is a plain int with no option around it.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal int qe;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public int Nr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.pv; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public int NcobjectTypeNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.pw; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public int NcfolderNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.px; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
      public string FileName { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.py; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
      public string RelDir { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.pz; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
      public global::Microsoft.FSharp.Core.FSharpOption<int> ToolListNr { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qa; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> DateModified { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qb; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> UserIdmodified { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qc; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
      public global::Microsoft.FSharp.Core.FSharpOption<string> Comment { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qd; } }
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
      public int Revision { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qe; } }
      /// <summary>
      /// Stores each argument into its field in declaration order with no checks, so null strings
      /// and None options pass through unchanged.
      /// </summary>
      public NcobjectsFile(int nr, int ncobjectTypeNr, int ncfolderNr, string fileName, string relDir, global::Microsoft.FSharp.Core.FSharpOption<int> toolListNr, global::Microsoft.FSharp.Core.FSharpOption<global::System.DateTime> dateModified, global::Microsoft.FSharp.Core.FSharpOption<string> userIdmodified, global::Microsoft.FSharp.Core.FSharpOption<string> comment, int revision)
      {
        this.pv = nr;
        this.pw = ncobjectTypeNr;
        this.px = ncfolderNr;
        this.py = fileName;
        this.pz = relDir;
        this.qa = toolListNr;
        this.qb = dateModified;
        this.qc = userIdmodified;
        this.qd = comment;
        this.qe = revision;
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NcobjectsFile, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.CNC.NcobjectsFile, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.CNC.NcobjectsFile>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.CNC.NcobjectsFile obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // pv decides first, and only instances with the same Nr reach CompareObjectFileFull, which
        // gets null for its trailing argument.
        int c0 = this.pv.CompareTo(obj.pv);
        if (c0 != 0) return c0;
        return global::Comparers.MediaFormats.CompareObjectFileFull(this, obj, null);
      }
      public int CompareTo(object obj)
      {
        // The cast throws InvalidCastException for a foreign type, while null casts to null and
        // returns 1 from the typed overload.
        return this.CompareTo((global::LanriNor.Share.CNC.NcobjectsFile)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        // The caller's comparer reaches only the helper; pv is still compared with int.CompareTo.
        global::LanriNor.Share.CNC.NcobjectsFile other = (global::LanriNor.Share.CNC.NcobjectsFile)obj;
        if (other == null) return 1;
        // An Nr difference returns at once, so the comparer never sees files from different Nr
        // values.
        int c0 = this.pv.CompareTo(other.pv);
        if (c0 != 0) return c0;
        return global::Comparers.MediaFormats.CompareObjectFileFullWith(comp, this, other, null);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        // Nothing is hashed here; the whole result comes from HashObjectFile with the caller's
        // comparer.
        return global::Comparers.MediaFormats.HashObjectFile(comp, this, null);
      }
      public sealed override int GetHashCode()
      {
        // The default hash passes F# generic equality hashing into the comparer overload above.
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.CNC.NcobjectsFile obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        // The && short-circuits, so EqualsObjectFile runs only when the pv values agree.
        return this.pv == obj.pv && global::Comparers.MediaFormats.EqualsObjectFile(this, obj, comp, null);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        global::LanriNor.Share.CNC.NcobjectsFile that = obj as global::LanriNor.Share.CNC.NcobjectsFile;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.CNC.NcobjectsFile obj)
      {
        if (obj == null) return false;
        // No field is compared here; pv is left entirely to EqualsObjectFileStructurally, unlike
        // the comparer overload above.
        return global::Comparers.MediaFormats.EqualsObjectFileStructurally(this, obj, null);
      }
      public sealed override bool Equals(object obj)
      {
        // as gives null for a null or foreign argument, which yields false instead of throwing.
        global::LanriNor.Share.CNC.NcobjectsFile that = obj as global::LanriNor.Share.CNC.NcobjectsFile;
        return that != null && this.Equals(that);
      }
    }
}
