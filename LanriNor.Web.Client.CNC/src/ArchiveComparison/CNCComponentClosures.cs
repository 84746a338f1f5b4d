/*
 * Pairs a node render fragment with an attribute render fragment, so both travel together as one
 * object into a single render callback.
 */
using Fun.Blazor;

namespace ArchiveComparison;

internal static partial class CNCComponentClosures
{
    internal sealed partial class NodeAttrWrapper
    {
        public NodeRenderFragment node;
        public AttrRenderFragment attrs;

        public NodeAttrWrapper(NodeRenderFragment node, AttrRenderFragment attrs)
        {
            this.node = node;
            this.attrs = attrs;
        }
    }
}
