/*
 * Represents a permission target as a closed set of three cases: a Category or Dashboard carrying
 * an int, or a single argument-less ModifyPermission value. Instances come from the NewCategory
 * and NewDashboard factories or the shared ModifyPermission property. Tag numbers the cases 0, 1
 * and 2. Equality, hashing and ordering all check Tag first and only then compare the carried int.
 */
using System;
using System.Collections;
using System.Diagnostics;

namespace LanriNor.Share.Permission;

[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class PermissionTarget :
    IEquatable<PermissionTarget>, IStructuralEquatable, IComparable<PermissionTarget>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Single shared ModifyPermission instance, returned by every read of the ModifyPermission
    /// property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PermissionTarget _unique_ModifyPermission = new _ModifyPermission();

    /// <summary>
    /// The internal constructor means new cases can be declared only inside this assembly.
    /// </summary>
    internal PermissionTarget()
    {
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static PermissionTarget NewCategory(int item)
    {
        return new Category(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCategory => this is Category;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static PermissionTarget NewDashboard(int item)
    {
        return new Dashboard(item);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDashboard => this is Dashboard;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PermissionTarget ModifyPermission { [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)] get => _unique_ModifyPermission; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModifyPermission => this is _ModifyPermission;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => this switch
    {
        _ModifyPermission => 2,
        _ when this is Dashboard => 1,
        _ => 0
    };

    internal object __DebugDisplay()
    {
        return ToString();
    }

    public override string ToString()
    {
        return this switch
        {
            Category category => "Category " + category.item,
            Dashboard dashboard => "Dashboard " + dashboard.item,
            _ => "ModifyPermission"
        };
    }

    public int CompareTo(PermissionTarget obj)
    {
        // A non-null value sorts after null.
        if (obj == null)
        {
            return 1;
        }
        int num = Tag;
        int num2 = obj.Tag;
        // Different cases order by Tag, so every Category sorts before every Dashboard, which
        // sorts before ModifyPermission. For example, Category 9 against Dashboard 1 gives 0 - 1 =
        // -1.
        if (num != num2) return num - num2;
        if (this is Category _this)
        {
            var _obj = (Category)obj;
            int item = _this.item;
            int item2 = _obj.item;
            // Yields -1, 0 or 1 without subtracting the ints, so extreme values cannot overflow.
            // For example, 3 against 7 gives 0 - 1 = -1.
            return ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
        }
        if (this is Dashboard _this2)
        {
            var _obj2 = (Dashboard)obj;
            int item3 = _this2.item;
            int item4 = _obj2.item;
            return ((item3 > item4) ? 1 : 0) - ((item3 < item4) ? 1 : 0);
        }
        // Both sides are ModifyPermission here, since their Tags matched.
        return 0;
    }

    public int CompareTo(object obj)
    {
        // A non-PermissionTarget argument throws InvalidCastException, while null passes the cast
        // and yields 1.
        return CompareTo((PermissionTarget)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        PermissionTarget permissionTarget = (PermissionTarget)obj;
        // The comparer argument is ignored, so ordering matches CompareTo(PermissionTarget).
        return CompareTo(permissionTarget);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int num;
        // The comparer argument is not consulted, and the hash depends only on the case and its
        // item.
        switch (this)
        {
            case Category category:
                num = 0;
                // With num 0 the shift term is 0, so Category 5 hashes to -1640531527 + 5 =
                // -1640531522.
                return unchecked(-1640531527 + (category.item + ((num << 6) + (num >> 2))));
            case Dashboard dashboard:
                num = 1;
                // With num 1 the shift term is (1 << 6) + (1 >> 2) = 64, so Dashboard 5 hashes to
                // -1640531527 + 5 + 64.
                return unchecked(-1640531527 + (dashboard.item + ((num << 6) + (num >> 2))));
            default:
                // ModifyPermission hashes to its Tag, 2.
                return Tag;
        }
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(EqualityComparer.Default);
    }

    public bool Equals(PermissionTarget obj, IEqualityComparer comp)
    {
        return Equals(obj);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        PermissionTarget permissionTarget = this;
        if (obj is PermissionTarget other)
        {
            return permissionTarget.Equals(other, comp);
        }
        return false;
    }

    public bool Equals(PermissionTarget obj)
    {
        if (obj == null)
        {
            return false;
        }
        // Matching Tags guarantee that the casts below succeed.
        if (Tag != obj.Tag)
        {
            return false;
        }
        if (this is Category _this)
        {
            var _obj = (Category)obj;
            return _this.item == _obj.item;
        }
        if (this is Dashboard _this2)
        {
            var _obj2 = (Dashboard)obj;
            return _this2.item == _obj2.item;
        }
        // Two ModifyPermission values are always equal, whether or not they are the same instance.
        return true;
    }

    public sealed override bool Equals(object obj)
    {
        if (obj is PermissionTarget other)
        {
            return Equals(other);
        }
        return false;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Category : PermissionTarget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;

        internal Category(int item)
        {
            this.item = item;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public int Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Dashboard : PermissionTarget
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int item;

        internal Dashboard(int item)
        {
            this.item = item;
        }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public int Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _ModifyPermission : PermissionTarget
    {
        internal _ModifyPermission()
        {
        }
    }

    private sealed class EqualityComparer : IEqualityComparer
    {
        internal static readonly EqualityComparer Default = new EqualityComparer();

        public new bool Equals(object x, object y)
        {
            // Delegates to the objects' own Equals after object.Equals handles null and
            // reference-equal arguments.
            return object.Equals(x, y);
        }

        public int GetHashCode(object obj)
        {
            // Null hashes to 0, and anything else uses its own GetHashCode.
            return obj == null ? 0 : obj.GetHashCode();
        }
    }
}
