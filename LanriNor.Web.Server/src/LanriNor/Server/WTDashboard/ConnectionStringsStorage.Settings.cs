/*
 * Builds the dashboard's named connections from the "ConnectionStrings" section of configuration,
 * one custom connection-string parameter set per entry with a value.
 */
using System.Collections.Concurrent;
using System.Linq;
using DevExpress.DataAccess.ConnectionParameters;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.WTDashboard;

/// The connections a dashboard may read: the server's connection strings (settings
/// "ConnectionStrings"), by name.
public partial class ConnectionStringsStorage {
    internal ConcurrentDictionary<string, DataConnectionParametersBase> _connectionStrings;

    public ConnectionStringsStorage(ILogger<ConnectionStringsStorage> logger, IConfiguration config) {
        this.logger = logger;
        // Entries with an empty value are skipped; the dictionary uses the default ordinal
        // comparer, so names are matched case-sensitively.
        _connectionStrings = new ConcurrentDictionary<string, DataConnectionParametersBase>(
            config.GetSection("ConnectionStrings").GetChildren()
                .Where(x => !string.IsNullOrEmpty(x.Value))
                .ToDictionary(x => x.Key, x => (DataConnectionParametersBase)new CustomStringConnectionParameters(x.Value)));
    }
}
