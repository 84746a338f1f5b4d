/*
 * Models two on/off display settings as a record that compares, sorts and hashes by value. The
 * constructor fills the two internal fields, and read-only properties expose them. Ordering looks
 * at ShowJobsButton first and falls through to ShowNCFolderList only on a tie. Equality checks the
 * same two fields and the hash code mixes both, so equal instances always hash alike.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;


namespace LanriNor.Client.CNC.CNCArchiveManager
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UIConfig : IEquatable<UIConfig>, IStructuralEquatable, IComparable<UIConfig>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool showJobsButton;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool ShowJobsButton
    {
      [DebuggerNonUserCode]
      get
      {
        return showJobsButton;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool showNCFolderList;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool ShowNCFolderList
    {
      [DebuggerNonUserCode]
      get
      {
        return showNCFolderList;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(UIConfig))]
    public UIConfig(bool showJobsButton, bool showNCFolderList)
    {
      this.showJobsButton = showJobsButton;
      this.showNCFolderList = showNCFolderList;
    }

    public override string ToString()
    {
      // Uses F# structured formatting with %+A, which prints the record with its field names and
      // values.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UIConfig, string>>(new PrintfFormat<FSharpFunc<UIConfig, string>, Unit, string, string, UIConfig>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by ShowJobsButton, then by ShowNCFolderList, with false before true, and returns -1,
    /// 0 or 1.
    /// </summary>
    public int CompareTo(UIConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          bool showJobsButton = this.showJobsButton;
          bool source = obj.showJobsButton;
          // Each flag becomes 0 or 1 before the subtraction, so true against false gives 1 and
          // false against true gives -1. Only a 0 moves on to the second flag.
          num = ((showJobsButton ? 1 : 0) - (source ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              genericComparer = LanguagePrimitives.GenericComparer;
              showJobsButton = this.showNCFolderList;
              source = obj.showNCFolderList;
              return (showJobsButton ? 1 : 0) - (source ? 1 : 0);
            }
            return num;
          }
          return num;
        }
        // A null argument sorts before any instance.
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
      // A non-UIConfig argument makes the cast throw InvalidCastException, while null passes the
      // cast and compares as above.
      return CompareTo((UIConfig)obj);
    }

    /// <summary>
    /// Gives the same order as CompareTo(UIConfig), so structural and generic comparisons agree.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      UIConfig uIConfig = (UIConfig)obj;
      if (this != null)
      {
        if ((UIConfig)obj != null)
        {
          int num;
          bool showJobsButton = this.showJobsButton;
          bool source = uIConfig.showJobsButton;
          num = ((showJobsButton ? 1 : 0) - (source ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              showJobsButton = this.showNCFolderList;
              source = uIConfig.showNCFolderList;
              return (showJobsButton ? 1 : 0) - (source ? 1 : 0);
            }
            return num;
          }
          return num;
        }
        return 1;
      }
      if ((UIConfig)obj != null)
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
        // The fold starts at 0 and takes ShowNCFolderList first, then ShowJobsButton. Each step
        // adds the constant, the flag as 0 or 1, and the running hash shifted left by 6 plus
        // shifted right by 2, so (true, false) and (false, true) hash differently.
        hashCode = -1640531527 + (this.showNCFolderList ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2));
        hashCode = -1640531527 + (this.showJobsButton ? 1 : 0) + ((hashCode << 6) + (hashCode >> 2));
        return hashCode;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Matches only when both flags are equal, and a null argument never matches an instance.
    /// </summary>
    public bool Equals(UIConfig obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.showJobsButton != obj.showJobsButton)
          {
            return false;
          }
          return this.showNCFolderList == obj.showNCFolderList;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Returns false for null or for an object of another type, and otherwise defers to the typed
    /// overload.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      UIConfig _this = this;
      UIConfig uIConfig = obj as UIConfig;
      if (uIConfig != null)
      {
        return _this.Equals(uIConfig, comp);
      }
      return false;
    }

    public bool Equals(UIConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.showJobsButton != obj.showJobsButton)
          {
            return false;
          }
          return this.showNCFolderList == obj.showNCFolderList;
        }
        return false;
      }
      return !(obj != null);
    }

    /// <summary>
    /// Uses the same rule as the typed Equals, so it stays consistent with GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      UIConfig uIConfig = obj as UIConfig;
      if (uIConfig != null)
      {
        return Equals(uIConfig);
      }
      return false;
    }
  }

}
