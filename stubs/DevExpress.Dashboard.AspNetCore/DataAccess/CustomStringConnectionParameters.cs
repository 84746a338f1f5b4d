// Stand-in for DevExpress.DataAccess.ConnectionParameters.CustomStringConnectionParameters
// (DevExpress DataAccess, not served here): connection parameters given as a whole connection
// string; the server's ConnectionStringsStorage makes one per configured connection string.
namespace DevExpress.DataAccess.ConnectionParameters
{
    public class CustomStringConnectionParameters : DataConnectionParametersBase
    {
        public CustomStringConnectionParameters(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
    }
}
