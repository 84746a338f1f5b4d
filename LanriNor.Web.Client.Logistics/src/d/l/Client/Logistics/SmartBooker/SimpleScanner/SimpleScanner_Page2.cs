/*
 * Second page of the simple scanner: a fragment rendered by DIComponentFragment.Invoke and a
 * builder injecting only IComponentHook.
 */
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	internal static class SimpleScanner_Page2
	{
		internal static readonly NodeRenderFragment PageFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page2.DIComponentFragment.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> PageHookComponent;
	}
}
