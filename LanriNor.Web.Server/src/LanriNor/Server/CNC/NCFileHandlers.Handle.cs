/*
 * These handlers change the CNC archive: they upload a file or a tool list into a folder, update
 * and delete files, set a folder's status and remark, and run a machine's interface or
 * special-function command. Each Handle returns an F# result: Ok with no value, or a ResponseError
 * built by NCArchive.Error from an i18n key. A file's place on disk is found in two steps. Its
 * folder link gives the folder and so the machine. The machine and the file's object type then
 * pick an NcmachinePath row, whose FilePath is joined with the relative folder and the file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.CNC;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.CNC
{
    /// <summary>
    /// Where the CNC archive keeps a file: the machine's path for the file's object type, the
    /// folder's (or file's) relative folder, the file name.
    /// </summary>
    internal static class NCArchive
    {
        /// <summary>
        /// The Ok case carries null, which is how the F# unit value is passed from C#.
        /// </summary>
        internal static FSharpResult<Unit, ResponseError<string>> Ok => FSharpResult<Unit, ResponseError<string>>.NewOk(null);

        /// <summary>
        /// The key is translated through i18n.t, and ResponseError.create logs a warning with the
        /// request before wrapping the text as an Error400.
        /// </summary>
        internal static FSharpResult<Unit, ResponseError<string>> Error(I18n i18n, string key, object request) =>
            FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t(key), request));

        /// <summary>
        /// The user name is mapped to its AppUserId; when no user has that name,
        /// FirstOrDefaultAsync yields 0, and that 0 is what the permission check receives.
        /// </summary>
        internal static Task<int> UserId(WTDataContext db, string user) =>
            db.AppUsers.Where(x => x.Name == user).Select(x => x.AppUserId).FirstOrDefaultAsync();

        /// <summary>
        /// Yields null when the machine has no path row for that object type; callers treat this
        /// null as "not found".
        /// </summary>
        internal static Task<NcmachinePath> MachinePath(WTDataContext db, int machineNr, int objectTypeNr) =>
            db.NcmachinePath.FirstOrDefaultAsync(x => x.NcmachineNr == machineNr && x.NcobjectTypeNr == objectTypeNr);

        /// The folder the file lies in (through its folder link), with its machine.
        internal static Task<Ncfolders> FolderOf(WTDataContext db, int fileNr) =>
            db.Ncfolders.Include(x => x.NcmachineNrNavigation)
                .FirstOrDefaultAsync(x => db.NcfoldersObjectsFiles.Any(l => l.NcobjectsFilesNr == fileNr && l.NcfolderNr == x.Nr));

        /// <summary>
        /// Yields null when the file has no folder link or the machine has no path for the file's
        /// type. Example: FilePath "arch", RelDir "M1" and FileName "a.nc" give "arch/M1/a.nc",
        /// with the platform's separator.
        /// </summary>
        internal static async Task<string> FilePath(WTDataContext db, NcobjectsFiles file)
        {
            var folder = await FolderOf(db, file.Nr);
            // A missing folder skips the path query, so the null flows through to the result.
            var path = folder == null ? null : await MachinePath(db, folder.NcmachineNr, file.NcobjectTypeNr);
            // A null RelDir is passed as "", so the file then lies directly under the machine
            // path.
            return path == null ? null : Path.Combine(path.FilePath, file.RelDir ?? "", file.FileName);
        }
    }

    public partial class UploadNCFileHandler
    {
        internal I18n i18n;

        public UploadNCFileHandler(WTDataContext toolDb, CNCPermissionService cncPermissionService, I18n i18n)
        {
            this.toolDb = toolDb;
            this.cncPermissionService = cncPermissionService;
            this.i18n = i18n;
        }

        /// <summary>
        /// Writes the file into the folder's place of the archive and records it (object type by
        /// its extension) in the folder; a file of that name already there is replaced.
        /// </summary>
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UploadNCFile request, CancellationToken ct)
        {
            // Permission is checked with the requested file name and the Create action before
            // anything is read or written.
            if (!await cncPermissionService.CanAccessNCFile(await NCArchive.UserId(toolDb, request.User), request.FileName, NCObjectAction.Create))
                return NCArchive.Error(i18n, "Permissions.Message.AccessDenied", request);
            var folder = await toolDb.Ncfolders.FindAsync(new object[] { request.NCFolderNr }, ct);
            // A name without an extension gives "". Only the stored FileExtension is lower-cased;
            // the extension from the request is compared as returned.
            var extension = LanriNor.Share.CNC.Utils.GetExtensionName(request.FileName)?.Value ?? "";
            var type = await toolDb.NcobjectTypes.FirstOrDefaultAsync(x => x.FileExtension.ToLower() == extension, ct);
            // A missing folder, an unknown object type or a missing machine path all end here as
            // null, and all answer CNC.NotFound.
            var path = folder == null || type == null ? null : await NCArchive.MachinePath(toolDb, folder.NcmachineNr, type.Nr);
            if (path == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            // Path.GetFileName drops any directory part of the requested name, so the file always
            // lands in the folder's own directory. The record takes the folder's RelDir.
            var file = new NcobjectsFiles { NcobjectTypeNr = type.Nr, FileName = Path.GetFileName(request.FileName), RelDir = folder.RelDir, DateInserted = DateTime.Now, UserIdinserted = request.User };
            var dir = Path.Combine(path.FilePath, folder.RelDir ?? "");
            // Missing parent directories are created; an existing directory is left as it is.
            Directory.CreateDirectory(dir);
            // WriteAllBytesAsync overwrites a file of the same name on disk, while the lines below
            // still add a new record.
            await File.WriteAllBytesAsync(Path.Combine(dir, file.FileName), request.FileContent, ct);
            // The link points to the new file through its navigation, so one SaveChanges inserts
            // the file row first and fills its key into the link.
            toolDb.NcfoldersObjectsFiles.Add(new NcfoldersObjectsFiles { NcfolderNr = folder.Nr, NcobjectsFilesNrNavigation = file });
            // The database is saved only after the bytes are on disk; if saving throws, the
            // written file stays in place.
            await toolDb.SaveChangesAsync(ct);
            return NCArchive.Ok;
        }
    }

    public partial class UpdateNCFileHandler
    {
        public UpdateNCFileHandler(WTDataContext db, CNCPermissionService cncPermissionService, I18n i18n)
        {
            this.db = db;
            this.cncPermissionService = cncPermissionService;
            this.i18n = i18n;
        }

        /// <summary>
        /// Writes the new content over the file, renames it when a name is given and sets its
        /// comment; each change of content counts a revision.
        /// </summary>
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdateNCFile request, CancellationToken ct)
        {
            // A missing file is answered before the permission check, because the check needs the
            // stored file name.
            var file = await db.NcobjectsFiles.FindAsync(new object[] { request.Nr }, ct);
            if (file == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            // Permission is checked against the current stored name with the Write action, not
            // against a new name in the request.
            if (!await cncPermissionService.CanAccessNCFile(await NCArchive.UserId(db, request.User), file.FileName, NCObjectAction.Write))
                return NCArchive.Error(i18n, "Permissions.Message.AccessDenied", request);
            // Without a resolvable path nothing is changed, neither on disk nor in the database.
            var path = await NCArchive.FilePath(db, file);
            if (path == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            var data = request.Data;
            // A null Content (option None) leaves the file's bytes as they are.
            if (data.Content != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                await File.WriteAllBytesAsync(path, data.Content.Value, ct);
                // Revision grows by one on each content write, even when the bytes are the same as
                // before.
                file.Revision++;
            }
            // A rename happens only when the new name differs from the stored one.
            if (data.Name != null && data.Name.Value != file.FileName)
            {
                // Only the file-name part of the new name is kept, so the file stays in its
                // directory. File.Move throws if a file with the target name already exists.
                var renamed = Path.Combine(Path.GetDirectoryName(path), Path.GetFileName(data.Name.Value));
                // When the file is not on disk, only the record is renamed.
                if (File.Exists(path))
                    File.Move(path, renamed);
                file.FileName = Path.GetFileName(renamed);
            }
            if (data.Comment != null)
                file.Comment = data.Comment.Value;
            (file.DateModified, file.UserIdmodified) = (DateTime.Now, request.User);
            await db.SaveChangesAsync(ct);
            return NCArchive.Ok;
        }
    }

    public partial class DeleteNCFileHandler
    {
        internal I18n i18n;
        internal IHttpContextAccessor httpContextAccessor;

        public DeleteNCFileHandler(WTDataContext db, CNCPermissionService cncPermissionService, I18n i18n, IHttpContextAccessor httpContextAccessor)
        {
            this.db = db;
            this.cncPermissionService = cncPermissionService;
            this.i18n = i18n;
            this.httpContextAccessor = httpContextAccessor;
        }

        /// Removes the file from the archive (its folder links, its record and the file on disk).
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeleteNCFile request, CancellationToken ct)
        {
            var file = await db.NcobjectsFiles.FindAsync(new object[] { request.Nr }, ct);
            if (file == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            // The user comes from the HTTP context rather than the request. With no signed-in
            // user, access is denied.
            var user = Auth.GetCurrentUser(httpContextAccessor.HttpContext);
            if (user == null || !await cncPermissionService.CanAccessNCFile(user.Value.Id, file.FileName, NCObjectAction.Delete))
                return NCArchive.Error(i18n, "Permissions.Message.AccessDenied", request);
            // The path is resolved before the links are removed, because FolderOf finds the folder
            // through those links.
            var path = await NCArchive.FilePath(db, file);
            // Every folder link of the file is removed along with the file row.
            db.NcfoldersObjectsFiles.RemoveRange(db.NcfoldersObjectsFiles.Where(x => x.NcobjectsFilesNr == file.Nr));
            db.NcobjectsFiles.Remove(file);
            await db.SaveChangesAsync(ct);
            // The disk file is deleted only after the database save succeeds. Without a path, only
            // the records go.
            if (path != null && File.Exists(path))
                File.Delete(path);
            return NCArchive.Ok;
        }
    }

    public partial class UpdateNCFolderHandler
    {
        public UpdateNCFolderHandler(WTDataContext db, CNCPermissionService cncPermissionService, I18n i18n, IHttpContextAccessor httpContextAccessor)
        {
            this.db = db;
            this.cncPermissionService = cncPermissionService;
            this.i18n = i18n;
            this.httpContextAccessor = httpContextAccessor;
        }

        /// Sets a folder's classification (a status the user's roles may give) and remark.
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdateNCFolder request, CancellationToken ct)
        {
            var folder = await db.Ncfolders.FindAsync(new object[] { request.Nr }, ct);
            var user = Auth.GetCurrentUser(httpContextAccessor.HttpContext);
            // A missing folder and a missing signed-in user both answer CNC.NotFound.
            if (folder == null || user == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            var data = request.Data;
            if (data.NcfolderStatusNr != null)
            {
                // A status is allowed only if some NcroleFolderStati row for it belongs to a role
                // linked to this user.
                var allowed = await db.NcroleFolderStati.AnyAsync(x => x.NcfolderStatusNr == data.NcfolderStatusNr.Value && x.UserRole.AppUserRoleLinks.Any(l => l.AppUserId == user.Value.Id), ct);
                if (!allowed)
                    return NCArchive.Error(i18n, "Permissions.Message.AccessDenied", request);
                folder.NcfolderStatusNr = data.NcfolderStatusNr.Value;
            }
            if (data.Rem != null)
                folder.Rem = data.Rem.Value;
            (folder.DateModified, folder.UserIdmodified) = (DateTime.Now, user.Value.Name);
            await db.SaveChangesAsync(ct);
            return NCArchive.Ok;
        }
    }

    public partial class UploadNCFileToolListHandler
    {
        public UploadNCFileToolListHandler(WTDataContext toolDb, I18n i18n, CNCPermissionService cncPermissionService)
        {
            this.toolDb = toolDb;
            this.i18n = i18n;
            this.cncPermissionService = cncPermissionService;
        }

        /// Puts a tool list into a folder as an archive object of the tool-list type.
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UploadNCFileToolList request, CancellationToken ct)
        {
            // The permission covers tool lists as a whole; no file name takes part.
            if (!await cncPermissionService.CanAccessNCFileToolList(await NCArchive.UserId(toolDb, request.User), NCObjectAction.Create))
                return NCArchive.Error(i18n, "Permissions.Message.AccessDenied", request);
            var folder = await toolDb.Ncfolders.FindAsync(new object[] { request.NCFolderNr }, ct);
            var toolList = await toolDb.ToolLists.FindAsync(new object[] { request.ToolListNr }, ct);
            // The object type is chosen as the one whose InternalServerType is 2.
            var type = await toolDb.NcobjectTypes.FirstOrDefaultAsync(x => x.InternalServerType == 2, ct);
            if (folder == null || toolList == null || type == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            // No file is written to disk; the record takes its name from the tool list's Ident and
            // keeps the tool list number.
            var file = new NcobjectsFiles { NcobjectTypeNr = type.Nr, FileName = toolList.Ident, RelDir = folder.RelDir, ToolListNr = toolList.Nr, DateInserted = DateTime.Now, UserIdinserted = request.User };
            toolDb.NcfoldersObjectsFiles.Add(new NcfoldersObjectsFiles { NcfolderNr = folder.Nr, NcobjectsFilesNrNavigation = file });
            await toolDb.SaveChangesAsync(ct);
            return NCArchive.Ok;
        }
    }

    public partial class RunCNCInterfaceHandler
    {
        public RunCNCInterfaceHandler(I18n i18n, WTDataContext db)
        {
            this.i18n = i18n;
            this.db = db;
        }

        /// Sends a file to (out) or fetches it from (in) the machine through the port's command.
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(RunCNCInterface request, CancellationToken ct)
        {
            var port = await db.Ncports.FindAsync(new object[] { request.PortNr }, ct);
            var file = await db.NcobjectsFiles.FindAsync(new object[] { request.FileNr }, ct);
            var folder = file == null ? null : await NCArchive.FolderOf(db, file.Nr);
            // The path is looked up from the folder's machine and the file's object type, as
            // FilePath does, because the command also needs the folder itself.
            var path = folder == null ? null : await NCArchive.MachinePath(db, folder.NcmachineNr, file.NcobjectTypeNr);
            if (port == null || path == null)
                return NCArchive.Error(i18n, "CNC.NotFound", request);
            using var proc = new System.Diagnostics.Process();
            // The process object is created unstarted and disposed when Handle ends. IsOutCmd
            // chooses the direction, and the relative folder is passed as "" when it is null.
            return await CncHelpers.RunCncCommand(request.IsOutCmd, port, folder, file, path, file.RelDir ?? "", proc, i18n, request);
        }
    }

    /// <summary>
    /// The machine's special function for a folder: its command, with the folder and machine
    /// put into its parameters (%NCFolderName%, %NCMachineName%, %NCMachineNumber%).
    /// </summary>
    [Serializable]
    public class RunSpecialFunctionHandler(WTDataContext db, I18n i18n) : IRequestHandler<RunSpecialFunction, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(RunSpecialFunction request, CancellationToken ct)
        {
            // The machine is loaded with the folder, because its command and parameters decide
            // what runs.
            var folder = await db.Ncfolders.Include(x => x.NcmachineNrNavigation).FirstOrDefaultAsync(x => x.Nr == request.NCFolderNr, ct);
            var machine = folder?.NcmachineNrNavigation;
            // A missing folder, a missing machine or a blank command all answer
            // CNC.NoSpecialFunction.
            if (machine == null || string.IsNullOrWhiteSpace(machine.CommandExe))
                return NCArchive.Error(i18n, "CNC.NoSpecialFunction", request);
            // The placeholders are replaced case-sensitively. Example: "%NCFolderName%
            // %NCMachineNumber%" with folder "F1" and machine Nr 7 gives "F1 7".
            var args = (machine.CommandParams ?? "").Replace("%NCFolderName%", folder.Name).Replace("%NCMachineName%", machine.Name)
                .Replace("%NCMachineNumber%", machine.Nr.ToString());
            // With UseShellExecute false, the command is started directly as an executable.
            using var proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(machine.CommandExe, args) { UseShellExecute = false });
            // Cancelling ct stops the waiting by throwing, but does not end the process.
            await proc.WaitForExitAsync(ct);
            // Only exit code 0 counts as success; any other code answers
            // CNC.SpecialFunctionFailed.
            return proc.ExitCode == 0 ? NCArchive.Ok : NCArchive.Error(i18n, "CNC.SpecialFunctionFailed", request);
        }
    }
}
