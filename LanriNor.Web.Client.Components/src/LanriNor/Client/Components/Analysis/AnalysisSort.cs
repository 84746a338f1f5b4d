/*
 * Holds a sort direction as one of three fixed cases, Ascending, Descending and None, laid out as
 * an F# union through the CompilationMapping attributes. Each case is one shared instance built
 * once in a static field, and the public static properties return those instances. Only code in
 * this assembly can call the constructor. All of equality, hashing and ordering read just the
 * integer _tag, so two instances with the same tag act as the same case. Ordering follows tag
 * order: Ascending, then Descending, then None.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components.Analysis
{
   [Serializable]
   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   [RequireQualifiedAccess]
   [DebuggerDisplay("{__DebugDisplay(),nq}")]
   [CompilationMapping(SourceConstructFlags.SumType)]
   public sealed class AnalysisSort : IEquatable<AnalysisSort>,
    IComparable<AnalysisSort>, IComparable, IStructuralEquatable,
    IStructuralComparable
   {
      #region  fields

      /// <summary>
      /// Case number matching the constants in Tags (0, 1 or 2). It is the only instance state, and
      /// the Is* properties, equality, hashing and comparison all read it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      # region cased values

      /// <summary>
      /// Shared instance for tag 0. The Ascending property returns this same object on every call.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisSort _unique_Ascending =
       new AnalysisSort(0);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisSort _unique_Descending =
       new AnalysisSort(1);
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisSort _unique_None = new AnalysisSort(2);
   # endregion

      # endregion

      /// <summary>
      /// Integer constants for switching on Tag. They must stay equal to the numbers passed to the
      /// constructor for the shared instances and to the numbers tested by the Is* properties.
      /// </summary>
      public static class Tags
      {
         public const int Ascending = 0;
         public const int Descending = 1;
         public const int None = 2;
      }


      /// <summary>
      /// Stores the tag without checking its range. A tag outside 0 to 2 would give a value for
      /// which every Is* property returns false.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                       | DynamicallyAccessedMemberTypes.NonPublicFields
                       | DynamicallyAccessedMemberTypes.PublicNestedTypes
                       | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                       | DynamicallyAccessedMemberTypes.PublicProperties
                       | DynamicallyAccessedMemberTypes.NonPublicProperties,
                         typeof(AnalysisSort))]
      [DebuggerNonUserCode]
      internal AnalysisSort(int _tag)
      {
         this._tag = _tag;
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static AnalysisSort Ascending { [CompilationMapping(
                                                          SourceConstructFlags.
                                                           UnionCase, 0
                                                         )]
                                              [DebuggerNonUserCode] get
                                                             {
                                                                return _unique_Ascending;
                                                             } }

      /// <summary>
      /// Tests the tag rather than the reference, so it holds for any instance that carries tag 0,
      /// not just the shared one.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAscending { [DebuggerNonUserCode] get {
                                                          return Tag == 0;
                                                       } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static AnalysisSort Descending
      { [CompilationMapping(
           SourceConstructFlags.UnionCase, 1
          )]
                   [DebuggerNonUserCode] get
                                  {
                                     return _unique_Descending;
                                  } }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsDescending { [DebuggerNonUserCode] get {
                                                           return Tag == 1;
                                                        } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
       static AnalysisSort None { [CompilationMapping(
                                    SourceConstructFlags.UnionCase, 2
                                   )]
                                  [DebuggerNonUserCode] get
                                                 {
                                                    return _unique_None;
                                                 } }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsNone { [DebuggerNonUserCode] get {
                                                     return Tag == 2;
                                                  } }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag { [DebuggerNonUserCode] get {
                                                 return _tag;
                                              } }

      /// <summary>
      /// Backs the DebuggerDisplay attribute on the class. The nq specifier shows the returned
      /// string without surrounding quotes.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisSort, string>, Unit, string
                           , string, string>("%+0.8A"
                                            )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Formats this value with FSharp.Core's %A structured printing, so a case prints as its case
      /// name, for example Ascending.
      /// </summary>
      public override string ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisSort, string>, Unit, string
                           , string, AnalysisSort>("%+A"
                                                  )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Orders by tag only. For example, Descending.CompareTo(Ascending) compares 1 with 0, which
      /// is neither equal nor less, so it returns 1. A null argument also returns 1, which puts
      /// null before every case.
      /// </summary>
      public int CompareTo(AnalysisSort obj)
      {
         if(this is var x)
         {
            if(obj is { } y)
            {
               var x1 = x._tag;
               var y1 = y._tag;
               return x1.Equals(y1)
                       ? 0
                       : x1 < y1
                          ? -1
                          : 1;
            }

            return 1;
         }

         return obj is null
                 ? 0
                 : -1;
      }

      /// <summary>
      /// The cast does no type check. A null argument becomes a null AnalysisSort and yields 1,
      /// while an object of any other type throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj)
      {
         return CompareTo((AnalysisSort)obj);
      }
      /// <summary>
      /// Structural comparison, as called by F# generic comparison. The comparer argument is not
      /// used because the tags are plain ints. The cast throws InvalidCastException for an object
      /// of another type.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         var tobj = (AnalysisSort)obj;
         if(this is var x)
         {
            if((AnalysisSort)obj is { } y)
            {
               var x1 = x._tag;
               var y1 = y._tag;
               return x1 == y1
                       ? 0
                       : x1 < y1
                          ? -1
                          : 1;
            }

            return 1;
         }

         return (AnalysisSort)obj is null
                 ? 0
                 : -1;
      }

      /// <summary>
      /// Uses the tag itself as the hash, so the cases hash to 0, 1 and 2 and equal cases always
      /// share a hash. The comparer is not used.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         return this is var _
                 ? _tag
                 : 0;
      }

      /// <summary>
      /// Passes F#'s generic equality comparer to the structural overload, so both hash paths
      /// return the same number.
      /// </summary>
      public sealed override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns true only when the argument is non-null and has the same tag. A null argument
      /// gives false.
      /// </summary>
      public bool Equals(AnalysisSort obj, IEqualityComparer comp)
      {
         if(this is var x)
         {
            if(obj is { } y)
            {
               var x1 = x._tag;
               var y1 = y._tag;
               return x1 == y1;
            }

            return false;
         }

         return obj is null;

      }

      /// <summary>
      /// Gives false for null or for any object that is not an AnalysisSort, before handing off to
      /// the typed overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         return obj is AnalysisSort y
                 && Equals(y, comp);
      }

      /// <summary>
      /// Uses the same tag test as the comparer overload. IEquatable-based callers, such as
      /// EqualityComparer&lt;AnalysisSort&gt;.Default, reach this method.
      /// </summary>
      public bool Equals(AnalysisSort obj)
      {
         if(this is var x)
         {
            if(obj is { } y)
            {
               var x1 = x._tag;
               var y1 = y._tag;
               return x1 == y1;
            }

            return false;
         }

         return obj is null;

      }

      /// <summary>
      /// This override is sealed, so equality for this type always ends in the tag check, whatever
      /// the static type of the reference.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
         return obj is AnalysisSort y
                 && Equals(y);
      }

   }
}
