/*
 * Holds one location of an account as seven values set by the constructor: integer ids for the
 * location, its upper location and its type, a name, an optional address, a LocationType value and
 * an optional JobMasterLink. Unlike LocationCuo, it does its own ordering, equality and hashing
 * field by field. All three walk the same seven fields, so two records that are equal under Equals
 * also get equal hashes from GetHashCode. Each comparer overload differs from its plain twin only
 * in passing the given comparer on to the option and LocationType fields.
 */
namespace LanriNor.Share.Process;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
/// <summary>
/// Represents a Location of a Account
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class MlocationDetail : IEquatable<MlocationDetail>, IStructuralEquatable, IComparable<MlocationDetail>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The backing fields are internal and hidden from the debugger view. Code in the same assembly
    /// can read them directly, as the comparison methods below do on the other instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LocationIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int UpLocationIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string NameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> AddressValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int LocationTypeIdValue;
    /// <summary>
    /// This field is stored alongside LocationTypeIdValue. The constructor sets the two
    /// independently and never checks that they agree, and both take part in ordering, equality and
    /// hashing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal LocationType LocationTypeValue;
    /// <summary>
    /// A null option means no job master. GetHashCode and the Equals overloads reach this field
    /// through F# generic hashing and equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<JobMasterLink<string>> JobMasterValue;

    [CompilationMapping(SourceConstructFlags.Field)]
    public int LocationId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.LocationIdValue;
      }
    }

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
    public LocationType LocationType
    {
      [DebuggerNonUserCode]
      get
      {
        return this.LocationTypeValue;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<JobMasterLink<string>> JobMaster
    {
      [DebuggerNonUserCode]
      get
      {
        return this.JobMasterValue;
      }
    }

    /// <summary>
    /// Copies all seven arguments unchanged. A null option argument becomes None, and a null name
    /// is kept.
    /// </summary>
    [DynamicDependency((DynamicallyAccessedMemberTypes) 1632, typeof (MlocationDetail))]
    public MlocationDetail(int locationId, int upLocationId, string name, FSharpOption<string> address, int locationTypeId, LocationType locationType, FSharpOption<JobMasterLink<string>> jobMaster)
    {
      this.LocationIdValue = locationId;
      this.UpLocationIdValue = upLocationId;
      this.NameValue = name;
      this.AddressValue = address;
      this.LocationTypeIdValue = locationTypeId;
      this.LocationTypeValue = locationType;
      this.JobMasterValue = jobMaster;
    }

    public override string ToString()
    {
      // Renders the record with the %+A structured format of F# printf.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MlocationDetail, string>>(new PrintfFormat<FSharpFunc<MlocationDetail, string>, Unit, string, string, MlocationDetail>("%+A")).Invoke(this);
    }

    public int CompareTo(MlocationDetail obj)
    {
      if ((object) this != null)
      {
        // Orders records lexicographically in the order LocationId, UpLocationId, Name, Address,
        // LocationTypeId, LocationType, JobMaster. The first field that differs decides the
        // result, and later fields are not read. For example, LocationId 3 against 5 returns a
        // negative result at once, even if every other field differs.
        if ((object) (MlocationDetail) obj != null)
        {
          int num;
          int num1 = this.LocationIdValue.CompareTo(((MlocationDetail) obj).LocationIdValue);
          if (num1 < 0)
          {
            return num1;
          }
          else if (num1 > 0)
          {
            return num1;
          }
          else
          {
            num1 = this.UpLocationIdValue.CompareTo(((MlocationDetail) obj).UpLocationIdValue);
            if (num1 < 0)
            {
              return num1;
            }
            else if (num1 > 0)
            {
              return num1;
            }
            else
            {
              // Names compare ordinally by character code, not by culture. For example, "abc"
              // sorts after "Abd" because 'a' is 97 and 'A' is 65. A null name sorts before any
              // non-null name.
              num1 = string.CompareOrdinal(this.NameValue, ((MlocationDetail) obj).NameValue);
              if (num1 < 0)
              {
                return num1;
              }
              else if (num1 > 0)
              {
                return num1;
              }
              else
              {
                // Compares the optional addresses with F# generic comparison, so None (null) sorts
                // before any Some value.
                num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.AddressValue, ((MlocationDetail) obj).AddressValue);
                if (num1 < 0)
                {
                  return num1;
                }
                else if (num1 > 0)
                {
                  return num1;
                }
                else
                {
                  num1 = this.LocationTypeIdValue.CompareTo(((MlocationDetail) obj).LocationTypeIdValue);
                  if (num1 < 0)
                  {
                    return num1;
                  }
                  else if (num1 > 0)
                  {
                    return num1;
                  }
                  else
                  {
                    // LocationType orders itself through its structural CompareTo, using the
                    // default F# generic comparer.
                    num = this.LocationTypeValue.CompareTo((object) ((MlocationDetail) obj).LocationTypeValue, LanguagePrimitives.GenericComparer);
                    if (num < 0)
                    {
                      return num;
                    }
                    else if (num > 0)
                    {
                      return num;
                    }
                    else
                    {
                      // JobMaster is the last tie-breaker. If all seven fields match, the result
                      // is 0.
                      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<JobMasterLink<string>>>(LanguagePrimitives.GenericComparer, this.JobMasterValue, ((MlocationDetail) obj).JobMasterValue);
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          // A null argument sorts before this instance, so the result is 1.
          return 1;
        }
      }
      else if ((object) (MlocationDetail) obj != null)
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
      // Casts directly: a non-MlocationDetail throws InvalidCastException, and null reaches the
      // typed overload and returns 1.
      return this.CompareTo((MlocationDetail) obj);
    }

    public int CompareTo(
      object obj,
      IComparer comp)
    {
      // The cast happens before the null test, so an argument of another type throws before any
      // field is compared.
      MlocationDetail mlocationDetail = (MlocationDetail) obj;
      if ((object) this != null)
      {
        if ((object) (MlocationDetail) obj != null)
        {
          int num;
          int num1 = this.LocationIdValue.CompareTo(mlocationDetail.LocationIdValue);
          if (num1 < 0)
          {
            return num1;
          }
          else if (num1 > 0)
          {
            return num1;
          }
          else
          {
            num1 = this.UpLocationIdValue.CompareTo(mlocationDetail.UpLocationIdValue);
            if (num1 < 0)
            {
              return num1;
            }
            else if (num1 > 0)
            {
              return num1;
            }
            else
            {
              // Name stays ordinal whatever comparer is passed in. Only Address, LocationType and
              // JobMaster use comp.
              num1 = string.CompareOrdinal(this.NameValue, mlocationDetail.NameValue);
              if (num1 < 0)
              {
                return num1;
              }
              else if (num1 > 0)
              {
                return num1;
              }
              else
              {
                num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.AddressValue, mlocationDetail.AddressValue);
                if (num1 < 0)
                {
                  return num1;
                }
                else if (num1 > 0)
                {
                  return num1;
                }
                else
                {
                  num1 = this.LocationTypeIdValue.CompareTo(mlocationDetail.LocationTypeIdValue);
                  if (num1 < 0)
                  {
                    return num1;
                  }
                  else if (num1 > 0)
                  {
                    return num1;
                  }
                  else
                  {
                    num = this.LocationTypeValue.CompareTo((object) mlocationDetail.LocationTypeValue, comp);
                    if (num < 0)
                    {
                      return num;
                    }
                    else if (num > 0)
                    {
                      return num;
                    }
                    else
                    {
                      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<JobMasterLink<string>>>(comp, this.JobMasterValue, mlocationDetail.JobMasterValue);
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else if ((object) (MlocationDetail) obj != null)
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
        // Folds the field hashes from the last field, JobMaster, back to the first, LocationId.
        // Each step adds the running value shifted left by 6 and right by 2, then the field hash
        // and a fixed constant. Because the fields mix in this order, swapping two field values
        // usually changes the result.
        int num = 0;
        // Worked step: if num is 100 before a step, (100 << 6) + (100 >> 2) = 6400 + 25 = 6425,
        // and the field's hash and the constant are added to that. For a negative num, >> keeps
        // the sign bit.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<JobMasterLink<string>>>(comp, this.JobMasterValue) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.LocationTypeValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        // Integer fields go in as their raw values, with no hashing of their own.
        num = -1640531527 + (this.LocationTypeIdValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.AddressValue) + ((num << 6) + (num >> 2)));
        object name = (object) this.NameValue;
        int num1;
        // A null name adds 0, so a null name and a name whose hash is 0 mix in identically.
        if (name == null)
        {
          num1 = 0;
        }
        else
        {
          // Name uses string.GetHashCode and ignores comp. That matches the ordinal string.Equals
          // that the Equals overloads use.
          num1 = name.GetHashCode();
        }
        num = -1640531527 + (num1 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.UpLocationIdValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.LocationIdValue + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      // Plain hashing goes through the F# generic equality comparer, so it agrees with Equals(obj,
      // comp) when that same comparer is passed.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(MlocationDetail obj, IEqualityComparer comp)
    {
      if ((object) this != null)
      {
        // Tests fields in the same order as CompareTo and stops at the first mismatch, so the
        // cheap integer checks usually settle unequal records before the option fields are
        // touched.
        if ((object) (MlocationDetail) obj != null)
        {
          if (this.LocationIdValue == ((MlocationDetail) obj).LocationIdValue)
          {
            if (this.UpLocationIdValue == ((MlocationDetail) obj).UpLocationIdValue)
            {
              // Static string.Equals is ordinal and treats two null names as equal.
              if (string.Equals(this.NameValue, ((MlocationDetail) obj).NameValue))
              {
                // Address, LocationType and JobMaster use the given comparer. The integer ids and
                // Name are compared directly.
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.AddressValue, ((MlocationDetail) obj).AddressValue))
                {
                  if (this.LocationTypeIdValue == ((MlocationDetail) obj).LocationTypeIdValue)
                  {
                    if (this.LocationTypeValue.Equals(((MlocationDetail) obj).LocationTypeValue, comp))
                    {
                      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<JobMasterLink<string>>>(comp, this.JobMasterValue, ((MlocationDetail) obj).JobMasterValue);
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
          return false;
        }
      }
      else
      {
        // Reached only when this is null: the result is true just when obj is null too.
        return !((object) (MlocationDetail) obj != null);
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // Null or any other type yields false without an exception.
      MlocationDetail mlocationDetail = obj as MlocationDetail;
      if (mlocationDetail != null)
      {
        return this.Equals(mlocationDetail, comp);
      }
      else
      {
        return false;
      }
    }

    public bool Equals(MlocationDetail obj)
    {
      if ((object) this != null)
      {
        if ((object) (MlocationDetail) obj != null)
        {
          if (this.LocationIdValue == ((MlocationDetail) obj).LocationIdValue)
          {
            if (this.UpLocationIdValue == ((MlocationDetail) obj).UpLocationIdValue)
            {
              if (string.Equals(this.NameValue, ((MlocationDetail) obj).NameValue))
              {
                // Uses the equivalence-relation form of F# generic equality on the options,
                // without a caller-supplied comparer.
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.AddressValue, ((MlocationDetail) obj).AddressValue))
                {
                  if (this.LocationTypeIdValue == ((MlocationDetail) obj).LocationTypeIdValue)
                  {
                    // LocationType is compared with its own one-argument Equals rather than a
                    // comparer overload.
                    if (this.LocationTypeValue.Equals(((MlocationDetail) obj).LocationTypeValue))
                    {
                      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<JobMasterLink<string>>>(this.JobMasterValue, ((MlocationDetail) obj).JobMasterValue);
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
          return false;
        }
      }
      else
      {
        return !((object) (MlocationDetail) obj != null);
      }
    }

    public sealed override bool Equals(object obj)
    {
      // Null or an object of another type gives false. Other objects go on to the typed Equals.
      MlocationDetail mlocationDetail = obj as MlocationDetail;
      if (mlocationDetail != null)
      {
        return this.Equals(mlocationDetail);
      }
      else
      {
        return false;
      }
    }
}
