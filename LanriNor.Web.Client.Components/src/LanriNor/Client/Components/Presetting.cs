/*
 * Defines a two-case choice, Tool or ToolList, and three static factories that each return a
 * Fun.Blazor NodeRenderFragment. Each factory stores its arguments in a RenderFragments object and
 * hands that object's Invoke method to the fragment, so nothing is built until the fragment is
 * invoked while rendering. Optional size, variant and color are MudBlazor styling options
 * forwarded as None when omitted. PresettingFor is only consumed by ListBtn, next to a string
 * callback.
 */
using System;
using System.Collections;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using MudBlazor;


namespace LanriNor.Client.Components;

[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class PresettingFor : IEquatable<PresettingFor>, IStructuralEquatable, IComparable<PresettingFor>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0 for Tool and 1 for ToolList; equality, hashing and ordering use this value alone.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Each case is one shared instance, so the Tool and ToolList properties always return the same
    /// object.
    /// </summary>
    internal static readonly PresettingFor _unique_Tool = new PresettingFor(0);

    internal static readonly PresettingFor _unique_ToolList = new PresettingFor(1);

    internal PresettingFor(int _tag)
    {
        this._tag = _tag;
    }

    public static PresettingFor Tool
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get { return _unique_Tool; }
    }

    public bool IsTool => Tag == 0;

    public static PresettingFor ToolList
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get { return _unique_ToolList; }
    }

    public bool IsToolList => Tag == 1;

    public int Tag => _tag;

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PresettingFor, string>, Unit, string, string, PresettingFor>("%+A")).Invoke(this);
    }

    public int CompareTo(PresettingFor obj)
    {
        if (obj == null)
        {
            return 1;
        }
        // Ordering is by tag, so Tool sorts first: Tool.CompareTo(ToolList) returns 0 - 1 = -1; a
        // null argument returns 1.
        return _tag == obj._tag ? 0 : _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((PresettingFor)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // The comparer is ignored because the tag alone decides order.
        return CompareTo((PresettingFor)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        // The hash is the tag itself, 0 or 1, for any comparer.
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PresettingFor obj, IEqualityComparer comp)
    {
        return obj != null && _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is PresettingFor other && Equals(other, comp);
    }

    public bool Equals(PresettingFor obj)
    {
        return obj != null && _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is PresettingFor other && Equals(other);
    }
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public class Presetting
{
        /// <summary>
        /// ty and onClick are captured with the styling options; each call creates a new fragment
        /// object.
        /// </summary>
        public static NodeRenderFragment ListBtn(PresettingFor ty, FSharpFunc<string, Unit> onClick, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color) {
            return 
                new NodeRenderFragment((new RenderFragments.RenderFragments3.DiComponentFragment(ty,onClick,size,variant,color)).Invoke);
        }
        
        /// <summary>
        /// nrs is an F# list of ints captured as given; an empty list is not checked here.
        /// </summary>
        public static NodeRenderFragment SendForAssemblyBtn(FSharpList<int> nrs, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color) {
            return 
                new NodeRenderFragment((new RenderFragments.RenderFragments3.DiComponentBuilder(nrs, size, variant, color)).Invoke);
        }

        /// <summary>
        /// Same shape as SendForAssemblyBtn, differing only in the RenderFragments type that
        /// receives nrs.
        /// </summary>
        public static NodeRenderFragment SendForToolListBtn(FSharpList<int> nrs, [OptionalArgument] FSharpOption<Size> size, [OptionalArgument] FSharpOption<Variant> variant, [OptionalArgument] FSharpOption<Color> color) {
            return 
                new NodeRenderFragment((new RenderFragments.RenderFragments3.DiComponentToolList(nrs, size, variant, color)).Invoke);
        }
}
