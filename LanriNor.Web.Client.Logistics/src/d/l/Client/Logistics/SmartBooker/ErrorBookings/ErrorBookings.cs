/*
 * Two render fragments for error bookings, each beside a component builder; the second builder
 * also injects IDialogService alongside the hook and the share store.
 */
using System;
using Fun.Blazor;
using MudBlazor;

namespace d.l.Client.Logistics.SmartBooker.ErrorBookings
{
	internal static class ErrorBookings
	{
		internal static readonly NodeRenderFragment ErrorFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.DiComponentBuilder.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> ErrorHookComponent;

		/// <summary>
		/// Rendering runs ShareDialogComponentBuilder.Invoke, not the DiComponentBuilder used by
		/// ErrorFragment.
		/// </summary>
		internal static readonly NodeRenderFragment ErrorListFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.ErrorBookings.ErrorBookings.ShareDialogComponentBuilder.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, IDialogService>>> ErrorDialogComponent;
	}
}
