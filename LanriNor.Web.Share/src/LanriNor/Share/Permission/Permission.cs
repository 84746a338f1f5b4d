/*
 * Defines a five-case access right and a permission record that grants rights up to a numeric
 * level for one role and one target. Right wraps a case number from 0 to 4 and exposes one shared
 * instance per case. Equality, ordering and hashing of Right use only that number, and Priority
 * maps it to a level in steps of ten. Permission stores a plain int level, a role id and a
 * PermissionTarget. HasRight checks a Right's Priority against that level, and Permission's
 * equality, ordering and hashing combine all three fields.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace LanriNor.Share.Permission {
/// <summary>
/// A closed set of access cases, each identified by its tag, printed through the FSharp.Core
/// structured formatter and ordered by tag value.
/// </summary>
[Serializable]
[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto)]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class Right : System.IEquatable<Right>, System.Collections.IStructuralEquatable, System.IComparable<Right>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Case number 0 to 4. Equality, ordering, hashing and Priority all read this field and nothing
    /// else.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Each case instance is built once during type initialisation, so the static case properties
    /// hand back the same object on every call.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Right _unique_NoRight = new Right(0);

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LanriNor.Share.Permission.Right _unique_Read = new LanriNor.Share.Permission.Right(1);

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LanriNor.Share.Permission.Right _unique_Update = new LanriNor.Share.Permission.Right(2);

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LanriNor.Share.Permission.Right _unique_Create = new LanriNor.Share.Permission.Right(3);

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly LanriNor.Share.Permission.Right _unique_Delete = new LanriNor.Share.Permission.Right(4);

    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.Permission.Right))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal Right(int _tag) {
      this._tag = _tag;
    }

    /// <summary>
    /// The case properties and their Is counterparts pair up by tag: NoRight 0, Read 1, Update 2,
    /// Create 3, Delete 4.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static LanriNor.Share.Permission.Right NoRight{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get {
        return LanriNor.Share.Permission.Right._unique_NoRight;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNoRight{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return Tag == 0;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static LanriNor.Share.Permission.Right Read{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get {
        return LanriNor.Share.Permission.Right._unique_Read;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsRead{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return Tag == 1;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static LanriNor.Share.Permission.Right Update{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get {
        return LanriNor.Share.Permission.Right._unique_Update;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsUpdate{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return Tag == 2;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static LanriNor.Share.Permission.Right Create{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get {
        return LanriNor.Share.Permission.Right._unique_Create;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsCreate{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return Tag == 3;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static LanriNor.Share.Permission.Right Delete{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      get {
        return LanriNor.Share.Permission.Right._unique_Delete;
    } }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDelete{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return Tag == 4;
    } }

    /// <summary>
    /// Public view of the case number, read by every Is property and by Priority.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Tag{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return this._tag;
    } }

    /// <summary>
    /// Backs the DebuggerDisplay attribute on the class, formatting the value with the "%+0.8A"
    /// structured printf pattern.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal string @__DebugDisplay() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Right, string>>(new PrintfFormat<FSharpFunc<Right, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses the "%+A" structured format, which prints the case name, for example Read.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Right, string>>(new PrintfFormat<FSharpFunc<Right, string>, Unit, string, string, LanriNor.Share.Permission.Right>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders cases by tag, so NoRight &lt; Read &lt; Update &lt; Create &lt; Delete. The result is
    /// the tag difference rather than just its sign: comparing Delete with Read returns 4 - 1 = 3,
    /// so callers must test the sign only. A non-null value compares greater than null.
    /// </summary>
    public int CompareTo(LanriNor.Share.Permission.Right obj) {
      if (this != null) {
        if (obj != null) {
          int num = this._tag;
          int num2 = obj._tag;
          if (num == num2) {
            return 0;
          }
          else {
            return num - num2;
          }
        }
        else {
          return 1;
        }
      }
      else {
        if (obj != null) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }

    /// <summary>
    /// A non-Right argument makes the cast throw, while null casts through and yields 1 via the
    /// typed overload.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((LanriNor.Share.Permission.Right)obj);
    }

    /// <summary>
    /// Same tag-difference result as the typed overload. The comparer argument is never consulted
    /// because a tag is a plain int.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      LanriNor.Share.Permission.Right right = (LanriNor.Share.Permission.Right)obj;
      if (this != null) {
        if ((LanriNor.Share.Permission.Right)obj != null) {
          int num = this._tag;
          int num2 = right._tag;
          if (num == num2) {
            return 0;
          }
          else {
            return num - num2;
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((LanriNor.Share.Permission.Right)obj != null) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }

    /// <summary>
    /// The hash is the tag itself, so equal cases always hash equally and the comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        return this._tag;
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Routes through the comparer overload so both hashing paths return the same value.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal exactly when the tags match. The comparer is not used.
    /// </summary>
    public bool Equals(LanriNor.Share.Permission.Right obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          int num = this._tag;
          int num2 = obj._tag;
          return num == num2;
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }

    /// <summary>
    /// A non-Right argument returns false instead of throwing, unlike CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      LanriNor.Share.Permission.Right right = this;
      LanriNor.Share.Permission.Right right2 = obj as LanriNor.Share.Permission.Right;
      if (right2 != null) {
        LanriNor.Share.Permission.Right right3 = right2;
        return right.Equals(right3, comp);
      }
      else {
        return false;
      }
    }

    /// <summary>
    /// Maps each case to a level that Permission.HasRight compares against a stored int: NoRight 0,
    /// Read 10, Update 20, Create 30. Delete reaches the final branch and gets 40. The gaps of ten
    /// mean a stored level between two steps, such as 25, grants everything up to the lower step.
    /// </summary>
    public int Priority{
      get {
        LanriNor.Share.Permission.Right right = this;
        if (right.Tag == 0) {
          return 0;
        }
        else if (right.Tag == 1) {
          return 10;
        }
        else if (right.Tag == 2) {
          return 20;
        }
        else if (right.Tag == 3) {
          return 30;
        }
        else {
          return 40;
        }
      }
    }

    /// <summary>
    /// Typed equality: two non-null values are equal when their tags match, and null equals only
    /// null.
    /// </summary>
    public bool Equals(LanriNor.Share.Permission.Right obj) {
      if (this != null) {
        if (obj != null) {
          int num = this._tag;
          int num2 = obj._tag;
          return num == num2;
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }

    /// <summary>
    /// Any object that is not a Right, including null, gives false.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sealed override bool Equals(object obj) {
      LanriNor.Share.Permission.Right right = obj as LanriNor.Share.Permission.Right;
      if (right != null) {
        LanriNor.Share.Permission.Right right2 = right;
        return this.Equals(right2);
      }
      else {
        return false;
      }
    }
  }
}

namespace LanriNor.Share.Permission {
/// <summary>
/// Mutable record holding one grant. The CLIMutable mapping supplies the public setters and the
/// parameterless constructor, so serializers and binders can fill it field by field. Its hash
/// changes whenever a field is set, so a value should not be mutated while it sits in a hashed
/// collection.
/// </summary>
[Serializable]
[CLIMutable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Permission : System.IEquatable<LanriNor.Share.Permission.Permission>, System.Collections.IStructuralEquatable, System.IComparable<LanriNor.Share.Permission.Permission>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Numeric ceiling compared against Right.Priority, not against a Right tag. For example, 20
    /// grants NoRight, Read and Update.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int rightLevel;

    /// <summary>
    /// Role identifier. It takes part in equality, hashing and ordering, but HasRight does not read
    /// it.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int roleKey;

    /// <summary>
    /// Target the grant applies to. Equality, hashing and ordering defer to its own structural
    /// members.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal LanriNor.Share.Permission.PermissionTarget targetScope;

    /// <summary>
    /// Exposes the int level, not a Right value. Assigning a Right here requires passing its
    /// Priority.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Right{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return this.rightLevel;
      }
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      set {
        this.rightLevel = value;
      } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int RoleId{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return this.roleKey;
      }
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      set {
        this.roleKey = value;
      } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public LanriNor.Share.Permission.PermissionTarget Target{
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      get {
        return this.targetScope;
      }
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      set {
        this.targetScope = value;
      } }

    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LanriNor.Share.Permission.Permission))]
    public Permission(int right, int roleId, LanriNor.Share.Permission.PermissionTarget target) {
      this.rightLevel = right;
      this.roleKey = roleId;
      this.targetScope = target;
    }

    /// <summary>
    /// Gives a level of 0, role 0 and the default PermissionTarget. Level 0 passes HasRight only
    /// for NoRight.
    /// </summary>
    public Permission() : this(0, 0, default) { }

    /// <summary>
    /// Prints the record's field names and values through the "%+A" structured format.
    /// </summary>
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LanriNor.Share.Permission.Permission, string>>(new PrintfFormat<FSharpFunc<LanriNor.Share.Permission.Permission, string>, Unit, string, string, LanriNor.Share.Permission.Permission>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares lexicographically: level first, then role id, then target. The (a &gt; b) - (a &lt;
    /// b) form yields only -1, 0 or 1 and avoids overflow from subtraction. For example, (20, role
    /// 5) against (20, role 7) ties on level and returns -1 on role. The target comparison uses
    /// F#'s generic comparer.
    /// </summary>
    public int CompareTo(LanriNor.Share.Permission.Permission obj) {
      if (this != null) {
        if (obj != null) {
          int num;
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          int num2 = this.rightLevel;
          int num3 = obj.rightLevel;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0) {
            return num;
          }
          else {
            genericComparer = LanguagePrimitives.GenericComparer;
            num3 = this.roleKey;
            int num4 = obj.roleKey;
            num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
            if (num2 != 0) {
              return num2;
            }
            else {
              genericComparer = LanguagePrimitives.GenericComparer;
              LanriNor.Share.Permission.PermissionTarget permissionTarget = this.targetScope;
              LanriNor.Share.Permission.PermissionTarget permissionTarget2 = obj.targetScope;
              return permissionTarget.CompareTo((object)permissionTarget2, genericComparer);
            }
          }
        }
        else {
          return 1;
        }
      }
      else {
        if (obj != null) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }

    /// <summary>
    /// A non-Permission argument makes the cast throw, while null casts through and returns 1.
    /// </summary>
    public int CompareTo(object obj) {
      return CompareTo((LanriNor.Share.Permission.Permission)obj);
    }

    /// <summary>
    /// Uses the same field order as the typed overload but passes the caller's comparer down to the
    /// target comparison.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      LanriNor.Share.Permission.Permission permission = (LanriNor.Share.Permission.Permission)obj;
      if (this != null) {
        if ((LanriNor.Share.Permission.Permission)obj != null) {
          int num;
          int num2 = this.rightLevel;
          int num3 = permission.rightLevel;
          num = ((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0);
          if (num != 0) {
            return num;
          }
          else {
            num3 = this.roleKey;
            int num4 = permission.roleKey;
            num2 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
            if (num2 != 0) {
              return num2;
            }
            else {
              LanriNor.Share.Permission.PermissionTarget permissionTarget = this.targetScope;
              LanriNor.Share.Permission.PermissionTarget permissionTarget2 = permission.targetScope;
              return permissionTarget.CompareTo((object)permissionTarget2, comp);
            }
          }
        }
        else {
          return 1;
        }
      }
      else {
        if ((LanriNor.Share.Permission.Permission)obj != null) {
          return -1;
        }
        else {
          return 0;
        }
      }
    }

    /// <summary>
    /// Mixes the fields in the order target, role, then level. Each step adds the field to the
    /// previous value shifted left by 6 plus the previous value shifted right by 2, then adds the
    /// constant. In the first step the running value is 0, so it yields the constant plus the
    /// target's hash. Int arithmetic here wraps on overflow unless checked arithmetic is enabled
    /// for the build.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        num = -1640531527 + (this.targetScope.GetHashCode(comp) + ((num <<6) + (num >> 2)));
        num = -1640531527 + (this.roleKey + ((num <<6) + (num >> 2)));
        return -1640531527 + (this.rightLevel + ((num <<6) + (num >> 2)));
      }
      else {
        return 0;
      }
    }

    /// <summary>
    /// Routes through the comparer overload with F#'s generic equality comparer, so both hashing
    /// paths agree.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Short-circuits on the cheap int fields before asking the target to compare itself with the
    /// given comparer. A mismatch in level or role returns false without touching the target.
    /// </summary>
    public bool Equals(LanriNor.Share.Permission.Permission obj, IEqualityComparer comp) {
      if (this != null) {
        if (obj != null) {
          if (this.rightLevel == obj.rightLevel) {
            if (this.roleKey == obj.roleKey) {
              LanriNor.Share.Permission.PermissionTarget permissionTarget = this.targetScope;
              LanriNor.Share.Permission.PermissionTarget permissionTarget2 = obj.targetScope;
              return permissionTarget.Equals(permissionTarget2, comp);
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }

    /// <summary>
    /// A non-Permission argument returns false rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) {
      LanriNor.Share.Permission.Permission right = this;
      LanriNor.Share.Permission.Permission right2 = obj as LanriNor.Share.Permission.Permission;
      if (right2 != null) {
        LanriNor.Share.Permission.Permission right3 = right2;
        return right.Equals(right3, comp);
      }
      else {
        return false;
      }
    }

    /// <summary>
    /// Grants a right when its Priority does not exceed the stored level. With a level of 25, Read
    /// (10) and Update (20) pass but Create (30) and Delete (40) fail. Passing null for right
    /// throws, because Priority is read from it.
    /// </summary>
    public bool HasRight(LanriNor.Share.Permission.Right right) {
      return right.Priority <= this.rightLevel;
    }

    /// <summary>
    /// Same field order as the comparer overload, but the target uses its own Equals without a
    /// comparer.
    /// </summary>
    public bool Equals(LanriNor.Share.Permission.Permission obj) {
      if (this != null) {
        if (obj != null) {
          if (this.rightLevel == obj.rightLevel) {
            if (this.roleKey == obj.roleKey) {
              return this.targetScope.Equals(obj.targetScope);
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }

    /// <summary>
    /// Any object that is not a Permission, including null, gives false.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public sealed override bool Equals(object obj) {
      LanriNor.Share.Permission.Permission permission = obj as LanriNor.Share.Permission.Permission;
      if (permission != null) {
        LanriNor.Share.Permission.Permission right = permission;
        return this.Equals(right);
      }
      else {
        return false;
      }
    }
  }
}
