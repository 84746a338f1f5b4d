/*
 * Body and footer fragments of the second smart booker page, with one hook-only builder and one
 * builder that injects both the hook and the share store.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker
{
	internal static class SmartBooker_Page2
	{
		internal static readonly NodeRenderFragment PageBodyFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SmartBooker_Page2.DiComponentRenderer.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> PageHookComponent;

		/// <summary>
		/// Rendering runs DiTupleComponent.Invoke.
		/// </summary>
		internal static readonly NodeRenderFragment PageFooterFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SmartBooker_Page2.DiTupleComponent.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> PageShareComponent;
	}
}
