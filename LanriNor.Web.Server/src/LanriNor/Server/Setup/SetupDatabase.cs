/*
 * Supplies a default dashboard configuration as JSON text and a shared F# predicate that tests
 * whether a string starts with "WW_".
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Setup
{
    public static class SetupDatabase
    {
        internal static string defaultDashboardConfig
        {
            [DebuggerNonUserCode]
            get
            {
                // The JSON sets PageMode to true. The surrounding line breaks and spaces are part
                // of the returned string.
                return "\r\n    { \"PageMode\": true }\r\n    ";
            }
        }

        [Serializable]
        internal sealed class WwPrefixPredicate : FSharpFunc<string, bool>
        {
            [DebuggerNonUserCode]
            internal WwPrefixPredicate()
            {
            }

            public override bool Invoke(string x)
            {
                // A null x throws NullReferenceException. With a string argument, StartsWith
                // compares using the current culture.
                return x.StartsWith("WW_");
            }

            /// <summary>
            /// A single shared instance lets callers pass this predicate as an F# function without
            /// creating new objects.
            /// </summary>
            internal static readonly WwPrefixPredicate Instance = new WwPrefixPredicate();
        }
    }
}
