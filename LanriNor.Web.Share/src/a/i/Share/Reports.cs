/*
 * Holds a formatter and a writer function for system reports and another pair for user reports,
 * all built once by the static constructor when the type is first used.
 */
namespace a.i.Share;

internal static class Reports
{
    /// <summary>
    /// Set once in the static constructor to a shared FSharpFunc instance taken from
    /// LanriNor.Share.Reports.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpFunc<string, string> SystemReportWriter;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpFunc<string, string> SystemReportFormatter;
    /// <summary>
    /// The static constructor does not assign this field and it is not readonly, so it starts at 0
    /// and can change after initialization.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int ReportCount;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpFunc<string, string> UserReportWriter;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Microsoft.FSharp.Core.FSharpFunc<string, string> UserReportFormatter;

    static Reports()
    {
        // The "%s" format is parsed once here. The resulting function puts the prefix in front of
        // its argument, so "q1" becomes "SystemReport:q1".
        Reports.SystemReportFormatter = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>("SystemReport:%s"));
        Reports.SystemReportWriter = global::LanriNor.Share.Reports.SystemReportPathFunc.Instance;
        // Built the same way with the user prefix, so "q1" becomes "UserReport:q1".
        Reports.UserReportFormatter = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, string>, Microsoft.FSharp.Core.Unit, string, string, string>("UserReport:%s"));
        Reports.UserReportWriter = global::LanriNor.Share.Reports.UserReportPathFunc.Instance;
    }
}
