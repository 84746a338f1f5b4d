/*
 * Defines three data types with F# structural equality, ordering, hashing and text formatting. The
 * first is a two-case target that is either a Location or a Place number; the second is a response
 * with a current location and an optional place; the third is a request with a quantity. Each type
 * compares field by field, and the union compares by case tag first. Hashes fold the fields into a
 * running integer with shifts and a fixed constant. The object overloads cast and forward to the
 * typed ones, while the comparer-taking overloads repeat the field logic and use the comparer only
 * for the optional place.
 */
namespace LanriNor.Share.Process;


using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;



/// <summary>
/// A closed choice of two cases, Location (tag 0) and Place (tag 1), each wrapping one int. The
/// constructors are internal, so code in other assemblies builds values only through NewLocation
/// and NewPlace. Values sort by case first, so every Location sorts before every Place: Location
/// 900 &lt; Place 1.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
[Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public abstract class ToolDuploTransferTarget : System.IEquatable<ToolDuploTransferTarget>, System.Collections.IStructuralEquatable, System.IComparable<ToolDuploTransferTarget>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// Backs the DebuggerDisplay attribute above. It renders the value with the F# %+0.8A format,
    /// so the debugger shows the case and its number rather than the type name.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal object __DebugDisplay()
    {
        return PrintFormatToString<FSharpFunc<ToolDuploTransferTarget, string>>(new PrintfFormat<FSharpFunc<ToolDuploTransferTarget, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses F# structured printing (%+A), so the text names the case together with its number.
    /// </summary>
    public override string ToString()
    {
        return PrintFormatToString<FSharpFunc<ToolDuploTransferTarget, string>>(new PrintfFormat<FSharpFunc<ToolDuploTransferTarget, string>, Microsoft.FSharp.Core.Unit, string, string, ToolDuploTransferTarget>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The cast is not type-checked: another type throws InvalidCastException. Null casts through
    /// and, via the typed overload, makes this compare as greater (1).
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((ToolDuploTransferTarget)obj);
    }

    /// <summary>
    /// Same ordering as the typed CompareTo. The comparer is never consulted, because both cases
    /// hold a plain int.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ToolDuploTransferTarget objTyped = (ToolDuploTransferTarget)obj;
        ToolDuploTransferTarget objTyped1 = this;
        int result;
        if (objTyped1 is null)
        {
            result = (((object)objTyped is null)) ? (0) : (-1);
        }
        else if ((object)objTyped is null)
        {
            result = 1;
        }
        else
        {
            // Case index is 1 for Place and 0 for Location, matching Tag. Different indices decide
            // the order before any number is looked at.
            int nCases = ((objTyped1 is ToolDuploTransferTarget.Place)) ? 1 : (0);
            int nCases0 = ((objTyped is ToolDuploTransferTarget.Place)) ? 1 : (0);
            int tagCompare = (nCases == nCases0) ? (0) : (((nCases < nCases0) ? (-1) : (1)));
            if (tagCompare == 0)
            {
                // The tags are equal here. If this is a Location, the other is too and classExpr
                // is non-null; otherwise both are Place and the casts below succeed.
                Location _unique = objTyped1 as Location;
                Location classExpr = objTyped as Location;
                int result2;
                if (_unique != null)
                {
                    Location classExpr2 = _unique;
                    int item = classExpr2.item;
                    int item0 = classExpr.item;
                    // Yields exactly -1, 0 or 1 without subtracting the two numbers. Extremes such
                    // as int.MinValue against int.MaxValue therefore cannot overflow into the
                    // wrong sign.
                    result2 = ((item > item0) ? 1 : (0)) - ((item < item0) ? 1 : (0));
                }
                else
                {
                    Place classExpr3 = (Place)objTyped1;
                    Place classExpr1 = (Place)objTyped;
                    int item1 = classExpr3.item;
                    int item2 = classExpr1.item;
                    result2 = ((item1 > item2) ? 1 : (0)) - ((item1 < item2) ? 1 : (0));
                }

                result = result2;
            }
            else
            {
                result = tagCompare;
            }
        }

        return result;
    }

    /// <summary>
    /// Main ordering routine: null sorts lowest, then the case tag decides, then the wrapped
    /// number. Example: Place 3 vs Place 7 has tags 1 and 1, then 3 &lt; 7, so the result is -1.
    /// </summary>
    public int CompareTo(ToolDuploTransferTarget obj)
    {
        int result;
        if (this is null)
        {
            result = (((object)obj is null)) ? (0) : (-1);
        }
        else if ((object)obj is null)
        {
            result = 1;
        }
        else
        {
            ToolDuploTransferTarget objTyped = obj;
            int nCases = ((this is ToolDuploTransferTarget.Place)) ? 1 : (0);
            int nCases0 = ((objTyped is ToolDuploTransferTarget.Place)) ? 1 : (0);
            int tagCompare = (nCases == nCases0) ? (0) : (((nCases < nCases0) ? (-1) : (1)));
            int result0;
            if (tagCompare == 0)
            {
                Location _unique = this as Location;
                Location classExpr = obj as Location;
                int result2;
                if (_unique != null)
                {
                    Location classExpr2 = _unique;
                    int item = classExpr2.item;
                    int item0 = classExpr.item;
                    result2 = ((item > item0) ? 1 : (0)) - ((item < item0) ? 1 : (0));
                }
                else
                {
                    Place classExpr3 = (Place)this;
                    Place classExpr1 = (Place)(object)obj;
                    int item1 = classExpr3.item;
                    int item2 = classExpr1.item;
                    result2 = ((item1 > item2) ? 1 : (0)) - ((item1 < item2) ? 1 : (0));
                }

                result0 = result2;
            }
            else
            {
                result0 = tagCompare;
            }

            result = result0;
        }

        return result;
    }

    /// <summary>
    /// Starts the accumulator at the case tag and mixes in the number once; the comparer is
    /// ignored. The tag feeds the shift term, so Location and Place with the same number get
    /// different hashes.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this is null)
        {
            result = 0;
        }
        else
        {
            int num;
            if (this is Location location)
            {
                num = 0;
                // With tag 0 the shift term is 0, so Location 5 hashes to 5 - 1640531527 =
                // -1640531522.
                num = -1640531527 + (location.item + ((num << 6) + (num >> 2)));
            }
            else
            {
                Place place = (Place)this;
                num = 1;
                // Tag 1 gives (1 << 6) + (1 >> 2) = 64, so Place 5 hashes to -1640531527 + 5 + 64
                // = -1640531458.
                num = -1640531527 + (place.item + ((num << 6) + (num >> 2)));
            }

            result = num;
        }

        return result;
    }

    /// <summary>
    /// Sealed, so both cases share this hash. It agrees with Equals: the same case and number
    /// always give the same hash.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Ignores the comparer and uses the typed Equals, since the only field is an int.
    /// </summary>
    public bool Equals(ToolDuploTransferTarget obj, System.Collections.IEqualityComparer comp)
    {
        return Equals(obj);
    }

    /// <summary>
    /// Returns false for null or for any object that is not a ToolDuploTransferTarget, rather than
    /// throwing as CompareTo(object) does.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        ToolDuploTransferTarget objTyped = obj as ToolDuploTransferTarget;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            result = Equals(objTyped, comp);
        }

        return result;
    }

    /// <summary>
    /// Equality needs both the same case and the same number. Location 4 and Place 4 are not equal
    /// because their tags differ.
    /// </summary>
    public bool Equals(ToolDuploTransferTarget obj)
    {
        bool result;
        if (this is null)
        {
            result = (object)obj is null;
        }
        else if ((object)obj is null)
        {
            result = false;
        }
        else
        {
            int nCases = ((this is ToolDuploTransferTarget.Place)) ? 1 : (0);
            int nCases0 = ((obj is ToolDuploTransferTarget.Place)) ? 1 : (0);
            if (nCases != nCases0)
            {
                result = false;
            }
            else if (this is Location location)
            {
                Location other = (Location)(object)obj;
                result = location.item == other.item;
            }
            else
            {
                Place place = (Place)this;
                Place other = (Place)(object)obj;
                result = place.item == other.item;
            }
        }

        return result;
    }

    /// <summary>
    /// Routes through the typed Equals, so object-based callers and collections see the same
    /// case-and-number equality.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        ToolDuploTransferTarget objTyped = obj as ToolDuploTransferTarget;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            result = Equals(objTyped);
        }

        return result;
    }

    /// <summary>
    /// Internal, so no other assembly can add cases. DynamicDependency keeps the fields, nested
    /// case types and properties from being trimmed, so reflection-based code such as %A printing
    /// can still find them.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferTarget))]
    internal ToolDuploTransferTarget()
    {
    }

    /// <summary>
    /// Factory for case 0. Any int is accepted, including zero and negatives.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static ToolDuploTransferTarget NewLocation(int item)
    {
        return new ToolDuploTransferTarget.Location(item);
    }

    /// <summary>
    /// Runtime type test for case 0, hidden from debugger views.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsLocation
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return this is Location;
        }
    }

    /// <summary>
    /// Factory for case 1. Like NewLocation, it accepts any int.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static ToolDuploTransferTarget NewPlace(int item)
    {
        return new ToolDuploTransferTarget.Place(item);
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsPlace
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return this is Place;
        }
    }

    /// <summary>
    /// Returns 0 for Location and 1 for Place. These are the same indices CompareTo uses, which is
    /// why a Location always sorts before a Place.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            int result;
            if (this is Place)
            {
                result = 1;
            }
            else
            {
                result = 0;
            }

            return result;
        }
    }

    /// <summary>
    /// Case 0, holding its number in item. DebuggerTypeProxy shows it through LocationDebugView.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ToolDuploTransferTarget.LocationDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Location : ToolDuploTransferTarget
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferTarget))]
        internal Location(int item)
        {
            this.item = item;
        }

        /// <summary>
        /// Readonly, so a Location's number cannot change after construction and its hash stays
        /// stable inside dictionaries and sets.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int item;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public int Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get
            {
                return item;
            }
        }
    }

    /// <summary>
    /// Case 1, shaped like Location but a distinct type. Equal numbers in different cases therefore
    /// stay unequal.
    /// </summary>
    [System.Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxyAttribute(typeof(ToolDuploTransferTarget.PlaceDebugView))]
    [System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    public class Place : ToolDuploTransferTarget
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferTarget))]
        internal Place(int item)
        {
            this.item = item;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int item;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public int Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get
            {
                return item;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for a Location that exposes only Item, hiding the backing field and the
    /// union's helper properties.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal
        class LocationDebugView
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferTarget))]
        public
            LocationDebugView(Location obj)
        {
            _obj = obj;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Location _obj;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0, 0)]
        public int Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get
            {
                return _obj.item;
            }
        }
    }

    /// <summary>
    /// Debugger proxy for Place, in the same role as LocationDebugView.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal
        class PlaceDebugView
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferTarget))]
        public
            PlaceDebugView(Place obj)
        {
            _obj = obj;
        }

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Place _obj;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1, 0)]
        public int Item
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get
            {
                return _obj.item;
            }
        }
    }
}

/// <summary>
/// Response record holding a current location number and an optional place. Equality and ordering
/// look at CurLoc first and then CurPlace; an absent place (None) sorts before any present one.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class ToolDuploTransferResp : IEquatable<ToolDuploTransferResp>, IStructuralEquatable, IComparable<ToolDuploTransferResp>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Stores both values as given, without validation. At runtime an F# None place is a null
    /// reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ToolDuploTransferResp))]
    public
        ToolDuploTransferResp(int curLoc, FSharpOption<int> curPlace)
    {
        currentLoc = curLoc;
        currentPlace = curPlace;
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int currentLoc;

    /// <summary>
    /// Because None is held as null, code reading this field directly must allow for null.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FSharpOption<int> currentPlace;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public
        int CurLoc
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return currentLoc;
        }
    }

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public
        FSharpOption<int> CurPlace
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return currentPlace;
        }
    }

    public override string ToString()
    {
        return PrintFormatToString<FSharpFunc<ToolDuploTransferResp, string>>(new PrintfFormat<FSharpFunc<ToolDuploTransferResp, string>, Microsoft.FSharp.Core.Unit, string, string, ToolDuploTransferResp>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The cast is not type-checked: another type throws InvalidCastException, and null makes this
    /// compare as greater.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((ToolDuploTransferResp)obj);
    }

    /// <summary>
    /// Same field order as the typed overload, but the caller's comparer is passed on to the
    /// optional-place comparison.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        ToolDuploTransferResp objTyped = (ToolDuploTransferResp)obj;
        int result;
        if (this is null)
        {
            result = (((object)objTyped is null)) ? (0) : (-1);
        }
        else if ((object)objTyped is null)
        {
            result = 1;
        }
        else
        {
            // Location numbers decide first, using the overflow-free -1/0/1 form. Only a tie falls
            // through to the place.
            int num = currentLoc;
            int item = objTyped.currentLoc;
            int num2 = ((num > item) ? 1 : (0)) - ((num < item) ? 1 : (0));
            if (num2 != 0)
            {
                result = num2;
            }
            else
            {
                // Compares the optional places through F# generic comparison with the given
                // comparer. None ranks below Some, and two Some values compare by their ints.
                result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, currentPlace, objTyped.currentPlace);
            }
        }

        return result;
    }

    /// <summary>
    /// Same order as the comparer overload, but with F#'s default generic comparer. Example: (2,
    /// Some 9) vs (3, None) gives -1 from the location alone; (3, None) vs (3, Some 1) gives -1
    /// from the place.
    /// </summary>
    public int CompareTo(ToolDuploTransferResp obj)
    {
        int result;
        if (this is null)
        {
            result = (((object)obj is null)) ? (0) : (-1);
        }
        else if ((object)obj is null)
        {
            result = 1;
        }
        else
        {
            ToolDuploTransferResp objTyped = obj;
            int num = currentLoc;
            int curLoc = objTyped.currentLoc;
            int num2 = ((num > curLoc) ? 1 : (0)) - ((num < curLoc) ? 1 : (0));
            int result0;
            if (num2 != 0)
            {
                result0 = num2;
            }
            else
            {
                result0 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, currentPlace, objTyped.currentPlace);
            }

            result = result0;
        }

        return result;
    }

    /// <summary>
    /// Folds the place hash first and the location second. Each step computes constant + field +
    /// (acc &lt;&lt; 6) + (acc &gt;&gt; 2), so swapping the two steps changes the result.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this is null)
        {
            result = 0;
        }
        else
        {
            int num = 0;
            // With the accumulator at 0, this step is just the constant plus the place's hash from
            // the comparer, which accepts a null (None) place.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, currentPlace) + ((num << 6) + (num >> 2)));
            // Adds currentLoc on top of the shifted place hash, so both fields affect the final
            // value.
            num = -1640531527 + (currentLoc + ((num << 6) + (num >> 2)));
            result = num;
        }

        return result;
    }

    /// <summary>
    /// Uses F#'s default equality comparer, matching what the comparer-free Equals does.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// True only when the locations match and the places are equal under the given comparer; None
    /// equals None.
    /// </summary>
    public bool Equals(ToolDuploTransferResp obj, System.Collections.IEqualityComparer comp)
    {
        bool result;
        if (this is null)
        {
            result = (object)obj is null;
        }
        else if ((object)obj is null)
        {
            result = false;
        }
        else if (currentLoc == obj.currentLoc)
        {
            result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, currentPlace, obj.currentPlace);
        }
        else
        {
            result = false;
        }

        return result;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        ToolDuploTransferResp objTyped = obj as ToolDuploTransferResp;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            ToolDuploTransferResp objTyped1 = objTyped;
            result = Equals(objTyped1, comp);
        }

        return result;
    }

    /// <summary>
    /// Tests the int location first as a cheap check, and compares the optional places with F#
    /// structural equality only when the locations match.
    /// </summary>
    public bool Equals(ToolDuploTransferResp obj)
    {
        bool result;
        if (this is null)
        {
            result = (object)obj is null;
        }
        else if ((object)obj is null)
        {
            result = false;
        }
        else if (currentLoc == obj.currentLoc)
        {
            ToolDuploTransferResp objTyped = obj;
            bool success = LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(currentPlace, objTyped.currentPlace);
            result = success;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Null or another type yields false; otherwise the typed Equals decides.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        ToolDuploTransferResp objTyped = obj as ToolDuploTransferResp;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            result = Equals(objTyped);
        }

        return result;
    }
}

/// <summary>
/// Update request holding one quantity. Equality, ordering and hashing all reduce to that single
/// int.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class JobUpdateReq : System.IEquatable<JobUpdateReq>, System.Collections.IStructuralEquatable, System.IComparable<JobUpdateReq>, System.IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// No range check is made: zero or negative quantities are stored as given.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(JobUpdateReq))]
    public
        JobUpdateReq(int qty)
    {
        this.qty = qty;
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int qty;

    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public
        int Qty
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        get
        {
            return qty;
        }
    }

    public override string ToString()
    {
        return PrintFormatToString<FSharpFunc<JobUpdateReq, string>>(new PrintfFormat<FSharpFunc<JobUpdateReq, string>, Microsoft.FSharp.Core.Unit, string, string, JobUpdateReq>("%+A")).Invoke(this);
    }

    /// <summary>
    /// A non-JobUpdateReq argument throws InvalidCastException at the cast; null makes this compare
    /// as greater.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((JobUpdateReq)obj);
    }

    /// <summary>
    /// Ignores the comparer, since the only field is an int.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        JobUpdateReq objTyped = (JobUpdateReq)obj;
        int result;
        if (this is null)
        {
            result = (((object)objTyped is null)) ? (0) : (-1);
        }
        else if ((object)objTyped is null)
        {
            result = 1;
        }
        else
        {
            int num = qty;
            int item = objTyped.qty;
            // Returns -1, 0 or 1 without subtracting, so Qty int.MinValue against 1 still returns
            // -1.
            result = ((num > item) ? 1 : (0)) - ((num < item) ? 1 : (0));
        }

        return result;
    }

    public int CompareTo(JobUpdateReq obj)
    {
        int result;
        if (this is null)
        {
            result = (((object)obj is null)) ? (0) : (-1);
        }
        else if ((object)obj is null)
        {
            result = 1;
        }
        else
        {
            JobUpdateReq objTyped = obj;
            int num = qty;
            int otherQty = objTyped.qty;
            result = ((num > otherQty) ? 1 : (0)) - ((num < otherQty) ? 1 : (0));
        }

        return result;
    }

    /// <summary>
    /// Single-field fold: with the accumulator at 0, the hash is qty plus the constant. For
    /// example, Qty 3 hashes to -1640531524. The comparer is unused.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        int result;
        if (this is null)
        {
            result = 0;
        }
        else
        {
            int num = 0;
            num = -1640531527 + (qty + ((num << 6) + (num >> 2)));
            result = num;
        }

        return result;
    }

    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal exactly when the quantities match; the comparer is unused.
    /// </summary>
    public bool Equals(JobUpdateReq obj, System.Collections.IEqualityComparer comp)
    {
        bool result;
        if (this is null)
        {
            result = (object)obj is null;
        }
        else if ((object)obj is null)
        {
            result = false;
        }
        else
        {
            result = qty == obj.qty;
        }

        return result;
    }

    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        JobUpdateReq objTyped = obj as JobUpdateReq;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            JobUpdateReq objTyped1 = objTyped;
            result = Equals(objTyped1, comp);
        }

        return result;
    }

    /// <summary>
    /// Same rule as the comparer overload. IEquatable callers, such as Dictionary keys and HashSet,
    /// use this one.
    /// </summary>
    public bool Equals(JobUpdateReq obj)
    {
        bool result;
        if (this is null)
        {
            result = (object)obj is null;
        }
        else if ((object)obj is null)
        {
            result = false;
        }
        else
        {
            result = qty == obj.qty;
        }

        return result;
    }

    /// <summary>
    /// Null or another type yields false; otherwise the quantities are compared.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        JobUpdateReq objTyped = obj as JobUpdateReq;
        bool result;
        if (objTyped is null)
        {
            result = false;
        }
        else
        {
            result = Equals(objTyped);
        }

        return result;
    }
}
