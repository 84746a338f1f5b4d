/*
 * Defines DashboardContext, an immutable record wrapping one dashboard id, whose equality, hash
 * code and ordering come from that id alone. Two contexts with the same id behave as the same key
 * in dictionaries and sorted sets, and the comparer-taking overloads ignore the comparer they
 * receive.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DashboardContext : IEquatable<DashboardContext>, IStructuralEquatable, IComparable<DashboardContext>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int DashboardIdValue;

    /// <summary>
    /// Accepts any int, including zero and negative values.
    /// </summary>
    public DashboardContext(int dashboardId)
    {
      this.DashboardIdValue = dashboardId;
    }

    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DashboardContext, string>>(new PrintfFormat<FSharpFunc<DashboardContext, string>, Unit, string, string, DashboardContext>("%+A")).Invoke(this);
    }

    public int CompareTo(DashboardContext obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisId = this.DashboardIdValue;
          int otherId = obj.DashboardIdValue;
          // Returns -1, 0 or 1 without subtraction, so ids near int.MinValue and int.MaxValue
          // still order correctly. For example, 9 against 4 gives 1 - 0 = 1.
          return ((thisId > otherId) ? 1 : 0) - ((thisId < otherId) ? 1 : 0);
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
      return this.CompareTo((DashboardContext)obj);
    }

    /// <summary>
    /// The comparer is never consulted. An argument that is not a DashboardContext throws
    /// InvalidCastException at the cast.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      DashboardContext other = (DashboardContext)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisId = this.DashboardIdValue;
          int otherId = other.DashboardIdValue;
          return ((thisId > otherId) ? 1 : 0) - ((thisId < otherId) ? 1 : 0);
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
        // Because the running hash starts at 0, id 5 gives -1640531527 + (5 + 0 + 0) =
        // -1640531522. Equal ids therefore always give equal hashes.
        hash = -1640531527 + (this.DashboardIdValue + ((hash << 6) + (hash >> 2)));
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

    public bool Equals(DashboardContext obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.DashboardIdValue == obj.DashboardIdValue;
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
    /// Returns false for null or for any object that is not a DashboardContext, so comparisons in a
    /// mixed-type collection do not throw here.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      DashboardContext self = this;
      DashboardContext other = obj as DashboardContext;
      if (other != null)
      {
        return self.Equals(other, comp);
      }
      else
      {
        return false;
      }
    }

    public bool Equals(DashboardContext obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return this.DashboardIdValue == obj.DashboardIdValue;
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
      DashboardContext other = obj as DashboardContext;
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
    public int DashboardId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.DashboardIdValue;
      }
    }
  }
}
