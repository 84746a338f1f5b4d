using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.WTDashboard;

/// <summary>
/// Where the dashboards lie: the shipped ones in "Dashboards" under the content root (ids
/// "SYSTEM-name"), the users' in the folder the settings name (WTSettings:UserDashboardsDir, else
/// "UserDashboards" under the content root; ids "USER-name").
/// </summary>
public partial class DashboardStorage {
    public DashboardStorage(ILogger<DashboardStorage> logger, IWebHostEnvironment env, IConfiguration config) {
        this.logger = logger;
        this.systemDashboardsDir = Path.Combine(env.ContentRootPath, "Dashboards");
        var userDir = config.GetValue<string>("WTSettings:UserDashboardsDir");
        this.userDashboardsDir = string.IsNullOrEmpty(userDir) ? Path.Combine(env.ContentRootPath, "UserDashboards") : userDir;
        Directory.CreateDirectory(this.userDashboardsDir);
    }

    IEnumerable<string> DashboardNameSequence() {
        IEnumerable<string> Ids(string dir, string prefix) =>
            Directory.Exists(dir)
                ? Directory.EnumerateFiles(dir, "*.xml").Select(f => prefix + Path.GetFileNameWithoutExtension(f))
                : Enumerable.Empty<string>();
        return Ids(this.systemDashboardsDir, "SYSTEM-").Concat(Ids(this.userDashboardsDir, "USER-")).ToList();
    }

    /// The file of a dashboard id, as LoadDashboard reads it (null for an id without a known prefix).
    internal string DashboardFile(string dashboardId) =>
        dashboardId.StartsWith("SYSTEM-") ? CombinePath(this.systemDashboardsDir, dashboardId.Substring("SYSTEM-".Length) + ".xml")
        : dashboardId.StartsWith("USER-") ? CombinePath(this.userDashboardsDir, dashboardId.Substring("USER-".Length) + ".xml")
        : null;

    internal string UserDashboardFile(string name) => CombinePath(this.userDashboardsDir, name + ".xml");

    /// The dashboards with their titles (the id where a file has no title), as the client lists them.
    internal IEnumerable<LanriNor.Share.WTDashboard.WTDashboardInfo> DashboardInfos() =>
        DashboardNameSequence().Select(id => new LanriNor.Share.WTDashboard.WTDashboardInfo(id,
            (string)LoadDashboard(id).Root?.Element("Title")?.Attribute("Text") ?? id)).ToList();
}
