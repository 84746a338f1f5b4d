// Stand-in for Microsoft.Web.Administration.Binding and BindingCollection (IIS management; no IIS
// here): a site binding "address:port:host" with its protocol.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Web.Administration
{
    public sealed class Binding
    {
        internal Binding(string bindingInformation, string protocol)
        {
            BindingInformation = bindingInformation;
            Protocol = protocol;
        }

        public string BindingInformation { get; }

        public string Protocol { get; }

        // The host header is the part after the second colon ("*:80:example" -> "example").
        public string Host
        {
            get
            {
                var parts = BindingInformation.Split(':');
                return parts.Length > 2 ? parts[2] : "";
            }
        }
    }

    public sealed class BindingCollection : IEnumerable<Binding>
    {
        readonly List<Binding> bindings = new List<Binding>();

        public Binding Add(string bindingInformation, string bindingProtocol)
        {
            var binding = new Binding(bindingInformation, bindingProtocol);
            bindings.Add(binding);
            return binding;
        }

        public void Remove(Binding binding) => bindings.Remove(binding);

        public IEnumerator<Binding> GetEnumerator() => bindings.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
