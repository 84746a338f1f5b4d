/*
 * The scanner's render fragment, which runs DIComponentRenderer.Invoke, and a builder for a
 * component injected with IComponentHook and IDialogService.
 */
using System;
using Fun.Blazor;
using MudBlazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	/// <summary>
	/// 扫描枪
	/// </summary>
	internal static class Scanner
	{
		internal static readonly NodeRenderFragment ScannerFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.SimpleScanner.Scanner.DIComponentRenderer.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IDialogService>>> ScannerDialogComponent;
	}
}
