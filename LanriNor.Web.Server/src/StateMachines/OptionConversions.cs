/*
 * Wraps short-to-int option conversions as F# function objects and tests whether a converted value
 * is 0 or 1. ShortToIntOptionFunc maps a nullable short to an int option by passing
 * OfNullableShort's result to WidenOption. ValidFlagPredicate runs whatever mapping it was built
 * with and hands the result to IsZeroOrOne.
 */
using System;

using Microsoft.FSharp.Core;

#nullable disable
namespace StateMachines
{
    static partial class OptionConversions
    {
        internal static FSharpOption<int> WidenOption(FSharpOption<short> option)
        {
            // F# represents None as null, so a null input comes back as None (null); for example,
            // Some 5s becomes Some 5.
            if (option != null)
            {
                FSharpOption<short> some = option;
                short x = some.Value;
                return FSharpOption<int>.Some((int)(x));
            }
            return (FSharpOption<int>)(null);
        }

        /// <summary>
        /// Only Some 0 and Some 1 give true; None and every other value give false.
        /// </summary>
        internal static bool IsZeroOrOne(FSharpOption<int> _arg1)
        {
            if (_arg1 != null)
            {
                FSharpOption<int> some = _arg1;
                switch (some.Value)
                {
                    case 0:
                        return true;

                    case 1:
                        return true;

                    default:
                        return false;
                }
            }
            return false;
        }

        [Serializable]
        internal sealed class ShortToIntOptionFunc : FSharpFunc<Nullable<short>, FSharpOption<int>>
        {

            [System.Diagnostics.DebuggerNonUserCode]
            internal ShortToIntOptionFunc()
            {
            }

            public override FSharpOption<int> Invoke(Nullable<short> x)
            {
                return OptionConversions.WidenOption(OptionConversions.OfNullableShort(x));
            }

            /// <summary>
            /// The class has no fields, so one shared instance serves every caller.
            /// </summary>
            internal static readonly ShortToIntOptionFunc Instance
              = new ShortToIntOptionFunc();
        }

        [Serializable]
        internal sealed class ValidFlagPredicate : FSharpFunc<Nullable<short>, bool>
        {

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Nullable<short>, FSharpOption<int>> func1;

            [System.Diagnostics.DebuggerNonUserCode]
            internal ValidFlagPredicate(FSharpFunc<Nullable<short>, FSharpOption<int>> func1)
            {
                // func1 is stored without a null check, so a null mapping throws when Invoke calls
                // it.
                this.func1 = func1;
            }

            public override bool Invoke(Nullable<short> x)
            {
                return OptionConversions.IsZeroOrOne(func1.Invoke(x));
            }
        }
    }
}
