/*
 * Immutable record pairing an integer Nr with a Caption string and giving it value semantics.
 * Equality, hashing and ordering all use both fields, with Nr deciding first and Caption only
 * breaking ties. The constructor sets both fields once, and the read-only properties expose them.
 * The object-typed overloads cast or type-test their argument and forward to the typed ones, and
 * GetHashCode() forwards to the comparer-taking version. RoleActionAccountDetail embeds this type
 * and calls its comparer-taking CompareTo, Equals and GetHashCode.
 */
#pragma warning disable 1591
namespace LanriNor.Client.Logistics.SmartBooker
{
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class ActionTypeNrNavigation : System.IEquatable<ActionTypeNrNavigation>, System.Collections.IStructuralEquatable, System.IComparable<ActionTypeNrNavigation>, System.IComparable, System.Collections.IStructuralComparable
  {
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int nr;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string caption;
    /// <summary>
    /// Because of this attribute, keeping the constructor during trimming also keeps every field
    /// and property of the type, so reflection-based printing and serialization still find them.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation))]
    public ActionTypeNrNavigation(int nr, string caption)
    {
      this.nr = nr;
      this.caption = caption;
    }
    /// <summary>
    /// The index gives the field's position in the F# record: 0 for Nr, 1 for Caption. F#
    /// reflection and formatting list the fields in this order.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Nr
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.nr;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Caption
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.caption;
      }
    }
    /// <summary>
    /// Builds the text with F# structured "%+A" formatting of the whole record, so the output
    /// follows the field order set by the mapping indices.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by nr and then by ordinal caption. A null operand sorts before any instance, and two
    /// nulls are equal.
    /// </summary>
    public int CompareTo(global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          int result;
          int left = this.nr;
          int right = obj.nr;
          // Yields -1, 0 or 1 and cannot overflow the way a subtraction would; for example, nr 3
          // against 5 gives 0 - 1 = -1, so the caption is never looked at.
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          if (result < 0)
          {
            return result;
          }
          else
          {
            if (result > 0)
            {
              return result;
            }
            else
            {
              // Ordinal comparison uses raw character codes, so "a" sorts after "B", and a null
              // caption sorts before any non-null one.
              return string.CompareOrdinal(this.caption, obj.caption);
            }
          }
        }
        else
        {
          // A non-null instance sorts after null.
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
    /// A null argument casts to null and yields 1, while an argument of another type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation)obj);
    }
    /// <summary>
    /// The comparer argument is never consulted, so the result is the same as the typed CompareTo:
    /// nr first, then ordinal caption.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation other = (global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation)obj;
      if ((object)this != null)
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation)obj != null)
        {
          int result;
          int left = this.nr;
          int right = other.nr;
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          if (result < 0)
          {
            return result;
          }
          else
          {
            if (result > 0)
            {
              return result;
            }
            else
            {
              return string.CompareOrdinal(this.caption, other.caption);
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation)obj != null)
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
    /// Mixes the caption hash and then nr into one running value. Each step computes constant +
    /// (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), and arithmetic wraps on overflow in the
    /// default unchecked context.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        int hash = 0;
        // Constant added at every mixing step.
        int seed = -1640531527;
        string text = this.caption;
        int textHash;
        // A null caption adds 0, so a null caption and any caption whose own hash is 0 mix the
        // same way.
        if ((object)text == null)
        {
          textHash = 0;
        }
        else
        {
          textHash = ((object)text).GetHashCode();
        }
        hash = (seed + (textHash + ((hash << 6) + (hash >> 2))));
        // nr is mixed last, so records that differ only in nr still get different hashes; for
        // example, changing nr by 1 changes the result by 1.
        hash = ((-1640531527 + (this.nr + ((hash << 6) + (hash >> 2)))));
        return hash;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Uses F# generic equality for the structural hash, which matches the field-by-field Equals
    /// below.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal only when nr matches and the captions are equal ordinally. Two null captions count as
    /// equal. The comparer argument is not used.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation obj, global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          if (this.nr == obj.nr)
          {
            return string.Equals(this.caption, obj.caption);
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
        // A null receiver equals only a null argument.
        return (object)obj == null;
      }
    }
    /// <summary>
    /// A null argument or one of another type gives false without calling the typed Equals.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation self = this;
      global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation other = obj as global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation;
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
    /// Same rule as the comparer-taking overload: nr first, then the ordinal caption.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          if (this.nr == obj.nr)
          {
            return string.Equals(this.caption, obj.caption);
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
    /// Type-tests with as, so only another ActionTypeNrNavigation can compare equal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation other = obj as global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation;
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
