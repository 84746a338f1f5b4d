// Stand-in for DevExpress.DataAccess.Web.IDataSourceWizardConnectionStringsProvider (DevExpress
// DataAccess, not served here): looks up connection parameters by connection name.
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DataAccess.Web
{
    public interface IDataSourceWizardConnectionStringsProvider
    {
        DataConnectionParametersBase GetDataConnectionParameters(string name);
    }
}
