/*
 * Defines a three-case union. Level1 carries no data and is shared as one instance, while Level2
 * and Level3 each carry a parent number. Callers build values through Level1, NewLevel2 and
 * NewLevel3, and branch with the IsLevel properties or Tag, which numbers the cases 0, 1 and 2.
 * Equality, ordering and hashing are structural: the case number decides first, and the parent
 * number only breaks ties within Level2 or Level3. The nested debug-view classes and
 * __DebugDisplay shape how values appear in a debugger.
 */
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace LanriNor.Client.Components.ToolType;

/// <summary>
/// Abstract, with an internal constructor, so cases can only be subclasses declared in this
/// assembly; IsLevel and Tag tell them apart by runtime type.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ToolTypeLevel : IEquatable<ToolTypeLevel>,
    IStructuralEquatable, IComparable<ToolTypeLevel>, IComparable,
    IStructuralComparable
{
    /// <summary>
    /// Data-less case; it is internal, so outside code reaches it only through the shared Level1
    /// instance.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(Level1DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    internal class _Level1 : ToolTypeLevel
    {
        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        internal _Level1()
        {
        }
    }

    /// <summary>
    /// Public, so callers can type-test a value and read parentNr. Its constructor is internal, so
    /// values are created through NewLevel2.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(Level2DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Level2 : ToolTypeLevel
    {
        /// <summary>
        /// Readonly, so a Level2 never changes after construction, which keeps its hash and its
        /// place in an ordering stable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _parentNr;

        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        internal Level2(int _parentNr)
        {
            this._parentNr = _parentNr;
        }

        /// <summary>
        /// Mapped as field 0 of union case 1, the data carried by Level2.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public int parentNr
        {
            [DebuggerNonUserCode] get => _parentNr;
        }
    }

    /// <summary>
    /// Same shape as Level2 but a distinct case. A Level3 with parent number 4 never equals a
    /// Level2 with parent number 4, because the case is compared first.
    /// </summary>
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(Level3DebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Level3 : ToolTypeLevel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _parentNr;

        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        internal Level3(int _parentNr)
        {
            this._parentNr = _parentNr;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public int parentNr
        {
            [DebuggerNonUserCode] get => _parentNr;
        }
    }

    /// <summary>
    /// Debugger proxy for Level1; it shows no members because the case has no data.
    /// </summary>
    [SpecialName]
    internal class Level1DebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal _Level1 _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        public Level1DebugView(_Level1 obj)
        {
            _obj = obj;
        }
    }

    /// <summary>
    /// Proxy that shows only parentNr, read from the hidden field of the wrapped Level2.
    /// </summary>
    [SpecialName]
    internal class Level2DebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Level2 _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        public Level2DebugView(Level2 obj)
        {
            _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public int parentNr
        {
            [DebuggerNonUserCode] get => _obj._parentNr;
        }
    }

    [SpecialName]
    internal class Level3DebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Level3 _obj;

        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                           | DynamicallyAccessedMemberTypes.PublicFields |
                           DynamicallyAccessedMemberTypes.NonPublicProperties
                           | DynamicallyAccessedMemberTypes.PublicProperties,
            typeof(ToolTypeLevel))]
        [DebuggerNonUserCode]
        public Level3DebugView(Level3 obj)
        {
            _obj = obj;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public int parentNr
        {
            [DebuggerNonUserCode] get => _obj._parentNr;
        }
    }

    /// <summary>
    /// Created once when the type initializes. The Level1 property always returns this object, so
    /// Level1 values obtained there are also reference-equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ToolTypeLevel _unique_Level1 = new _Level1();

    /// <summary>
    /// Internal, so no type outside this assembly can add a case.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicFields
                       | DynamicallyAccessedMemberTypes.PublicFields |
                       DynamicallyAccessedMemberTypes.NonPublicProperties
                       | DynamicallyAccessedMemberTypes.PublicProperties
                       | DynamicallyAccessedMemberTypes.PublicNestedTypes
                       | DynamicallyAccessedMemberTypes.NonPublicNestedTypes,
        typeof(ToolTypeLevel))]
    [DebuggerNonUserCode]
    internal ToolTypeLevel()
    {
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ToolTypeLevel Level1
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode] get => _unique_Level1;
    }

    /// <summary>
    /// Uses a type test, not Tag; it is true only for _Level1 instances.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLevel1
    {
        [DebuggerNonUserCode] get => this is _Level1;
    }

    /// <summary>
    /// Any int is accepted, including zero and negative values; no range is enforced.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static ToolTypeLevel NewLevel2(int _parentNr)
    {
        return new Level2(_parentNr);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLevel2
    {
        [DebuggerNonUserCode] get => this is Level2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static ToolTypeLevel NewLevel3(int _parentNr)
    {
        return new Level3(_parentNr);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLevel3
    {
        [DebuggerNonUserCode] get => this is Level3;
    }

    /// <summary>
    /// Derived from the runtime type: Level3 gives 2, Level2 gives 1 and anything else gives 0.
    /// These match the UnionCase numbers on the factories.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        [DebuggerNonUserCode] get => this is Level3 ? 2 : this is Level2 ? 1 : 0;
    }

    /// <summary>
    /// Called by the DebuggerDisplay attributes; it formats this value with F# structured printing.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<ToolTypeLevel, string>, Unit, string, string,
                string>(
                "%+0.8A"))
            .Invoke(this);
    }

    /// <summary>
    /// Formats through F# structured printing, so the text follows the case name and its field
    /// rather than a hand-written layout.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<ToolTypeLevel, string>, Unit, string, string,
                ToolTypeLevel>(
                "%+A"))
            .Invoke(this);
    }

    /// <summary>
    /// Orders by case first, then by parent number, and a null argument gives 1. For example,
    /// Level3 against Level1 returns 2 - 0 = 2, Level2(5) against Level2(3) returns 1 - 0 = 1, and
    /// Level2(3) against Level2(3) returns 0.
    /// </summary>
    public int CompareTo(ToolTypeLevel? obj)
    {
        if (obj == null)
            return 1;

        var tag1 = this switch { Level3 => 2, Level2 => 1, _ => 0 };
        var tag2 = obj switch { Level3 => 2, Level2 => 1, _ => 0 };

        // The result can be 2 or -2 here, so callers can rely only on its sign, not on it being 1
        // or -1.
        if (tag1 != tag2)
            return tag1 - tag2;

        switch (this)
        {
            case Level2 level2:
                // The cast cannot fail, because equal tags mean obj is the same case.
                Level2 otherLevel2 = (Level2)obj;
                var parentNr2 = level2._parentNr;
                var otherParentNr2 = otherLevel2._parentNr;
                // Comparing with > and < yields exactly -1, 0 or 1 and cannot overflow.
                // Subtracting the two numbers could wrap, for example int.MinValue minus 1.
                return (parentNr2 > otherParentNr2 ? 1 : 0) - (parentNr2 < otherParentNr2 ? 1 : 0);
            case Level3 level3:
                Level3 otherLevel3 = (Level3)obj;
                var parentNr3 = level3._parentNr;
                var otherParentNr3 = otherLevel3._parentNr;
                return (parentNr3 > otherParentNr3 ? 1 : 0) - (parentNr3 < otherParentNr3 ? 1 : 0);
            // Reached for two Level1 values, which always compare equal.
            default:
                return 0;
        }
    }

    /// <summary>
    /// If obj is non-null and not a ToolTypeLevel, the cast throws InvalidCastException; null goes
    /// on to return 1.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return CompareTo((ToolTypeLevel?)obj);
    }

    /// <summary>
    /// Gives the same order as the typed CompareTo, and comp is not used.
    /// </summary>
    public int CompareTo(object? obj, IComparer comp)
    {
        ToolTypeLevel? other = (ToolTypeLevel?)obj;
        if (other == null)
            return 1;

        var tag1 = this switch { Level3 => 2, Level2 => 1, _ => 0 };
        var tag2 = other switch { Level3 => 2, Level2 => 1, _ => 0 };

        if (tag1 != tag2)
            return tag1 - tag2;

        switch (this)
        {
            case Level2 level2:
                var otherLevel2 = (Level2)other;
                return (level2._parentNr > otherLevel2._parentNr ? 1 : 0) - (level2._parentNr < otherLevel2._parentNr ? 1 : 0);
            case Level3 level3:
                var otherLevel3 = (Level3)other;
                return (level3._parentNr > otherLevel3._parentNr ? 1 : 0) - (level3._parentNr < otherLevel3._parentNr ? 1 : 0);
            default:
                return 0;
        }
    }

    /// <summary>
    /// Mixes a per-case constant into the parent number. For Level2(7): (1&lt;&lt;6)+(1&gt;&gt;2) =
    /// 64, then 7 + 64 = 71, and adding -1640531527 gives -1640531456. Level3(7) uses 2, which
    /// gives 128 and a result of -1640531392, while Level1 hashes to 0. Equal values share their
    /// case and parent number, so they always hash alike, in line with Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        switch (this)
        {
            case Level2 level2:
                var hash = 1;
                return -1640531527 + (level2._parentNr + ((hash << 6) + (hash >> 2)));
            case Level3 level3:
                hash = 2;
                return -1640531527 + (level3._parentNr + ((hash << 6) + (hash >> 2)));
            default:
                var tag = this switch { Level3 => 2, Level2 => 1, _ => 0 };
                return tag;
        }
    }

    /// <summary>
    /// Sealed, so no case can override hashing and break its agreement with Equals. The comparer
    /// passed on is ignored by the overload.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// comp is ignored; the result is the same as Equals(ToolTypeLevel).
    /// </summary>
    public bool Equals(ToolTypeLevel? obj, IEqualityComparer comp)
    {
        return Equals(obj);
    }

    /// <summary>
    /// Anything that is not a ToolTypeLevel, null included, is unequal.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp)
    {
        if (obj is ToolTypeLevel obj1)
            return Equals(obj1, comp);
        return false;
    }

    /// <summary>
    /// Null is never equal, and differing cases are rejected before any field is read. Level2(3)
    /// equals another Level2(3) but not Level3(3), and any two Level1 values are equal.
    /// </summary>
    public bool Equals(ToolTypeLevel? obj)
    {
        if (obj == null)
            return false;

        var tag1 = this switch { Level3 => 2, Level2 => 1, _ => 0 };
        var tag2 = obj switch { Level3 => 2, Level2 => 1, _ => 0 };

        if (tag1 != tag2)
            return false;

        switch (this)
        {
            case Level2 level2:
                Level2 otherLevel2 = (Level2)obj;
                return level2._parentNr == otherLevel2._parentNr;
            case Level3 level3:
                Level3 otherLevel3 = (Level3)obj;
                return level3._parentNr == otherLevel3._parentNr;
            default:
                return true;
        }
    }

    /// <summary>
    /// Sealed, so equality for every case is decided here. It routes to the typed Equals, so
    /// objects of any other type give false.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        if (obj is ToolTypeLevel obj1)
            return Equals(obj1);
        return false;
    }
}
