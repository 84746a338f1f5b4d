/*
 * Wraps a static page body in the page layout.
 */
using Fun.Blazor;
using StateMachines;

namespace LanriNor.Server
{
    /// for wrapping the StaticPage (layout for StaticPage)
    public class StaticPageLayout
    {
        public static NodeRenderFragment Create(NodeRenderFragment bodyContent)
        {
            // The LayoutRenderer's Invoke method becomes the returned fragment's render delegate.
            return new NodeRenderFragment(new PageLayouts.LayoutRenderer(bodyContent).Invoke);
        }
    }
}
