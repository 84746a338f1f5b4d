// Stand-in for Microsoft.Web.Administration.ServerManager (IIS management; no IIS here). The
// sites and application pools live in memory, shared by every ServerManager of the process, so
// what one opening sets up the next one finds. CommitChanges writes nothing anywhere.
using System;

namespace Microsoft.Web.Administration
{
    public sealed class ServerManager : IDisposable
    {
        static readonly SiteCollection sites = new SiteCollection();
        static readonly ApplicationPoolCollection applicationPools = new ApplicationPoolCollection();

        public SiteCollection Sites => sites;

        public ApplicationPoolCollection ApplicationPools => applicationPools;

        public void CommitChanges()
        {
        }

        public void Dispose()
        {
        }
    }
}
