/*
 * Immutable record linking a user role and an action type to a pair of cost centers, one marked
 * from and one marked to, with its own Nr and a Caption. Equality checks all six fields in
 * declaration order and stops at the first mismatch. Hashing mixes the same six fields in reverse
 * order, caption first and nr last. Ordering compares Nr, then the embedded ActionTypeNrNavigation
 * through its comparer-taking CompareTo, and passes a tie or a positive result on to helpers in
 * App.Ordering.RecordComparers. The nested records are dereferenced without null checks, so
 * actionType, accountFrom and accountTo must be set before hashing, comparing or testing equality.
 */
#pragma warning disable 1591
namespace LanriNor.Client.Logistics.SmartBooker
{
  [System.Serializable]
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class RoleActionAccountDetail : System.IEquatable<RoleActionAccountDetail>, System.Collections.IStructuralEquatable, System.IComparable<RoleActionAccountDetail>, System.IComparable, System.Collections.IStructuralComparable
  {
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int nr;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation actionType;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int userRoleId;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::LanriNor.Share.Logistics.CostCenter accountFrom;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::LanriNor.Share.Logistics.CostCenter accountTo;
    [System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string caption;
    /// <summary>
    /// The parameter names match the public property names rather than the field names:
    /// actionTypeNrNavigation goes to actionType, and the two accountNr…Navigation parameters go to
    /// accountFrom and accountTo. No argument is null-checked.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail))]
    public RoleActionAccountDetail(int nr, global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation actionTypeNrNavigation, int userRoleId, global::LanriNor.Share.Logistics.CostCenter accountNrFromNavigation, global::LanriNor.Share.Logistics.CostCenter accountNrToNavigation, string caption)
    {
      this.nr = nr;
      this.actionType = actionTypeNrNavigation;
      this.userRoleId = userRoleId;
      this.accountFrom = accountNrFromNavigation;
      this.accountTo = accountNrToNavigation;
      this.caption = caption;
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Nr
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.nr;
      }
    }
    /// <summary>
    /// Mapping index 1 places the action record second among the fields, after Nr, in F# reflection
    /// and printing.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation ActionTypeNrNavigation
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.actionType;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public int UserRoleId
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.userRoleId;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public global::LanriNor.Share.Logistics.CostCenter AccountNrFromNavigation
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.accountFrom;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public global::LanriNor.Share.Logistics.CostCenter AccountNrToNavigation
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.accountTo;
      }
    }
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
    public string Caption
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.caption;
      }
    }
    /// <summary>
    /// Builds the text with F# structured "%+A" formatting, which also prints the nested action and
    /// cost-center values.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by nr, then by the action record. Only a negative action result returns directly; a
    /// zero or positive result goes to CompareRoleActionAccountDetails, whose return value is
    /// final. userRoleId, the accounts and the caption are not compared inline.
    /// </summary>
    public int CompareTo(global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          int result;
          // The default F# generic comparer, handed to the nested action comparison because this
          // overload receives no comparer of its own.
          global::System.Collections.IComparer comparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          int left = this.nr;
          int right = obj.nr;
          // Gives -1, 0 or 1; for example, nr 4 against 4 gives 0, so the action step runs next.
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          if (result < 0)
          {
            return result;
          }
          else
          {
            if (result > 0)
            {
              return result;
            }
            else
            {
              global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation leftAction = this.actionType;
              global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation rightAction = obj.actionType;
              // This calls actionType on the left record, so a null actionType throws here once
              // the nr values tie. For example, action nr 2 against 9 gives -1, and that value is
              // returned.
              result = leftAction.CompareTo((object)rightAction, comparer);
              if (result < 0)
              {
                return result;
              }
              else
              {
                // The trailing null is passed through unchanged. A result of 0 or 1 from the
                // action step reaches the helper as its result argument.
                return global::App.Ordering.RecordComparers.CompareRoleActionAccountDetails(this, obj, result, null);
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((object)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// A null argument casts to null and yields 1, while any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail)obj);
    }
    /// <summary>
    /// Same order as the typed CompareTo, but the caller's comparer is passed to the action
    /// comparison and to CompareRoleActionAccountDetailsWith.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail other = (global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail)obj;
      if ((object)this != null)
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail)obj != null)
        {
          int result;
          int left = this.nr;
          int right = other.nr;
          result = ((left > right ? 1 : 0) - (left < right ? 1 : 0));
          if (result < 0)
          {
            return result;
          }
          else
          {
            if (result > 0)
            {
              return result;
            }
            else
            {
              global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation leftAction = this.actionType;
              global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation rightAction = other.actionType;
              result = leftAction.CompareTo((object)rightAction, comp);
              if (result < 0)
              {
                return result;
              }
              else
              {
                return global::App.Ordering.RecordComparers.CompareRoleActionAccountDetailsWith(comp, this, other, result, null);
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// Hashes every field that Equals compares, so equal records give equal hashes as long as the
    /// nested types keep that rule themselves. Each step computes constant + (fieldHash + (hash
    /// &lt;&lt; 6) + (hash &gt;&gt; 2)), and arithmetic wraps on overflow in the default unchecked
    /// context.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        int hash = 0;
        int seed = -1640531527;
        string text = this.caption;
        int textHash;
        // A null caption adds 0, while a non-null caption uses its ordinal string hash, which
        // agrees with the ordinal string.Equals below.
        if ((object)text == null)
        {
          textHash = 0;
        }
        else
        {
          textHash = ((object)text).GetHashCode();
        }
        hash = (seed + (textHash + ((hash << 6) + (hash >> 2))));
        // The nested hashes receive the same comparer, and a null accountTo, accountFrom or
        // actionType throws a NullReferenceException here.
        hash = ((-1640531527 + (this.accountTo.GetHashCode(comp) + ((hash << 6) + (hash >> 2)))));
        hash = ((-1640531527 + (this.accountFrom.GetHashCode(comp) + ((hash << 6) + (hash >> 2)))));
        hash = ((-1640531527 + (this.userRoleId + ((hash << 6) + (hash >> 2)))));
        hash = ((-1640531527 + (this.actionType.GetHashCode(comp) + ((hash << 6) + (hash >> 2)))));
        // nr is mixed last, so a change in nr alone still shifts the final value; for example,
        // raising nr by 1 raises the result by 1.
        hash = ((-1640531527 + (this.nr + ((hash << 6) + (hash >> 2)))));
        return hash;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Default hash through the F# generic equality comparer, the same one the comparer-taking
    /// overload expects.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks nr, actionType, userRoleId, accountFrom, accountTo and caption in that order and
    /// returns false at the first mismatch. The nested records are compared with the caller's
    /// comparer, and the captions with ordinal string equality, where two nulls count as equal.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail obj, global::System.Collections.IEqualityComparer comp)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          if (this.nr == obj.nr)
          {
            global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation leftAction = this.actionType;
            global::LanriNor.Client.Logistics.SmartBooker.ActionTypeNrNavigation rightAction = obj.actionType;
            // Dereferences this record's actionType, which must therefore be non-null once the nr
            // values match.
            if (leftAction.Equals((object)rightAction, comp))
            {
              if (this.userRoleId == obj.userRoleId)
              {
                global::LanriNor.Share.Logistics.CostCenter leftAccount = this.accountFrom;
                global::LanriNor.Share.Logistics.CostCenter rightAccount = obj.accountFrom;
                if (leftAccount.Equals((object)rightAccount, comp))
                {
                  // Reuses the same two locals for the destination accounts after the source
                  // accounts have matched.
                  leftAccount = this.accountTo;
                  rightAccount = obj.accountTo;
                  if (leftAccount.Equals((object)rightAccount, comp))
                  {
                    return string.Equals(this.caption, obj.caption);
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
        return (object)obj == null;
      }
    }
    /// <summary>
    /// A null argument or one of another type gives false; otherwise it forwards to the
    /// comparer-taking Equals.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail self = this;
      global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail other = obj as global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail;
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
    /// Same field order as the comparer-taking Equals, but the nested records are compared with
    /// their own Equals and no comparer. The action record's typed Equals checks nr and then the
    /// ordinal caption.
    /// </summary>
    public bool Equals(global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail obj)
    {
      if ((object)this != null)
      {
        if ((object)obj != null)
        {
          if (this.nr == obj.nr)
          {
            if (this.actionType.Equals(obj.actionType))
            {
              if (this.userRoleId == obj.userRoleId)
              {
                if (this.accountFrom.Equals(obj.accountFrom))
                {
                  if (this.accountTo.Equals(obj.accountTo))
                  {
                    return string.Equals(this.caption, obj.caption);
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
        return (object)obj == null;
      }
    }
    /// <summary>
    /// Type-tests with as, so only another RoleActionAccountDetail can be equal, and then forwards
    /// to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail other = obj as global::LanriNor.Client.Logistics.SmartBooker.RoleActionAccountDetail;
      if (other != null)
      {
        return this.Equals(other);
      }
      else
      {
        return false;
      }
    }
  }
}
#pragma warning restore 1591
