/*
 * Controls the self-hosted server's Windows autostart entry and its running process, and registers
 * a URL reservation with http.sys through netsh. Every operation returns an F# Result of unit or
 * an error message, and caught exceptions become Error with their message. startServer checks that
 * the server executable exists, then applies the autostart flag through ApplyAutoStart. stopServer
 * removes the entry first and only then kills the running process, so a registry failure leaves
 * the process alone. SelfHostConfig is a one-field record holding the autostart choice, with value
 * equality and ordering.
 */
namespace LanriNor.Server.StarterUtils {
    using Comparers;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Runtime.CompilerServices;
    using LanriNor.Server;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Quotations;
    using Microsoft.Win32;
    using Serilog;
    
    
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class SelfHostUtils {

        /// <summary>
        /// On Windows, writes or removes the value named ServerUtils.autoStartRegKey under the
        /// machine-wide Run key; other platforms get Ok with no change. A refused registry write
        /// surfaces as Error carrying the exception message.
        /// </summary>
        public static FSharpResult<Unit, string> setAutoStart(bool isAutoRun) {
            // The Run key is Windows' own; elsewhere the self-hosted server has no autostart entry.
            if (!OperatingSystem.IsWindows()) return FSharpResult<Unit, string>.NewOk(null);
            // Opens the Run key for writing, creating it when OpenSubKey returns null, and the
            // using block disposes the handle on every return path. Exceptions thrown while
            // opening occur outside the try below and reach the caller, where startServer and
            // stopServer each have their own handler.
            using (RegistryKey k = (Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true) ?? Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))) {
                try {
                    if (isAutoRun) {
                        Common.logInfo("Enable auto start for selfhost");
                        // The server path is quoted so a path containing spaces stays one command;
                        // for a path P the stored value is "P" --showwindow=false.
                        k.SetValue(ServerUtils.autoStartRegKey, System.String.Format(@"""{0}"" --showwindow=false", ServerUtils.serverPath));
                    }
                    else {
                        Common.logInfo("Disable auto start for selfhost");
                        // Passing false turns deleting an absent value into a no-op, so disabling
                        // autostart twice still returns Ok.
                        k.DeleteValue(ServerUtils.autoStartRegKey, false);
                    }
                    return FSharpResult<Unit, string>.NewOk(null);
                }
                catch (Exception error) {
                    return FSharpResult<Unit, string>.NewError(error.Message);
                }
            }
        }

        /// <summary>
        /// Propagates setAutoStart's error message unchanged; on success it hands the unit value to
        /// xd and returns xd's result. The unit parameter is never read.
        /// </summary>
        internal static FSharpResult<Unit, string> ApplyAutoStart(bool autoStart, Unit _arg1) {
            FSharpResult<Unit, string> matchValue_1 = setAutoStart(autoStart);
            if (matchValue_1.IsError) {
                return FSharpResult<Unit, string>.NewError(matchValue_1.ErrorValue);
            }
            else {
                return SelfHostUtils.xd(matchValue_1.ResultValue);
            }
        }

        /// <summary>
        /// Returns Error "Cannot find &lt;path&gt;" when nothing exists at ServerUtils.serverPath,
        /// without touching the registry; otherwise it applies the autostart flag via
        /// ApplyAutoStart. Any exception along the way, including registry access errors, becomes
        /// Error with its message.
        /// </summary>
        public static FSharpResult<Unit, string> startServer(bool autoStart) {
            try {
                FSharpResult<Unit, string> matchValue;
                Common.logInfo("Try to run: " + ServerUtils.serverPath);
                matchValue = ((File.Exists(ServerUtils.serverPath)) ? FSharpResult<Unit, string>.NewOk(null) : FSharpResult<Unit, string>.NewError(String.Format("Cannot find {0}", ServerUtils.serverPath)));
                if (matchValue.IsError) {
                    return FSharpResult<Unit, string>.NewError(matchValue.ErrorValue);
                }
                else {
                    return SelfHostUtils.ApplyAutoStart(autoStart, matchValue.ResultValue);
                }
            }
            catch (Exception error) {
                return FSharpResult<Unit, string>.NewError(error.Message);
            }
        }

        /// <summary>
        /// A lookup error is passed through, a found process is killed, and finding no process
        /// counts as success, so stopping a server that is not running returns Ok.
        /// </summary>
        internal static FSharpResult<Unit, string> StopServerProcess(Unit _arg1) {
            FSharpResult<FSharpOption<Process>, string> matchValue = ServerUtils.getServerProcess();
            FSharpResult<Unit, string> matchValue_1;
            if (matchValue.IsError) {
                matchValue_1 = FSharpResult<Unit, string>.NewError(matchValue.ErrorValue);
            }
            else {
                // An F# None option is represented as null, so a non-null value means a process
                // was found.
                if (matchValue.ResultValue != null) {
                    Process v = matchValue.ResultValue.Value;
                    // Exceptions from Kill are not caught here; stopServer's handler turns them
                    // into Error.
                    v.Kill();
                    matchValue_1 = FSharpResult<Unit, string>.NewOk(null);
                }
                else {
                    matchValue_1 = FSharpResult<Unit, string>.NewOk(null);
                }
            }
            FSharpResult<Unit, string> matchValue_2 = matchValue_1;
            if (matchValue_2.IsError) {
                return FSharpResult<Unit, string>.NewError(matchValue_2.ErrorValue);
            }
            else {
                return FSharpResult<Unit, string>.NewOk(null);
            }
        }

        /// <summary>
        /// Autostart is switched off before the process is killed; if that registry update fails,
        /// its error is returned and no kill is attempted.
        /// </summary>
        public static FSharpResult<Unit, string> stopServer() {
            try {
                FSharpResult<Unit, string> matchValue = setAutoStart(false);
                if (matchValue.IsError) {
                    return FSharpResult<Unit, string>.NewError(matchValue.ErrorValue);
                }
                else {
                    return SelfHostUtils.StopServerProcess(matchValue.ResultValue);
                }
            }
            catch (Exception error) {
                return FSharpResult<Unit, string>.NewError(error.Message);
            }
        }

        /// <summary>
        /// Runs netsh http add urlacl to reserve url for the current user name. It returns Error
        /// only when the URL contains a quote or when starting or waiting on netsh throws.
        /// </summary>
        public static FSharpResult<Unit, string> setUrlForHttpSys(string url) {
            try {
                Common.logInfo("Set url for http.sys");
                // The URL is placed inside double quotes on the netsh command line, so an embedded
                // quote would end the argument early. A null url passes this check, and
                // String.Format renders it as an empty string.
                if (url != null && url.IndexOf('"') >= 0) {
                    return FSharpResult<Unit, string>.NewError("Invalid url");
                }
                Process p = new Process();
                // Shell execution with a hidden window keeps netsh from showing a console to the
                // user.
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.FileName = "netsh";
                p.StartInfo.Arguments = String.Format("http add urlacl url=\"{0}\" user=\"{1}\"", url, Environment.UserName);
                bool started = p.Start();
                // Blocks until netsh finishes, so the reservation attempt is complete before Ok is
                // returned.
                p.WaitForExit();
                return FSharpResult<Unit, string>.NewOk(null);
            }
            catch (Exception error) {
                return FSharpResult<Unit, string>.NewError(error.Message);
            }
        }

        /// <summary>
        /// An immutable record with a single AutoStart flag. Equality, hashing and ordering all
        /// depend only on that flag, and ToString prints it in F# %+A record format.
        /// </summary>
        [Serializable()]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class SelfHostConfig : global::System.IEquatable<SelfHostConfig>, global::System.Collections.IStructuralEquatable, global::System.IComparable<SelfHostConfig>, global::System.IComparable, global::System.Collections.IStructuralComparable {
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool autoStartValue;
            
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public bool AutoStart {
                [DebuggerNonUserCode()]
                get {
                    return this.autoStartValue;
                }
            }
            
            [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SelfHostConfig))]
            public SelfHostConfig(bool autoStart) {
                this.autoStartValue = autoStart;
            }
            
            public override string ToString() {
                return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SelfHostConfig,string>, Unit, string, string, SelfHostConfig>("%+A")).Invoke(this);
            }
            
            /// <summary>
            /// False orders before true: Convert.ToInt32 maps the flags to 0 and 1, so true against
            /// false gives 1 - 0 = 1, false against true gives -1, and equal flags give 0. A null
            /// argument sorts first.
            /// </summary>
            public int CompareTo(SelfHostConfig obj) {
                if ((this == null)) {
                    if ((obj == null)) {
                        return 0;
                    }
                    else {
                        return -1;
                    }
                }
                else {
                    if ((obj == null)) {
                        return 1;
                    }
                    else {
                        IComparer c0 = LanguagePrimitives.GenericComparer;
                        bool v_this = this.autoStartValue;
                        bool v_obj = obj.autoStartValue;
                        return (System.Convert.ToInt32(v_this) - System.Convert.ToInt32(v_obj));
                    }
                }
            }
            
            public int CompareTo(object obj) {
                return this.CompareTo(((SelfHostConfig)obj));
            }
            
            /// <summary>
            /// Casting obj throws InvalidCastException for a non-null argument of another type;
            /// otherwise ordering matches CompareTo(SelfHostConfig).
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                SelfHostConfig v = ((SelfHostConfig)obj);
                if ((this == null)) {
                    if ((v == null)) {
                        return 0;
                    }
                    else {
                        return -1;
                    }
                }
                else {
                    if ((v == null)) {
                        return 1;
                    }
                    else {
                        bool v_this = this.autoStartValue;
                        bool v_obj = v.autoStartValue;
                        return (System.Convert.ToInt32(v_this) - System.Convert.ToInt32(v_obj));
                    }
                }
            }
            
            public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
                if ((this == null)) {
                    return 0;
                }
                else {
                    int z = 0;
                    // With z starting at 0 the shift terms vanish, leaving -1640531527 plus 0 or
                    // 1: -1640531527 for false and -1640531526 for true. Equal configs therefore
                    // share a hash.
                    z = (-1640531527 + (System.Convert.ToInt32(this.autoStartValue) + ((z << 6) + (z >> 2))));
                    return z;
                }
            }
            
            [DebuggerNonUserCode()]
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            public bool Equals(SelfHostConfig obj, global::System.Collections.IEqualityComparer comp) {
                if ((this == null)) {
                    return (obj == null);
                }
                else {
                    if ((obj == null)) {
                        return false;
                    }
                    else {
                        return (this.autoStartValue == obj.autoStartValue);
                    }
                }
            }
            
            /// <summary>
            /// Returns false for null or for any object that is not a SelfHostConfig, instead of
            /// throwing.
            /// </summary>
            public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
                SelfHostConfig v_this = this;
                SelfHostConfig v = (obj as SelfHostConfig);
                return (v != null) && v_this.Equals(v, comp);
            }
            
            /// <summary>
            /// The default configuration enables autostart.
            /// </summary>
            public static SelfHostConfig CreateDefault() {
                return new SelfHostConfig(true);
            }
            
            public bool Equals(SelfHostConfig obj) {
                if ((this == null)) {
                    return (obj == null);
                }
                else {
                    if ((obj == null)) {
                        return false;
                    }
                    else {
                        return (this.autoStartValue == obj.autoStartValue);
                    }
                }
            }
            
            [DebuggerNonUserCode()]
            public sealed override bool Equals(object obj) {
                SelfHostConfig v = (obj as SelfHostConfig);
                return (v != null) && this.Equals(v);
            }
        }
    }
}
