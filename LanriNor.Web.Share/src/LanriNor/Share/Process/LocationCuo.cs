/*
 * Holds one location as nine values that the constructor sets once and get-only properties expose:
 * integer ids for the location, its upper location and its type, a name, and optional address,
 * account number, tool crib, storage location and tool cart ids. Ordering, equality and hashing
 * are all handed to Comparers.RecordComparers. The overloads here only cast the argument and
 * settle the null cases before they delegate. defaultValue builds a starter instance with fixed
 * field values.
 */
namespace LanriNor.Share.Process;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Represents the result of the Locations Input
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LocationCuo : IEquatable<LocationCuo>, IStructuralEquatable, IComparable<LocationCuo>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The backing fields are internal, so code in the same assembly can read them without the
    /// properties. DebuggerBrowsable hides them so the debugger lists only the properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LocationIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int UpLocationIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;
    /// <summary>
    /// A null FSharpOption stands for None, so an absent address is a null reference. Reading
    /// .Value on it throws a NullReferenceException, so test for null or IsSome first.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> AddressValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LocationTypeIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> AccountNrValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> ToolCribIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> StorageLocationIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> ToolCartIdValue;
    [CompilationMapping(SourceConstructFlags.Field)]
    public int LocationId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.LocationIdValue;
      }
    }

    /// <summary>
    /// The CompilationMapping indexes 1 to 8 on the following properties follow the constructor's
    /// parameter order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int UpLocationId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.UpLocationIdValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Name
    {
      [DebuggerNonUserCode]
      get
      {
        return this.NameValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<string> Address
    {
      [DebuggerNonUserCode]
      get
      {
        return this.AddressValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int LocationTypeId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.LocationTypeIdValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpOption<int> AccountNr
    {
      [DebuggerNonUserCode]
      get
      {
        return this.AccountNrValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<int> ToolCribId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ToolCribIdValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<int> StorageLocationId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.StorageLocationIdValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpOption<int> ToolCartId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.ToolCartIdValue;
      }
    }

    /// <summary>
    /// Stores every argument as given, with no checks. A null name or a null option stays in the
    /// record, and callers pass null for an absent optional value.
    /// </summary>
    [DynamicDependency((DynamicallyAccessedMemberTypes) 1632, typeof (LocationCuo))]
    public LocationCuo(int locationId, int upLocationId, string name, FSharpOption<string> address, int locationTypeId, FSharpOption<int> accountNr, FSharpOption<int> toolCribId, FSharpOption<int> storageLocationId, FSharpOption<int> toolCartId)
    {
      this.LocationIdValue = locationId;
      this.UpLocationIdValue = upLocationId;
      this.NameValue = name;
      this.AddressValue = address;
      this.LocationTypeIdValue = locationTypeId;
      this.AccountNrValue = accountNr;
      this.ToolCribIdValue = toolCribId;
      this.StorageLocationIdValue = storageLocationId;
      this.ToolCartIdValue = toolCartId;
    }

    public override string ToString()
    {
      // Formats the whole record through F# printf with the %+A structured format.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LocationCuo, string>>(new PrintfFormat<FSharpFunc<LocationCuo, string>, Unit, string, string, LocationCuo>("%+A")).Invoke(this);
    }

    public int CompareTo(LocationCuo obj)
    {
      // When both sides are non-null, CompareLocationDeep decides the order. A null argument sorts
      // before this instance and returns 1.
      if ((object) this != null)
      {
        if ((object) (LocationCuo) obj != null)
        {
          return Comparers.RecordComparers.CompareLocationDeep(this, (LocationCuo) obj, (Unit) null);
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (LocationCuo) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }

    public int CompareTo(object obj)
    {
      // Casts directly, so an argument of another type throws InvalidCastException. A null
      // argument reaches the typed overload and yields 1.
      return this.CompareTo((LocationCuo) obj);
    }

    public int CompareTo(
      object obj,
      IComparer comp)
    {
      // The cast comes before any null test, so a wrong type throws before comparing. For non-null
      // pairs, the caller's comparer goes on to CompareLocationDeepWithComparer.
      LocationCuo obj1 = (LocationCuo) obj;
      if ((object) this != null)
      {
        if ((object) (LocationCuo) obj != null)
        {
          return Comparers.RecordComparers.CompareLocationDeepWithComparer(comp, this, obj1, (Unit) null);
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (LocationCuo) obj != null)
      {
        return -1;
      }
      else
      {
        return 0;
      }
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        // The hash comes from RecordComparers.HashLocation, which receives the caller's comparer.
        return Comparers.RecordComparers.HashLocation(comp, this, (Unit) null);
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      // Uses the F# generic equality comparer, so plain hashing and comparer-based hashing take
      // the same route.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(LocationCuo obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        // A null obj gives false. Otherwise LocationEqualsWithComparer decides, using the given
        // comparer.
        if ((object) (LocationCuo) obj != null)
        {
          return Comparers.RecordComparers.LocationEqualsWithComparer(this, (LocationCuo) obj, comp, (Unit) null);
        }
        else
        {
          return false;
        }
      }
      else
      {
        return !((object) (LocationCuo) obj != null);
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // The as-cast turns null or any other type into false, without an exception.
      LocationCuo location = obj as LocationCuo;
      if (location != null)
      {
        return this.Equals(location, comp);
      }
      else
      {
        return false;
      }
    }

    public static LocationCuo defaultValue
    {
      get
      {
        // Each read builds a new instance with LocationId 0, UpLocationId 1, an empty name,
        // LocationTypeId 5 and every option set to None. Two reads are therefore distinct objects,
        // so compare them with Equals and not by reference.
        LocationCuo locationCuo = new LocationCuo(0, 1, "", (FSharpOption<string>) null, 5, (FSharpOption<int>) null, (FSharpOption<int>) null, (FSharpOption<int>) null, (FSharpOption<int>) null);
        return locationCuo;
      }
    }

    public bool Equals(LocationCuo obj)
    {
      if ((object) this != null)
      {
        // Unlike the comparer overload, this one does not test obj for null itself. That case is
        // left to LocationValueEquals.
        return Comparers.RecordComparers.LocationValueEquals(this, (LocationCuo) obj, (Unit) null);
      }
      else
      {
        return !((object) (LocationCuo) obj != null);
      }
    }

    public sealed override bool Equals(object obj)
    {
      // Null or a non-LocationCuo gives false. Other objects go to the typed Equals.
      LocationCuo location = obj as LocationCuo;
      if (location != null)
      {
        return this.Equals(location);
      }
      else
      {
        return false;
      }
    }
}
