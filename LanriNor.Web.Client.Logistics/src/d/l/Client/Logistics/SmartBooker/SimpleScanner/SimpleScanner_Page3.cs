/*
 * Third page of the simple scanner: a fragment rendered by DiComponentBuilder2.Invoke and a
 * builder injecting only IComponentHook.
 */
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	internal static class SimpleScanner_Page3
	{
		internal static readonly NodeRenderFragment PageFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page3.DiComponentBuilder2.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> PageHookComponent;
	}
}
