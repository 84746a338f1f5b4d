/*
 * Wraps a single value of any type T as a one-field F# record, giving it structural equality,
 * hashing and ordering. Every comparison, hash and equality check delegates to the F# generic
 * routines on that one field, so the record behaves exactly as its T does under those routines.
 * Only the constructor writes the field.
 */
namespace LanriNor.Share.Process
{
    /// <summary>
    /// The job master a location points at, as the API expands it (JobMaster: its Name).
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class JobMasterLink<T> : global::System.IEquatable<global::LanriNor.Share.Process.JobMasterLink<T>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Process.JobMasterLink<T>>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// T has no constraint, so a T that the generic comparer cannot order is accepted when the
      /// link is built and only fails at run time when CompareTo is called.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal T name;
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public T Name { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.name; } }
      public JobMasterLink(T name)
      {
        this.name = name;
      }
      public override string ToString()
      {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.JobMasterLink<T>, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Process.JobMasterLink<T>, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Process.JobMasterLink<T>>("%+A")).Invoke(this);
      }
      public int CompareTo(global::LanriNor.Share.Process.JobMasterLink<T> obj)
      {
        // A null argument sorts before any instance.
        if (obj == null) return 1;
        // With a single field, the result is simply the comparison of the two names. When T is
        // string this is ordinal, so "A" against "B" gives a negative value.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.name, obj.name);
      }
      public int CompareTo(object obj)
      {
        // The cast throws for any other type, including a JobMasterLink with a different T,
        // because JobMasterLink<int> and JobMasterLink<string> are unrelated types.
        return this.CompareTo((global::LanriNor.Share.Process.JobMasterLink<T>)obj);
      }
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        global::LanriNor.Share.Process.JobMasterLink<T> other = (global::LanriNor.Share.Process.JobMasterLink<T>)obj;
        if (other == null) return 1;
        // With a supplied comparer, the caller decides how two names order; a null argument still
        // returns 1.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, this.name, other.name);
      }
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        int num = 0;
        // Because num starts at 0, both shift terms are 0 and the hash is the constant plus the
        // name's hash, so two links with equal names always hash alike.
        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, this.name) + ((num << 6) + (num >> 2)));
        return num;
      }
      public sealed override int GetHashCode()
      {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
      }
      public bool Equals(global::LanriNor.Share.Process.JobMasterLink<T> obj, global::System.Collections.IEqualityComparer comp)
      {
        if (obj == null) return false;
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, this.name, obj.name);
      }
      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // "as" also fails across different T, so a JobMasterLink<string> never equals a
        // JobMasterLink<object>, even when both hold the same text.
        global::LanriNor.Share.Process.JobMasterLink<T> that = obj as global::LanriNor.Share.Process.JobMasterLink<T>;
        return that != null && this.Equals(that, comp);
      }
      public bool Equals(global::LanriNor.Share.Process.JobMasterLink<T> obj)
      {
        if (obj == null) return false;
        // ER equality on the single field decides the result; for floating-point T, NaN counts as
        // equal to NaN here.
        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(this.name, obj.name);
      }
      public sealed override bool Equals(object obj)
      {
        global::LanriNor.Share.Process.JobMasterLink<T> that = obj as global::LanriNor.Share.Process.JobMasterLink<T>;
        return that != null && this.Equals(that);
      }
    }
}
