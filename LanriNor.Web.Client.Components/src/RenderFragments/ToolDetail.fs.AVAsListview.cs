/*
 * Builds the Blazor render fragments and inline styles for a tool detail view with Fun.Blazor.
 * Every node fragment takes a component, a RenderTreeBuilder and a sequence index, and returns the
 * next free index, so fragments can be chained. LoadingBinder turns the isLoading flag into an
 * adaptive fragment by binding on rcState. For each state value, LoadingStateRenderer joins a thin
 * colored bar (RightAlignedColorFragment) and the form container (ToolFormRenderer2) through
 * MapFragmentToAdaptive and FragmentCombiner. When the form saves a different state,
 * StateChangeHandler writes rcState in a transaction, and that bind runs again. The style classes
 * link CombineKeyValue delegates over one pooled StringBuilder, and each appends its declarations
 * after those of the link it wraps.
 */
namespace RenderFragments;

internal static partial class RenderFragments2
{
    /// <summary>
    /// Passes a node fragment as the TitleContent parameter of the enclosing component instead of
    /// rendering it in place.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class TitleContentFragment2
	{
		/// <summary>
		/// Content of the TitleContent slot. It is not rendered while Invoke runs; it is rendered
		/// when Blazor calls the RenderFragment delegate made from it.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment fragment;

		public TitleContentFragment2(global::Fun.Blazor.NodeRenderFragment fragment)
		{
			this.fragment = fragment;
		}

		/// <summary>
		/// Uses exactly one sequence number for the attribute and returns index + 1, so the
		/// caller's next frame follows right after it. Example: called with 3, it writes
		/// TitleContent at 3 and returns 4.
		/// </summary>
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			var tb = builder;
			var i = index;
			var name1 = "TitleContent";
			// The owning component is wrapped in Some and handed to BodyFragmentInvoker together
			// with the fragment, whose Invoke becomes the RenderFragment delegate.
			var value2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
			tb.AddAttribute(i, name1, new global::Microsoft.AspNetCore.Components.RenderFragment(new BodyFragmentInvoker(fragment, value2).Invoke));
			return index + 1;
		}
	}

    /// <summary>
    /// Gives an AttrRenderFragment the same (component, builder, index) to next-index shape as the
    /// node fragments in this file. It passes the call through and adds nothing of its own.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class AttrFragmentForwarder
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.AttrRenderFragment render2;

		public AttrFragmentForwarder(global::Fun.Blazor.AttrRenderFragment render2)
		{
			this.render2 = render2;
		}

		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			return render2.Invoke(comp, builder, index);
		}
	}

    /// <summary>
    /// Innermost link of the bar's style chain. It starts the declaration list with absolute
    /// positioning and the captured color, and it wraps no other link.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class BackgroundColorStyle
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public string color;

		public BackgroundColorStyle(string color)
		{
			this.color = color;
		}

		internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb)
		{
			// For a color value C this appends "position: absolute; background-color: C; ". Every
			// declaration ends in "; ", so the outer links can append directly without adding
			// separators.
			return sb.Append($"{"position"}: {"absolute"}; ").Append($"{"background-color"}: {color}; ");
		}
	}

    /// <summary>
    /// Style link that first runs the wrapped CombineKeyValue and then appends its own declaration.
    /// As a result, the declarations come out in order from the innermost link to the outermost.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class HeightStyle2
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Css.Internal.CombineKeyValue comb;

		public HeightStyle2(global::Fun.Css.Internal.CombineKeyValue comb)
		{
			this.comb = comb;
		}

		internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb)
		{
			var sb2 = comb.Invoke(sb);
			// Appends "height: 4px; ", which makes the bar four pixels tall.
			return sb2.Append($"{"height"}: {4}px; ");
		}
	}

    /// <summary>
    /// Style link that appends "left: 0px; " after the declarations of the link it wraps.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class LeftStyle
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Css.Internal.CombineKeyValue comb;

		public LeftStyle(global::Fun.Css.Internal.CombineKeyValue comb)
		{
			this.comb = comb;
		}

		internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb)
		{
			var sb2 = comb.Invoke(sb);
			return sb2.Append($"{"left"}: {0}px; ");
		}
	}

    /// <summary>
    /// Outermost link of the bar's style chain. It appends "top: 0px; " after everything the inner
    /// links produce.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class TopStyle
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Css.Internal.CombineKeyValue comb;

		public TopStyle(global::Fun.Css.Internal.CombineKeyValue comb)
		{
			this.comb = comb;
		}

		internal global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder sb)
		{
			var sb2 = comb.Invoke(sb);
			return sb2.Append($"{"top"}: {0}px; ");
		}
	}

    /// <summary>
    /// Renders an empty div styled as an absolutely positioned 4px bar. The bar is pinned to the
    /// top and stretched from left 0 to right 0, and its background color is looked up from
    /// ColorId.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RightAlignedColorFragment
	{
		/// <summary>
		/// The rcState value this bar was built for. It is used only to look up the bar's color.
		/// </summary>
		public short ColorId;

		public RightAlignedColorFragment(short a)
		{
			ColorId = a;
		}

		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			// The div takes the index and its style attribute takes index + 1, so the method
			// always uses two sequence numbers and returns index + 2. Example: called with 0, it
			// returns 2.
			builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
			int obj3;
			var b = index + 1;
			// The pooled builder goes back to the pool in finally, even when the color lookup or
			// AddAttribute throws. ToString is called before the builder is returned, so the
			// attribute holds its own string.
			var stringBuilder = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

			try
			{
				var tb = builder;
				int i = b;
				var value4 = "style";
				global::Fun.Css.Internal.CombineKeyValue css5;
				// Item1 of the lookup result is written directly into background-color as the CSS
				// color value.
				var color3 = global::LanriNor.Share.Rcstate.getColorById.Invoke(ColorId).Item1;
				// The chain is built inside out: TopStyle wraps LeftStyle, which wraps
				// HeightStyle2, which wraps BackgroundColorStyle. Invoking css5 yields "position:
				// absolute; background-color: C; height: 4px; left: 0px; top: 0px; ", and "right:
				// 0px; " is appended last.
				var comb3 = new global::Fun.Css.Internal.CombineKeyValue(new BackgroundColorStyle(color3).Invoke);
				var comb2 = new global::Fun.Css.Internal.CombineKeyValue(new HeightStyle2(comb3).Invoke);
				var comb1 = new global::Fun.Css.Internal.CombineKeyValue(new LeftStyle(comb2).Invoke);
				css5 = new global::Fun.Css.Internal.CombineKeyValue(new TopStyle(comb1).Invoke);
				var stringBuilder1 = css5.Invoke(stringBuilder);
				tb.AddAttribute(i, value4, stringBuilder1.Append($"{"right"}: {0}px; ").ToString());
			}
			finally
			{
				global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
			}

			obj3 = b + 1;
			builder.CloseElement();
			return obj3;
		}
	}

    /// <summary>
    /// Unit function that StateChangeHandler runs through transact. It writes NewValue into
    /// rcState, so every adaptive value that depends on rcState is marked out of date when the
    /// transaction ends.
    /// </summary>
    [global::System.Serializable]
	internal sealed class SetStateAction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
	{
		public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

		public short NewValue;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal SetStateAction(global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, short newValue)
		{
			this.rcState = rcState;
			NewValue = newValue;
		}

		public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
		{
			rcState.Value = NewValue;
			// Null is how F# unit is represented here.
			return null;
		}
	}

    /// <summary>
    /// Callback handed to ToolDetail.Form and called with a state value. It reacts only when that
    /// value differs from the one the form was built with.
    /// </summary>
    [global::System.Serializable]
	internal sealed class StateChangeHandler : global::Microsoft.FSharp.Core.FSharpFunc<short, global::Microsoft.FSharp.Core.Unit>
	{
		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

		/// <summary>
		/// The rcState value at the time this form was rendered. It is compared with the incoming
		/// value to detect an actual state change.
		/// </summary>
		public short InitialValue;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal StateChangeHandler(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Fun.Blazor.IComponentHook hook, global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, short a)
		{
			this.onSaved = onSaved;
			this.hook = hook;
			this.rcState = rcState;
			InitialValue = a;
		}

		public override global::Microsoft.FSharp.Core.Unit Invoke(short s)
		{
			// A call with the unchanged value does nothing at all: no reload, no state write and
			// no onSaved. Example: built with 1 and called with 1, nothing happens. Called with 2,
			// it reloads the grid through hook, sets rcState to 2 and then runs onSaved.
			if (InitialValue != s)
			{
				var loadingTask = global::LanriNor.Client.Components.Tool.Hooks.ReloadGrid(hook, null, null);
				// Writing rcState makes LoadingStateRenderer's bind run again, so the bar and the
				// form are rebuilt for the new value under a new element key.
				global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new SetStateAction(rcState, s));

				// onSaved is an F# option in which null means None, so the caller's callback runs
				// only when one was supplied. Its unit result is returned as the handler's result.
				if (onSaved == null)
				{
				}
				else
				{
					var onSaved2 = (global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>)onSaved;
					return onSaved2.Value.Invoke(null);
				}
			}

			return null;
		}
	}

    /// <summary>
    /// Renders the scrollable container div for the tool form. It decides whether the form is
    /// editable from the tool number, the state value and the user's rights, and then renders
    /// ToolDetail.Form inside the div.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ToolFormRenderer2
	{
		public global::Microsoft.FSharp.Core.FSharpOption<int> toolNr;

		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::Fun.Blazor.IShareStore store;

		public global::Fun.Blazor.I18n.I18n I18n;

		public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

		public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

		/// <summary>
		/// The rcState value this renderer was created for. It is the element key, the limit in the
		/// editability check, and the starting value for StateChangeHandler.
		/// </summary>
		public short UserLevel;

		public ToolFormRenderer2(global::Microsoft.FSharp.Core.FSharpOption<int> toolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Fun.Blazor.IComponentHook hook, global::Fun.Blazor.IShareStore store, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, short a)
		{
			this.toolNr = toolNr;
			this.onSaved = onSaved;
			this.hook = hook;
			this.store = store;
			I18n = i18n;
			this.rcState = rcState;
			this.toolForm = toolForm;
			UserLevel = a;
		}

		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
			// Keyed by the release state: a changed state builds the form anew, so its adaptive
			// parts (the header's upload, the parts table) take the new editability as well.
			builder.SetKey(UserLevel);
			int obj11;
			var b = index + 1;
			int num23;
			var stringBuilder12 = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();

			try
			{
				var tb = builder;
				int i = b;
				var value35 = "style";
				// The 30 is formatted with the invariant culture, so the gap is always the plain
				// string "30px", whatever the current culture.
				var value36 = 30.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture) + "px";
				// The container is capped at the viewport height minus 200px and scrolls
				// vertically, while horizontal overflow is hidden. Its children are stacked in a
				// column 30px apart, with 0px vertical and 10px horizontal padding.
				tb.AddAttribute(i, value35, stringBuilder12.Append($"{"max-height"}: {"calc(100vh - 200px)"}; ").Append($"{"overflow-y"}: {"auto"}; ").Append($"{"overflow-x"}: {"hidden"}; ").Append($"{"padding: "}{0}px {10}px; ").Append($"{"display"}: {"flex"}; ").Append($"{"flex-direction"}: {"column"}; ").Append($"{"gap"}: {value36}; ").ToString());
			}
			finally
			{
				global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder12);
			}

			// The div uses index and its style attribute uses index + 1, so the form's frames
			// start at index + 2.
			num23 = b + 1;
			var toolForm34 = toolForm;
			bool val41;

			// A new tool (toolNr is None) is editable only when the user holds ToolInsert. An
			// existing tool is editable only while UserLevel is at most 1 and the user holds
			// ToolInsert or ToolUpdate. Example: Some 5 with UserLevel 2 is read-only whatever the
			// rights, while Some 5 with UserLevel 1 and ToolUpdate is editable.
			if (toolNr == null && global::LanriNor.Client.Components.Stores.HasAnyRight(store, new global::LanriNor.Share.SystemRight[1]
			{
				global::LanriNor.Share.SystemRight.ToolInsert
			}))
			{
				val41 = true;
			}
			else if (toolNr == null || UserLevel > (short)1)
			{
				val41 = false;
			}
			else
			{
				val41 = global::LanriNor.Client.Components.Stores.HasAnyRight(store, new global::LanriNor.Share.SystemRight[2]
				{
					global::LanriNor.Share.SystemRight.ToolInsert,
					global::LanriNor.Share.SystemRight.ToolUpdate
				});
			}

			// The handler is given this UserLevel, so any save that returns a different state
			// reloads the grid, updates rcState and triggers a rebuild.
			var nodeRenderFragment34 = global::LanriNor.Client.Components.Tool.ToolDetail.Form(toolForm34, val41, new StateChangeHandler(onSaved, hook, rcState, UserLevel), I18n);
			// The index returned by the form becomes this method's result after the div is closed,
			// so the caller continues right after the form's frames.
			obj11 = nodeRenderFragment34.Invoke(comp, builder, num23);
			builder.CloseElement();
			return obj11;
		}
	}

    /// <summary>
    /// Renders two node fragments one after the other, passing the index on so that render2 starts
    /// where render1 stopped. Example: if render1 is called with 5 and returns 7, render2 starts at
    /// 7.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class CombinedFragment
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment render1;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment render2;

		public CombinedFragment(global::Fun.Blazor.NodeRenderFragment render1, global::Fun.Blazor.NodeRenderFragment render2)
		{
			this.render1 = render1;
			this.render2 = render2;
		}

		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			// render1 is evaluated first as the argument, so its frames always come before those
			// of render2.
			return render2.Invoke(comp, builder, render1.Invoke(comp, builder, index));
		}
	}

    /// <summary>
    /// Curried combiner: it holds the first fragment and, when given the second, returns a fragment
    /// that renders the first and then the second.
    /// </summary>
    [global::System.Serializable]
	internal sealed class FragmentCombiner : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment render1;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal FragmentCombiner(global::Fun.Blazor.NodeRenderFragment render1)
		{
			this.render1 = render1;
		}

		public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Fun.Blazor.NodeRenderFragment render2)
		{
			return new global::Fun.Blazor.NodeRenderFragment(new CombinedFragment(render1, render2).Invoke);
		}
	}

    /// <summary>
    /// Binding step used by LoadingStateRenderer. Given the first fragment, it maps SecondValue so
    /// that each current value of SecondValue is rendered after that fragment.
    /// </summary>
    [global::System.Serializable]
	internal sealed class MapFragmentToAdaptive : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.NodeRenderFragment, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> SecondValue;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal MapFragmentToAdaptive(global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> val2)
		{
			SecondValue = val2;
		}

		public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.NodeRenderFragment render1)
		{
			// Because map is used, a change of SecondValue alone rebuilds only the combination
			// with the same render1.
			return global::FSharp.Data.Adaptive.AValModule.map<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>(new FragmentCombiner(render1), SecondValue);
		}
	}

    /// <summary>
    /// For a state value, produces the adaptive content of the view: the loader while loading,
    /// otherwise the color bar followed by the tool form.
    /// </summary>
    [global::System.Serializable]
	internal sealed class LoadingStateRenderer : global::Microsoft.FSharp.Core.FSharpFunc<short, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
	{
		public global::Microsoft.FSharp.Core.FSharpOption<int> toolNr;

		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::Fun.Blazor.IShareStore store;

		public global::Fun.Blazor.I18n.I18n I18n;

		public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

		public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

		public bool isLoading;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal LoadingStateRenderer(global::Microsoft.FSharp.Core.FSharpOption<int> toolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Fun.Blazor.IComponentHook hook, global::Fun.Blazor.IShareStore store, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm, bool isLoading)
		{
			this.toolNr = toolNr;
			this.onSaved = onSaved;
			this.hook = hook;
			this.store = store;
			I18n = i18n;
			this.rcState = rcState;
			this.toolForm = toolForm;
			this.isLoading = isLoading;
		}

		public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(short a)
		{
			// While isLoading is true, only the linear loader is shown and neither the bar nor the
			// form is built. The state value is ignored in this case.
			if (isLoading)
			{
				return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(global::LanriNor.Client.Share.Loader.linearLoader);
			}

			// Both parts are constants built for this state value. The bind and map pair below
			// only joins them, with the bar first and the form second.
			var val14 = global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new RightAlignedColorFragment(a).Invoke));
			var val12 = global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment(new ToolFormRenderer2(toolNr, onSaved, hook, store, I18n, rcState, toolForm, a).Invoke));
			// bind over val14 passes the bar fragment as render1 into MapFragmentToAdaptive, which
			// maps val12 so that the form is appended after it.
			return global::FSharp.Data.Adaptive.AValModule.bind<global::Fun.Blazor.NodeRenderFragment, global::Fun.Blazor.NodeRenderFragment>(new MapFragmentToAdaptive(val12), val14);
		}
	}

    /// <summary>
    /// Outer step of the content chain: it receives the current isLoading value and passes it,
    /// together with all captured inputs, into a bind on rcState.
    /// </summary>
    [global::System.Serializable]
	internal sealed class LoadingBinder : global::Microsoft.FSharp.Core.FSharpFunc<bool, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
	{
		public global::Microsoft.FSharp.Core.FSharpOption<int> toolNr;

		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::Fun.Blazor.IShareStore store;

		public global::Fun.Blazor.I18n.I18n I18n;

		public global::FSharp.Data.Adaptive.ChangeableValue<short> rcState;

		public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal LoadingBinder(global::Microsoft.FSharp.Core.FSharpOption<int> toolNr, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Fun.Blazor.IComponentHook hook, global::Fun.Blazor.IShareStore store, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<short> rcState, global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Tool.ToolCuo, string> toolForm)
		{
			this.toolNr = toolNr;
			this.onSaved = onSaved;
			this.hook = hook;
			this.store = store;
			I18n = i18n;
			this.rcState = rcState;
			this.toolForm = toolForm;
		}

		public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(bool isLoading)
		{
			// Because the bind is nested, a change of isLoading or of rcState produces a new
			// LoadingStateRenderer result. Each state value gets a freshly keyed form.
			return global::FSharp.Data.Adaptive.AValModule.bind<short, global::Fun.Blazor.NodeRenderFragment>(new LoadingStateRenderer(toolNr, onSaved, hook, store, I18n, rcState, toolForm, isLoading), rcState);
		}
	}

    /// <summary>
    /// Delegate body for the DialogContent RenderFragment. It runs the stored fragment with the
    /// component taken out of its option.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class FragmentInvoker2
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment fragment;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;

		public FragmentInvoker2(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
		{
			this.fragment = fragment;
			this.comp = comp;
		}

		internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
		{
			// Rendering starts at sequence 0 inside the RenderFragment's content. DefaultArg turns
			// None into a null component, and the returned index is not needed here.
			var index = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
		}
	}

    /// <summary>
    /// Renders the given attribute fragment and then attaches the node fragment as the
    /// DialogContent parameter.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class DialogContentFragment
	{
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.AttrRenderFragment render;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment fragment;

		public DialogContentFragment(global::Fun.Blazor.AttrRenderFragment render, global::Fun.Blazor.NodeRenderFragment fragment)
		{
			this.render = render;
			this.fragment = fragment;
		}

		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
		{
			// The other attributes are rendered first. DialogContent takes the index they return,
			// and index2 + 1 is handed back as the next free sequence number.
			var index2 = render.Invoke(comp, builder, index);
			var tb = builder;
			int i = index2;
			var name1 = "DialogContent";
			var value2 = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
			tb.AddAttribute(i, name1, new global::Microsoft.AspNetCore.Components.RenderFragment(new FragmentInvoker2(fragment, value2).Invoke));
			return index2 + 1;
		}
	}

    /// <summary>
    /// Async unit function that runs the save for toolNr by passing the captured callbacks, hook,
    /// API client and isLoading flag to gwu.
    /// </summary>
    [global::System.Serializable]
	internal sealed class SaveToolTask : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>>
	{
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::LanriNor.Client.Components.ToolApi toolApi;

		public global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

		public int toolNr;

		[global::System.Diagnostics.DebuggerNonUserCode]
		internal SaveToolTask(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved, global::Fun.Blazor.IComponentHook hook, global::LanriNor.Client.Components.ToolApi toolApi, global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading, int toolNr)
		{
			this.onClose = onClose;
			this.onSaved = onSaved;
			this.hook = hook;
			this.toolApi = toolApi;
			this.isLoading = isLoading;
			this.toolNr = toolNr;
		}

		public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg3)
		{
			// The arguments go to gwu with onSaved first and onClose second, which is the reverse
			// of the constructor's order.
			return RenderFragments2.gwu<int>(onSaved, onClose, hook, toolApi, isLoading, toolNr);
		}
	}

    /// <summary>
    /// Fragment that renders nothing and returns the index unchanged, so it can be combined with
    /// other fragments without shifting their sequence numbers.
    /// </summary>
    [global::System.Serializable]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[global::System.Runtime.CompilerServices.SpecialName]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class EmptyFragment
	{
		internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent _arg2, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder _arg1, int i)
		{
			return i;
		}
	}

    [global::System.Serializable]
	internal sealed partial class ToolFormFactory : global::Microsoft.FSharp.Core.FSharpFunc<int, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
	{
		/// <summary>
		/// Function from int to an adaptive fragment. These fields hold the callbacks, services and
		/// flags it captures.
		/// </summary>
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;

		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onSaved;

		public global::Fun.Blazor.IComponentHook hook;

		public global::Fun.Blazor.IShareStore store;

		public global::LanriNor.Client.Components.ToolApi toolApi;

		public global::FSharp.Data.Adaptive.ChangeableValue<bool> isLoading;

		public short RowIndex;
	}
}
