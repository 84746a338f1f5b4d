using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Configuration
{
    /// <summary>
    /// The values of the path module, set once when Folders is first read. Program files sit under
    /// the folder the app runs from (AppRoot, its wwwroot is the public folder); data, logs and the
    /// cache sit in an application data folder named after the version and the app root, so two
    /// installations do not share them.
    /// </summary>
    internal static partial class Folders
    {
        static Folders()
        {
            AppRoot = AppContext.BaseDirectory;
            PublicFolderPath = Path.Combine(AppRoot, "wwwroot");
            ExternalLogoPath = Path.Combine(PublicFolderPath, SYS.ExternalLogoFileName);
            TempReportPath = Path.Combine(PublicFolderPath, SYS.TempReportSegment);
            // The app root's segments without empty ones and drive marks; SegmentFormatter keeps the
            // first letter of each and the whole last one, e.g. /opt/lanrinor/Web -> "ol-web".
            SegmentNames = ArrayModule.Filter<string>(global::SystemPaths.SegmentFilter.Instance,
                AppRoot.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }));
            PostfixByVersion = string.Format("{0}.{1}_", SYS.MajorVersion, SYS.MinorVersion)
                + string.Concat(ArrayModule.MapIndexed<string, string>(global::SystemPaths.SegmentFormatter.Instance, SegmentNames));
            // Windows keeps machine-wide data under ProgramData; elsewhere the user's data folder is
            // the writable one.
            string dataRoot = Environment.GetFolderPath(OperatingSystem.IsWindows()
                ? Environment.SpecialFolder.CommonApplicationData
                : Environment.SpecialFolder.LocalApplicationData);
            DataFolderPath = Path.Combine(dataRoot, SYS.Product, PostfixByVersion);
            InternalFolderPath = Path.Combine(DataFolderPath, "internal");
            CachePath = Path.Combine(InternalFolderPath, "cache");
            LogPath = Path.Combine(DataFolderPath, "logs");
            StarterLogPath = Path.Combine(LogPath, "starter.log");
            ServerLogPath = Path.Combine(LogPath, "server.log");
            InitState = 1;
        }
    }
}
