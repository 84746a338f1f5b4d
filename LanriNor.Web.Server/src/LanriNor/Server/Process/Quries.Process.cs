using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Share.Process;

namespace LanriNor.Server.Process;

public static partial class Quries {
  /// <summary>
  /// Jobs narrowed by what the request gives: the release state of their NC folder's last change,
  /// their NC folders, and a location with the locations below it.
  /// </summary>
  public static IQueryable<Jobs> getJobs(WTDataContext db, GetJobsReq req) {
    var q = db.Jobs.AsNoTracking();
    if (req?.RCState != null)
      q = q.Where(j => j.NcfolderNrNavigation.Rcncfolders.OrderByDescending(r => r.Id).Select(r => r.ChangeToState).FirstOrDefault() == req.RCState);
    if (req?.NCFolderNrs != null && req.NCFolderNrs.Length > 0)
      q = q.Where(j => j.NcfolderNr != null && req.NCFolderNrs.Contains(j.NcfolderNr.Value));
    if (req?.LocationId != null) {
      var ids = getLocationsIds(db, req.LocationId.Value).ToArray();
      q = q.Where(j => j.MlocationId != null && ids.Contains(j.MlocationId.Value));
    }
    return q;
  }

  /// <summary>
  /// Tool duplos narrowed by the jobs that use them (by status or id) and by a location with the
  /// locations below it.
  /// </summary>
  public static IQueryable<ToolDuplos> getToolDuplos(WTDataContext db, GetToolDuploReq req) {
    var q = db.ToolDuplos.AsNoTracking();
    if (req?.JobStatus != null && req.JobStatus.Length > 0)
      q = q.Where(d => d.JobDuplos.Any(x => req.JobStatus.Contains(x.Job.Status)));
    if (req?.JobIds != null && req.JobIds.Length > 0)
      q = q.Where(d => d.JobDuplos.Any(x => req.JobIds.Contains(x.JobId)));
    if (req?.LocationId != null) {
      var ids = getLocationsIds(db, req.LocationId.Value).ToArray();
      q = q.Where(d => ids.Contains(d.CurLoc));
    }
    return q;
  }

  /// <summary>
  /// Every place with the duplo it holds now (none when empty), narrowed like the tool duplos:
  /// places planned for the given jobs, a location with the locations below it, and whether a
  /// duplo is there.
  /// </summary>
  public static IQueryable<LocationPlaceDuplo> getLocationPlaceDuplos(WTDataContext db, GetLocationPlaceDuploReq req) {
    var places = db.LocationPlaces.AsNoTracking();
    if (req?.JobStatus != null && req.JobStatus.Length > 0)
      places = places.Where(p => p.JobDuplos.Any(x => req.JobStatus.Contains(x.Job.Status)));
    if (req?.JobIds != null && req.JobIds.Length > 0)
      places = places.Where(p => p.JobDuplos.Any(x => req.JobIds.Contains(x.JobId)));
    if (req?.LocationId != null) {
      var ids = getLocationsIds(db, req.LocationId.Value).ToArray();
      places = places.Where(p => ids.Contains(p.LocationId));
    }
    if (req?.HasCurrentDuplo != null) {
      var has = req.HasCurrentDuplo.Value;
      places = places.Where(p => p.ToolDuplosCurPlaceNavigation.Any() == has);
    }
    // The navigations are set too, so $expand of Location, Place and ToolDuplo reaches them.
    return places.Select(p => new LocationPlaceDuplo {
      LocationId = p.LocationId,
      PlaceId = p.Id,
      ToolDuploId = p.ToolDuplosCurPlaceNavigation.Select(d => (int?)d.Id).FirstOrDefault(),
      Location = p.Location,
      Place = p,
      ToolDuplo = p.ToolDuplosCurPlaceNavigation.FirstOrDefault()
    });
  }

  /// <summary>
  /// The cost centre a location books on: its own, else the nearest one up the location tree.
  /// </summary>
  public static async Task<FSharpResult<int, string>> getLocationCostCenter(WTDataContext db, int id) {
    int? current = id;
    // A location met twice means the tree loops; the walk stops there.
    var seen = new System.Collections.Generic.HashSet<int>();
    while (current != null && seen.Add(current.Value)) {
      var at = current.Value;
      var location = await db.Locations.AsNoTracking().Where(x => x.LocationId == at).Select(x => new { x.AccountNr, x.UpLocationId }).FirstOrDefaultAsync();
      if (location == null)
        return FSharpResult<int, string>.NewError("Process.Location.NotFound");
      if (location.AccountNr != null)
        return FSharpResult<int, string>.NewOk(location.AccountNr.Value);
      current = location.UpLocationId;
    }
    return FSharpResult<int, string>.NewError("Process.Location.NoCostCenter");
  }

  /// <summary>A place books on the cost centre of its location.</summary>
  public static async Task<FSharpResult<int, string>> getLocationPlaceCostCenter(WTDataContext db, int id) {
    var locationId = await db.LocationPlaces.AsNoTracking().Where(x => x.Id == id).Select(x => (int?)x.LocationId).FirstOrDefaultAsync();
    if (locationId == null)
      return FSharpResult<int, string>.NewError("Process.Place.NotFound");
    return await getLocationCostCenter(db, locationId.Value);
  }
}
