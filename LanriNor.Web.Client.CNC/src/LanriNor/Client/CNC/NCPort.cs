/*
 * Describes a numbered port with a caption and two command-line flags as a record with value
 * equality, ordering and hashing. The constructor fills four internal fields, and read-only
 * properties expose them, with Nr reading from the field named number. Comparison goes Nr,
 * Caption, UseCmdLineOut, UseCmdLineIn and stops at the first difference. Equals checks the same
 * four fields with ordinal string equality, and the hash folds all four, so equal ports hash
 * alike.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;


namespace LanriNor.Client.CNC
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCPort : IEquatable<NCPort>, IStructuralEquatable, IComparable<NCPort>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int number;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Nr
    {
      [DebuggerNonUserCode]
      get
      {
        return number;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string caption;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Caption
    {
      [DebuggerNonUserCode]
      get
      {
        return caption;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool useCmdLineOut;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public bool UseCmdLineOut
    {
      [DebuggerNonUserCode]
      get
      {
        return useCmdLineOut;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool useCmdLineIn;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool UseCmdLineIn
    {
      [DebuggerNonUserCode]
      get
      {
        return useCmdLineIn;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCPort))]
    public NCPort(int nr, string caption, bool useCmdLineOut, bool useCmdLineIn)
    {
      this.number = nr;
      this.caption = caption;
      this.useCmdLineOut = useCmdLineOut;
      this.useCmdLineIn = useCmdLineIn;
    }

    public override string ToString()
    {
      // Prints the record with its field names through F# %+A formatting.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCPort, string>>(new PrintfFormat<FSharpFunc<NCPort, string>, Unit, string, string, NCPort>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Sorts ports by number first, so Nr 2 comes before Nr 10 whatever the captions say, and the
    /// caption only decides ties.
    /// </summary>
    public int CompareTo(NCPort obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int nr = this.number;
          int num1 = obj.number;
          // Comparing with > and < yields -1, 0 or 1 and, unlike subtracting the two numbers,
          // cannot overflow near int.MinValue or int.MaxValue.
          num = ((nr > num1 ? 1 : 0) - (nr < num1 ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              genericComparer = LanguagePrimitives.GenericComparer;
              // Ordinal comparison orders by UTF-16 code units, so "Z" sorts before "a" and a null
              // caption sorts before any non-null one. Its result can be any negative or positive
              // value, not just -1 or 1.
              int ordinal = string.CompareOrdinal(this.caption, obj.caption);
              if (ordinal >= 0)
              {
                if (ordinal <= 0)
                {
                  genericComparer = LanguagePrimitives.GenericComparer;
                  bool iscompareordinal = this.useCmdLineOut;
                  bool source = obj.useCmdLineOut;
                  // Flags compare as 0 or 1, with false before true. For (1, "A", true, false)
                  // against (1, "A", false, true), this step gives 1 - 0 = 1 and UseCmdLineIn is
                  // never looked at.
                  num1 = ((iscompareordinal ? 1 : 0) - (source ? 1 : 0));
                  if (num1 >= 0)
                  {
                    if (num1 <= 0)
                    {
                      genericComparer = LanguagePrimitives.GenericComparer;
                      iscompareordinal = this.useCmdLineIn;
                      source = obj.useCmdLineIn;
                      return (iscompareordinal ? 1 : 0) - (source ? 1 : 0);
                    }
                    return num1;
                  }
                  return num1;
                }
                return ordinal;
              }
              return ordinal;
            }
            return num;
          }
          return num;
        }
        // A null argument sorts before any port.
        return 1;
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      // Throws InvalidCastException when obj is not an NCPort.
      return CompareTo((NCPort)obj);
    }

    /// <summary>
    /// Gives the same ordering as the typed CompareTo, so sorting through IStructuralComparable
    /// gives the same result.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      NCPort nCPort = (NCPort)obj;
      if (this != null)
      {
        if ((NCPort)obj != null)
        {
          int num;
          int nr = this.number;
          int num1 = nCPort.number;
          num = ((nr > num1 ? 1 : 0) - (nr < num1 ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              int ordinal = string.CompareOrdinal(this.caption, nCPort.caption);
              if (ordinal >= 0)
              {
                if (ordinal <= 0)
                {
                  bool iscompareordinal = this.useCmdLineOut;
                  bool source = nCPort.useCmdLineOut;
                  num1 = ((iscompareordinal ? 1 : 0) - (source ? 1 : 0));
                  if (num1 >= 0)
                  {
                    if (num1 <= 0)
                    {
                      iscompareordinal = this.useCmdLineIn;
                      source = nCPort.useCmdLineIn;
                      return (iscompareordinal ? 1 : 0) - (source ? 1 : 0);
                    }
                    return num1;
                  }
                  return num1;
                }
                return ordinal;
              }
              return ordinal;
            }
            return num;
          }
          return num;
        }
        return 1;
      }
      if ((NCPort)obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int hashCode = 0;
        // The fold runs from the last field to the first: UseCmdLineIn, UseCmdLineOut, Caption (0
        // when null), then Nr. Each step adds the constant, the field's value and the running hash
        // shifted left 6 plus shifted right 2.
        hashCode = -1640531527 + (this.useCmdLineIn ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2));
        hashCode = -1640531527 + (this.useCmdLineOut ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2));
        hashCode = -1640531527 + (((this.caption == null ? 0 : this.caption.GetHashCode())) + (hashCode << 6) + (hashCode >> 2));
        // Nr is added directly at the end, so two ports that differ only in Nr get hashes that
        // differ by exactly that amount.
        hashCode = -1640531527 + (this.number + ((hashCode << 6) + (hashCode >> 2)));
        return hashCode;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares Nr, Caption, UseCmdLineOut and UseCmdLineIn in that order and stops at the first
    /// mismatch. Two null captions count as equal.
    /// </summary>
    public bool Equals(NCPort obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.number != obj.number)
          {
            return false;
          }
          if (!string.Equals(this.caption, obj.caption))
          {
            return false;
          }
          if (this.useCmdLineOut != obj.useCmdLineOut)
          {
            return false;
          }
          return this.useCmdLineIn == obj.useCmdLineIn;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Null or a non-NCPort object is never equal, and otherwise the typed overload decides.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      NCPort _this = this;
      NCPort nCPort = obj as NCPort;
      if (nCPort != null)
      {
        return _this.Equals(nCPort, comp);
      }
      return false;
    }

    public bool Equals(NCPort obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.number != obj.number)
          {
            return false;
          }
          if (!string.Equals(this.caption, obj.caption))
          {
            return false;
          }
          if (this.useCmdLineOut != obj.useCmdLineOut)
          {
            return false;
          }
          return this.useCmdLineIn == obj.useCmdLineIn;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Follows the typed Equals, so it stays consistent with GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      NCPort nCPort = obj as NCPort;
      if (nCPort != null)
      {
        return Equals(nCPort);
      }
      return false;
    }
  }

}
