/*
 * Holds the tool-list toolbar's content fragment, builder and index.
 */
using Fun.Blazor;
using System;
using LanriNor.Client.Components;

namespace d.o.Client.Components.ToolList;
internal static class Toolbar
{
    internal static readonly NodeRenderFragment Content;

    /// <summary>
    /// Unlike the part and tool toolbars, the injected tuple has no IToolComponent.
    /// </summary>
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>> ComponentBuilder;
    internal static int Index;

    // The module's values, set once as the module starts (their initialiser was lost).
    static Toolbar()
    {
        // Wraps the tool-list toolbar renderer's Invoke as the content delegate.
        Content = new NodeRenderFragment(LanriNor.Client.Components.ToolList.Toolbar.DIComponentRenderer.Invoke);
        ComponentBuilder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent>>>();
    }
}
