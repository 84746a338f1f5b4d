/*
 * Converts nullable CNC entity rows into F# options and runs a port's external transfer command
 * for one NC file. RunCncCommand fills the caller's Process start info from the port's In or Out
 * settings and substitutes file, folder and machine values into the argument template. It then
 * blocks until the command ends and maps the outcome to an F# result.
 */
namespace StateMachines
{
    using System.Diagnostics;
    using System.IO;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Core;
    using LanriNor.Data;
    using static LanriNor.Server.ControllerExtensions;

    internal static class CncHelpers
    {
        /// <summary>
        /// A null row becomes null, which F# reads as None; the three wrappers below work the same
        /// way.
        /// </summary>
        internal static FSharpOption<Ncports> WrapNcportsOption(Ncports value)
        {
            if (value == null)
            {
                return null;
            }

            return FSharpOption<Ncports>.Some(value);
        }

        internal static FSharpOption<NcfoldersObjectsFiles> WrapNcfoldersObjectsFilesOption(NcfoldersObjectsFiles value)
        {
            if (value == null)
            {
                return null;
            }

            return FSharpOption<NcfoldersObjectsFiles>.Some(value);
        }

        internal static FSharpOption<Ncfolders> WrapNcfoldersOption(Ncfolders value)
        {
            if (value == null)
            {
                return null;
            }

            return FSharpOption<Ncfolders>.Some(value);
        }

        internal static FSharpOption<NcmachinePath> WrapNcmachinePathOption(NcmachinePath value)
        {
            if (value == null)
            {
                return null;
            }

            return FSharpOption<NcmachinePath>.Some(value);
        }

        /// <summary>
        /// Removes every double quote from a substituted value; a null value stays null.
        /// </summary>
        private static string StripQuotes(string value)
        {
            return value?.Replace("\"", string.Empty);
        }

        /// <summary>
        /// isOutCmd selects the port's Out executable and parameters, otherwise the In ones. The
        /// thread is blocked while the command runs, and the returned task is already completed.
        /// </summary>
        internal static Task<FSharpResult<Unit, ResponseError<string>>> RunCncCommand(bool isOutCmd, Ncports ncPort, Ncfolders ncFolder, NcobjectsFiles ncFile, NcmachinePath ncMachinePath, string refDir, Process proc, Fun.Blazor.I18n.I18n i18n, object request)
        {
            var startInfo = proc.StartInfo;
            string fileName;
            if (isOutCmd)
            {
                fileName = ncPort.CommandExeOut;
            }
            else
            {
                fileName = ncPort.CommandExeIn;
            }
            startInfo.FileName = fileName;
            var startInfo0 = proc.StartInfo;
            string workingDirectory;
            if (isOutCmd)
            {
                workingDirectory = ncPort.CommandExeOut;
            }
            else
            {
                workingDirectory = ncPort.CommandExeIn;
            }
            // The working directory is the executable's own folder, for example C:\tools for
            // C:\tools\send.exe.
            startInfo0.WorkingDirectory = Path.GetDirectoryName(workingDirectory);
            var startInfo1 = proc.StartInfo;
            string commandParams;
            if (isOutCmd)
            {
                commandParams = ncPort.CommandParamsOut;
            }
            else
            {
                commandParams = ncPort.CommandParamsIn;
            }

            // With FilePath C:\nc, refDir A and file p1.nc: %FullFileName% becomes C:\nc\A\p1.nc,
            // %CFullFileName% becomes C:\nc\OPT\A\p1.nc, %FileName% becomes p1 and %FileExtension%
            // becomes .nc. The machine number is inserted without stripping quotes.
            string newArgs = commandParams.Replace("%FilePath%", StripQuotes(Path.Combine(ncMachinePath.FilePath, refDir))).Replace("%FileName%", StripQuotes(Path.GetFileNameWithoutExtension(ncFile.FileName))).Replace("%FileExtension%", StripQuotes(Path.GetExtension(ncFile.FileName))).Replace("%FullFileName%", StripQuotes(Path.Combine(ncMachinePath.FilePath, refDir, ncFile.FileName))).Replace("%CFullFileName%", StripQuotes(Path.Combine(ncMachinePath.FilePath, "OPT", refDir, ncFile.FileName))).Replace("%NCFolderName%", StripQuotes(ncFolder.Name)).Replace("%NCMachineName%", StripQuotes(ncFolder.NcmachineNrNavigation.Name)).Replace("%NCMachineNumber%", ncFolder.NcmachineNr.ToString());
            startInfo1.Arguments = newArgs;
            // The value from Start is overwritten; only whether the process exits in time is used.
            var taskHalted = proc.Start();
            taskHalted = proc.WaitForExit(3600000);
            // A command still running after the hour is stopped; it and a failing exit code are errors.
            if (!taskHalted)
                proc.Kill(true);
            // Success also needs exit code 0. Otherwise the localized CNC.RunInterfaceFailed error
            // is returned with the request attached.
            return Task.FromResult(taskHalted && proc.ExitCode == 0 ? LanriNor.Server.CNC.NCArchive.Ok : LanriNor.Server.CNC.NCArchive.Error(i18n, "CNC.RunInterfaceFailed", request));
        }
    }
}
