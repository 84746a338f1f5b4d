/*
 * Immutable F# record with one boolean flag, ToolRequest. Its comparison, equality and hashing are
 * built directly from that flag. GeneralUserConfig wraps it and forwards all its comparison,
 * equality and hash calls here, so the ordering and hashes defined in this file decide the
 * wrapper's as well.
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
  public sealed class NotificationConfig : IEquatable<NotificationConfig>, IStructuralEquatable, IComparable<NotificationConfig>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool toolRequestValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool ToolRequest => toolRequestValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NotificationConfig))]
    public NotificationConfig(bool toolRequest)
    {
      toolRequestValue = toolRequest;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<NotificationConfig, string>, Unit, string, string, NotificationConfig>("%+A")).Invoke(this);
    }

    public int CompareTo(NotificationConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          bool toolRequest = this.toolRequestValue;
          bool toolRequest_1 = obj.toolRequestValue;
          // Maps false to 0 and true to 1, then subtracts, so false sorts before true. True
          // against false gives 1, false against true gives -1, and equal flags give 0.
          return (toolRequest ? 1 : 0) - (toolRequest_1 ? 1 : 0);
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
      // A non-null argument of another type makes this cast throw InvalidCastException.
      return CompareTo((NotificationConfig)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      NotificationConfig objB = (NotificationConfig)obj;
      if (this != null)
      {
        if ((NotificationConfig)obj != null)
        {
          bool toolRequest = this.toolRequestValue;
          bool objB_1 = objB.toolRequestValue;
          // The comparer argument is not consulted, so this overload orders exactly like
          // CompareTo(NotificationConfig).
          return (toolRequest ? 1 : 0) - (objB_1 ? 1 : 0);
        }
        else
        {
          return 1;
        }
      }

      return (NotificationConfig)obj != null ? -1 : 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // num starts at 0, so only the flag contributes: false hashes to -1640531527 and true
        // hashes to -1640531526.
        num = -1640531527 + ((toolRequestValue ? 1 : 0) + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Both hash overloads return the same value, because the comparer is never used for the bool
      // field.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      NotificationConfig objB = this;
      NotificationConfig objB_1 = obj as NotificationConfig;
      // Null or an object of another type gives false instead of an exception.
      return objB_1 is not null && objB.Equals(objB_1, comp);
    }

    public bool Equals(NotificationConfig obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          bool toolRequest = this.toolRequestValue;
          bool toolRequest_1 = obj.toolRequestValue;
          // Returns true exactly when both flags match; the comparer plays no part.
          return toolRequest == toolRequest_1;
        }
        else
        {
          return false;
        }
      }

      return !(obj != null);
    }

    public bool Equals(NotificationConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          bool toolRequest = toolRequestValue;
          bool toolRequest_1 = obj.toolRequestValue;
          return toolRequest == toolRequest_1;
        }
        else
        {
          return false;
        }
      }

      return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      NotificationConfig objB = obj as NotificationConfig;
      return objB is not null && Equals(objB);
    }
  }
}
