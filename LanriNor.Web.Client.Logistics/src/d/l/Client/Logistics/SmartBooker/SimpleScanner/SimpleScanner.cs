/*
 * Body, header and footer fragments for the simple scanner with three builders: one injects a hook
 * and a share store, two inject only IComponentHook.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	internal static class SimpleScanner
	{
		/// <summary>
		/// Being static readonly, this can only be assigned by a static initializer of
		/// SimpleScanner.
		/// </summary>
		internal static readonly NodeRenderFragment ScanFragment;

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ScanShareComponent;

		internal static readonly NodeRenderFragment ScanHeaderFragment;

		internal static readonly NodeRenderFragment ScanFooterFragment;

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ScanHookComponent;

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ScanFooterComponent;
	}
}
