/*
 * Steps is an immutable record of five Step values, one each for the user, the from and to cost
 * centers, the reason and the command. DefaultValue starts a flow with the user step in editing
 * and the other four disabled. Equality checks the fields in declaration order and stops at the
 * first mismatch. Ordering looks at User first and then passes to RecordComparers helpers. Hashing
 * folds the fields in reverse order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Logistics.SmartBooker;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Steps : System.IEquatable<LanriNor.Client.Logistics.SmartBooker.Steps>, System.Collections.IStructuralEquatable, System.IComparable<LanriNor.Client.Logistics.SmartBooker.Steps>, System.IComparable, System.Collections.IStructuralComparable
{
  /// <summary>
  /// Each read builds a new instance. The user step is created with empty text and a fresh
  /// Random.Shared.Next() value, a non-negative int that is usually different on each read. The
  /// four other steps are Disabled with empty text.
  /// </summary>
  public static LanriNor.Client.Logistics.SmartBooker.Steps DefaultValue
  {
    get
    {
      return new LanriNor.Client.Logistics.SmartBooker.Steps(LanriNor.Client.Share.Step<string, string>.NewEditing("", global::System.Random.Shared.Next()), LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.NewDisabled(""), LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter>.NewDisabled(""), LanriNor.Client.Share.Step<string, string>.NewDisabled(""), LanriNor.Client.Share.Step<string, string>.NewDisabled(""));
    }
  }

  /// <summary>
  /// The first field, compared first in every ordering and equality check.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanriNor.Client.Share.Step<string, string> user;

  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public LanriNor.Client.Share.Step<string, string> User
  {
    [DebuggerNonUserCode]
    get
    {
      return this.user;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> fromCostCenter;

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> FromCostCenter
  {
    [DebuggerNonUserCode]
    get
    {
      return this.fromCostCenter;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> toCostCenter;

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> ToCostCenter
  {
    [DebuggerNonUserCode]
    get
    {
      return this.toCostCenter;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanriNor.Client.Share.Step<string, string> reason;

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public LanriNor.Client.Share.Step<string, string> Reason
  {
    [DebuggerNonUserCode]
    get
    {
      return this.reason;
    }
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal LanriNor.Client.Share.Step<string, string> command;

  [CompilationMapping(SourceConstructFlags.Field, 4)]
  public LanriNor.Client.Share.Step<string, string> Command
  {
    [DebuggerNonUserCode]
    get
    {
      return this.command;
    }
  }

  [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Client.Logistics.SmartBooker.Steps))]
  public Steps(LanriNor.Client.Share.Step<string, string> user, LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> fromCostCenter, LanriNor.Client.Share.Step<string, global::LanriNor.Share.Logistics.CostCenter> toCostCenter, LanriNor.Client.Share.Step<string, string> reason, LanriNor.Client.Share.Step<string, string> command)
  {
    this.user = user;
    this.fromCostCenter = fromCostCenter;
    this.toCostCenter = toCostCenter;
    this.reason = reason;
    this.command = command;
  }

  /// <summary>
  /// Prints the record with field names, using F#'s "%+A" format.
  /// </summary>
  public override string ToString()
  {
    return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Client.Logistics.SmartBooker.Steps, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<LanriNor.Client.Logistics.SmartBooker.Steps, string>, Microsoft.FSharp.Core.Unit, string, string, LanriNor.Client.Logistics.SmartBooker.Steps>("%+A")).Invoke(this);
  }

  /// <summary>
  /// The cast throws for any object that is not a Steps.
  /// </summary>
  public int CompareTo(object obj)
  {
    return this.CompareTo((LanriNor.Client.Logistics.SmartBooker.Steps)obj);
  }

  /// <summary>
  /// Compares User with F#'s generic comparer. Any non-zero result is returned as is, and only a
  /// tie passes both records to CompareSteps.
  /// </summary>
  public int CompareTo(LanriNor.Client.Logistics.SmartBooker.Steps obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        int num = this.user.CompareTo((object)obj.user, LanguagePrimitives.GenericComparer);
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
          LanriNor.Client.Logistics.SmartBooker.Steps steps = this;
          LanriNor.Client.Logistics.SmartBooker.Steps obj2 = obj;
          return global::App.Ordering.CostCenterViews.RecordComparers.CompareSteps(steps, obj2, null);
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
  /// Only a negative User result returns early here. A zero or positive result is passed to
  /// CompareStepsFrom together with comp, and that helper then decides the outcome.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.Steps steps = (LanriNor.Client.Logistics.SmartBooker.Steps)obj;
    if (this != null)
    {
      if (obj != null)
      {
        int num = this.user.CompareTo((object)steps.user, comp);
        if (num < 0)
        {
          return num;
        }
        else
        {
          LanriNor.Client.Logistics.SmartBooker.Steps steps2 = this;
          LanriNor.Client.Logistics.SmartBooker.Steps obj2 = steps;
          return global::App.Ordering.CostCenterViews.RecordComparers.CompareStepsFrom(comp, steps2, obj2, num, null);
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
  /// Folds command, reason, toCostCenter, fromCostCenter and user in that order, hashing each with
  /// comp. For example, the first step gives -1640531527 + hash(command), because the shifts of 0
  /// add nothing.
  /// </summary>
  public int GetHashCode(global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      int num = 0;
      num = -1640531527 + ((this.command).GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((this.reason).GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((this.toCostCenter).GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((this.fromCostCenter).GetHashCode(comp) + ((num << 6) + (num >> 2)));
      num = -1640531527 + ((this.user).GetHashCode(comp) + ((num << 6) + (num >> 2)));
      return num;
    }
    else
    {
      return 0;
    }
  }

  /// <summary>
  /// Delegates to the structural overload with F#'s generic equality comparer.
  /// </summary>
  public sealed override int GetHashCode()
  {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }

  /// <summary>
  /// Returns false for null or for a non-Steps object.
  /// </summary>
  public sealed override bool Equals(object obj)
  {
    LanriNor.Client.Logistics.SmartBooker.Steps other = obj as LanriNor.Client.Logistics.SmartBooker.Steps;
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
  /// Calls each Step's own Equals in field order and returns false at the first mismatch.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.Steps obj)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.user.Equals(obj.user))
        {
          if (this.fromCostCenter.Equals(obj.fromCostCenter))
          {
            if (this.toCostCenter.Equals(obj.toCostCenter))
            {
              if (this.reason.Equals(obj.reason))
              {
                return this.command.Equals(obj.command);
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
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
  /// Checks the same field order as Equals(Steps), but passes comp to every field comparison.
  /// </summary>
  public bool Equals(LanriNor.Client.Logistics.SmartBooker.Steps obj, global::System.Collections.IEqualityComparer comp)
  {
    if (this != null)
    {
      if (obj != null)
      {
        if (this.user.Equals((object)obj.user, comp))
        {
          if (this.fromCostCenter.Equals((object)obj.fromCostCenter, comp))
          {
            if (this.toCostCenter.Equals((object)obj.toCostCenter, comp))
            {
              if (this.reason.Equals((object)obj.reason, comp))
              {
                return this.command.Equals((object)obj.command, comp);
              }
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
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
  /// Returns false for another type; otherwise it passes comp on to the typed overload.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
  {
    LanriNor.Client.Logistics.SmartBooker.Steps other = obj as LanriNor.Client.Logistics.SmartBooker.Steps;
    if (other != null)
    {
      return this.Equals(other, comp);
    }
    else
    {
      return false;
    }
  }
}
