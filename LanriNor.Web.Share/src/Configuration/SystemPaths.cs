/*
 * Exposes a fixed set of folder and file path strings, plus a list of path segment names, as
 * static read-only properties on SystemPaths. Each property forwards to a static readonly field of
 * the same meaning on Configuration.Folders, so callers never hold the fields directly. Two
 * function objects, SegmentFilter and SegmentFormatter, are also kept here as shared single
 * instances. SegmentFilter tests a string, and SegmentFormatter turns an index and segment name
 * into a short lowercase piece that depends on PathSegments.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;


[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class SystemPaths
{
    /// <summary>
    /// Each property here re-reads its backing field on every access, so any value Folders holds is
    /// returned as is, including null.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String appRootFolder => global::Configuration.Folders.AppRoot;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::System.String InternalFolder => global::Configuration.Folders.InternalFolderPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String publicFolder => global::Configuration.Folders.PublicFolderPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::System.String DataFolder => global::Configuration.Folders.DataFolderPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String externalLogoFile => global::Configuration.Folders.ExternalLogoPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String tempReportFolder => global::Configuration.Folders.TempReportPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String cacheFolder => global::Configuration.Folders.CachePath;

    /// <summary>
    /// Returns the value held by Folders.PostfixByVersion.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String postfixByVersionAndAppRootFolder => global::Configuration.Folders.PostfixByVersion;

    /// <summary>
    /// Returns the array stored in the field, not a copy, so a caller that changes an element
    /// changes what SegmentFormatter sees on later calls.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::System.String[] PathSegments => global::Configuration.Folders.SegmentNames;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String logFolder => global::Configuration.Folders.LogPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String starterLogFile => global::Configuration.Folders.StarterLogPath;

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::System.String serverLogFile => global::Configuration.Folders.ServerLogPath;

    /// <summary>
    /// A one-argument F# function from string to bool that accepts a segment only when it has
    /// content and is not just a colon.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SegmentFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::System.Boolean>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SegmentFilter() : base()
        {
        }

        public override global::System.Boolean Invoke(global::System.String x)
        {
            // Null and "" fall through to return false, ":" gives false by ordinal comparison, and
            // anything else, such as "C:" or "data", gives true.
            if (global::System.String.IsNullOrEmpty(x)) { } else { return !global::System.String.Equals(x, ":"); };
            return false;
        }

        /// <summary>
        /// One shared, stateless instance serves all callers.
        /// </summary>
        internal static readonly global::SystemPaths.SegmentFilter Instance = new global::SystemPaths.SegmentFilter();
    }

    /// <summary>
    /// A two-argument F# function that takes a position and a segment name and returns a short
    /// lowercase string for that position.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SegmentFormatter : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::System.Int32, global::System.String, global::System.String>
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SegmentFormatter() : base()
        {
        }

        public override global::System.String Invoke(global::System.Int32 i, global::System.String x)
        {
            // Only the index equal to the last position of PathSegments gets the full lowercased
            // name with a leading dash. For example, with three segments, i = 2 and "Web" give
            // "-web", while i = 0 and "Share" give "s". If PathSegments is empty, the last index
            // is -1, so no index passed in can take this branch.
            if (global::SystemPaths.PathSegments.Length - 1 == i) { return new global::System.String('-', 1) + x.ToLower(); };
            // Every other index keeps just the first character, lowercased. An empty x throws
            // here, because x[0] is out of range.
            return global::System.Char.ToLower(x[0]).ToString();
        }

        /// <summary>
        /// A single stateless instance is reused, so each call reads PathSegments afresh.
        /// </summary>
        internal static readonly global::SystemPaths.SegmentFormatter Instance = new global::SystemPaths.SegmentFormatter();
    }
}

namespace Configuration
{
    internal static partial class Folders
    {
        /// <summary>
        /// The backing values behind SystemPaths' properties are readonly statics, which means they
        /// can only be assigned during type initialization. They are hidden from the debugger view.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String AppRoot;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String InternalFolderPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String PublicFolderPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String DataFolderPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String ExternalLogoPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String TempReportPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String CachePath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String PostfixByVersion;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String[] SegmentNames;

        /// <summary>
        /// This is the only field in Folders that is not readonly, so it is the only one here that
        /// can change after type initialization.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitState;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String LogPath;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String StarterLogPath;

        /// <summary>
        /// Returns the value held by Folders.ServerLogPath, read through SystemPaths.serverLogFile.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.String ServerLogPath;
    }
}
