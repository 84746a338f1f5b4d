/*
 * Resolves the install, server and per-user data paths once, when the type is initialized, and
 * offers helpers the starter uses around the server process. These helpers read file versions,
 * pick a local IPv4 address, find and read the server log, register a COM library through
 * regsvr32, and send init and health requests over HTTP. Most failures come back as F# Result or
 * Option values instead of exceptions, so callers branch on IsOk. The static properties in this
 * file are set in declaration order, so serverPath and version rely on serverDir and installDir
 * already being assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Win32;
using Serilog;

namespace LanriNor.Server.StarterUtils
{
    public static partial class ServerUtils
    {
        public static string installDir { get; } = Common.Assembly.getInstallDir();
        public static string binFolder { get; } = Path.GetDirectoryName(installDir);
        public static string serverDir { get; } = Common.Assembly.getServerDir();
        /// <summary>
        /// On Windows the server executable name gets ".exe" appended; on other systems the bare
        /// name is used.
        /// </summary>
        public static string serverPath { get; } = Path.Combine(serverDir, SYS.serverDllName + (OperatingSystem.IsWindows() ? ".exe" : ""));
        /// <summary>
        /// Settings, user data and mde-editors folders all sit under this per-user root in local
        /// application data.
        /// </summary>
        internal static string DataRootDir { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LanriNor");
        public static string settingsFile { get; } = Path.Combine(DataRootDir, "starter-settings.json");
        public static string userDataDir { get; } = Path.Combine(DataRootDir, "UserData");
        public static string mdeDir { get; } = Path.Combine(DataRootDir, "mde-editors");

        public static string autoStartRegKey { get; } = @"Software\LanriNor\Starter";

        /// <summary>
        /// Computed during type initialization; if the starter dll is absent, GetVersionInfo throws
        /// and the whole type fails to initialize.
        /// </summary>
        public static string version { get; } = GetServerVersion();

        private static string GetServerVersion()
        {
            var path = Path.Combine(installDir, "LanriNor.Web.Starter.dll");
            var metaData = FileVersionInfo.GetVersionInfo(path);
            return metaData.FileVersion;
        }

        /// <summary>
        /// Reads the WTInstallDir value from the current user's registry key and returns the file
        /// version of LanriNor.exe there. A missing key or value throws and is logged, and the
        /// returned null is None in F#.
        /// </summary>
        public static FSharpOption<string> getActiveLanriNorVersion()
        {
            try
            {
                var target = Registry.CurrentUser.OpenSubKey(@"Software\LanriNor\LanriNor");
                var installDir = target.GetValue("WTInstallDir").ToString();
                var path = Path.Combine(new[] { installDir, "LanriNor.exe" });
                var metaData = FileVersionInfo.GetVersionInfo(path);
                return FSharpOption<string>.Some(metaData.FileVersion);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Get LanriNor version failed");
                return null;
            }
        }

        /// <summary>
        /// Takes the first interface in enumeration order that has a gateway and is Wi-Fi or
        /// Ethernet, then returns its first IPv4 unicast address. Interfaces failing either test
        /// map to null and are skipped.
        /// </summary>
        public static FSharpResult<string, string> getLocalIP()
        {
            try
            {
                var interfaces = NetworkInterface.GetAllNetworkInterfaces();
                var activeInterface = interfaces
                    .Select(inter =>
                    {
                        var gateway = inter.GetIPProperties().GatewayAddresses.FirstOrDefault();
                        if (gateway == null)
                            return null;
                        switch (inter.NetworkInterfaceType)
                        {
                            case NetworkInterfaceType.Wireless80211:
                            case NetworkInterfaceType.Ethernet:
                                return inter.GetIPProperties().UnicastAddresses
                                    .Where(ip => ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                    .Select(ip => ip.Address.ToString())
                                    .FirstOrDefault();
                            default:
                                return null;
                        }
                    })
                    .FirstOrDefault(ip => ip != null);

                if (activeInterface == null)
                    return FSharpResult<string, string>.NewError("Not found any ip");
                return FSharpResult<string, string>.NewOk(activeInterface);
            }
            catch (Exception ex)
            {
                return FSharpResult<string, string>.NewError(ex.Message);
            }
        }

        public static FSharpResult<string, string> getLogFile()
        {
            try
            {
                var configFile = $"{serverDir}/NLog.config";
                // The match Value holds the whole attribute text, not just the captured group.
                var logFile =
                    Regex.Match(File.ReadAllText(configFile), "fileName=\"([^\"])+\"").Value;
                // Drops the 10-character prefix fileName=" and the closing quote, so
                // fileName="logs/app.log" gives logs/app.log. With no match, Value is empty and
                // Substring throws, which becomes an Error.
                return FSharpResult<string, string>.NewOk(logFile.Substring(10, logFile.Length - 11));
            }
            catch (Exception ex)
            {
                return FSharpResult<string, string>.NewError(ex.Message);
            }
        }

        /// <summary>
        /// Returns the log lines reversed, so the newest line comes first. An error from getLogFile
        /// is passed through as the same message.
        /// </summary>
        public static FSharpResult<IEnumerable<string>, string> getProcessingLog()
        {
            try
            {
                var logFile = getLogFile();
                var logs = logFile.IsOk
                    ? FSharpResult<string[], string>.NewOk(File.ReadAllLines(logFile.ResultValue, Encoding.UTF8))
                    : FSharpResult<string[], string>.NewError(logFile.ErrorValue);
                return logs.IsOk
                    ? FSharpResult<IEnumerable<string>, string>.NewOk(Enumerable.Reverse(logs.ResultValue))
                    : FSharpResult<IEnumerable<string>, string>.NewError(logs.ErrorValue);
            }
            catch (Exception ex)
            {
                return FSharpResult<IEnumerable<string>, string>.NewError(ex.Message);
            }
        }

        public static FSharpResult<Unit, Exception> registerWTLib(bool flag)
        {
            try
            {
                // /s runs silently and /u unregisters, so flag true registers WTComp.dll and false
                // removes it.
                var args = flag ? "/s WTComp.dll" : "/s /u WTComp.dll";
                // Blocks until regsvr32 exits; its exit code is not read, so Ok only means the
                // process ran to completion.
                Process.Start("regsvr32", args).WaitForExit();
                return FSharpResult<Unit, Exception>.NewOk(null);
            }
            catch (Exception ex)
            {
                return FSharpResult<Unit, Exception>.NewError(ex);
            }
        }

        public static async Task<FSharpResult<Unit, string>> initSystemServer(string host, string securityKey)
        {
            host = host.Replace("*", "localhost");
            Common.logInfo($"Send request to init server: {host}");
            var url = $"{host}/api/system/SystemInit";
            // Builds a PUT that carries the security key in a SystemInit header and times out
            // after 5 seconds.
            var request = FsHttp.Dsl.Config.timeoutInSeconds(5.0,
                FsHttp.Dsl.Header.header("SystemInit", securityKey, FsHttp.Dsl.Http.put(url)));
            try
            {
                // The null arguments are None for task options and cancellation token, so defaults
                // apply.
                var response = await FSharpAsync.StartAsTask(FsHttp.Request.sendAsync(request), null, null);
                return toInitResult(response);
            }
            catch (Exception err)
            {
                return FSharpResult<Unit, string>.NewError(err.Message);
            }
        }

        public static async Task<FSharpResult<Unit, string>> checkSystemInitStatus(string host)
        {
            host = host.Replace("*", "localhost");
            Common.logInfo($"Send request to check server status: {host}");
            var url = $"{host}/healthz";
            // A plain GET to the health endpoint with a shorter, 3 second timeout.
            var request = FsHttp.Dsl.Config.timeoutInSeconds(3.0, FsHttp.Dsl.Http.get(url));
            try
            {
                var response = await FSharpAsync.StartAsTask(FsHttp.Request.sendAsync(request), null, null);
                return toStatusResult(response);
            }
            catch (Exception err)
            {
                return FSharpResult<Unit, string>.NewError(err.Message);
            }
        }

        /// <summary>
        /// Matches processes whose main module path contains the install directory. Reading
        /// MainModule can throw for processes the current user cannot inspect.
        /// </summary>
        internal static class ServerProcessMatcher
        {
            internal static bool Invoke(Process x)
            {
                return x.MainModule != null && x.MainModule.FileName.Contains(installDir);
            }
        }
    }
}
