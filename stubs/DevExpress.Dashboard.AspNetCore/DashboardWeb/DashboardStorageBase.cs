// Stand-in for DevExpress.DashboardWeb.DashboardStorageBase (DevExpress dashboard, not served
// here): the storage the server's DashboardStorage derives from. It lists, loads and saves
// dashboard XML by id and makes the ids of new dashboards.
using System.Collections.Generic;
using System.Xml.Linq;

namespace DevExpress.DashboardWeb
{
    public abstract class DashboardStorageBase
    {
        public abstract IEnumerable<string> GetAvailableDashboardsID();

        public abstract XDocument LoadDashboard(string dashboardId);

        public abstract void SaveDashboard(string dashboardId, XDocument dashboard, bool createNew);

        public abstract string GenerateID();
    }
}
