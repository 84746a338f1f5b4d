/*
 * Computes the next revision number from an optional current one.
 */
namespace StateMachines {
    internal static class VersionHelpers {
        /// <summary>
        /// None arrives as null and counts as zero, so it yields 1.
        /// </summary>
        internal static short NextRevision(Microsoft.FSharp.Core.FSharpOption<short> revision) { return (short)((revision is not null ? revision.Value : (short)0)+(short)1); }
    }
}
