/*
 * Holds a choice among three cases, Count, Average and Sum, laid out as an F# union through the
 * CompilationMapping attributes. The type only records which case was picked and does no counting
 * or arithmetic itself. Each case is a single shared instance created once in a static field and
 * returned by its static property. Every instance compares, hashes and equates by its integer _tag
 * alone. Ordering follows tag order: Count, then Average, then Sum.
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
   public sealed class AnalysisValueProcessor
    : IEquatable<AnalysisValueProcessor>,
      IComparable<AnalysisValueProcessor>, IComparable,
      IStructuralEquatable, IStructuralComparable
   {
      #region fields

      /// <summary>
      /// Case number: 0 for Count, 1 for Average, 2 for Sum. It is the only per-instance state, and
      /// every query and comparison reads it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      # region cased values

      /// <summary>
      /// Shared instance for tag 0. The Count property hands out this object on every call.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisValueProcessor _unique_Count =
       new AnalysisValueProcessor(0);
      /// <summary>
      /// Shared instance for tag 1, returned by Average.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisValueProcessor _unique_Average =
       new AnalysisValueProcessor(1);
      /// <summary>
      /// Shared instance for tag 2, returned by Sum.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly AnalysisValueProcessor _unique_Sum =
       new AnalysisValueProcessor(2);
   #endregion

      #endregion

      /// <summary>
      /// Internal, so code outside the assembly gets values only through Count, Average and Sum.
      /// The tag is stored unchecked, so a tag outside 0 to 2 would make every Is* property false.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                       | DynamicallyAccessedMemberTypes.NonPublicFields
                       | DynamicallyAccessedMemberTypes.PublicNestedTypes
                       | DynamicallyAccessedMemberTypes.NonPublicNestedTypes
                       | DynamicallyAccessedMemberTypes.PublicProperties
                       | DynamicallyAccessedMemberTypes.NonPublicProperties,
                         typeof(AnalysisValueProcessor))]
      [DebuggerNonUserCode]
      internal AnalysisValueProcessor(int _tag)
      {
         this._tag = _tag;
      }

      /// <summary>
      /// Returns the same static instance each time. Reference equality with another value taken
      /// from this property therefore holds, as does tag equality.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static AnalysisValueProcessor Count { [CompilationMapping(
                                                    SourceConstructFlags.
                                                     UnionCase, 0
                                                   )]
                                                   [DebuggerNonUserCode] get
                                                                  {
                                                                     return _unique_Count;
                                                                  } }

      /// <summary>
      /// Checks the tag rather than the reference, so any instance with tag 0 counts as Count.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCount
      {[DebuggerNonUserCode] get {
                                 return Tag == 0;
                              } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static AnalysisValueProcessor Average
      { [CompilationMapping(
           SourceConstructFlags.UnionCase, 1
          )]
                        [DebuggerNonUserCode] get
                                       {
                                          return _unique_Average;
                                       } }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsAverage { [DebuggerNonUserCode] get {
                                                        return Tag == 1;
                                                     } }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public
       static AnalysisValueProcessor Sum { [CompilationMapping(
                                            SourceConstructFlags.UnionCase, 2
                                           )]
                                           [DebuggerNonUserCode] get
                                                          {
                                                             return _unique_Sum;
                                                          } }

      /// <summary>
      /// Sum is the highest tag, so it sorts after Count and Average.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSum { [DebuggerNonUserCode] get {
                                                    return Tag == 2;
                                                 } }

      /// <summary>
      /// Exposes the raw case number for switch statements. It matches the values used by the Is*
      /// properties: 0 Count, 1 Average, 2 Sum.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag {[DebuggerNonUserCode] get {
                                                return _tag;
                                             } }

      /// <summary>
      /// Supplies the DebuggerDisplay text using FSharp.Core %A formatting.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisValueProcessor, string>, Unit
                           , string, string, string>("%+0.8A"
                                                    )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Prints the case through FSharp.Core's %A structured formatting, so Sum prints as its case
      /// name.
      /// </summary>
      public override string ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisValueProcessor, string>, Unit
                           , string, string, AnalysisValueProcessor>("%+A"
                                                                    )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Ranks cases by tag. For example, Count.CompareTo(Sum) compares 0 with 2, which is not
      /// equal and is less, so it returns -1. A null argument returns 1, which places null before
      /// every case.
      /// </summary>
      public int CompareTo(AnalysisValueProcessor obj)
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
      /// The cast does not check the type. A null object compares as a null AnalysisValueProcessor
      /// and gives 1, while an object of any other type throws InvalidCastException.
      /// </summary>
      public int CompareTo(object obj)
      {
         return CompareTo((AnalysisValueProcessor)obj);
      }
      /// <summary>
      /// Structural comparison used by F# generic comparison. The comparer argument is not used,
      /// since the tags are ints. A foreign object type throws InvalidCastException at the cast.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         var tobj = (AnalysisValueProcessor)obj;
         if(this is var x)
         {
            if((AnalysisValueProcessor)obj is { } y)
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

         return (AnalysisValueProcessor)obj is null
                 ? 0
                 : -1;
      }

      /// <summary>
      /// Hashes to the tag itself (0, 1 or 2) without using the comparer. Equal cases therefore
      /// always hash alike, and distinct cases never collide.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         return this is var _
                 ? _tag
                 : 0;
      }

      /// <summary>
      /// Calls the structural overload with F#'s generic equality comparer, so both hash paths
      /// agree.
      /// </summary>
      public sealed override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Two values are equal only when the argument is non-null and the tags match. Null gives
      /// false.
      /// </summary>
      public bool Equals(AnalysisValueProcessor obj, IEqualityComparer comp)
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
      /// Gives false for null or for a non-AnalysisValueProcessor object before passing to the
      /// typed overload.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         return obj is AnalysisValueProcessor y
                 && Equals(y, comp);
      }

      /// <summary>
      /// Same tag test as the comparer overload.
      /// EqualityComparer&lt;AnalysisValueProcessor&gt;.Default and other IEquatable callers use
      /// this one.
      /// </summary>
      public bool Equals(AnalysisValueProcessor obj)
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
      /// This override is sealed, so every equality path for this type ends in the tag comparison.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
         return obj is AnalysisValueProcessor y
                 && Equals(y);
      }
   }
}
