/*
 * Represents a server's lifecycle status as one of six fixed cases. Each case is a shared instance
 * with an integer tag, from 0 for NotStartedYet to 5 for Stopped. Callers get a case from the
 * static properties and test it with the Is* properties or Tag. Equality, hashing and ordering all
 * reduce to comparing tags, so statuses sort in declaration order and can serve as dictionary
 * keys. Text output goes through F# %A structured printing.
 */
using System;
using System.Collections;
using System.Diagnostics;


namespace LanriNor.Server.Starter.UI;

[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ServerStatus : IEquatable<ServerStatus>, IStructuralEquatable,
  IComparable<ServerStatus>, IComparable, IStructuralComparable
{

  /// <summary>
  /// Case number. Its numeric order is the sort order used by CompareTo, and the value itself is
  /// also the hash code.
  /// </summary>
  internal readonly int _tag;

  /// <summary>
  /// Each case is created once here and the static properties return these instances. Values of the
  /// same case are therefore normally reference-equal and take the fast paths in Equals and
  /// CompareTo.
  /// </summary>
  internal static readonly ServerStatus _unique_NotStartedYet = new ServerStatus(0);

  internal static readonly ServerStatus _unique_Checking = new ServerStatus(1);

  internal static readonly ServerStatus _unique_Starting = new ServerStatus(2);

  internal static readonly ServerStatus _unique_Running = new ServerStatus(3);

  internal static readonly ServerStatus _unique_Stopping = new ServerStatus(4);

  internal static readonly ServerStatus _unique_Stopped = new ServerStatus(5);


  /// <summary>
  /// Internal, so code outside this assembly can obtain only the six predefined instances.
  /// </summary>
  internal ServerStatus(int _tag)
  {
    this._tag = _tag;
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus NotStartedYet
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_NotStartedYet; }
  }

  public bool IsNotStartedYet
  {
    get
    { return (this.Tag == 0); }
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus Checking
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_Checking; }
  }

  public bool IsChecking
  {
    get
    { return (this.Tag == 1); }
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus Starting
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_Starting; }
  }

  public bool IsStarting
  {
    get
    { return (this.Tag == 2); }
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus Running
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_Running; }
  }

  public bool IsRunning
  {
    get
    { return (this.Tag == 3); }
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus Stopping
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_Stopping; }
  }

  public bool IsStopping
  {
    get
    { return (this.Tag == 4); }
  }

  public static global::LanriNor.Server.Starter.UI.ServerStatus Stopped
  {
    get
    { return global::LanriNor.Server.Starter.UI.ServerStatus._unique_Stopped; }
  }

  public bool IsStopped
  {
    get
    { return (this.Tag == 5); }
  }

  public int Tag
  {
    get
    { return this._tag; }
  }

  /// <summary>
  /// Backs the DebuggerDisplay attribute by formatting this value with F# %A structured printing.
  /// </summary>
  internal object __DebugDisplay()
  {
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Server.Starter.UI.ServerStatus, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Server.Starter.UI.ServerStatus, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
  }

  public override string ToString()
  {
    // Uses the same F# %A printing as the debugger view.
    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Server.Starter.UI.ServerStatus, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Server.Starter.UI.ServerStatus, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Server.Starter.UI.ServerStatus>("%+A")).Invoke(this);
  }

  public int CompareTo(global::LanriNor.Server.Starter.UI.ServerStatus obj)
  {
    if ((object)this == (object)obj) { return 0; }
    else
    {
      if ((object)obj == null) { return 1; }
      else
      {
        int i;
        { int _tag = this._tag; int _tag1 = obj._tag; i = (((_tag == _tag1)) ? (0) : ((_tag < _tag1) ? -1 : 1)); }
        return i;
      }
    }
  }

  public int CompareTo(object obj)
  {
    // A null argument passes the cast and returns 1. An object of any other type makes the cast
    // throw InvalidCastException.
    return this.CompareTo((global::LanriNor.Server.Starter.UI.ServerStatus)obj);
  }

  /// <summary>
  /// The comparer argument is not consulted, so the result matches the typed CompareTo.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp)
  {
    if ((object)this == obj) { return 0; }
    else
    {
      if (obj == null) { return 1; }
      else
      {
        global::LanriNor.Server.Starter.UI.ServerStatus objTyped = (global::LanriNor.Server.Starter.UI.ServerStatus)obj;


        int i;
        { int _tag = this._tag; int _tag1 = objTyped._tag; i = (((_tag == _tag1)) ? (0) : ((_tag < _tag1) ? -1 : 1)); }
        return i;
      }
    }
  }

  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this == null) { return 0; }
    else
    {
      int _tag = this._tag;
      // The hash is the tag itself; for example, Stopping hashes to 4. Equal statuses therefore
      // always get equal hashes.
      return _tag;
    }
  }

  public override int GetHashCode()
  {
    return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// The comparer is unused. Two non-null statuses are equal exactly when their tags match.
  /// </summary>
  public bool Equals(global::LanriNor.Server.Starter.UI.ServerStatus obj, global::System.Collections.IEqualityComparer comp)
  {

    {
      { if ((object)this == (object)obj) { return true; } }
      { if ((object)this == null || obj == null) { return false; } }
      bool
        result;
      {
        result = (this._tag == obj._tag);
      }
      return result;
    }
  }

  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    global::LanriNor.Server.Starter.UI.ServerStatus ys = this;
    global::LanriNor.Server.Starter.UI.ServerStatus xs = obj as global::LanriNor.Server.Starter.UI.ServerStatus;
    // Returns false, rather than throwing, when obj is null or not a ServerStatus.
    return ((xs != null)) && ys.Equals(xs, comp);
  }

  public bool Equals(global::LanriNor.Server.Starter.UI.ServerStatus obj)
  {

    {
      { if ((object)this == (object)obj) { return true; } }
      { if ((object)this == null || obj == null) { return false; } }
      bool
        result;
      {
        result = (this._tag == obj._tag);
      }
      return result;
    }
  }

  public override bool Equals(object obj)
  {
    global::LanriNor.Server.Starter.UI.ServerStatus xs = obj as global::LanriNor.Server.Starter.UI.ServerStatus;
    return ((xs != null)) && this.Equals(xs);
  }
}
