/*
 * Computes hash codes for Place and ToolDuplo records, plus five string-to-string function
 * wrappers. Each hash starts an accumulator at zero and folds in one field at a time. Every step
 * adds the field's hash, the accumulator shifted left by 6 and the accumulator shifted right by 2,
 * and a fixed constant. Nullable fields are hashed through the comparer-aware generic hash. String
 * fields use their own GetHashCode, with null counting as 0. Plain int fields are added as they
 * are. The order fields are folded in decides the result, so reordering them changes every hash
 * produced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace ToolDuploColumns {
  internal static class HashCombiners {
    /// <summary>
    /// Folds in defDuploNr, defTool, dim3, dim2, dim1, placeName and placeNumber, in that order.
    /// The first step, with the accumulator at 0, leaves just the field's hash plus the constant.
    /// </summary>
    internal static int HashPlace (IEqualityComparer comp, LanriNor.Client.Process.ToolDuplo.Place @this, Microsoft.FSharp.Core.Unit unitVar) {
      var num = 0;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.defDuploNrValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.defToolValue) + ((num << 6) + (num >> 2)) + -1640531527;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.dim3Value) + ((num << 6) + (num >> 2)) + -1640531527;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.dim2Value) + ((num << 6) + (num >> 2)) + -1640531527;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.dim1Value) + ((num << 6) + (num >> 2)) + -1640531527;
      // The mixed accumulator is taken before the string is read, so a null placeName adds 0
      // instead of calling GetHashCode on null.
      var mixed = (num << 6) + (num >> 2);
      var value = @this.placeName;
      int num2;
      if (value == null) {
        num2 = 0;
      } else {
        num2 = value.GetHashCode();
      }
      num = mixed + num2 + -1640531527;
      // placeNumber is a plain int, so its value goes straight into the last step.
      num = @this.placeNumber + ((num << 6) + (num >> 2)) + -1640531527;
      return num;
    }
    
    /// <summary>
    /// Folds in toolNrNavigation, uniqueText, how, toolLife, duploNr, toolNr and id, in that order;
    /// toolNrNavigation hashes itself with the same comparer.
    /// </summary>
    internal static int HashToolDuplo (IEqualityComparer comp, LanriNor.Client.Process.ToolDuplo.ToolDuplo @this, Microsoft.FSharp.Core.Unit unitVar) {
      var num = 0;
      num = @this.toolNrNavigation.GetHashCode(comp) + ((num << 6) + (num >> 2)) + -1640531527;
      var mixed = (num << 6) + (num >> 2);
      var value = @this.uniqueText;
      int num2;
      if (value == null) {
        num2 = 0;
      } else {
        num2 = value.GetHashCode();
      }
      num = mixed + num2 + -1640531527;
      // The same null-as-0 pattern as uniqueText is used for how, reusing the value variable.
      var mixed2 = (num << 6) + (num >> 2);
      value = @this.how;
      int num3;
      if (value == null) {
        num3 = 0;
      } else {
        num3 = value.GetHashCode();
      }
      num = mixed2 + num3 + -1640531527;
      // toolLife is a nullable double, so it goes through the generic comparer-aware hash rather
      // than being added directly.
      num = GenericHashWithComparerIntrinsic<Nullable<double>>(comp, @this.toolLife) + ((num << 6) + (num >> 2)) + -1640531527;
      num = @this.duploNr + ((num << 6) + (num >> 2)) + -1640531527;
      num = GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.toolNr) + ((num << 6) + (num >> 2)) + -1640531527;
      num = @this.id + ((num << 6) + (num >> 2)) + -1640531527;
      return num;
    }
  
    [System.Serializable]
    internal sealed class StringPipeStepOne : FSharpFunc<string, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringPipeStepOne(FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      
      public override string Invoke (string input) {
        return this.Inner.Invoke(input);
      }
    }
    
    [System.Serializable]
    internal sealed class StringPipeStepTwo : FSharpFunc<string, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringPipeStepTwo(FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      
      public override string Invoke (string input) {
        return this.Inner.Invoke(input);
      }
    }
    
    [System.Serializable]
    internal sealed class StringPipeStepThree : FSharpFunc<string, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringPipeStepThree(FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      
      public override string Invoke (string input) {
        return this.Inner.Invoke(input);
      }
    }
    
    [System.Serializable]
    internal sealed class StringPipeStepFour : FSharpFunc<string, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringPipeStepFour(FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      
      public override string Invoke (string input) {
        return this.Inner.Invoke(input);
      }
    }
    
    [System.Serializable]
    internal sealed class StringPipeStepFive : FSharpFunc<string, string> {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringPipeStepFive(FSharpFunc<string, string> inner) {
        this.Inner = inner;
      }
      
      public override string Invoke (string input) {
        return this.Inner.Invoke(input);
      }
    }
  }
}
