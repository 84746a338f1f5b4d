// Stand-in for Microsoft.Web.Administration.Site and SiteCollection (IIS management; no IIS
// here): a named site with its bindings and physical path, started and stopped in memory only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public sealed class Site
    {
        internal Site(string name, string physicalPath)
        {
            Name = name;
            PhysicalPath = physicalPath;
        }

        public string Name { get; }

        public string PhysicalPath { get; }

        public BindingCollection Bindings { get; } = new BindingCollection();

        public ObjectState State { get; private set; } = ObjectState.Stopped;

        public ObjectState Start() => State = ObjectState.Started;

        public ObjectState Stop() => State = ObjectState.Stopped;
    }

    public sealed class SiteCollection : IEnumerable<Site>
    {
        readonly List<Site> sites = new List<Site>();

        // A new site with one binding; an empty name or a second site of the same name is refused.
        public Site Add(string name, string bindingProtocol, string bindingInformation, string physicalPath)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Invalid site name", nameof(name));
            lock (sites)
            {
                if (sites.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("A site named " + name + " already exists", nameof(name));
                var site = new Site(name, physicalPath);
                site.Bindings.Add(bindingInformation, bindingProtocol);
                sites.Add(site);
                return site;
            }
        }

        public IEnumerator<Site> GetEnumerator()
        {
            lock (sites) return sites.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
