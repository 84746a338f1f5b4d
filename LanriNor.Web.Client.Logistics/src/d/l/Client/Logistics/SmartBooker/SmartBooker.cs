/*
 * Header and footer fragments of the smart booker, each rendered by a different Invoke method and
 * each beside a hook-injected component builder.
 */
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker;

internal static class SmartBooker
{
    internal static readonly NodeRenderFragment HeaderFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SmartBooker.DiComponentRenderer.Invoke);

    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> HookComponent;

    /// <summary>
    /// Uses SmartBookerDiRenderer, not the DiComponentRenderer behind HeaderFragment.
    /// </summary>
    internal static readonly NodeRenderFragment FooterFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SmartBooker.SmartBookerDiRenderer.Invoke);

    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> FooterComponent;
}
