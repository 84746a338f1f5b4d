using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Web.Administration;
using Site = Microsoft.Web.Administration.Site;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.StarterUtils;

public static partial class IISUtils
{
    /// <summary>
    /// Gets an IIS application pool by name (case-insensitive); Ok None when there is none.
    /// </summary>
    public static FSharpResult<FSharpOption<ApplicationPool>, string> getAppPool(ServerManager server, string poolName)
    {
        try
        {
            return FSharpResult<FSharpOption<ApplicationPool>, string>.NewOk(SeqModule.TryFind(FuncConvert.FromFunc<ApplicationPool, bool>(pool => string.Equals(pool.Name, poolName, StringComparison.OrdinalIgnoreCase)), server.ApplicationPools));
        }
        catch (Exception e)
        {
            return FSharpResult<FSharpOption<ApplicationPool>, string>.NewError(e.ToString());
        }
    }

    /// <summary>Commits the pool's configuration and hands back the pool as IIS now holds it.</summary>
    internal static FSharpResult<ApplicationPool, IISSetupError> FinishPoolSetup(string poolName, ServerManager server, Unit _arg1)
    {
        server.CommitChanges();
        var pool = getAppPool(server, poolName);
        if (pool.Tag == 1)
            return FSharpResult<ApplicationPool, IISSetupError>.NewError(IISSetupError.NewGetPoolError(pool.ErrorValue));
        if (pool.ResultValue == null)
            return FSharpResult<ApplicationPool, IISSetupError>.NewError(IISSetupError.NewGetPoolError($"AppPool {poolName} not found"));
        return FSharpResult<ApplicationPool, IISSetupError>.NewOk(pool.ResultValue.Value);
    }

    /// <summary>Commits the site's configuration and hands back the site.</summary>
    internal static FSharpResult<Site, IISSetupError> FinishSiteSetup(string sourceDir, string siteName, ServerManager server, Site site)
    {
        server.CommitChanges();
        return FSharpResult<Site, IISSetupError>.NewOk(site);
    }
}
