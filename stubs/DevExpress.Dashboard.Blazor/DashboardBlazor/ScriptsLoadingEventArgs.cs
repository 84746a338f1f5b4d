// Stand-in for DevExpress.DashboardBlazor.ScriptsLoadingEventArgs (DevExpress dashboard, not
// served here): the list of script paths a dashboard loads, to which a handler adds its own.
using System.Collections.Generic;

namespace DevExpress.DashboardBlazor
{
    public class ScriptsLoadingEventArgs
    {
        public List<string> Scripts { get; } = new List<string>();
    }
}
