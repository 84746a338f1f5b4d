using System.Linq;
using Microsoft.EntityFrameworkCore;
using LanriNor.Data;
using LanriNor.Share.CNC;

namespace LanriNor.Server.Process;

public static partial class Quries {
  /// <summary>
  /// The NC folders a user may see: of a machine and a status that one of the user's roles
  /// holds; narrowed by the release state of the folder's last change, the jobs it belongs to and
  /// a file name it holds, where the request gives them.
  /// </summary>
  public static IQueryable<Ncfolders> getNCFolders(WTDataContext db, int userId, GetNCFolderReq req) {
    var q = db.Ncfolders.AsNoTracking().Where(f =>
      f.NcmachineNrNavigation.NcroleMachines.Any(r => r.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId)) &&
      db.NcroleFolderStati.Any(s => s.NcfolderStatusNr == f.NcfolderStatusNr && s.UserRole.AppUserRoleLinks.Any(u => u.AppUserId == userId)));
    if (req?.RCState != null)
      q = q.Where(f => f.Rcncfolders.OrderByDescending(r => r.Id).Select(r => r.ChangeToState).FirstOrDefault() == req.RCState);
    if (req?.JobIds != null && req.JobIds.Length > 0)
      q = q.Where(f => f.Jobs.Any(j => req.JobIds.Contains(j.Id)));
    if (!string.IsNullOrEmpty(req?.FileName))
      q = q.Where(f => f.NcfoldersObjectsFiles.Any(x => x.NcobjectsFilesNrNavigation.FileName.Contains(req.FileName)));
    return q;
  }
}
