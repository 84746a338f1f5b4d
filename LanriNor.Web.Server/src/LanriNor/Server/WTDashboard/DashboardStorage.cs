/*
 * Stores dashboard XML files on disk for the DevExpress dashboard web backend, mapping IDs with a
 * SYSTEM- or USER- prefix to files in two folders. Every path is built through CombinePath, which
 * rejects names that resolve outside the target folder. Loads read from the folder the prefix
 * names, while new and edited dashboards are written to the user folder. Failures are logged and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;
using LanriNor.Server.Domain;

namespace LanriNor.Server.WTDashboard;

[Serializable]
public partial class DashboardStorage : DevExpress.DashboardWeb.DashboardStorageBase {
    internal ILogger<DashboardStorage> logger;
    internal string systemDashboardsDir;
    internal string userDashboardsDir;

    static string CombinePath(string dir, string fileName) {
        // With no folder, the file name itself is checked against the current directory.
        if (string.IsNullOrEmpty(dir)) return EnsureInsideDir(dir, fileName);
        // An empty name returns the folder unchanged and skips the containment check.
        if (string.IsNullOrEmpty(fileName)) return dir;
        return EnsureInsideDir(dir, Path.Combine(dir, fileName));
    }

    static string EnsureInsideDir(string dir, string path) {
        if (string.IsNullOrEmpty(path)) return path;
        var baseDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "." : dir);
        // The trailing separator stops a sibling folder such as dashboards2 from matching the
        // prefix dashboards.
        if (!Path.EndsInDirectorySeparator(baseDir)) baseDir += Path.DirectorySeparatorChar;
        // GetFullPath resolves .. segments, so a name like ../x.xml under dashboards lands above
        // that folder and is rejected.
        if (!Path.GetFullPath(path).StartsWith(baseDir, StringComparison.Ordinal))
            throw new ArgumentException("Dashboard file is outside the dashboards folder", nameof(path));
        return path;
    }

    public override string GenerateID() {
        return "USER-" + Guid.NewGuid().ToString();
    }

    public override IEnumerable<string> GetAvailableDashboardsID() {
        try {
            return DashboardNameSequence();
        }
        catch (Exception e) {
            logger.LogError(e, "Fetch dashboards IDs failed");
            throw;
        }
    }

    public override XDocument LoadDashboard(string dashboardId) {
        try {
            if (dashboardId.StartsWith("SYSTEM-")) {
                return XDocument.Load(CombinePath(this.systemDashboardsDir,
                    dashboardId.Substring("SYSTEM-".Length) + ".xml"));
            }
            else if (dashboardId.StartsWith("USER-")) {
                return XDocument.Load(CombinePath(this.userDashboardsDir,
                    dashboardId.Substring("USER-".Length) + ".xml"));
            }
            else {
                logger.LogError("Dashboard is not found: {dashboardId}", dashboardId);
                // An ID with an unknown prefix yields an empty document instead of an exception.
                return new XDocument();
            }
        }
        catch (Exception e) {
            logger.LogError(e, "Load dashboard failed");
            throw;
        }
    }

    public override void SaveDashboard(string dashboardId, XDocument dashboard, bool createNew) {
        try {
            if (createNew) {
                // This expects an ID in GenerateID's USER- form, because the prefix length is cut
                // off without checking it.
                File.WriteAllText(CombinePath(this.userDashboardsDir, dashboardId.Substring("USER-".Length) + ".xml"),
                    dashboard.Document.ToString());
            }
            else {
                // Edits to a SYSTEM- dashboard are saved under the same file name in the user
                // folder, so the system file is not written.
                var fileName = dashboardId.StartsWith("SYSTEM-") ? dashboardId.Substring("SYSTEM-".Length) :
                    dashboardId.StartsWith("USER-") ? dashboardId.Substring("USER-".Length) :
                    dashboardId;
                File.WriteAllText(CombinePath(this.userDashboardsDir, fileName + ".xml"),
                    dashboard.Document.ToString());
            }
        }
        catch (Exception e) {
            logger.LogError(e, "Save or create dashboard failed: {dashboardId}", dashboardId);
            throw;
        }
    }
}
