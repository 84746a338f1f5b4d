/*
 * Builds MudBlazor data-grid columns for rows of LocationPlaceDuplo by writing frames straight
 * into a RenderTreeBuilder. Each renderer's Invoke takes a component, the builder and a sequence
 * index, writes its frames, and returns the next free index. That lets renderers chain: the index
 * one attribute writer returns is where the next attribute goes. Column renderers open a
 * PropertyColumn, add its Property expression and a Title, and the duplicate-number column also
 * adds a CellTemplate built from CellTemplateRenderer. PlaceInputRenderer draws the editable
 * MudInput, whose ValueChanged event reaches an F# change handler through ValueChangedCallback.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using LanriNor.Client.Process.ToolDuplo;
using LanriNor.Share.Process;
using Operators = Microsoft.FSharp.Core.Operators;
namespace ToolDuploColumns;
internal static partial class ColumnFragments
{
	/// <summary>
	/// Adapts an F# function over int? to the Action&lt;int?&gt; shape that
	/// EventCallback.Factory.Create accepts; the Unit result is discarded.
	/// </summary>
	[Serializable]
	internal sealed class ValueChangedCallback
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<int?, Unit> fn;

		public ValueChangedCallback(FSharpFunc<int?, Unit> fn)
		{
			this.fn = fn;
		}


		/// <summary>
		/// Forwards the new input value, which may be null when the input is cleared, to the
		/// wrapped F# function.
		/// </summary>
		internal void Invoke(int? delegateArg0)
		{
			fn.Invoke(delegateArg0);
		}
	}

	/// <summary>
	/// Holds what one grid cell needs to render its number input: the hook, the edit-rights flag,
	/// the cell context and the place whose value is shown.
	/// </summary>
	[Serializable]
	internal sealed class PlaceInputRenderer
	{
		public IComponentHook hook;

		public bool hasRightsForEditPlace;

		public CellContext<LocationPlaceDuplo> ctx;

		public Place place;

		public PlaceInputRenderer(IComponentHook hook, bool hasRightsForEditPlace, CellContext<LocationPlaceDuplo> ctx, Place place)
		{
			this.hook = hook;
			this.hasRightsForEditPlace = hasRightsForEditPlace;
			this.ctx = ctx;
			this.place = place;
		}

		/// <summary>
		/// Opens MudInput&lt;int?&gt; at index, lets the attribute chain write from index + 1, adds
		/// ValueChanged at the index the chain returns, and returns the slot after that. For
		/// example, with index 5 the component takes 5 and the chain starts at 6.
		/// </summary>
		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<global::MudBlazor.MudInput<int?>>(index);
			int num = index + 1;
			// A stored value of 0 is passed as null, so the input shows empty rather than 0, while
			// 7 is shown as 7. The inner fragment receives !hasRightsForEditPlace, so users
			// without edit rights get a disabled input.
			AttrRenderFragment attr = (new ColumnFragments.NullableValueWithRenderWriter(new AttrRenderFragment(new ColumnFragments.DisabledAttributeRenderer(!hasRightsForEditPlace).Invoke), place.defDuploNrValue != 0 ? place.defDuploNrValue : null)).Invoke;
			// Builds the F# function run on each change from the hook, this row's item, the shared
			// DefToolUpdater instance and a setter bound to this place.
			FSharpFunc<int?, Unit> fSharpFunc = new ColumnFragments.PlaceDuploValueChangeHandler(hook, ctx.Item, ColumnFragments.DefToolUpdater.Instance, new ColumnFragments.DefDuploNrSetter(place));
			int num2 = attr(comp, builder, num);
			// comp is the event receiver, so Blazor dispatches the change through that component;
			// the Action wraps the F# handler built above.
			builder.AddAttribute(num2, "ValueChanged", EventCallback.Factory.Create<int?>(comp, new Action<int?>(new ColumnFragments.ValueChangedCallback(fSharpFunc).Invoke)));
			int result = num2 + 1;
			// Must follow every AddAttribute for this component, because attributes can only be
			// added while the component frame is open.
			builder.CloseComponent();
			return result;
		}
	}

	/// <summary>
	/// Turns a NodeRenderFragment plus an optional component into an
	/// Action&lt;RenderTreeBuilder&gt;, which is the shape of a plain RenderFragment.
	/// </summary>
	[Serializable]
	internal sealed class DefaultComponentRenderer
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NodeRenderFragment render;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<IComponent> comp;

		public DefaultComponentRenderer(NodeRenderFragment render, FSharpOption<IComponent> comp)
		{
			this.render = render;
			this.comp = comp;
		}

		internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
		{
			// A missing component becomes null. Sequence numbering restarts at 0 because this
			// fragment writes into its own builder scope, and the returned next index is not
			// needed.
			int arg = render.Invoke(Operators.DefaultArg(comp, default(IComponent)), tb, 0);
		}
	}

	[Serializable]
	internal sealed partial class CellTemplateRenderer
	{
		/// <summary>
		/// Hook passed on to the per-cell rendering of the duplicate-number column.
		/// </summary>
		public IComponentHook hook;

		/// <summary>
		/// Edit-rights flag carried from the column renderer down to each cell.
		/// </summary>
		public bool hasRightsForEditPlace;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<IComponent> comp;

		/// <summary>
		/// PlaceDuplicateNrColumnRenderer passes comp wrapped in Some, so the cell renderer always
		/// receives the grid's component.
		/// </summary>
		public CellTemplateRenderer(IComponentHook hook, bool hasRightsForEditPlace, FSharpOption<IComponent> comp)
		{
			this.hook = hook;
			this.hasRightsForEditPlace = hasRightsForEditPlace;
			this.comp = comp;
		}
	}

	/// <summary>
	/// Renders the duplicate-number column with a translated title and an editable cell template;
	/// the hook and rights flag are only handed on to the cells.
	/// </summary>
	[Serializable]
	internal sealed class PlaceDuplicateNrColumnRenderer
	{
		public IComponentHook hook;

		public Fun.Blazor.I18n.I18n i18n;

		public bool hasRightsForEditPlace;

		public PlaceDuplicateNrColumnRenderer(IComponentHook hook, Fun.Blazor.I18n.I18n i18n, bool hasRightsForEditPlace)
		{
			this.hook = hook;
			this.i18n = i18n;
			this.hasRightsForEditPlace = hasRightsForEditPlace;
		}

		/// <summary>
		/// Opens PropertyColumn at index, writes Property then Title through the chained fragments
		/// starting at index + 1, adds CellTemplate at the returned index, and returns one past it.
		/// </summary>
		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, int?>>(index);
			int num = index + 1;
			// PropertyColumn needs Expression<Func<T, TProperty>> for its Property parameter. The
			// quotation names the place as Place', which the C# record has as PlaceOrDefault (as the
			// planner's columns read it).
			Expression<Func<LocationPlaceDuplo, int?>> property = (System.Linq.Expressions.Expression<System.Func<global::LanriNor.Client.Process.ToolDuplo.LocationPlaceDuplo, int?>>)(x => x.PlaceOrDefault.DefDuploNr);
			// The inner writer adds Property first, then the title wrapper adds the text
			// translated from the Domain.Location.Place.DefDuploNr key at the following index.
			AttrRenderFragment attr = new AttrRenderFragment(new ColumnFragments.TitleAttributeRenderer(new AttrRenderFragment(new ColumnFragments.ExpressionPropertyWriter(property).Invoke), i18n.tran("Domain.Location.Place.DefDuploNr", Array.Empty<object>())).Invoke);
			int num2 = attr(comp, builder, num);
			// Each cell is rendered through RenderFragment<CellContext<LocationPlaceDuplo>>, so
			// the cell renderer gets the row's context along with the captured hook, rights and
			// component.
			builder.AddAttribute(num2, "CellTemplate", (object)new RenderFragment<CellContext<LocationPlaceDuplo>>(new ColumnFragments.CellTemplateRenderer(hook, hasRightsForEditPlace, FSharpOption<IComponent>.Some(comp)).Invoke));
			int result = num2 + 1;
			builder.CloseComponent();
			return result;
		}
	}

	/// <summary>
	/// Writes a PropertyColumn's Property attribute from an int-typed expression and returns index
	/// + 1.
	/// </summary>
	[Serializable]
	internal sealed class IdPropertyAttributeRenderer
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

		public IdPropertyAttributeRenderer(Expression<Func<LocationPlaceDuplo, int>> x)
		{
			this.PropertyExpression = x;
		}

		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "Property", (object)PropertyExpression);
			return index + 1;
		}
	}

	/// <summary>
	/// Renders the location id column; it is static because it captures no state.
	/// </summary>
	[Serializable]
	internal static class LocationIdColumnRenderer
	{
		internal static int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, int>>(index);
			int num = index + 1;
			// PropertyColumn needs a LINQ Expression, so this deserializes an F# quotation from
			// its type table and byte data and converts it to a lambda. The work is repeated on
			// every call to Invoke.
			Expression<Func<LocationPlaceDuplo, int>> property = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LocationPlaceDuplo, int>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, int>>(FSharpExpr.Deserialize40(typeof(ColumnFragments), new Type[7]
			{
				typeof(LocationPlaceDuplo),
				typeof(Location),
				typeof(Func<, >),
				typeof(int),
				typeof(Tuple<, >),
				typeof(string),
				typeof(Tuple<, , , , >)
			}, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
			{
				1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
				51, 1, 1, 120, 1, 1, 49, 1, 10, 76,
				111, 99, 97, 116, 105, 111, 110, 73, 100, 1,
				8, 76, 111, 99, 97, 116, 105, 111, 110, 1,
				1, 52, 1, 1, 53, 1, 1, 54, 1, 10,
				68, 101, 98, 117, 103, 82, 97, 110, 103, 101,
				1, 95, 67, 58, 92, 85, 115, 101, 114, 115,
				92, 100, 101, 118, 92, 68, 111, 99, 117, 109,
				101, 110, 116, 115, 92, 67, 111, 100, 101, 92,
				83, 119, 105, 115, 115, 92, 102, 115, 104, 97,
				114, 112, 92, 83, 114, 99, 92, 87, 105, 110,
				84, 111, 111, 108, 46, 67, 108, 105, 101, 110,
				116, 46, 80, 114, 111, 99, 101, 115, 115, 92,
				84, 111, 111, 108, 68, 117, 112, 108, 111, 92,
				84, 111, 111, 108, 68, 117, 112, 108, 111, 84,
				97, 98, 108, 101, 46, 102, 115, 0, 128, 219,
				5, 0, 33, 1, 1, 2, 0, 1, 1, 1,
				2, 2, 1, 0, 1, 1, 2, 3, 1, 0,
				0, 0, 1, 2, 4, 1, 2, 2, 1, 0,
				0, 0, 4, 5, 1, 6, 0, 1, 0, 4,
				2, 1, 7, 0, 1, 1, 0, 0, 0, 0,
				1, 0, 8, 1, 1, 2, 8, 1, 1, 1,
				2, 9, 1, 0, 1, 1, 2, 10, 1, 1,
				1, 2, 9, 1, 0, 1, 1, 2, 3, 1,
				0, 1, 1, 2, 3, 1, 0, 1, 1, 2,
				3, 1, 0, 1, 1, 2, 3, 1, 0, 0,
				0, 0, 1, 0, 12, 11, 1, 1, 2, 9,
				1, 0, 0, 0, 1, 0, 8, 1, 1, 2,
				10, 1, 1, 1, 2, 9, 1, 0, 1, 1,
				2, 3, 1, 0, 1, 1, 2, 3, 1, 0,
				1, 1, 2, 3, 1, 0, 1, 1, 2, 3,
				1, 0, 0, 0, 1, 0, 12, 12, 1, 1,
				2, 9, 1, 0, 0, 0, 1, 0, 20, 129,
				137, 1, 1, 2, 3, 1, 0, 0, 0, 1,
				0, 20, 44, 1, 1, 2, 3, 1, 0, 0,
				0, 1, 0, 20, 129, 137, 1, 1, 2, 3,
				1, 0, 0, 0, 1, 0, 20, 76, 1, 1,
				2, 3, 1, 0, 0, 0, 0, 0, 0
			})));
			AttrRenderFragment attr = new AttrRenderFragment(new ColumnFragments.IdPropertyAttributeRenderer(property).Invoke);
			int num2 = attr(comp, builder, num);
			// A literal title, not translated like the other columns' titles.
			builder.AddAttribute(num2, "Title", (object)"L#");
			int result = num2 + 1;
			builder.CloseComponent();
			return result;
		}
	}

	/// <summary>
	/// Same role as IdPropertyAttributeRenderer but for a string-typed property expression.
	/// </summary>
	[Serializable]
	internal sealed class StringPropertyAttributeRenderer
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Expression<Func<LocationPlaceDuplo, string>> PropertyExpression;

		public StringPropertyAttributeRenderer(Expression<Func<LocationPlaceDuplo, string>> x)
		{
			this.PropertyExpression = x;
		}

		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "Property", (object)PropertyExpression);
			return index + 1;
		}
	}

	/// <summary>
	/// Renders a string PropertyColumn whose title comes from the translator passed in.
	/// </summary>
	[Serializable]
	internal sealed class LocationNameColumnRenderer
	{
		public Fun.Blazor.I18n.I18n i18n;

		public LocationNameColumnRenderer(Fun.Blazor.I18n.I18n i18n)
		{
			this.i18n = i18n;
		}

		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<global::MudBlazor.PropertyColumn<LocationPlaceDuplo, string>>(index);
			int num = index + 1;
			// Built the same way as the id column's expression, from its own type table and byte
			// data.
			Expression<Func<LocationPlaceDuplo, string>> property = global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<Func<LocationPlaceDuplo, string>>(FSharpExpr.Cast<Func<LocationPlaceDuplo, string>>(FSharpExpr.Deserialize40(typeof(ColumnFragments), new Type[7]
			{
				typeof(LocationPlaceDuplo),
				typeof(Location),
				typeof(Func<, >),
				typeof(string),
				typeof(Tuple<, >),
				typeof(Tuple<, , , , >),
				typeof(int)
			}, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
			{
				1, 1, 50, 1, 0, 1, 1, 48, 1, 1,
				51, 1, 1, 120, 1, 1, 49, 1, 4, 78,
				97, 109, 101, 1, 8, 76, 111, 99, 97, 116,
				105, 111, 110, 1, 1, 52, 1, 1, 53, 1,
				1, 54, 1, 10, 68, 101, 98, 117, 103, 82,
				97, 110, 103, 101, 1, 95, 67, 58, 92, 85,
				115, 101, 114, 115, 92, 100, 101, 118, 92, 68,
				111, 99, 117, 109, 101, 110, 116, 115, 92, 67,
				111, 100, 101, 92, 83, 119, 105, 115, 115, 92,
				102, 115, 104, 97, 114, 112, 92, 83, 114, 99,
				92, 87, 105, 110, 84, 111, 111, 108, 46, 67,
				108, 105, 101, 110, 116, 46, 80, 114, 111, 99,
				101, 115, 115, 92, 84, 111, 111, 108, 68, 117,
				112, 108, 111, 92, 84, 111, 111, 108, 68, 117,
				112, 108, 111, 84, 97, 98, 108, 101, 46, 102,
				115, 0, 128, 219, 5, 0, 33, 1, 1, 2,
				0, 1, 1, 1, 2, 2, 1, 0, 1, 1,
				2, 3, 1, 0, 0, 0, 1, 2, 4, 1,
				2, 2, 1, 0, 0, 0, 4, 5, 1, 6,
				0, 1, 0, 4, 2, 1, 7, 0, 1, 1,
				0, 0, 0, 0, 1, 0, 8, 1, 1, 2,
				8, 1, 1, 1, 2, 3, 1, 0, 1, 1,
				2, 9, 1, 1, 1, 2, 3, 1, 0, 1,
				1, 2, 10, 1, 0, 1, 1, 2, 10, 1,
				0, 1, 1, 2, 10, 1, 0, 1, 1, 2,
				10, 1, 0, 0, 0, 0, 1, 0, 12, 11,
				1, 1, 2, 3, 1, 0, 0, 0, 1, 0,
				8, 1, 1, 2, 9, 1, 1, 1, 2, 3,
				1, 0, 1, 1, 2, 10, 1, 0, 1, 1,
				2, 10, 1, 0, 1, 1, 2, 10, 1, 0,
				1, 1, 2, 10, 1, 0, 0, 0, 1, 0,
				12, 12, 1, 1, 2, 3, 1, 0, 0, 0,
				1, 0, 20, 129, 141, 1, 1, 2, 10, 1,
				0, 0, 0, 1, 0, 20, 44, 1, 1, 2,
				10, 1, 0, 0, 0, 1, 0, 20, 129, 141,
				1, 1, 2, 10, 1, 0, 0, 0, 1, 0,
				20, 70, 1, 1, 2, 10, 1, 0, 0, 0,
				0, 0, 0
			})));
			AttrRenderFragment attr = new AttrRenderFragment(new ColumnFragments.StringPropertyAttributeRenderer(property).Invoke);
			// Translated before the chain runs; this does not affect sequence numbers, which
			// depend only on the order of AddAttribute calls.
			string title = i18n.tran("Domain.Location.UpLocation", Array.Empty<object>());
			int num2 = attr(comp, builder, num);
			builder.AddAttribute(num2, "Title", (object)title);
			int result = num2 + 1;
			builder.CloseComponent();
			return result;
		}
	}

	/// <summary>
	/// Same shape as IdPropertyAttributeRenderer: writes Property at index and returns index + 1.
	/// </summary>
	[Serializable]
	internal sealed class NumberPropertyAttributeRenderer
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Expression<Func<LocationPlaceDuplo, int>> PropertyExpression;

		public NumberPropertyAttributeRenderer(Expression<Func<LocationPlaceDuplo, int>> x)
		{
			this.PropertyExpression = x;
		}

		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "Property", (object)PropertyExpression);
			return index + 1;
		}
	}

	/// <summary>
	/// Wraps an attribute fragment and appends the fixed title "P#" at whatever index the inner
	/// fragment returns. For example, with index 3 and an inner fragment that writes one attribute
	/// and returns 4, Title goes at 4 and 5 is returned.
	/// </summary>
	[Serializable]
	internal sealed class TitledRenderFragment
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public AttrRenderFragment render;

		public TitledRenderFragment(AttrRenderFragment render)
		{
			this.render = render;
		}

		internal int Invoke(IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			int num = render.Invoke(comp, builder, index);
			builder.AddAttribute(num, "Title", (object)"P#");
			return num + 1;
		}
	}

	/// <summary>
	/// Renders a span holding the row's place number, or an empty span when the row has no place.
	/// </summary>
	[Serializable]
	internal sealed class PlaceDuplicateSpanRenderer
	{
		public CellContext<LocationPlaceDuplo> ctx;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<IComponent> comp;

		public PlaceDuplicateSpanRenderer(CellContext<LocationPlaceDuplo> ctx, FSharpOption<IComponent> comp)
		{
			this.ctx = ctx;
			this.comp = comp;
		}

		internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
		{
			int num;
			// Resolved for parity with the other fragments; the shown body does not use it.
			IComponent defaultArg = Operators.DefaultArg(comp, default(IComponent));
			// The tag name is taken from Fun.Blazor's span element builder rather than a string
			// literal.
			tb.OpenElement(0, ((IElementBuilder)DslElements_generated.span).Name);
			FSharpOption<Place> placeOption = ctx.Item.place;
			// A null FSharpOption is None, so only rows with a place get content inside the span.
			if (placeOption != null)
			{
				FSharpOption<Place> fSharpOption = placeOption;
				Place value = fSharpOption.Value;
				int placeNumber = value.placeNumber;
				// Content takes sequence 1 inside the element opened at sequence 0; the numbers
				// are fixed literals, which keeps them stable across renders as Blazor's diffing
				// requires.
				tb.AddContent(1, (object)placeNumber);
				num = 2;
			}
			else
			{
				num = 1;
			}
			// The index is computed but not returned, since this fragment returns void.
			int result = num;
			tb.CloseElement();
		}
	}

	[Serializable]
	internal sealed partial class CellTemplateClosure
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpOption<IComponent> comp;

		public CellTemplateClosure(FSharpOption<IComponent> comp)
		{
			this.comp = comp;
		}
	}

	/// <summary>
	/// Writes nothing and returns the index unchanged, so it can sit in an attribute chain without
	/// using a sequence number.
	/// </summary>
	[Serializable]
	internal static class NoOpRenderFragment
	{
		internal static int Invoke(IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
		{
			return i;
		}
	}
}
