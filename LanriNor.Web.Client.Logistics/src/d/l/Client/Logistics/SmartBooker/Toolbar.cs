/*
 * Smart booker toolbar: a fragment rendered by Toolbar.Invoke under LanriNor.Client.Logistics,
 * plus a builder for a component injected with a hook and a share store.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker
{
	internal static class Toolbar
	{
		internal static readonly NodeRenderFragment ToolbarFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.Toolbar.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ToolbarShareComponent;
	}
}
