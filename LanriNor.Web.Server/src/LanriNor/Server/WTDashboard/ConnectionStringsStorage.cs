/*
 * Supplies connection parameters by name to the DevExpress dashboard data source wizard, logging
 * each request and each failed lookup.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace LanriNor.Server.WTDashboard;

[Serializable]
public partial class ConnectionStringsStorage : DevExpress.DashboardWeb.IDataSourceWizardConnectionStringsStorage {
    /// <summary>
    /// This must be set before any lookup, since every call logs through it.
    /// </summary>
    internal ILogger<ConnectionStringsStorage> logger;

    DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase
        DevExpress.DataAccess.Web.IDataSourceWizardConnectionStringsProvider.GetDataConnectionParameters(
            string name) {
        logger.LogInformation("Get connection string for {name}", name);
        DevExpress.DataAccess.ConnectionParameters.DataConnectionParametersBase? v = null;

        // On a miss, the method logs and returns null to the wizard instead of throwing.
        if (_connectionStrings.TryGetValue(name, out v)) return v;
        logger.LogInformation("Get connection string for {name} failed", name);
        return null!;
    }
}
