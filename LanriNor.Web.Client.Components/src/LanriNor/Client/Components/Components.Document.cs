/*
 * Defines two immutable record types with structural equality, hashing and ordering, plus a helper
 * that flattens an OData grid result. UserDataConfig holds a row's id, label, optional user id,
 * data text and update time. Its equality and hashing use every field, while its ordering is
 * handed to RenderFragments.UserDataComparer. SequenceConfig<T> pairs an integer id with a payload
 * and orders by id first, then by payload. Both types expose their fields only through read-only
 * properties, so an instance does not change after construction through its public surface.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components
{
  /// <summary>
  /// Record of a stored user data row. Two instances are equal only when all five fields match, and
  /// the same five fields feed the hash, so equal records always hash alike.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UserDataConfig : IEquatable<UserDataConfig>, IStructuralEquatable, IComparable<UserDataConfig>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The backing fields are hidden from the debugger's variable view. The constructor sets them,
    /// and the properties at the end of the class return them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int RowId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string LabelText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> UserIdOption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string DataText;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime UpdatedAt;

    /// <summary>
    /// Stores the arguments as given, with no validation. Label and data may be null, and userId
    /// may be None.
    /// </summary>
    public UserDataConfig(int id, string label, FSharpOption<string> userId, string data, DateTime updatedTime)
    {
      this.RowId = id;
      this.LabelText = label;
      this.UserIdOption = userId;
      this.DataText = data;
      this.UpdatedAt = updatedTime;
    }

    /// <summary>
    /// Formats the record with FSharp.Core's structured "%+A" printing, which lays out each field
    /// by name.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserDataConfig, string>>(new PrintfFormat<FSharpFunc<UserDataConfig, string>, Unit, string, string, UserDataConfig>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Two non-null records are ordered by RenderFragments.UserDataComparer. A null argument sorts
    /// before this instance, giving 1.
    /// </summary>
    public int CompareTo(UserDataConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return RenderFragments.UserDataComparer.CompareUserData(this, obj, null);
        }
        else
        {
          return 1;
        }
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Casts without a type check, so an argument of another type throws InvalidCastException. A
    /// null argument casts to null and yields 1 from the typed overload.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((UserDataConfig)obj);
    }

    /// <summary>
    /// Uses the same null handling as CompareTo(UserDataConfig), but hands the caller's comparer on
    /// to CompareUserDataWith.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      UserDataConfig other = (UserDataConfig)obj;
      if (this != null)
      {
        if (other != null)
        {
          return RenderFragments.UserDataComparer.CompareUserDataWith(comp, this, other, null);
        }
        else
        {
          return 1;
        }
      }
      if (other != null)
      {
        return -1;
      }
      return 0;
    }

    /// <summary>
    /// Mixes the fields in reverse declaration order, UpdatedAt first and RowId last. Each step
    /// adds the field hash and the running hash shifted left 6 and right 2 to a fixed constant, and
    /// int arithmetic wraps silently on overflow. The comparer only affects the DateTime and option
    /// hashes; the strings always use their own GetHashCode.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.UpdatedAt) + ((hash << 6) + (hash >> 2)));
        int dataHash;
        // A null DataText hashes as 0. This matches Equals, where string.Equals treats two nulls
        // as equal.
        if (this.DataText == null)
        {
          dataHash = 0;
        }
        else
        {
          dataHash = this.DataText.GetHashCode();
        }
        hash = -1640531527 + (dataHash + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.UserIdOption) + ((hash << 6) + (hash >> 2)));
        int labelHash;
        if (this.LabelText == null)
        {
          labelHash = 0;
        }
        else
        {
          labelHash = this.LabelText.GetHashCode();
        }
        hash = -1640531527 + (labelHash + ((hash << 6) + (hash >> 2)));
        // Example of this last step: with a running hash of 4 and RowId 10, the result is
        // -1640531527 + (10 + (256 + 1)) = -1640531260.
        hash = -1640531527 + (this.RowId + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Uses FSharp.Core's generic equality comparer, so Equals and GetHashCode() agree.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the fields in declaration order and stops at the first mismatch. Strings use
    /// ordinal string.Equals, and the DateTime check compares ticks only, so Kind is ignored.
    /// </summary>
    public bool Equals(UserDataConfig obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.RowId == obj.RowId)
          {
            if (string.Equals(this.LabelText, obj.LabelText))
            {
              // Only the option comparison uses the supplied comparer; the other fields ignore it.
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.UserIdOption, obj.UserIdOption))
              {
                if (string.Equals(this.DataText, obj.DataText))
                {
                  return DateTime.Equals(this.UpdatedAt, obj.UpdatedAt);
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
        return obj == null;
      }
    }

    /// <summary>
    /// Returns false for null or for any object that is not a UserDataConfig, rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      UserDataConfig self = this;
      UserDataConfig other = obj as UserDataConfig;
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
    /// Checks the fields in the same order as the comparer-taking overload, but compares the option
    /// with FSharp.Core's ER equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(UserDataConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.RowId == obj.RowId)
          {
            if (string.Equals(this.LabelText, obj.LabelText))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.UserIdOption, obj.UserIdOption))
              {
                if (string.Equals(this.DataText, obj.DataText))
                {
                  return DateTime.Equals(this.UpdatedAt, obj.UpdatedAt);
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
        return obj == null;
      }
    }

    /// <summary>
    /// Delegates to the typed overload, so it stays consistent with GetHashCode() over the same
    /// five fields.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      UserDataConfig other = obj as UserDataConfig;
      if (other != null)
      {
        return this.Equals(other);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// The Field index in CompilationMapping gives each property's position in the record, from 0
    /// to 4, matching the constructor's parameter order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.RowId;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Label
    {
      [DebuggerNonUserCode]
      get
      {
        return this.LabelText;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> UserId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.UserIdOption;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Data
    {
      [DebuggerNonUserCode]
      get
      {
        return this.DataText;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public DateTime UpdatedTime
    {
      [DebuggerNonUserCode]
      get
      {
        return this.UpdatedAt;
      }
    }
  }

  /// <summary>
  /// Generic record pairing an integer id with a payload of any type. Equality, hashing and
  /// ordering all combine the id with the payload, using FSharp.Core's generic helpers for T.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SequenceConfig<T> : IEquatable<SequenceConfig<T>>, IStructuralEquatable, IComparable<SequenceConfig<T>>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int SequenceId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal T PayloadValue;

    /// <summary>
    /// Keeps the payload as passed; a reference-type payload may be null.
    /// </summary>
    public SequenceConfig(int id, T data)
    {
      this.SequenceId = id;
      this.PayloadValue = data;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SequenceConfig<T>, string>>(new PrintfFormat<FSharpFunc<SequenceConfig<T>, string>, Unit, string, string, SequenceConfig<T>>("%+A")).Invoke(this);
    }

    public int CompareTo(SequenceConfig<T> obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisId = this.SequenceId;
          int otherId = obj.SequenceId;
          // Yields only -1, 0 or 1 without subtracting, so extreme ids cannot overflow. For
          // example, ids 3 and 7 give 0 - 1 = -1.
          int result = ((thisId > otherId) ? 1 : 0) - ((thisId < otherId) ? 1 : 0);
          if (result < 0)
          {
            return result;
          }
          else if (result > 0)
          {
            return result;
          }
          else
          {
            // The payload decides only when the ids tie, compared here with FSharp.Core's generic
            // comparer.
            IComparer comparer = LanguagePrimitives.GenericComparer;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comparer, this.PayloadValue, obj.PayloadValue);
          }
        }
        else
        {
          return 1;
        }
      }
      if (obj != null)
      {
        return -1;
      }
      return 0;
    }

    public int CompareTo(object obj)
    {
      return this.CompareTo((SequenceConfig<T>)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      // Casts without a check, so an argument that is not a SequenceConfig<T> throws. The caller's
      // comparer is used only for the payload tie-break.
      SequenceConfig<T> other = (SequenceConfig<T>)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisId = this.SequenceId;
          int otherId = other.SequenceId;
          int result = ((thisId > otherId) ? 1 : 0) - ((thisId < otherId) ? 1 : 0);
          if (result < 0)
          {
            return result;
          }
          else if (result > 0)
          {
            return result;
          }
          else
          {
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<T>(comp, this.PayloadValue, other.PayloadValue);
          }
        }
        else
        {
          return 1;
        }
      }
      if (other != null)
      {
        return -1;
      }
      return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int hash = 0;
        // Hashes the payload first, then the id, with the same shift-and-add mixing as
        // UserDataConfig.
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, this.PayloadValue) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (this.SequenceId + ((hash << 6) + (hash >> 2)));
        return hash;
      }
      else
      {
        return 0;
      }
    }

    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the ids first, so the payload comparison runs only when the ids match.
    /// </summary>
    public bool Equals(SequenceConfig<T> obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.SequenceId == obj.SequenceId)
          {
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, this.PayloadValue, obj.PayloadValue);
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
        return obj == null;
      }
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      SequenceConfig<T> other = obj as SequenceConfig<T>;
      if (other != null)
      {
        return this.Equals(other, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Checks the id, then compares the payload with FSharp.Core's ER equality. Equals(object)
    /// relies on this overload.
    /// </summary>
    public bool Equals(SequenceConfig<T> obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.SequenceId == obj.SequenceId)
          {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(this.PayloadValue, obj.PayloadValue);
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
        return obj == null;
      }
    }

    public sealed override bool Equals(object obj)
    {
      SequenceConfig<T> other = obj as SequenceConfig<T>;
      if (other != null)
      {
        return this.Equals(other);
      }
      else
      {
        return false;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
      [DebuggerNonUserCode]
      get
      {
        return this.SequenceId;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public T Data
    {
      [DebuggerNonUserCode]
      get
      {
        return this.PayloadValue;
      }
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class ODataResultHelper
  {
    /// <summary>
    /// Passes the grid and the OData result's Value to MudDataGridExtensions.ToFlatMap and returns
    /// that list of string-keyed maps unchanged. No other part of the result is passed on.
    /// </summary>
    public static FSharpList<FSharpMap<string, object>> ToFlatMap<T>(MudDataGrid<T> gridRef, AppHttpClientExtensions.ODataResult<JsonElement> data)
    {
      return MudDataGridExtensions.ToFlatMap<T>(gridRef, data.Value);
    }
  }
}
