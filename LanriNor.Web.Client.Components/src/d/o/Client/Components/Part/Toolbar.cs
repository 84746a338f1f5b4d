/*
 * Holds the part toolbar's content fragment, its component builder and an index.
 */
using Fun.Blazor;
using System;
using LanriNor.Client.Components;

namespace d.o.Client.Components.Part;
internal static class Toolbar
{
    internal static readonly NodeRenderFragment Content;

    /// <summary>
    /// The builder's component is injected with a hook, the share store, and the tool and system
    /// components.
    /// </summary>
    internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IToolComponent, ISystemComponent>>> ComponentBuilder;
    internal static int Index;
}
