/*
 * Wraps a MudDataGrid<T> in a single-case F# union, so analysis code has one type for the grid it
 * works with. Values come from NewDatGrid, which stores the grid in the readonly item field. Item
 * exposes that grid, and Tag is fixed at 0. Equality and hashing are structural over that one
 * field, so two wrappers around the same grid compare equal and hash alike. The class defines no
 * ordering.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.Components.Analysis
{
   [Serializable]
   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   [RequireQualifiedAccess]
   [DebuggerDisplay("{__DebugDisplay(),nq}")]
   [CompilationMapping(SourceConstructFlags.SumType)]
   public sealed class AnalysisSource<T> : IEquatable<AnalysisSource<T>>,
                                           IStructuralEquatable
   {
      #region fields

      /// <summary>
      /// The wrapped grid, set once by the constructor. It is the only field, so it alone decides
      /// equality and hashing. The constructor does not check it, so a null grid is stored as
      /// given.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly MudDataGrid<T> item;
      # region cased values

      /// <summary>
      /// Factory for the only case. It builds a new wrapper on every call, so two calls with one
      /// grid return distinct objects that still compare equal through Equals.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      public static AnalysisSource<T> NewDatGrid(MudDataGrid<T> item)
      {
         return new AnalysisSource<T>(item);
      }

   # endregion
      #endregion

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields
                       | DynamicallyAccessedMemberTypes.NonPublicFields
                       | DynamicallyAccessedMemberTypes.PublicProperties
                       | DynamicallyAccessedMemberTypes.NonPublicProperties,
                         typeof(AnalysisSource<>))]
      [DebuggerNonUserCode]
      internal AnalysisSource(MudDataGrid<T> item)
      {
         this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public MudDataGrid<T> Item { [DebuggerNonUserCode] get {
                                                             return item;
                                                          } }

      /// <summary>
      /// Always 0, because the union has just one case.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag { [DebuggerNonUserCode] get {
                                             return 0;
                                          } }

      /// <summary>
      /// Feeds the class's DebuggerDisplay attribute with the same %A structured formatting that
      /// ToString uses.
      /// </summary>
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisSource<T>, string>, Unit, string
                           , string, string>("%+0.8A"
                                            )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Produces text through FSharp.Core's %A structured formatting of this union value.
      /// </summary>
      public override string ToString()
      {
         return ExtraTopLevelOperators.PrintFormatToString(
          new PrintfFormat<FSharpFunc<AnalysisSource<T>, string>, Unit, string
                           , string, AnalysisSource<T>>("%+A"
                                                       )
                                                          )
          .Invoke(this);
      }

      /// <summary>
      /// Adds the grid's hash to an accumulator that starts at 0. Both shift terms are then 0, so
      /// the result is the grid's hash plus -1640531527, with unchecked wraparound. For example, a
      /// grid hash of 10 gives -1640531517. The comparer is passed down to hash the grid.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         if(this is var _)
         {
            var num = 0;
            AnalysisSource<T> analysisSource = this;
            num = 0;
            num = -1640531527 + (LanguagePrimitives
                                  .HashCompare
                                  .GenericHashWithComparerIntrinsic
                                   (comp, analysisSource.item) +
                                 ((num << 6) + (num >> 2)));
            return num;
         }

         return 0;
      }

      /// <summary>
      /// Passes F#'s generic equality comparer, so this matches the structural overload.
      /// </summary>
      public sealed override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares the two wrapped grids through the supplied comparer. A null argument gives false.
      /// </summary>
      public bool Equals(AnalysisSource<T> obj, IEqualityComparer comp)
      {
         if(this is var _)
         {
            if(obj is not null)
            {
               AnalysisSource<T> analysisSource = this;
               AnalysisSource<T> obj1 = obj;
               return LanguagePrimitives.HashCompare
                                        .GenericEqualityWithComparerIntrinsic
                                         (comp, analysisSource.item
                                        , obj1.item);
            }

            return false;
         }

         return obj is null;

      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
         return obj is AnalysisSource<T> y
                 && Equals(y, comp);
      }

      /// <summary>
      /// Compares the grids with GenericEqualityERIntrinsic. For a grid object this defers to the
      /// grid's own Equals, so one grid wrapped twice counts as equal.
      /// </summary>
      public bool Equals(AnalysisSource<T> obj)
      {
         if(this is var _)
         {
            if(obj is not null)
            {
               AnalysisSource<T> analysisSource = this;
               AnalysisSource<T> obj1 = obj;
               return LanguagePrimitives.HashCompare
                                        .GenericEqualityERIntrinsic
                                         (analysisSource.item, obj1.item);
            }

            return false;
         }

         return obj is null;

      }

      /// <summary>
      /// Accepts only AnalysisSource&lt;T&gt; with the same T. A wrapper with a different type
      /// argument is a different type, so the result is false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
         return obj is AnalysisSource<T> y
                 && Equals(y);
      }

   }
}
