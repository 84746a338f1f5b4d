/*
 * Renders the allocations view of a dialog with Fun.Blazor render fragments. Each fragment is an
 * Invoke(comp, builder, index) that writes frames to a RenderTreeBuilder starting at sequence
 * number index and returns the next free number, so fragments chain by passing one result into the
 * next. DialogMarkupRenderer lays out a padded flex row holding an adaptive switch, a spacer, a
 * vertical divider and an adaptive allocations view. Many classes wrap an inner
 * AttrRenderFragment, run it first and then append one fixed MudBlazor parameter, so stacking them
 * builds up a grid's attribute set. AllocationFilter is a predicate over allocations, and the
 * remaining fragments emit grid keys and items, a column property, a place id, a tooltip and an
 * error icon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Fun.Result;
using Fun.Blazor;
using Fun.Css;
using Fun.Blazor.I18n;
using FSharp.Data.Adaptive;
using LanriNor.Client;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Client.Process;
using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
using IComponent = Microsoft.AspNetCore.Components.IComponent;

namespace ToolDuploColumns;

internal static partial class AllocationColumns {

	internal sealed partial class DialogMarkupRenderer {
		/// <summary>
		/// Emits two nested divs and returns the sequence number after the last frame written. For
		/// example, with index 5 the outer div takes 5, the inner div takes 6 and its style takes
		/// 7, and the adaptive switch starts at 8. Every later step then continues from the number
		/// the step before it returned.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
			int num = index + 1;
			builder.OpenElement(num, ((IElementBuilder)DslElements_generated.div).Name);
			int num2 = num + 1;
			int result = num2 + 1;
			// The pooled builder is handed back in the finally block, so it returns to the pool
			// even if building the style throws. Its text is copied out with ToString before that
			// happens, so the builder must not be used after Return.
			StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
			try
			{
				// The string "8px" is passed to FlexStyleBuilder. The text that builder produces
				// is written first, and "padding: 10px; " is appended after it.
				string text = 8.ToString(null, CultureInfo.InvariantCulture) + "px";
				Fun.Css.Internal.CombineKeyValue flexStyle = new Fun.Css.Internal.CombineKeyValue(new FlexStyleBuilder(text).Invoke);
				builder.AddAttribute(num2, "style", flexStyle.Invoke(stringBuilder).Append("padding").Append(": ").Append(10)
					.Append("px; ")
					.ToString());
			}
			finally
			{
				Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
			}
			// Maps showAffectedToolsOnly into a pair of its current value and a setter, then binds
			// that pair to a switch fragment. The switch re-renders whenever the flag changes, and
			// its returned sequence number becomes the starting point for the spacer.
			int type = DslAdaptive.adapt.Run(AValModule.bind<Tuple<bool, FSharpFunc<bool, Unit>>, NodeRenderFragment>(new AffectedToolsSwitchFactory(i18n), AValModule.map<bool, Tuple<bool, FSharpFunc<bool, Unit>>>(new PairWithSetter(new AffectedToolsOnlySetter(showAffectedToolsOnly)), showAffectedToolsOnly)))(comp, builder, result);
			// The spacer sits between the switch and the divider and takes the sequence number the
			// adaptive fragment returned.
			builder.OpenComponent<MudSpacer>(type);
			builder.CloseComponent();
			int num3 = type + 1;
			builder.OpenComponent<MudDivider>(num3);
			int num4 = num3 + 1;
			builder.AddAttribute(num4, "FlexItem", true);
			int num5 = num4 + 1;
			builder.AddAttribute(num5, "Vertical", true);
			int result2 = num5 + 1;
			builder.CloseComponent();
			// Re-renders the allocations view whenever the allocations loading state changes. The
			// many captured values are passed into the renderer only through its constructor.
			int num6 = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpList<MachiningToolLean.Allocation>>, NodeRenderFragment>(new AllocationsRenderer(mlocationId, jobId, onClose, onFinished, hook, processApi, dialog, i18n, allowEdit, hasDuploTransferRight, allocations, job, toolCartId, transferTargetLoc), allocations))(comp, builder, result2);
			// Closes the inner div, which holds the style, the switch, the spacer, the divider and
			// the allocations view. The next CloseElement closes the outer div.
			builder.CloseElement();
			int result3 = num6;
			builder.CloseElement();
			return result3;
		}
	}

	/// <summary>
	/// Keeps an allocation when it has a needed tool or is flagged for offload. An allocation with
	/// neededTool null and offload false is dropped, while one with neededTool null and offload
	/// true is kept.
	/// </summary>
	[Serializable]
	internal sealed class AllocationFilter : FSharpFunc<MachiningToolLean.Allocation, bool> {

		/// <summary>
		/// The filter holds no state, so one shared instance serves every call.
		/// </summary>
		internal static readonly AllocationFilter Instance = new AllocationFilter();

		internal AllocationFilter()
		{
		}

		public override bool Invoke(MachiningToolLean.Allocation x)
		{
			// The check goes through an object cast, so it is a plain reference test against null.
			if ((object)x.neededTool != null)
			{
				return true;
			}
			return x.offload;
		}
	}

	[Serializable]
	internal sealed class GridFragment {
		/// <summary>
		/// Becomes the component's Blazor key. When a render brings a different value, Blazor
		/// treats the grid as a new instance and discards its old state.
		/// </summary>
		public string gridRefreshKey;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public IEnumerable<MachiningToolLean.Allocation> Allocations;

		public GridFragment(string gridRefreshKey, IEnumerable<MachiningToolLean.Allocation> allocations)
		{
			this.gridRefreshKey = gridRefreshKey;
			Allocations = allocations;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num;
			StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
			try
			{
				// Builds a fixed inline style that lets the grid fill its container. The overflow
				// properties are written twice, and browsers apply the last occurrence, which is
				// auto for both axes.
				builder.AddAttribute(index, "style", stringBuilder.Append("flex").Append(": ").Append("1")
					.Append("; ")
					.Append("height")
					.Append(": ")
					.Append("100%")
					.Append("; ")
					.Append("width")
					.Append(": ")
					.Append("100%")
					.Append("; ")
					.Append("position")
					.Append(": ")
					.Append("relative")
					.Append("; ")
					.Append("overflow-x")
					.Append(": ")
					.Append("hidden")
					.Append("; ")
					.Append("overflow-y")
					.Append(": ")
					.Append("auto")
					.Append("; ")
					.Append("overflow-x")
					.Append(": ")
					.Append("auto")
					.Append("; ")
					.Append("overflow-y")
					.Append(": ")
					.Append("auto")
					.Append("; ")
					.ToString());
			}
			finally
			{
				Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
			}
			int num2 = index + 1;
			// The key is assigned after the style attribute has been written. No sequence number
			// is used for it, so the next attribute reuses index + 1.
			builder.SetKey(gridRefreshKey);
			num = num2;
			builder.AddAttribute(num, "Items", Allocations);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class FixedHeaderFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public FixedHeaderFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "FixedHeader", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class GridHeaderFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public GridHeaderFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "Hover", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class ElevationFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public ElevationFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// Elevation is set to zero, which gives the grid no shadow.
			builder.AddAttribute(num, "Elevation", 0);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class DenseFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public DenseFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "Dense", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class GridLoadingFragment {
		/// <summary>
		/// The loading flag is captured when the fragment is built, so a later change to the source
		/// value is only seen when a new fragment is created.
		/// </summary>
		public bool isLoading;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public GridLoadingFragment(bool isLoading, AttrRenderFragment render)
		{
			this.isLoading = isLoading;
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "Loading", isLoading);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class GridToolbarFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public GridToolbarFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// Despite the class name, this wrapper adds only the Striped parameter.
			builder.AddAttribute(num, "Striped", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class BorderedFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public BorderedFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "Bordered", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class FixedHeaderTableFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public FixedHeaderTableFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "FixedHeader", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class FilterModeFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public FilterModeFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// Uses a filter row under the column headers, as opposed to menu or popover filtering.
			builder.AddAttribute(num, "FilterMode", DataGridFilterMode.ColumnFilterRow);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class FilterCaseSensitivityFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public FilterCaseSensitivityFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "FilterCaseSensitivity", DataGridFilterCaseSensitivity.CaseInsensitive);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class ColumnsPanelReorderingFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public ColumnsPanelReorderingFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "ColumnsPanelReordering", true);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class ColumnResizeModeFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public ColumnResizeModeFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// Column resizing is done in Container mode.
			builder.AddAttribute(num, "ColumnResizeMode", ResizeMode.Container);
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class PropertyFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Expression<Func<MachiningToolLean.Allocation, int>> Expression;

		public PropertyFragment(Expression<Func<MachiningToolLean.Allocation, int>> expression)
		{
			Expression = expression;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			// Writes the attribute directly with no inner fragment, so it takes exactly one
			// sequence number.
			builder.AddAttribute(index, "Property", Expression);
			return index + 1;
		}
	}

	[Serializable]
	internal sealed class TitleFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public TitleFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// The column title is the literal "#".
			builder.AddAttribute(num, "Title", "#");
			return num + 1;
		}
	}

	[Serializable]
	internal sealed class LocationPlaceFragment {
		public MachiningToolLean.LocationPlace Place;

		public LocationPlaceFragment(MachiningToolLean.LocationPlace place)
		{
			Place = place;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenElement(index, ((IElementBuilder)DslElements_generated.span).Name);
			int num;
			int num2 = (num = index + 1);
			int placeId = Place.placeId;
			builder.AddContent(num2, placeId);
			int result = num + 1;
			builder.CloseElement();
			return result;
		}
	}

	[Serializable]
	internal sealed class ContentFragment2 {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public object Value;

		public ContentFragment2(object value)
		{
			Value = value;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			// Adds Value as content at a single sequence number. Blazor turns the object into text
			// when rendering.
			builder.AddContent(index, Value);
			return index + 1;
		}
	}

	[Serializable]
	internal sealed class TooltipContentRenderer {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NodeRenderFragment fragment;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<IComponent> comp;

		public TooltipContentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
		{
			this.fragment = fragment;
			this.comp = comp;
		}

		/// <summary>
		/// Runs as a standalone RenderFragment with its own frame range, so numbering starts again
		/// at 0. When comp is None the fragment receives null.
		/// </summary>
		internal void Invoke(RenderTreeBuilder tb)
		{
			fragment.Invoke(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
		}
	}

	[Serializable]
	internal sealed class TooltipContentFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NodeRenderFragment fragment;

		public TooltipContentFragment(NodeRenderFragment fragment)
		{
			this.fragment = fragment;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			// The current component is wrapped in Some so that the tooltip renderer can later pass
			// it back to the inner fragment.
			FSharpOption<IComponent> someComp = FSharpOption<IComponent>.Some(comp);
			// The tooltip body is a RenderFragment created fresh on each render. It renders the
			// captured fragment lazily, inside the tooltip, and not inline here.
			builder.AddAttribute(index, "TooltipContent", (object)new RenderFragment(new TooltipContentRenderer(fragment, someComp).Invoke));
			return index + 1;
		}
	}

	[Serializable]
	internal sealed class ArrowPlacementFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render2;

		public ArrowPlacementFragment(AttrRenderFragment render2)
		{
			this.render2 = render2;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			// Unlike the other wrappers, this one writes Arrow and Placement first and then runs
			// the inner fragment, which continues from index + 2.
			AttrRenderFragment render = render2;
			builder.AddAttribute(index, "Arrow", true);
			int num = index + 1;
			// Places the tooltip to the right of its target.
			builder.AddAttribute(num, "Placement", Placement.Right);
			return render.Invoke(comp, builder, num + 1);
		}
	}

	[Serializable]
	internal sealed class ColorFragment {
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public ColorFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			// Sets the component's Color to Error after the inner attributes have been written.
			builder.AddAttribute(num, "Color", Color.Error);
			return num + 1;
		}
	}

	[Serializable]
	internal static class IconFragment {
		/// <summary>
		/// Opens a MudIcon and sets its size, color and icon on the three numbers that follow. It
		/// returns index + 4, the number after the last attribute.
		/// </summary>
		internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<MudIcon>(index);
			int num;
			int index2 = (num = index + 1);
			builder.AddAttribute(index2, "Size", Size.Small);
			int result;
			int index3 = (result = num + 1);
			builder.AddAttribute(index3, "Color", Color.Error);
			int result2 = result + 1;
			// The Icon parameter takes this SVG path markup as a raw string.
			builder.AddAttribute(result2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
			int result3 = result2 + 1;
			builder.CloseComponent();
			return result3;
		}
	}

}
