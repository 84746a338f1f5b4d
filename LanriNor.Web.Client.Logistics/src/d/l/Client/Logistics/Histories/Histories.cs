/*
 * Module-level render values for the histories view: an attribute fragment, two attribute
 * wrappers, a body fragment and a builder for a hook-injected component.
 */
using Fun.Blazor;
using static Fun.Blazor.Utils.Internal;

namespace d.l.Client.Logistics.Histories
{
	internal static class Histories
	{
		internal static readonly AttrRenderFragment AttributeFragment;

		internal static readonly AttrRenderFragmentWrapper PrimaryAttributeWrapper;

		internal static readonly AttrRenderFragmentWrapper SecondaryAttributeWrapper;

		/// <summary>
		/// Each render of this fragment calls DiComponentRenderer.Invoke in the Histories class
		/// under LanriNor.Client.Logistics.
		/// </summary>
		internal static readonly NodeRenderFragment BodyFragment = new NodeRenderFragment(LanriNor.Client.Logistics.Histories.Histories.DiComponentRenderer.Invoke);

		/// <summary>The module's builder value (a MudBlazor DSL builder; nothing reads it).</summary>
		internal static readonly MudBlazor.DslCE.__n4a7d9b544acfec3a7200540e<object> ValueSlot = new MudBlazor.DslCE.__n4a7d9b544acfec3a7200540e<object>();

		/// <summary>
		/// Builder for a component whose IComponentHook comes from dependency injection.
		/// </summary>
		internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> HookComponent;
	}
}
