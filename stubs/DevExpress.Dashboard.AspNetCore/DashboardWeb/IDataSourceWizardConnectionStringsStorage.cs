// Stand-in for DevExpress.DashboardWeb.IDataSourceWizardConnectionStringsStorage (DevExpress
// dashboard, not served here). The server's ConnectionStringsStorage implements it and gives the
// provider's GetDataConnectionParameters explicitly, so it extends the provider interface.
using DevExpress.DataAccess.Web;

namespace DevExpress.DashboardWeb
{
    public interface IDataSourceWizardConnectionStringsStorage : IDataSourceWizardConnectionStringsProvider
    {
    }
}
