using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker;

/// <summary>
/// Shell of the smart booking area, with a header and a footer that each have a fragment and a
/// builder.
/// </summary>
internal static class SmartBooker
{
    internal static readonly NodeRenderFragment HeaderFragment;

    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> HookComponent;

    internal static readonly NodeRenderFragment FooterFragment;

    /// <summary>
    /// The footer component takes only an IComponentHook, like HookComponent.
    /// </summary>
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> FooterComponent;
}
