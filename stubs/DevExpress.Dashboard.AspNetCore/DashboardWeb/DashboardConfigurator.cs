// Stand-in for DevExpress.DashboardWeb.DashboardConfigurator (DevExpress dashboard, not served
// here): holds the dashboard storage and the connection-strings provider that the dashboard route
// works through. There is no dashboard engine behind it: custom SQL is never run.
using DevExpress.DataAccess.Web;

namespace DevExpress.DashboardWeb
{
    public class DashboardConfigurator
    {
        public bool AllowExecutingCustomSql { get; set; }

        public DashboardStorageBase DashboardStorage { get; private set; }

        public IDataSourceWizardConnectionStringsProvider ConnectionStringsProvider { get; private set; }

        public void SetDashboardStorage(DashboardStorageBase storage)
        {
            DashboardStorage = storage;
        }

        public void SetConnectionStringsProvider(IDataSourceWizardConnectionStringsProvider provider)
        {
            ConnectionStringsProvider = provider;
        }
    }
}
