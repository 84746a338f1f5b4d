/*
 * Immutable F# record holding a user's general settings, which here is one NotificationConfig.
 * Every comparison, equality and hash member forwards to the matching member of that nested value,
 * so two instances are equal, ordered or hashed exactly as their notification settings are.
 * DefaultValue builds a fresh instance whose notifications have ToolRequest set to false.
 */
namespace LanriNor.Client.Components
{
  using System;
  using Microsoft.FSharp.Core;
  using System.Collections.Generic;
  using System.Collections;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class GeneralUserConfig : IEquatable<GeneralUserConfig>, IStructuralEquatable, IComparable<GeneralUserConfig>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal NotificationConfig notificationsValue;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public NotificationConfig Notifications => notificationsValue;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GeneralUserConfig))]
    public GeneralUserConfig(NotificationConfig notifications)
    {
      notificationsValue = notifications;
    }

    public override string ToString()
    {
      // The %+A format prints the record structurally, with field names and the nested
      // NotificationConfig.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<GeneralUserConfig, string>, Unit, string, string, GeneralUserConfig>("%+A")).Invoke(this);
    }

    public int CompareTo(GeneralUserConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // GenericComparer is handed to the nested record, so this overload orders instances the
          // same way as the IComparer overload below.
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          NotificationConfig notifications = this.notificationsValue;
          NotificationConfig objB = obj.notificationsValue;
          return notifications.CompareTo((object)objB, genericComparer);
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
      // A non-null argument of any other type makes this cast throw InvalidCastException.
      return CompareTo((GeneralUserConfig)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      GeneralUserConfig objB = (GeneralUserConfig)obj;
      if (this != null)
      {
        if ((GeneralUserConfig)obj != null)
        {
          NotificationConfig notifications = this.notificationsValue;
          NotificationConfig objB_1 = objB.notificationsValue;
          // The supplied comparer is passed on to the nested record rather than used here.
          return notifications.CompareTo((object)objB_1, comp);
        }
        else
        {
          return 1;
        }
      }

      return (GeneralUserConfig)obj != null ? -1 : 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // num starts at 0, so both shift terms add nothing and the result is the fixed constant
        // plus the nested record's hash, which depends only on its ToolRequest flag.
        num = -1640531527 + (notificationsValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        return num;
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Matches GetHashCode(comp) with F#'s structural comparer, so equal instances produce equal
      // hashes.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      GeneralUserConfig objB = this;
      GeneralUserConfig objB_1 = obj as GeneralUserConfig;
      // The as cast yields null for other types, so they compare unequal instead of throwing.
      return objB_1 is not null && objB.Equals(objB_1, comp);
    }

    public bool Equals(GeneralUserConfig obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          NotificationConfig notifications = this.notificationsValue;
          NotificationConfig objB = obj.notificationsValue;
          // The comparer goes to the nested record, whose equality only checks the ToolRequest
          // flag.
          return notifications.Equals(objB, comp);
        }
        else
        {
          return false;
        }
      }

      return !(obj != null);
    }

    /// <summary>
    /// Builds a new instance on each access. Values from separate reads are distinct objects, but
    /// Equals between them is true.
    /// </summary>
    public static GeneralUserConfig DefaultValue => new GeneralUserConfig(new NotificationConfig(toolRequest: false));

    public bool Equals(GeneralUserConfig obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          NotificationConfig notifications = this.notificationsValue;
          NotificationConfig objB = obj.notificationsValue;
          // Equality is decided entirely by the nested NotificationConfig.
          return notifications.Equals(objB);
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
      GeneralUserConfig objB = obj as GeneralUserConfig;
      return objB is not null && Equals(objB);
    }
  }
}
