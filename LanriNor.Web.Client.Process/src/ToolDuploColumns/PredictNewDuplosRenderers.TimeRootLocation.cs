/*
 * Provides the pieces of the new-duplos prediction widget that let a user choose a target time and
 * a root location, and connects changes in either value to reload callbacks.
 * PredictNewDuplosSubscriber registers one callback on targetTime and one on rootLocation, and
 * both callbacks share the same bundles, time and location cells. The time picker is built from
 * the current time: TargetTimeBinder pairs it with a setter, and TargetTimeSetter writes the new
 * value inside an adaptive transaction. The location picker is a MudAutocomplete whose attributes
 * come from a chain of fragments, each writing at a sequence index and returning the next free
 * one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share.Process;
using static Fun.Blazor.Utils.Internal;
using PredictedFactoryNewDuploBundle = LanriNor.Client.Process.PredictNewDuplos.PredictedFactoryNewDuploBundle;

namespace ToolDuploColumns
{
	internal static partial class PredictNewDuplosRenderers
	{
		internal sealed partial class PredictNewDuplosSubscriber : FSharpFunc<Unit, Unit>
		{
			/// <summary>
			/// Every callback created in Invoke gets these same five references, so a change to
			/// either cell can read the current value of the other.
			/// </summary>
			internal PredictNewDuplosSubscriber(IComponentHook hook, ProcessApi processApi, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<PredictedFactoryNewDuploBundle>>> bundles, ChangeableValue<DateTime> targetTime, ChangeableValue<int> rootLocation)
			{
				this.hook = hook;
				this.processApi = processApi;
				this.toolApi = toolApi;
				this.bundles = bundles;
				this.targetTime = targetTime;
				this.rootLocation = rootLocation;
			}

			/// <summary>
			/// Each returned registration is handed to hook.AddDispose, which ties both callbacks
			/// to the hook's lifetime. The F# unit result is represented as null in C#.
			/// </summary>
			public override Unit Invoke(Unit _)
			{
				hook.AddDispose(EvaluationCallbackExtensions.AddEvaluateAndRegisterCallback<DateTime>(targetTime, new DateTimeSyncHandler(processApi, toolApi, bundles, targetTime, rootLocation)));
				hook.AddDispose(EvaluationCallbackExtensions.AddEvaluateAndRegisterCallback<int>(rootLocation, new RootLocationChangedCallback(processApi, toolApi, bundles, targetTime, rootLocation)));
				return null;
			}
		}

		/// <summary>
		/// Writes three attributes at consecutive sequence numbers and returns the next free one.
		/// For index 5, style goes at 5, Outlined at 6 and Elevation at 7, and the method returns
		/// 8.
		/// </summary>
		internal static class PaperAttributesFragment
		{
			internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				int value;
				int value2;
				// The pooled builder goes back to the pool in finally even if AddAttribute throws.
				// ToString has already produced the style string by then, so returning the builder
				// cannot change it.
				StringBuilder stringBuilder = stringBuilderPool.Get();
				try
				{
					RenderTreeBuilder renderTreeBuilder = builder;
					int sequence = index;
					// Produces "12px" for the gap. The invariant culture keeps the number's
					// formatting independent of the current locale.
					string text = 12.ToString(null, CultureInfo.InvariantCulture) + "px";
					// The assembled value is "padding: 4px 8px; display: flex; align-items:
					// center; gap: 12px; ".
					renderTreeBuilder.AddAttribute(sequence, "style", stringBuilder.Append("padding: ").Append(4).Append("px ").Append(8)
						.Append("px; ")
						.Append("display")
						.Append(": ")
						.Append("flex")
						.Append("; ")
						.Append("align-items")
						.Append(": ")
						.Append("center")
						.Append("; ")
						.Append("gap")
						.Append(": ")
						.Append(text)
						.Append("; ")
						.ToString());
				}
				finally
				{
					stringBuilderPool.Return(stringBuilder);
				}
				value = index + 1;
				builder.AddAttribute(value, "Outlined", true);
				value2 = value + 1;
				builder.AddAttribute(value2, "Elevation", (object)0);
				return value2 + 1;
			}
		}

		internal sealed class TargetTimePickerFactory : FSharpFunc<Tuple<DateTime, FSharpFunc<DateTime, Unit>>, IAdaptiveValue<NodeRenderFragment>>
		{
			public Fun.Blazor.I18n.I18n i18n;

			internal TargetTimePickerFactory(Fun.Blazor.I18n.I18n i18n)
			{
				this.i18n = i18n;
			}

			/// <summary>
			/// The result is a constant adaptive value, so it never changes once created.
			/// DateTime.Now is read once here, when Invoke runs, and passed as the fourth argument.
			/// </summary>
			public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<DateTime, FSharpFunc<DateTime, Unit>> binding)
			{
				return AValModule.constant<NodeRenderFragment>(Fields.DateTimePicker.Create(
					binding,
					FSharpOption<string>.Some(i18n.tran("Widgets.PredictNewDuplos.TargetTime", Array.Empty<object>())),
					null,
					FSharpOption<DateTime>.Some(DateTime.Now),
					null,
					null));
			}
		}

		/// <summary>
		/// FSharp.Data.Adaptive only allows a changeable value to be written inside a transaction,
		/// so this write is wrapped as a unit function for TransactionModule.transact.
		/// </summary>
		internal sealed class SetTargetTimeAction : FSharpFunc<Unit, Unit>
		{
			public ChangeableValue<DateTime> targetTime;

			public DateTime NewTime;

			internal SetTargetTimeAction(ChangeableValue<DateTime> targetTime, DateTime newTime)
			{
				this.targetTime = targetTime;
				NewTime = newTime;
			}

			public override Unit Invoke(Unit _)
			{
				targetTime.Value = NewTime;
				return null;
			}
		}

		/// <summary>
		/// This is the setter that TargetTimeBinder pairs with the current time. Each picked time
		/// is committed in its own transaction.
		/// </summary>
		internal sealed class TargetTimeSetter : FSharpFunc<DateTime, Unit>
		{
			public ChangeableValue<DateTime> targetTime;

			internal TargetTimeSetter(ChangeableValue<DateTime> targetTime)
			{
				this.targetTime = targetTime;
			}

			public override Unit Invoke(DateTime x)
			{
				return TransactionModule.transact<Unit>(new SetTargetTimeAction(targetTime, x));
			}
		}

		internal sealed class TargetTimeBinder : FSharpFunc<DateTime, Tuple<DateTime, FSharpFunc<DateTime, Unit>>>
		{
			public FSharpFunc<DateTime, Unit> setValue;

			internal TargetTimeBinder(FSharpFunc<DateTime, Unit> setValue)
			{
				this.setValue = setValue;
			}

			/// <summary>
			/// Maps each time to (current value, setter), which is the binding tuple that
			/// TargetTimePickerFactory expects.
			/// </summary>
			public override Tuple<DateTime, FSharpFunc<DateTime, Unit>> Invoke(DateTime x)
			{
				return new Tuple<DateTime, FSharpFunc<DateTime, Unit>>(x, setValue);
			}
		}

		internal sealed class LocationIdSelector : FSharpFunc<MlocationDetail, int>
		{
			internal static readonly LocationIdSelector Instance = new LocationIdSelector();

			public override int Invoke(MlocationDetail x)
			{
				return x.LocationId;
			}
		}

		/// <summary>
		/// The check is an exact match on LocationTypeId 1. Like the other stateless functions
		/// here, it is shared through a single Instance.
		/// </summary>
		internal sealed class IsRootTypeLocation : FSharpFunc<MlocationDetail, bool>
		{
			internal static readonly IsRootTypeLocation Instance = new IsRootTypeLocation();

			public override bool Invoke(MlocationDetail x)
			{
				return x.LocationTypeId == 1;
			}
		}

		internal sealed class LoadingRegionFragment
		{
			public bool isLoading;

			public LoadingRegionFragment(bool isLoading)
			{
				this.isLoading = isLoading;
			}

			/// <summary>
			/// Always takes exactly one outer sequence number, whether loading or not, so later
			/// frames keep stable numbers. Inside the region, the loader starts again at sequence
			/// 0.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
			{
				builder.OpenRegion(sequence);
				if (isLoading)
				{
					Loader.circularLoader.Invoke(comp, builder, 0);
				}
				builder.CloseRegion();
				return sequence + 1;
			}
		}

		internal sealed class LocationOptionMapper : FSharpFunc<MlocationDetail, FSharpOption<MlocationDetail>>
		{
			internal static readonly LocationOptionMapper Instance = new LocationOptionMapper();

			/// <summary>
			/// Wraps each location in Some, because the autocomplete's item type is an option.
			/// </summary>
			public override FSharpOption<MlocationDetail> Invoke(MlocationDetail value)
			{
				return FSharpOption<MlocationDetail>.Some(value);
			}
		}

		internal sealed class LocationNameFilter : FSharpFunc<MlocationDetail, bool>
		{
			public string SearchText;

			internal LocationNameFilter(string searchText)
			{
				SearchText = searchText;
			}

			/// <summary>
			/// Uses an ordinal substring match that ignores case, so "ab" matches "Lab-AB". An
			/// empty search text matches every name.
			/// </summary>
			public override bool Invoke(MlocationDetail x)
			{
				return x.Name.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
			}
		}

		internal sealed class LocationSearchHandler
		{
			public IEnumerable<MlocationDetail> locations;

			public LocationSearchHandler(IEnumerable<MlocationDetail> locations)
			{
				this.locations = locations;
			}

			internal Task<IEnumerable<FSharpOption<MlocationDetail>>> Invoke(string q)
			{
				return PredictNewDuplosRenderers.SearchLocations(locations, q);
			}
		}

		internal sealed class SearchFuncFragment
		{
			public Func<string, Task<IEnumerable<FSharpOption<MlocationDetail>>>> value;

			public SearchFuncFragment(Func<string, Task<IEnumerable<FSharpOption<MlocationDetail>>>> value)
			{
				this.value = value;
			}

			internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
			{
				// MudAutocomplete's SearchFunc also takes a cancellation token. The lambda ignores
				// the token and passes only the text on.
				builder.AddAttribute(index, "SearchFunc", (object)new Func<string, System.Threading.CancellationToken, Task<IEnumerable<FSharpOption<MlocationDetail>>>>((text, _) => value(text)));
				return index + 1;
			}
		}

		internal sealed class InnerFragment
		{
			public AttrRenderFragment render2;

			public InnerFragment(AttrRenderFragment render2)
			{
				this.render2 = render2;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// Passes the index straight to the wrapped fragment without changing anything.
				return render2.Invoke(comp, builder, index);
			}
		}

		internal sealed class LocationIdEqualsPredicate : FSharpFunc<MlocationDetail, bool>
		{
			public int LocationId;

			internal LocationIdEqualsPredicate(int locationId)
			{
				LocationId = locationId;
			}

			public override bool Invoke(MlocationDetail x)
			{
				return x.LocationId == LocationId;
			}
		}

		internal sealed class SelectedLocationFragment
		{
			public AttrRenderFragment render;

			public FSharpOption<MlocationDetail> SelectedLocation;

			public SelectedLocationFragment(AttrRenderFragment render, FSharpOption<MlocationDetail> selectedLocation)
			{
				this.render = render;
				SelectedLocation = selectedLocation;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// The wrapped attributes are written first, and Value goes at the index they
				// return.
				int next = render.Invoke(comp, builder, index);
				builder.AddAttribute(next, "Value", (object)SelectedLocation);
				return next + 1;
			}
		}

		internal sealed class SelectedLocationIdSetter
		{
			public FSharpFunc<int, Unit> setV;

			public SelectedLocationIdSetter(FSharpFunc<int, Unit> setV)
			{
				this.setV = setV;
			}

			/// <summary>
			/// A null option means None, which is a cleared selection. It returns early, so the
			/// location cell keeps its previous id, and only Some writes a LocationId.
			/// </summary>
			internal void Invoke(FSharpOption<MlocationDetail> x)
			{
				if (x == null)
				{
					return;
				}
				setV.Invoke(x.Value.LocationId);
			}
		}

		internal sealed class SelectedLocationChangedFragment
		{
			public FSharpFunc<int, Unit> setV;

			public AttrRenderFragment render;

			public SelectedLocationChangedFragment(FSharpFunc<int, Unit> setV, AttrRenderFragment render)
			{
				this.setV = setV;
				this.render = render;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				int next = render.Invoke(comp, builder, index);
				// comp is the receiver of the callback, so Blazor treats the handler as belonging
				// to that component.
				builder.AddAttribute<FSharpOption<MlocationDetail>>(next, "ValueChanged", EventCallback.Factory.Create<FSharpOption<MlocationDetail>>(comp, new Action<FSharpOption<MlocationDetail>>(new SelectedLocationIdSetter(setV).Invoke)));
				return next + 1;
			}
		}

		internal sealed class LocationDisplayName : FSharpFunc<FSharpOption<MlocationDetail>, string>
		{
			internal static readonly LocationDisplayName Instance = new LocationDisplayName();

			public override string Invoke(FSharpOption<MlocationDetail> x)
			{
				// If LocationNameOf yields None, the display falls back to "---".
				FSharpOption<string> name = PredictNewDuplosRenderers.LocationNameOf(x);
				if (name == null)
				{
					return "---";
				}
				return name.Value;
			}
		}

		internal sealed class LocationDisplayFuncInvoker
		{
			public FSharpFunc<FSharpOption<MlocationDetail>, string> Format;

			public LocationDisplayFuncInvoker(FSharpFunc<FSharpOption<MlocationDetail>, string> format)
			{
				Format = format;
			}

			internal string Invoke(FSharpOption<MlocationDetail> x)
			{
				return Format.Invoke(x);
			}
		}

		internal sealed class ToStringFuncFragment
		{
			public Func<FSharpOption<MlocationDetail>, string> value;

			public ToStringFuncFragment(Func<FSharpOption<MlocationDetail>, string> value)
			{
				this.value = value;
			}

			internal int Invoke(IComponent _, RenderTreeBuilder builder, int index)
			{
				builder.AddAttribute(index, "ToStringFunc", (object)value);
				return index + 1;
			}
		}

		internal sealed class CombinedFragment
		{
			public AttrRenderFragment render;

			public AttrRenderFragment render2;

			public CombinedFragment(AttrRenderFragment render, AttrRenderFragment render2)
			{
				this.render = render;
				this.render2 = render2;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// render writes first, and render2 continues from the index it returns, so the two
				// attribute sets occupy consecutive sequence numbers.
				return render2.Invoke(comp, builder, render.Invoke(comp, builder, index));
			}
		}

		internal sealed class RootLocationAutocomplete
		{
			public Fun.Blazor.I18n.I18n i18n;

			public IEnumerable<MlocationDetail> locations;

			public int SelectedLocationId;

			public FSharpFunc<int, Unit> setV;

			public RootLocationAutocomplete(Fun.Blazor.I18n.I18n i18n, IEnumerable<MlocationDetail> locations, int selectedLocationId, FSharpFunc<int, Unit> setV)
			{
				this.i18n = i18n;
				this.locations = locations;
				SelectedLocationId = selectedLocationId;
				this.setV = setV;
			}

			/// <summary>
			/// Builds the root-location autocomplete. The component frame takes index, its
			/// attributes start at index + 1, and Label comes last. For index 10 the order is
			/// SearchFunc 11, Value 12, ValueChanged 13, ToStringFunc 14 and Label 15, and 16 is
			/// returned.
			/// </summary>
			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				builder.OpenComponent<MudAutocomplete<FSharpOption<MlocationDetail>>>(index);
				var searchFunc = new Func<string, Task<IEnumerable<FSharpOption<MlocationDetail>>>>(new LocationSearchHandler(locations).Invoke);
				var searchAttr = new AttrRenderFragment(new SearchFuncFragment(searchFunc).Invoke);
				var innerAttr = new AttrRenderFragment(new InnerFragment(searchAttr).Invoke);
				// If no location has SelectedLocationId, TryFind returns None, and the
				// autocomplete is given None as its Value.
				FSharpOption<MlocationDetail> selected = SeqModule.TryFind<MlocationDetail>(new LocationIdEqualsPredicate(SelectedLocationId), locations);
				var valueAttr = new AttrRenderFragment(new SelectedLocationFragment(innerAttr, selected).Invoke);
				var bindingAttr = new AttrRenderFragment(new SelectedLocationChangedFragment(setV, valueAttr).Invoke);
				var toStringFunc = new Func<FSharpOption<MlocationDetail>, string>(new LocationDisplayFuncInvoker(LocationDisplayName.Instance).Invoke);
				var toStringAttr = new AttrRenderFragment(new ToStringFuncFragment(toStringFunc).Invoke);
				// The nesting fixes the attribute order. bindingAttr already contains searchAttr
				// and valueAttr, and toStringAttr is added after it.
				var attributes = new AttrRenderFragment(new CombinedFragment(bindingAttr, toStringAttr).Invoke);
				string label = i18n.tran("Widgets.PredictNewDuplos.RootLocation", Array.Empty<object>());
				int next = attributes.Invoke(comp, builder, index + 1);
				builder.AddAttribute(next, "Label", (object)label);
				builder.CloseComponent();
				return next + 1;
			}
		}

		internal sealed class NodeFragmentPair
		{
			public NodeRenderFragment render1;

			public NodeRenderFragment render2;

			public NodeFragmentPair(NodeRenderFragment render1, NodeRenderFragment render2)
			{
				this.render1 = render1;
				this.render2 = render2;
			}

			internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
			{
				// render1's frames come before render2's, and both use one continuous run of
				// sequence numbers.
				return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
			}
		}

		internal sealed class NodeFragmentMapper : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
		{
			public NodeRenderFragment render1;

			internal NodeFragmentMapper(NodeRenderFragment render1)
			{
				this.render1 = render1;
			}

			/// <summary>
			/// Places the fixed render1 in front of each fragment it is given.
			/// </summary>
			public override NodeRenderFragment Invoke(NodeRenderFragment render2)
			{
				return new NodeRenderFragment(new NodeFragmentPair(render1, render2).Invoke);
			}
		}

		internal sealed class AdaptiveNodeFragmentMapper : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
		{
			public IAdaptiveValue<NodeRenderFragment> Source;

			internal AdaptiveNodeFragmentMapper(IAdaptiveValue<NodeRenderFragment> source)
			{
				Source = source;
			}

			public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
			{
				// Each new value of Source is rendered after render1, so the result updates
				// whenever Source changes while render1 stays the same.
				return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new NodeFragmentMapper(render1), Source);
			}
		}
	}
}
