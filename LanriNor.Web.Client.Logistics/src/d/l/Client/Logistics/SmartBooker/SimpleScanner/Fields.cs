/*
 * Three node fragments for scanner fields (the whole field, its label and its value), each beside
 * a builder for a component injected with IComponentHook and IShareStore.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker.SimpleScanner
{
	internal static class Fields
	{
		/// <summary>
		/// Being static readonly, this can only be assigned by a static initializer of Fields.
		/// </summary>
		internal static readonly NodeRenderFragment FieldFragment;

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> FieldShareComponent;

		internal static readonly NodeRenderFragment FieldLabelFragment;

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> FieldLabelShareComponent;

		internal static readonly NodeRenderFragment FieldValueFragment;

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> FieldValueShareComponent;
	}
}
