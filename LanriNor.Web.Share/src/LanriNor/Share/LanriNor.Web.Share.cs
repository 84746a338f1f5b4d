/*
 * Defines four immutable-by-default data records, and one settable record, that carry site,
 * user-role, login and account data through the program. Each record compares, hashes and tests
 * equality field by field in declaration order, so two instances with the same values behave as
 * one key in sets and maps. Numbers compare by sign, strings compare ordinally, and F# lists are
 * compared element by element through their structural interfaces. The settable record, LoginReq,
 * adds a parameterless constructor and property setters so it can be filled one field at a time.
 * The others take every value through the constructor and expose it read-only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share{
  /// <summary>
  /// Site number and display name as one value. Ordering puts the number first and the name second,
  /// so a list of these sorted with the default comparer groups by site number.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class SiteBrief : IEquatable<SiteBrief>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SiteBrief>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Backing store for SiteId and Nr. Both properties read this same field, so they can never
    /// disagree.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int siteId;

    /// <summary>
    /// Backing store for Name. It may hold null, because the constructor does not check it;
    /// comparison, equality and hashing each handle a null name without throwing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string siteName;

    // The server's site rows (/api/v1/Sites, a role link's SiteNrNavigation) name the key "Nr".
    [global::System.Text.Json.Serialization.JsonPropertyName("nr")]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int SiteId
    {
      [DebuggerNonUserCode]
      get
      {
        return this.siteId;
      }
    }

    /// <summary>The site number under the name the constructor and the callers use.</summary>
    public int Nr => this.siteId;
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Name
    {
      [DebuggerNonUserCode]
      get
      {
        return this.siteName;
      }
    }
    /// <summary>
    /// Stores both arguments unchanged and validates neither, so a negative or zero number and a
    /// null or empty name are all accepted.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.SiteBrief))]
    public SiteBrief(int nr, string name)
    {
      this.siteId = nr;
      this.siteName = name;
    }
    /// <summary>
    /// Formats the whole record with F#'s "%+A" structured printing, which lists each field by name
    /// rather than printing the type name alone.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.SiteBrief, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.SiteBrief, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.SiteBrief>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by site number, then by name. Null is handled on both sides: a null argument sorts
    /// below any instance, and two nulls are equal.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.SiteBrief obj)
    {
      if ((object)(this) != null)
      {
        if ((object)(obj) != null)
        {
          int num = 0;
          int num2 = this.siteId;
          int num3 = obj.siteId;
          // Turns the two numbers into exactly -1, 0 or 1 without subtracting them, so very large
          // and very negative ids cannot overflow. For siteId 3 against 7: (0) minus (1) gives -1.
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          // Reached only when the numbers tie. Ordinal comparison uses raw character codes, so "B"
          // sorts before "a", and a null name sorts below any non-null name.
          return string.CompareOrdinal(this.siteName, obj.siteName);
        }
        // A non-null instance always sorts after a null argument.
        return 1;
      }
      else
      {
        if ((object)(obj) != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Untyped entry point used by non-generic sorting. The cast throws InvalidCastException when
    /// the argument is some other type; a null argument passes the cast and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Share.SiteBrief)obj);
    }
    /// <summary>
    /// Structural comparison entry point. The supplied comparer is not consulted here, because both
    /// fields are an int and a string compared directly, so the result always matches the typed
    /// CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::LanriNor.Share.SiteBrief other = (global::LanriNor.Share.SiteBrief)obj;
      if (this != null)
      {
        if ((global::LanriNor.Share.SiteBrief)obj != null)
        {
          int num = 0;
          int num2 = this.siteId;
          int num3 = other.siteId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          return string.CompareOrdinal(this.siteName, other.siteName);
        }
        return 1;
      }
      else
      {
        if ((global::LanriNor.Share.SiteBrief)obj != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Mixes the name hash first and the site number second into one value. The supplied comparer
    /// is unused. A null name contributes 0 instead of throwing, and string.GetHashCode values can
    /// differ between process runs, so these hashes should not be persisted.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        int num2 = -1640531527;
        string name = this.siteName;
        int num3;
        if (name == null)
        {
          num3 = 0;
        }
        else
        {
          num3 = name.GetHashCode();
        }
        // On this first step num is still 0, so both shifts add nothing. With a null name, num
        // becomes exactly -1640531527 before the site number is folded in on the next line.
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.siteId + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    /// <summary>
    /// Routes through the structural hash so that the plain override and the comparer-based
    /// overload always return the same number. Equal instances then hash equally, as dictionaries
    /// and sets require.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal only when both site numbers match and the names are equal by ordinal string equality.
    /// Two null names count as equal. The comparer argument is not used.
    /// </summary>
    public bool Equals(global::LanriNor.Share.SiteBrief obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.siteId == obj.siteId)
          {
            return string.Equals(this.siteName, obj.siteName);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// The "as" cast makes a null argument, or one of another type, return false instead of
    /// throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      global::LanriNor.Share.SiteBrief siteBrief = this;
      global::LanriNor.Share.SiteBrief siteBrief2 = obj as global::LanriNor.Share.SiteBrief;
      if (siteBrief2 != null)
      {
        return siteBrief.Equals(siteBrief2, comp);
      }
      return false;
    }
    /// <summary>
    /// Same test as the comparer overload: number first, then name. This is the method
    /// IEquatable-based collections call.
    /// </summary>
    public bool Equals(global::LanriNor.Share.SiteBrief obj)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.siteId == obj.siteId)
          {
            return string.Equals(this.siteName, obj.siteName);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// Object-level equality delegates to the typed overload, so any non-SiteBrief argument,
    /// including null, is unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Share.SiteBrief siteBrief = obj as global::LanriNor.Share.SiteBrief;
      if (siteBrief != null)
      {
        return this.Equals(siteBrief);
      }
      return false;
    }
  }

  /// <summary>
  /// A user-role id paired with an F# list of Link values wrapping SiteBrief records. Equality and
  /// ordering depend on the role id first and then on the whole list, element by element.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class AppUserRoleBrief : global::System.IEquatable<global::LanriNor.Share.AppUserRoleBrief>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.AppUserRoleBrief>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int userRoleId;

    /// <summary>
    /// List of site links for this role. An empty list is a valid value and compares below any
    /// non-empty list under F# list ordering.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Collections.FSharpList<global::Link<global::LanriNor.Share.SiteBrief>> siteUserRoleLinks;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int UserRoleId
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.userRoleId;
      }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::Link<global::LanriNor.Share.SiteBrief>> SiteUserRoleLinks
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.siteUserRoleLinks;
      }
    }
    /// <summary>
    /// Stores the id and the list reference as given. A null list is not rejected here, but the
    /// comparison, equality and hash methods below call methods on it and would then throw.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.AppUserRoleBrief))]
    public AppUserRoleBrief(int userRoleId, global::Microsoft.FSharp.Collections.FSharpList<global::Link<global::LanriNor.Share.SiteBrief>> siteUserRoleLinks)
    {
      this.userRoleId = userRoleId;
      this.siteUserRoleLinks = siteUserRoleLinks;
    }
    /// <summary>
    /// Prints the record with "%+A", which also walks into the list and prints each link.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.AppUserRoleBrief, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.AppUserRoleBrief, string>, Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.AppUserRoleBrief>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Compares the role id with the overflow-free sign pattern, for example 2 against 2 gives 0,
    /// and only then compares the link lists.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.AppUserRoleBrief obj)
    {
      if ((object)(this) != null)
      {
        if ((object)(obj) != null)
        {
          int num = 0;
          int num2 = this.userRoleId;
          int num3 = obj.userRoleId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          // F#'s generic comparer is used for the list elements, so each Link value is ordered by
          // its own comparison rather than by reference.
          global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          return ((IStructuralComparable)this.siteUserRoleLinks).CompareTo(obj.siteUserRoleLinks, genericComparer);
        }
        return 1;
      }
      else
      {
        if ((object)(obj) != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Throws InvalidCastException for an argument of another type; a null argument gives 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Share.AppUserRoleBrief)obj);
    }
    /// <summary>
    /// Unlike the typed overload, this one passes the caller's comparer down into the list, so a
    /// custom comparer affects how the links are ordered.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::LanriNor.Share.AppUserRoleBrief other = (global::LanriNor.Share.AppUserRoleBrief)obj;
      if (this != null)
      {
        if ((global::LanriNor.Share.AppUserRoleBrief)obj != null)
        {
          int num = 0;
          int num2 = this.userRoleId;
          int num3 = other.userRoleId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          return ((IStructuralComparable)this.siteUserRoleLinks).CompareTo(other.siteUserRoleLinks, comp);
        }
        return 1;
      }
      else
      {
        if ((global::LanriNor.Share.AppUserRoleBrief)obj != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Hashes the link list first, through the supplied comparer, and then folds in the role id.
    /// Two records with the same id but different link lists therefore usually hash differently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        num = -1640531527 + (((IStructuralEquatable)this.siteUserRoleLinks).GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.userRoleId + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer for the list hash, so it lines up with the plain Equals
    /// below.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal when the ids match and the lists are structurally equal under the given comparer;
    /// comparing the id first avoids walking the list when the ids already differ.
    /// </summary>
    public bool Equals(global::LanriNor.Share.AppUserRoleBrief obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.userRoleId == obj.userRoleId)
          {
            return ((IStructuralEquatable)this.siteUserRoleLinks).Equals(obj.siteUserRoleLinks, comp);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      global::LanriNor.Share.AppUserRoleBrief appUserRoleBrief = this;
      global::LanriNor.Share.AppUserRoleBrief appUserRoleBrief2 = obj as global::LanriNor.Share.AppUserRoleBrief;
      if (appUserRoleBrief2 != null)
      {
        return appUserRoleBrief.Equals(appUserRoleBrief2, comp);
      }
      return false;
    }
    /// <summary>
    /// Equal when the role ids match and the two link lists are equal under F# generic equality,
    /// which compares the lists element by element and not by reference.
    /// </summary>
    public bool Equals(global::LanriNor.Share.AppUserRoleBrief obj)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.userRoleId == obj.userRoleId)
          {
            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::Link<global::LanriNor.Share.SiteBrief>>>(this.siteUserRoleLinks, obj.siteUserRoleLinks);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// A null argument or a non-AppUserRoleBrief argument gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Share.AppUserRoleBrief appUserRoleBrief = obj as global::LanriNor.Share.AppUserRoleBrief;
      if (appUserRoleBrief != null)
      {
        return this.Equals(appUserRoleBrief);
      }
      return false;
    }
  }
}

namespace LanriNor.Share.Account
{
  /// <summary>
  /// Credentials pair sent to log in. The CLIMutable attribute is what supplies the parameterless
  /// constructor and the setters, so serializers and form binders can create the object empty and
  /// then assign each property.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CLIMutable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class LoginReq : global::System.IEquatable<global::LanriNor.Share.Account.LoginReq>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Account.LoginReq>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Settable through Username after construction, so an instance's hash changes if this is
    /// edited while it sits in a hash-based collection.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string username;

    /// <summary>
    /// Backing store for Password; it is also settable after construction, so the same caution
    /// applies.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string password;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Username
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.username;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set
      {
        this.username = value;
      }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Password
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.password;
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      set
      {
        this.password = value;
      }
    }
    /// <summary>
    /// Sets both fields at once. Neither value is checked, so null or empty strings are stored as
    /// given.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.LoginReq))]
    public LoginReq(string username, string password)
    {
      this.username = username;
      this.password = password;
    }
    /// <summary>
    /// Leaves both fields null until the setters run. The comparison and hash code below accept
    /// null strings.
    /// </summary>
    public LoginReq()
    {
    }
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.LoginReq, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.LoginReq, string>, Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.LoginReq>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders ordinally by username, then by password when the usernames match. Null strings sort
    /// below non-null ones.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.Account.LoginReq obj)
    {
      if ((object)(this) != null)
      {
        if ((object)(obj) != null)
        {
          int num = 0;
          num = string.CompareOrdinal(this.username, obj.username);
          if (num != 0)
          {
            return num;
          }
          return string.CompareOrdinal(this.password, obj.password);
        }
        return 1;
      }
      else
      {
        if ((object)(obj) != null)
        {
          return -1;
        }
        return 0;
      }
    }
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Share.Account.LoginReq)obj);
    }
    /// <summary>
    /// Same ordering as the typed CompareTo; the comparer is ignored because both fields are
    /// strings compared ordinally.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::LanriNor.Share.Account.LoginReq other = (global::LanriNor.Share.Account.LoginReq)obj;
      if (this != null)
      {
        if ((global::LanriNor.Share.Account.LoginReq)obj != null)
        {
          int num = 0;
          num = string.CompareOrdinal(this.username, other.username);
          if (num != 0)
          {
            return num;
          }
          return string.CompareOrdinal(this.password, other.password);
        }
        return 1;
      }
      else
      {
        if ((global::LanriNor.Share.Account.LoginReq)obj != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Hashes the password first and the username second, the reverse of the comparison order; each
    /// null string contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        int num2 = -1640531527;
        string text = this.password;
        int num3;
        if (text == null)
        {
          num3 = 0;
        }
        else
        {
          num3 = text.GetHashCode();
        }
        // Because num starts at 0, the shifts add nothing on this step, leaving the password hash
        // plus -1640531527 before the username is mixed in.
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        text = this.username;
        int num5;
        if (text == null)
        {
          num5 = 0;
        }
        else
        {
          num5 = text.GetHashCode();
        }
        num = num4 + (num5 + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Equal only when both strings match exactly, case-sensitive and ordinal. Two nulls in the
    /// same position count as equal.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Account.LoginReq obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (string.Equals(this.username, obj.username))
          {
            return string.Equals(this.password, obj.password);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// Returns false for a null argument or any other type, without throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      global::LanriNor.Share.Account.LoginReq loginReq = this;
      global::LanriNor.Share.Account.LoginReq loginReq2 = obj as global::LanriNor.Share.Account.LoginReq;
      if (loginReq2 != null)
      {
        return loginReq.Equals(loginReq2, comp);
      }
      return false;
    }
    /// <summary>
    /// Same field-by-field test used by IEquatable-based lookups.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Account.LoginReq obj)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (string.Equals(this.username, obj.username))
          {
            return string.Equals(this.password, obj.password);
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// Delegates to the typed Equals after a safe cast.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Share.Account.LoginReq loginReq = obj as global::LanriNor.Share.Account.LoginReq;
      if (loginReq != null)
      {
        return this.Equals(loginReq);
      }
      return false;
    }
  }

  /// <summary>
  /// Account data returned after login: an id, a name and an F# list of Role values. The fields are
  /// fixed by the constructor and have no setters.
  /// </summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class AccountResp : global::System.IEquatable<global::LanriNor.Share.Account.AccountResp>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::LanriNor.Share.Account.AccountResp>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int accountId;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string accountName;

    /// <summary>
    /// Role list for the account. List order matters: the same roles in a different order make the
    /// record unequal and change its ordering.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.Role> roles;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public int Id
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.accountId;
      }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public string Name
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.accountName;
      }
    }
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.Role> Roles
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.roles;
      }
    }
    /// <summary>
    /// Copies the three values without checks; a null roles list would make later comparison,
    /// equality or hashing throw.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::LanriNor.Share.Account.AccountResp))]
    public AccountResp(int id, string name, global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.Role> roles)
    {
      this.accountId = id;
      this.accountName = name;
      this.roles = roles;
    }
    /// <summary>
    /// Prints id, name and every role by field name using "%+A".
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.AccountResp, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<global::LanriNor.Share.Account.AccountResp, string>, Microsoft.FSharp.Core.Unit, string, string, global::LanriNor.Share.Account.AccountResp>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by id, then by name ordinally, then by the role list. For ids 4 and 4 with names "a"
    /// and "b", the id step gives 0 and CompareOrdinal returns a negative number, so the roles are
    /// never examined.
    /// </summary>
    public int CompareTo(global::LanriNor.Share.Account.AccountResp obj)
    {
      if ((object)(this) != null)
      {
        if ((object)(obj) != null)
        {
          int num = 0;
          int num2 = this.accountId;
          int num3 = obj.accountId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          num = string.CompareOrdinal(this.accountName, obj.accountName);
          if (num != 0)
          {
            return num;
          }
          // The role list is compared with F#'s generic comparer, which uses each Role's own
          // ordering.
          global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
          return ((IStructuralComparable)this.roles).CompareTo(obj.roles, genericComparer);
        }
        return 1;
      }
      else
      {
        if ((object)(obj) != null)
        {
          return -1;
        }
        return 0;
      }
    }
    public int CompareTo(object obj)
    {
      return this.CompareTo((global::LanriNor.Share.Account.AccountResp)obj);
    }
    /// <summary>
    /// Uses the same field order as the typed CompareTo, but hands the caller's comparer to the
    /// role list. A non-AccountResp argument throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      global::LanriNor.Share.Account.AccountResp other = (global::LanriNor.Share.Account.AccountResp)obj;
      if (this != null)
      {
        if ((global::LanriNor.Share.Account.AccountResp)obj != null)
        {
          int num = 0;
          int num2 = this.accountId;
          int num3 = other.accountId;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0)
          {
            return num;
          }
          num = string.CompareOrdinal(this.accountName, other.accountName);
          if (num != 0)
          {
            return num;
          }
          return ((IStructuralComparable)this.roles).CompareTo(other.roles, comp);
        }
        return 1;
      }
      else
      {
        if ((global::LanriNor.Share.Account.AccountResp)obj != null)
        {
          return -1;
        }
        return 0;
      }
    }
    /// <summary>
    /// Combines the role list hash, then the name, then the id, each step shifting the running
    /// value before adding the next field. A null name contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // num is 0 here, so this first step is just the role list hash plus -1640531527.
        num = -1640531527 + (((IStructuralEquatable)this.roles).GetHashCode(comp) + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string text = this.accountName;
        int num3;
        if (text == null)
        {
          num3 = 0;
        }
        else
        {
          num3 = text.GetHashCode();
        }
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        num = -1640531527 + (this.accountId + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer for the list, so equal records give equal hashes.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks the cheapest fields first: id, then name, and only then the role list under the given
    /// comparer.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Account.AccountResp obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.accountId == obj.accountId)
          {
            if (string.Equals(this.accountName, obj.accountName))
            {
              return ((IStructuralEquatable)this.roles).Equals(obj.roles, comp);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      global::LanriNor.Share.Account.AccountResp accountResp = this;
      global::LanriNor.Share.Account.AccountResp accountResp2 = obj as global::LanriNor.Share.Account.AccountResp;
      if (accountResp2 != null)
      {
        return accountResp.Equals(accountResp2, comp);
      }
      return false;
    }
    /// <summary>
    /// Equal when id and name match and the role lists are equal element by element under F#
    /// generic equality.
    /// </summary>
    public bool Equals(global::LanriNor.Share.Account.AccountResp obj)
    {
      if (this != null)
      {
        if ((object)(obj) != null)
        {
          if (this.accountId == obj.accountId)
          {
            if (string.Equals(this.accountName, obj.accountName))
            {
              return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.Role>>(this.roles, obj.roles);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      else
      {
        return (object)(obj) == null;
      }
    }
    /// <summary>
    /// A null argument or one of a different type gives false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      global::LanriNor.Share.Account.AccountResp accountResp = obj as global::LanriNor.Share.Account.AccountResp;
      if (accountResp != null)
      {
        return this.Equals(accountResp);
      }
      return false;
    }
  }
}
