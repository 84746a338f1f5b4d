/*
 * Audio is an immutable record of a sound name and an update time, with Success and Error as
 * ready-made values stamped with DateTime.MinValue. Equality, ordering and hashing all work on the
 * two fields, name first and then time. ValueStoreKey builds a per-name storage key by putting the
 * shared StoreKey prefix in front of the URL-encoded name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Web;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Audio : System.IEquatable<LanriNor.Client.Logistics.SmartBooker.Audio>, System.Collections.IStructuralEquatable, System.IComparable<LanriNor.Client.Logistics.SmartBooker.Audio>, System.IComparable, System.Collections.IStructuralComparable
{
  /// <summary>
  /// Each read builds a new instance, so two reads are equal by Equals but are not the same
  /// reference; both carry DateTime.MinValue as their time.
  /// </summary>
  public static LanriNor.Client.Logistics.SmartBooker.Audio Success
  {
    get
    {
      return new LanriNor.Client.Logistics.SmartBooker.Audio("Success", global::System.DateTime.MinValue);
    }
  }

  public static LanriNor.Client.Logistics.SmartBooker.Audio Error
  {
    get
    {
      return new LanriNor.Client.Logistics.SmartBooker.Audio("Error", global::System.DateTime.MinValue);
    }
  }

  /// <summary>
  /// Backs Name and is set only by the constructor, so an instance never changes after creation.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string name;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public string Name
  {
    [DebuggerNonUserCode]
    get
    {
      return this.name;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal global::System.DateTime updatedTime;

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public global::System.DateTime UpdatedTime
  {
    [DebuggerNonUserCode]
    get
    {
      return this.updatedTime;
    }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.SmartBooker.Audio))]
  public Audio(string name, global::System.DateTime updatedTime)
  {
    this.name = name;
    this.updatedTime = updatedTime;
  }

  /// <summary>
  /// Uses F#'s "%+A" structured format, which prints the record together with its field names.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.SmartBooker.Audio, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Logistics.SmartBooker.Audio, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Client.Logistics.SmartBooker.Audio>("%+A")).Invoke(this);
  }

  /// <summary>
  /// The cast throws InvalidCastException for any non-Audio object, while a null object passes
  /// through as a null Audio.
  /// </summary>
  public int CompareTo(object obj)
  {
    return this.CompareTo((LanriNor.Client.Logistics.SmartBooker.Audio)obj);
  }

  /// <summary>
  /// Orders by name with ordinal (character code) comparison, then by UpdatedTime. For example,
  /// "Error" sorts before "Success" whatever their times, since 'E' is 69 and 'S' is 83. The raw
  /// CompareOrdinal difference is returned, so callers should test only its sign.
  /// </summary>
  public int CompareTo(LanriNor.Client.Logistics.SmartBooker.Audio obj)
  {
    if (this != null)
    {
      // A null argument sorts before any instance, so this returns 1.
      if (obj != null)
      {
        int num = string.CompareOrdinal(this.name, obj.name);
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
          return global::System.DateTime.Compare(this.updatedTime, obj.updatedTime);
        }
      }
      else
        return 1;
    }
    else if (obj != null)
    {
      return -1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Uses the same ordering as CompareTo(Audio); comp is never used on the fields. The cast throws
  /// for an object of another type.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.Audio audio = (LanriNor.Client.Logistics.SmartBooker.Audio)obj;
    if (this != null)
    {
      if (obj != null)
      {
        int num = string.CompareOrdinal(this.name, audio.name);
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
          return global::System.DateTime.Compare(this.updatedTime, audio.updatedTime);
        }
      }
      else
        return 1;
    }
    else if (obj != null)
    {
      return -1;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Starts at 0 and folds updatedTime and then name into the hash, each time adding the constant
  /// and the shifted running value. A null name adds 0. The name uses string.GetHashCode rather
  /// than comp, so in .NET Core its value changes from process to process and should not be stored.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.DateTime>(comp, this.updatedTime) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((this.name != null ? (this.name).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
      return num;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Delegates to the structural overload using F#'s generic equality comparer.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Returns false for null or for any object that is not an Audio.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    LanriNor.Client.Logistics.SmartBooker.Audio other = obj as LanriNor.Client.Logistics.SmartBooker.Audio;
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
  /// Names are matched ordinally and times by DateTime.Equals, which compares ticks only.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.Audio obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (string.Equals(this.name, obj.name))
        {
          return global::System.DateTime.Equals(this.updatedTime, obj.updatedTime);
        }
        else
          return false;
      }
      else
        return false;
    }
    else
    {
      return obj == null;
    }
  }

  /// <summary>
  /// Gives the same result as Equals(Audio), because comp is not consulted.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.Audio obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (string.Equals(this.name, obj.name))
        {
          return global::System.DateTime.Equals(this.updatedTime, obj.updatedTime);
        }
        else
          return false;
      }
      else
        return false;
    }
    else
    {
      return obj == null;
    }
  }

  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.Audio other = obj as LanriNor.Client.Logistics.SmartBooker.Audio;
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
  /// The prefix that every ValueStoreKey shares.
  /// </summary>
  public static string StoreKey
  {
    get
    {
      return "smartbooker-audioes";
    }
  }

  /// <summary>
  /// Fills the two placeholders in order. For example, the name "Beep One" becomes
  /// "smartbooker-audioes-value-Beep+One", because UrlEncode turns a space into '+'.
  /// </summary>
  public string ValueStoreKey
  {
    get
    {
      return PrintfModule.PrintFormatToStringThen<string>((Microsoft.FSharp.Core.PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string>)new Microsoft.FSharp.Core.PrintfFormat<string, Microsoft.FSharp.Core.Unit, string, string, global::System.Tuple<string, string>>("%P()-value-%P()", new object[]{(object)LanriNor.Client.Logistics.SmartBooker.Audio.StoreKey, (object)HttpUtility.UrlEncode(this.name)}, (global::System.Type[])null));
    }
  }
}
