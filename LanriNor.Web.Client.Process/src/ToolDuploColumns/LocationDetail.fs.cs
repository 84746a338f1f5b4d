/*
 * Builds a reactive location form fragment by chaining adaptive bindings. The location list and
 * its loading flag feed a loader that subscribes to the location-type hook. That hook's state is
 * flattened into a list plus a busy flag, then bound to the form's UpLocationId field and finally
 * to the LocationTypeId field with its errors. While either list is loading, the chain yields a
 * linear loader instead of the form. Small closures write MudBlazor attributes into a
 * RenderTreeBuilder, each taking a sequence index and returning the next free one so they can be
 * chained; others match details by location id or forward a selected detail's id to a setter.
 */
using System;
using System.Collections.Generic;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using FSharp.Data.Adaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using LanriNor.Client.Share;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Components;
using MudBlazor;
using LanriNor.Share.Process;
using Microsoft.FSharp.Core;
using LocationTypeList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.LocationType>;
using LocationDetailList = Microsoft.FSharp.Collections.FSharpList<LanriNor.Share.Process.MlocationDetail>;

namespace ToolDuploColumns;

internal static partial class LocationDetailComponents
{
	/// <summary>
	/// Innermost step of the chain: it carries every value captured by the outer steps so Invoke
	/// can build the form context for one UpLocationId value.
	/// </summary>
	internal sealed class UpLocationRenderer : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
	{
		public AdaptiveForm<LocationCuo, string> locationForm;
		public I18n i18n;
		public bool canEdit;
		public LocationDetailList locations;
		public bool isLoadingLocations;
		public LocationTypeList locationTypes;
		public bool isLoading;

		internal UpLocationRenderer(AdaptiveForm<LocationCuo, string> locationForm, I18n i18n, bool canEdit, LocationDetailList locations, bool isLoadingLocations, LocationTypeList locationTypes, bool isLoading)
		{
			this.locationForm = locationForm;
			this.i18n = i18n;
			this.canEdit = canEdit;
			this.locations = locations;
			this.isLoadingLocations = isLoadingLocations;
			this.locationTypes = locationTypes;
			this.isLoading = isLoading;
		}

		public override IAdaptiveValue<NodeRenderFragment> Invoke(int upLocationId)
		{
			// Either flag short-circuits to a constant loader, so no LocationTypeId subscription
			// is made until both lists are ready. A Reloading state also counts here, because the
			// mappers set its flag to true.
			if (isLoadingLocations || isLoading)
			{
				return AValModule.constant<NodeRenderFragment>(Loader.linearLoader);
			}
			// Rebuilds whenever the LocationTypeId value or its error list changes; the bound
			// value has the shape ((current id, setter), errors).
			return AValModule.bind<Tuple<Tuple<int, FSharpFunc<int, Unit>>, FSharpList<string>>, NodeRenderFragment>(
				new LocationFormContext(i18n, canEdit, locations, locationTypes, upLocationId),
				locationForm.UseFieldWithErrors<int>(x => x.LocationTypeId));
		}
	}

	/// <summary>
	/// Middle step: it unpacks the (types, busy) pair and subscribes to UpLocationId, so the
	/// fragment is rebuilt whenever the parent location changes.
	/// </summary>
	internal sealed class LocationTypeBinder : FSharpFunc<Tuple<LocationTypeList, bool>, IAdaptiveValue<NodeRenderFragment>>
	{
		public AdaptiveForm<LocationCuo, string> locationForm;
		public I18n i18n;
		public bool canEdit;
		public LocationDetailList locations;
		public bool isLoadingLocations;

		internal LocationTypeBinder(AdaptiveForm<LocationCuo, string> locationForm, I18n i18n, bool canEdit, LocationDetailList locations, bool isLoadingLocations)
		{
			this.locationForm = locationForm;
			this.i18n = i18n;
			this.canEdit = canEdit;
			this.locations = locations;
			this.isLoadingLocations = isLoadingLocations;
		}

		public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<LocationTypeList, bool> locationTypesState)
		{
			LocationTypeList locationTypes = locationTypesState.Item1;
			bool isLoading = locationTypesState.Item2;
			return AValModule.bind<int, NodeRenderFragment>(
				new UpLocationRenderer(locationForm, i18n, canEdit, locations, isLoadingLocations, locationTypes, isLoading),
				locationForm.UseFieldValue<int>(x => x.UpLocationId));
		}
	}

	/// <summary>
	/// Flattens a location-type loading state into (list, busy). Loaded gives (items, false) and
	/// Reloading keeps the previous items with true, so existing data stays usable; any other state
	/// yields the default list with that state's own IsLoading flag.
	/// </summary>
	internal sealed class LocationTypeLoadingMapper : FSharpFunc<LoadingState<LocationTypeList>, Tuple<LocationTypeList, bool>>
	{
		public LocationTypeList defaultValue;

		internal LocationTypeLoadingMapper(LocationTypeList defaultValue)
		{
			this.defaultValue = defaultValue;
		}

		public override Tuple<LocationTypeList, bool> Invoke(LoadingState<LocationTypeList> x)
		{
			switch (x)
			{
				case LoadingState<LocationTypeList>.Loaded loaded:
					return new Tuple<LocationTypeList, bool>(loaded.Item, false);
				case LoadingState<LocationTypeList>.Reloading reloading:
					return new Tuple<LocationTypeList, bool>(reloading.Item, true);
				default:
					return new Tuple<LocationTypeList, bool>(defaultValue, x.IsLoading);
			}
		}
	}

	/// <summary>
	/// Outermost step: it receives the (locations, busy) pair and nests the location-type and
	/// UpLocationId bindings inside it.
	/// </summary>
	internal sealed class LocationDetailsLoader : FSharpFunc<Tuple<LocationDetailList, bool>, IAdaptiveValue<NodeRenderFragment>>
	{
		public AdaptiveForm<LocationCuo, string> locationForm;
		public IComponentHook hook;
		public I18n i18n;
		public bool canEdit;

		internal LocationDetailsLoader(AdaptiveForm<LocationCuo, string> locationForm, IComponentHook hook, I18n i18n, bool canEdit)
		{
			this.locationForm = locationForm;
			this.hook = hook;
			this.i18n = i18n;
			this.canEdit = canEdit;
		}

		public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<LocationDetailList, bool> locationsState)
		{
			LocationDetailList locations = locationsState.Item1;
			bool isLoadingLocations = locationsState.Item2;
			LocationTypeBinder binder = new LocationTypeBinder(locationForm, i18n, canEdit, locations, isLoadingLocations);
			// Runs inside Invoke, so the hook is requested again each time the location state
			// produces a new value.
			ChangeableValue<LoadingState<LocationTypeList>> loadLocationTypes = Hooks_AppBasic.LocationTypesHook(hook, null);
			// Any location-type state other than Loaded or Reloading falls back to this empty
			// list.
			LocationTypeList defaultValue = LocationTypeList.Empty;
			return AValModule.bind<Tuple<LocationTypeList, bool>, NodeRenderFragment>(
				binder,
				AValModule.map<LoadingState<LocationTypeList>, Tuple<LocationTypeList, bool>>(new LocationTypeLoadingMapper(defaultValue), loadLocationTypes));
		}
	}

	/// <summary>
	/// Same mapping as for location types, applied to location details; for example Reloading(list)
	/// becomes (list, true), which UpLocationRenderer treats as loading.
	/// </summary>
	internal sealed class LocationDetailLoadingMapper : FSharpFunc<LoadingState<LocationDetailList>, Tuple<LocationDetailList, bool>>
	{
		public LocationDetailList defaultValue;

		internal LocationDetailLoadingMapper(LocationDetailList defaultValue)
		{
			this.defaultValue = defaultValue;
		}

		public override Tuple<LocationDetailList, bool> Invoke(LoadingState<LocationDetailList> x)
		{
			switch (x)
			{
				case LoadingState<LocationDetailList>.Loaded loaded:
					return new Tuple<LocationDetailList, bool>(loaded.Item, false);
				case LoadingState<LocationDetailList>.Reloading reloading:
					return new Tuple<LocationDetailList, bool>(reloading.Item, true);
				default:
					return new Tuple<LocationDetailList, bool>(defaultValue, x.IsLoading);
			}
		}
	}

	internal sealed partial class LocationTypeFilter : FSharpFunc<MlocationDetail, bool>
	{
		public IEnumerable<int> locationTypes;

		internal LocationTypeFilter(IEnumerable<int> locationTypes)
		{
			this.locationTypes = locationTypes;
		}
	}

	internal sealed class LocationIdMatcher2 : FSharpFunc<MlocationDetail, bool>
	{
		public FSharpOption<int> locationId;

		internal LocationIdMatcher2(FSharpOption<int> locationId)
		{
			this.locationId = locationId;
		}

		/// <summary>
		/// An F# None option arrives as null, so an unset id matches no detail instead of throwing.
		/// </summary>
		public override bool Invoke(MlocationDetail x)
		{
			if (locationId != null)
			{
				return x.LocationId == locationId.Value;
			}
			return false;
		}
	}

	internal sealed class ErrorAttributeWriter2
	{
		public bool HasError;

		public ErrorAttributeWriter2(bool hasError)
		{
			HasError = hasError;
		}

		/// <summary>
		/// Writes the Error attribute at the given sequence number and returns the next one, e.g.
		/// index 3 yields 4.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "Error", HasError);
			return index + 1;
		}
	}

	internal sealed class ErrorTextRenderer2
	{
		public AttrRenderFragment render;
		public string ErrorText;

		public ErrorTextRenderer2(AttrRenderFragment render, string errorText)
		{
			this.render = render;
			ErrorText = errorText;
		}

		/// <summary>
		/// Runs the wrapped fragment first and places ErrorText at the index it returns, keeping
		/// the sequence numbers ascending.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int next = render.Invoke(comp, builder, index);
			builder.AddAttribute(next, "ErrorText", (object)ErrorText);
			return next + 1;
		}
	}

	internal sealed class MarginVariantRenderer2
	{
		public AttrRenderFragment render2;

		public MarginVariantRenderer2(AttrRenderFragment render2)
		{
			this.render2 = render2;
		}

		/// <summary>
		/// Example: index 5 puts Margin at 5 and Variant at 6, and the wrapped fragment starts at
		/// 7.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "Margin", (object)Margin.Dense);
			int next = index + 1;
			builder.AddAttribute(next, "Variant", (object)Variant.Outlined);
			return render2.Invoke(comp, builder, next + 1);
		}
	}

	internal sealed class LocationIdPredicate2 : FSharpFunc<MlocationDetail, bool>
	{
		public FSharpOption<int> locationId;

		internal LocationIdPredicate2(FSharpOption<int> locationId)
		{
			this.locationId = locationId;
		}

		/// <summary>
		/// Same rule as LocationIdMatcher2: when no id is set, every detail is rejected.
		/// </summary>
		public override bool Invoke(MlocationDetail x)
		{
			if (locationId != null)
			{
				return x.LocationId == locationId.Value;
			}
			return false;
		}
	}

	internal sealed class ValueAttributeRenderer2
	{
		public AttrRenderFragment render;
		public FSharpOption<MlocationDetail> Value;

		public ValueAttributeRenderer2(AttrRenderFragment render, FSharpOption<MlocationDetail> value)
		{
			this.render = render;
			Value = value;
		}

		/// <summary>
		/// Passes the whole option as Value, so an empty selection reaches the component as None.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int next = render.Invoke(comp, builder, index);
			builder.AddAttribute(next, "Value", (object)Value);
			return next + 1;
		}
	}

	internal sealed class LocationSelectionHandler : FSharpFunc<FSharpOption<MlocationDetail>, Unit>
	{
		public FSharpFunc<FSharpOption<int>, Unit> setLocationId;

		internal LocationSelectionHandler(FSharpFunc<FSharpOption<int>, Unit> setLocationId)
		{
			this.setLocationId = setLocationId;
		}

		/// <summary>
		/// Turns the chosen detail, if any, into its location id option via TryGetDetailLocationId
		/// before calling the setter, so the form stores only the id.
		/// </summary>
		public override Unit Invoke(FSharpOption<MlocationDetail> x)
		{
			return setLocationId.Invoke(TryGetDetailLocationId(x));
		}
	}

	internal sealed class CallbackInvoker2
	{
		public FSharpFunc<FSharpOption<MlocationDetail>, Unit> Callback;

		public CallbackInvoker2(FSharpFunc<FSharpOption<MlocationDetail>, Unit> callback)
		{
			Callback = callback;
		}

		/// <summary>
		/// Exposes the F# callback as a void method by dropping its Unit result.
		/// </summary>
		internal void Invoke(FSharpOption<MlocationDetail> value)
		{
			Callback.Invoke(value);
		}
	}

	internal sealed partial class CallbackRenderer
	{
		public AttrRenderFragment render;
		public FSharpFunc<FSharpOption<MlocationDetail>, Unit> Callback;

		public CallbackRenderer(AttrRenderFragment render, FSharpFunc<FSharpOption<MlocationDetail>, Unit> callback)
		{
			this.render = render;
			Callback = callback;
		}
	}
}
