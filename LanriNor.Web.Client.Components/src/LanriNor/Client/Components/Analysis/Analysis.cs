/*
 * Defines two closed sets of shared singleton values: an analysis kind with the single case
 * Aggregator, and a chart kind with the cases Bar, Line and Area, told apart by an integer tag.
 * Constructors are internal, so code outside the assembly gets instances only from the static
 * properties and compares them by value, not by reference. Equality, hashing and ordering all
 * reduce to the tag. The structural overloads ignore the comparer they receive, because a bare tag
 * has no elements to compare.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Analysis
{
  [Serializable]
  public sealed class AnalysisType : IEquatable<AnalysisType>, IStructuralEquatable, IComparable<AnalysisType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// This is the single shared instance returned by Aggregator; the type carries no data, so
    /// every instance is interchangeable.
    /// </summary>
    internal static readonly AnalysisType _unique_Aggregator = new AnalysisType();

    internal AnalysisType()
    {
    }

    public static AnalysisType Aggregator => AnalysisType._unique_Aggregator;

    public int Tag
    {
      get => 0;
    }

    public override string ToString() => "Aggregator";

    /// <summary>
    /// With only one case, any two non-null values are equal and the result is 0; a null argument
    /// sorts before this value, giving 1.
    /// </summary>
    public int CompareTo(AnalysisType obj) => obj == null ? 1 : 0;

    public int CompareTo(object obj) => this.CompareTo((AnalysisType) obj);

    /// <summary>
    /// The cast throws InvalidCastException when obj is a non-null object of another type; null
    /// gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => (AnalysisType) obj == null ? 1 : 0;

    /// <summary>
    /// A constant hash stays consistent with Equals, which treats every non-null instance as equal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => 0;

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(AnalysisType obj, IEqualityComparer comp) => obj != null;

    public bool Equals(object obj, IEqualityComparer comp) => obj is AnalysisType other && this.Equals(other, comp);

    public bool Equals(AnalysisType obj) => obj != null;

    public override bool Equals(object obj) => obj is AnalysisType other && this.Equals(other);
  }

  [Serializable]
  public sealed class AnalysisChartType : IEquatable<AnalysisChartType>, IStructuralEquatable, IComparable<AnalysisChartType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The case number is 0 for Bar, 1 for Line and 2 for Area; the Is properties, ToString,
    /// ordering and hashing all read it.
    /// </summary>
    internal readonly int _tag;
    internal static readonly AnalysisChartType _unique_Bar = new AnalysisChartType(0);
    internal static readonly AnalysisChartType _unique_Line = new AnalysisChartType(1);
    internal static readonly AnalysisChartType _unique_Area = new AnalysisChartType(2);

    internal AnalysisChartType(int _tag) => this._tag = _tag;

    public static AnalysisChartType Bar => AnalysisChartType._unique_Bar;

    public bool IsBar
    {
      get => this.Tag == 0;
    }

    public static AnalysisChartType Line => AnalysisChartType._unique_Line;

    public bool IsLine
    {
      get => this.Tag == 1;
    }

    public static AnalysisChartType Area => AnalysisChartType._unique_Area;

    public bool IsArea
    {
      get => this.Tag == 2;
    }

    public int Tag
    {
      get => this._tag;
    }

    public override string ToString()
    {
      switch (this._tag)
      {
        case 1:
          return "Line";
        case 2:
          return "Area";
        // Tag 0, and any tag not listed above, prints as Bar.
        default:
          return "Bar";
      }
    }

    /// <summary>
    /// Ordering follows the tag: Bar.CompareTo(Area) is 0 - 2 = -2, so Bar sorts first, and null
    /// sorts before any value.
    /// </summary>
    public int CompareTo(AnalysisChartType obj) => obj == null ? 1 : this._tag - obj._tag;

    public int CompareTo(object obj) => this.CompareTo((AnalysisChartType) obj);

    public int CompareTo(object obj, IComparer comp) => (AnalysisChartType) obj == null ? 1 : this._tag - ((AnalysisChartType) obj)._tag;

    /// <summary>
    /// The tag itself is the hash, so the three cases hash to 0, 1 and 2, and equal cases always
    /// hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => this._tag;

    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(AnalysisChartType obj, IEqualityComparer comp) => obj != null && this._tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is AnalysisChartType other && this.Equals(other, comp);

    public bool Equals(AnalysisChartType obj) => obj != null && this._tag == obj._tag;

    public override bool Equals(object obj) => obj is AnalysisChartType other && this.Equals(other);
  }
}
