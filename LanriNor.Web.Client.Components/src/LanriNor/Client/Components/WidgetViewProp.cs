/*
 * Immutable F# record wrapping the configuration string that a widget's view is rendered from.
 * Comparison is ordinal on that string and equality is ordinal string equality. Hashing uses the
 * string's own hash code, so equal values hash alike. Any comparer passed to the IStructural
 * overloads is ignored.
 */
namespace LanriNor.Client.Components
{
  using System;
  using Microsoft.FSharp.Core;
  using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;
  using System.Collections.Generic;
  using System.Collections;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class WidgetViewProp : IEquatable<WidgetViewProp>, IStructuralEquatable, IComparable<WidgetViewProp>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string configValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Config => configValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WidgetViewProp))]
    public WidgetViewProp(string config)
    {
      configValue = config;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WidgetViewProp, string>, Unit, string, string, WidgetViewProp>("%+A")).Invoke(this);
    }

    public int CompareTo(WidgetViewProp obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          string objB = obj.configValue;
          // CompareOrdinal compares character codes, so "B" sorts before "a". A null config sorts
          // before any non-null one.
          return string.CompareOrdinal(configValue, objB);
        }
        else
        {
          // A null argument sorts before any instance.
          return 1;
        }
      }

      return obj != null ? -1 : 0;
    }

    public int CompareTo(object obj)
    {
      // Throws InvalidCastException for a non-null argument of another type.
      return CompareTo((WidgetViewProp)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      WidgetViewProp objB = (WidgetViewProp)obj;
      if (this != null)
      {
        if ((WidgetViewProp)obj != null)
        {
          string objB_1 = objB.configValue;
          // The comparer is not used, so this overload orders exactly like
          // CompareTo(WidgetViewProp).
          return string.CompareOrdinal(configValue, objB_1);
        }
        else
        {
          return 1;
        }
      }

      return (WidgetViewProp)obj != null ? -1 : 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // num starts at 0, so the result is the fixed constant plus the string's hash. A null
        // config hashes to exactly -1640531527.
        num = -1640531527 + ((configValue is null ? 0 : configValue.GetHashCode()) + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      // The comparer is ignored by GetHashCode(comp), so both overloads return the same value.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      WidgetViewProp objB = this;
      WidgetViewProp objB_1 = obj as WidgetViewProp;
      return objB_1 is not null && objB.Equals(objB_1, comp);
    }

    public bool Equals(WidgetViewProp obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        // string.Equals is ordinal and case-sensitive, so "abc" and "ABC" differ. Two null configs
        // are equal.
        return obj != null ? string.Equals(configValue, obj.configValue) : false;
      }

      return !(obj != null);
    }

    public bool Equals(WidgetViewProp obj)
    {
      if (this != null)
      {
        return obj != null ? string.Equals(configValue, obj.configValue) : false;
      }

      return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      WidgetViewProp objB = obj as WidgetViewProp;
      // Null or another type yields false through the as cast rather than a cast exception.
      return objB is not null && Equals(objB);
    }
  }
}
