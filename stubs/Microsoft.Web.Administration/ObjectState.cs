// Stand-in for Microsoft.Web.Administration.ObjectState (IIS management; no IIS here): the state
// a site or an application pool is in after Start or Stop.
namespace Microsoft.Web.Administration
{
    public enum ObjectState
    {
        Starting,
        Started,
        Stopping,
        Stopped,
        Unknown
    }
}
