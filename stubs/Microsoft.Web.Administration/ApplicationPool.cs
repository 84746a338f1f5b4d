// Stand-in for Microsoft.Web.Administration.ApplicationPool, its collection, process model and
// start mode (IIS management; no IIS here): a named pool whose settings are kept in memory and
// which starts and stops in memory only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public enum StartMode
    {
        OnDemand,
        AlwaysRunning
    }

    public enum ProcessModelIdentityType
    {
        LocalSystem,
        LocalService,
        NetworkService,
        SpecificUser,
        ApplicationPoolIdentity
    }

    public sealed class ApplicationPoolProcessModel
    {
        public TimeSpan IdleTimeout { get; set; } = TimeSpan.FromMinutes(20);

        public ProcessModelIdentityType IdentityType { get; set; } = ProcessModelIdentityType.ApplicationPoolIdentity;

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool LoadUserProfile { get; set; }
    }

    public sealed class ApplicationPool
    {
        internal ApplicationPool(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool AutoStart { get; set; }

        public StartMode StartMode { get; set; } = StartMode.OnDemand;

        public ApplicationPoolProcessModel ProcessModel { get; } = new ApplicationPoolProcessModel();

        public ObjectState State { get; private set; } = ObjectState.Stopped;

        /// <summary>
        /// Start and Stop only set State in memory and return it. The real class asks IIS to start
        /// or stop the worker process of the pool.
        /// </summary>
        public ObjectState Start() => State = ObjectState.Started;

        public ObjectState Stop() => State = ObjectState.Stopped;
    }

    public sealed class ApplicationPoolCollection : IEnumerable<ApplicationPool>
    {
        readonly List<ApplicationPool> pools = new List<ApplicationPool>();

        // An empty name or a second pool of the same name is refused.
        public ApplicationPool Add(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Invalid application pool name", nameof(name));
            lock (pools)
            {
                if (pools.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("An application pool named " + name + " already exists", nameof(name));
                var pool = new ApplicationPool(name);
                pools.Add(pool);
                return pool;
            }
        }

        public IEnumerator<ApplicationPool> GetEnumerator()
        {
            lock (pools) return pools.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
