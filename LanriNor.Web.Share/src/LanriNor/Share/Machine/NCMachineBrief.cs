/*
 * Holds a machine number and an optional command tooltip as an immutable record whose equality,
 * ordering and hashing look at both fields by value. Comparison and equality decide on Nr first
 * and look at the tooltip only on a tie. The hash mixes both fields, so equal records hash alike.
 * The typed and untyped overloads follow one rule, but the untyped Equals answers false for a
 * value of another type, while the untyped CompareTo casts it and so throws.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

// Moved here from 004 Client/CNC/RunMachineSpecialFunction.cs: 003 (Hooks_AppBasic) reads it and 004
// depends on 003; its users name it LanriNor.Share.Machine.NCMachineBrief.
namespace LanriNor.Share.Machine
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class NCMachineBrief : IEquatable<NCMachineBrief>, IStructuralEquatable, IComparable<NCMachineBrief>, IComparable, IStructuralComparable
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
    internal FSharpOption<string> commandToolTip;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<string> CommandToolTip
    {
      [DebuggerNonUserCode]
      get
      {
        return commandToolTip;
      }
    }

    /// <summary>
    /// Keeps every field and property of the type through trimming; the %+A printing in ToString
    /// reads them by reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(NCMachineBrief))]
    public NCMachineBrief(int nr, FSharpOption<string> commandToolTip)
    {
      this.number = nr;
      this.commandToolTip = commandToolTip;
    }

    public override string ToString()
    {
      // Prints the record with its field names and values, so a brief shows both Nr and the
      // tooltip.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<NCMachineBrief, string>>(new PrintfFormat<FSharpFunc<NCMachineBrief, string>, Unit, string, string, NCMachineBrief>("%+A")).Invoke(this);
    }

    public int CompareTo(NCMachineBrief obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int num;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int nr = this.number;
          int num1 = obj.number;
          // Gives -1, 0 or 1 without a subtraction that could overflow: Nr 3 against Nr 5 gives 0
          // - 1 = -1, which is returned at once.
          num = ((nr > num1 ? 1 : 0) - (nr < num1 ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              // Only a tie on Nr gets here; the tooltips then decide through the generic comparer,
              // with None held as null.
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.commandToolTip, obj.commandToolTip);
            }
            return num;
          }
          return num;
        }
        // A null other record sorts below any existing one.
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
      // The cast throws InvalidCastException for an object of another type; a null object compares
      // as 1.
      return CompareTo((NCMachineBrief)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
      NCMachineBrief nCMachineBrief = (NCMachineBrief)obj;
      if (this != null)
      {
        if ((NCMachineBrief)obj != null)
        {
          int num;
          int nr = this.number;
          int num1 = nCMachineBrief.number;
          num = ((nr > num1 ? 1 : 0) - (nr < num1 ? 1 : 0));
          if (num >= 0)
          {
            if (num <= 0)
            {
              // Same rule as the typed overload, except that the caller's comparer orders the
              // tooltips.
              return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.commandToolTip, nCMachineBrief.commandToolTip);
            }
            return num;
          }
          return num;
        }
        return 1;
      }
      if ((NCMachineBrief)obj != null)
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
        // The tooltip's hash is folded in first and the number second, each with the same shift
        // mixing. Equals checks exactly these two fields, so records it calls equal get equal
        // hashes.
        hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.commandToolTip) + ((hashCode << 6) + (hashCode >> 2)));
        hashCode = -1640531527 + (this.number + ((hashCode << 6) + (hashCode >> 2)));
        return hashCode;
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses the F# generic equality comparer so the tooltip's hash agrees with structural
      // equality.
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(NCMachineBrief obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.number != obj.number)
          {
            return false;
          }
          // Once the numbers match, the caller's comparer decides on the tooltips.
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.commandToolTip, obj.commandToolTip);
        }
        return false;
      }
      return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // A null or a value of another type is never equal, so this overload returns false instead
      // of throwing.
      NCMachineBrief nCMachineBrief = obj as NCMachineBrief;
      if (nCMachineBrief != null)
      {
        return Equals(nCMachineBrief, comp);
      }
      return false;
    }

    public bool Equals(NCMachineBrief obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this.number != obj.number)
          {
            return false;
          }
          // Two None tooltips are equal; two Some tooltips are equal only when their strings are
          // equal.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.commandToolTip, obj.commandToolTip);
        }
        return false;
      }
      return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      NCMachineBrief nCMachineBrief = obj as NCMachineBrief;
      if (nCMachineBrief != null)
      {
        return Equals(nCMachineBrief);
      }
      return false;
    }
  }
}
