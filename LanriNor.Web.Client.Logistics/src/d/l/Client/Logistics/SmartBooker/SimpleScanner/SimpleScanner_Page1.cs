/*
 * First page of the simple scanner: a fragment rendered by DIComponentWriter.Invoke and a builder
 * injecting IComponentHook and IShareStore.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	internal static class SimpleScanner_Page1
	{
		internal static readonly NodeRenderFragment PageFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SimpleScanner.SimpleScanner_Page1.DIComponentWriter.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> PageShareComponent;
	}
}
