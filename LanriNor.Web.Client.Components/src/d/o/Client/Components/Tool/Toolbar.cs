/*
 * Holds the tool toolbar's content fragment, a component builder with injected dependencies, and
 * an index.
 */
using Fun.Blazor;
using System;
using LanriNor.Client.Components;

namespace d.o.Client.Components.Tool;
internal static class Toolbar
{
    internal static readonly NodeRenderFragment Content;

    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>> ComponentBuilder;
    internal static int Index;

    // The module's values, set once as the module starts (their initialiser was lost).
    static Toolbar()
    {
        // Wraps the tool toolbar renderer's Invoke as a NodeRenderFragment delegate.
        Content = new NodeRenderFragment(LanriNor.Client.Components.Tool.Toolbar.DiComponentRenderer.Invoke);
        // The builder is created empty.
        ComponentBuilder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>>();
    }
}
