using System;
using Microsoft.FSharp.Core;

namespace StateMachines
{
    static partial class OptionConversions
    {
        /// A null Nullable&lt;short&gt; is None, a value is Some.
        internal static FSharpOption<short> OfNullableShort(Nullable<short> x)
            => x.HasValue ? FSharpOption<short>.Some(x.Value) : null;
    }
}
