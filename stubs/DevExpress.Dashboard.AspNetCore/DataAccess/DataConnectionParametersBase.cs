// Stand-in for DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase (DevExpress
// DataAccess, not served here): the base type of the connection parameters that the server's
// ConnectionStringsStorage hands out by name.
namespace DevExpress.DataAccess.ConnectionParameters
{
    public abstract class DataConnectionParametersBase
    {
    }
}
