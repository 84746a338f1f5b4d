/*
 * Renders a tab strip over three panels and shows only the panel whose position matches a stored
 * panel index. DIComponentRenderer opens a DIComponent whose RenderFn, ShareStorePanelFactory,
 * takes a changeable int from the share store and adapts it, together with the store's I18n, into
 * a live fragment. PanelBinder pairs each index value with a setter, and PanelIndexMapper turns
 * that pair into a PanelContext, which lays out TabsRenderer and three BuildPanel results. A tab
 * click calls the setter, which changes the stored int inside a transaction and so rebuilds the
 * chain. Every render function takes the next free sequence number and returns the one after the
 * last it used.
 */
namespace App.Ordering;

internal static class PanelFactory {
	/// <summary>
	/// Fixes visibility when the fragment is built, not when it renders: with panelIndex 1, the
	/// call for index 1 gets display: block and those for 0 and 2 get display: none. All three
	/// panels still render their content into the tree; only the CSS hides them.
	/// </summary>
	internal static Fun.Blazor.NodeRenderFragment BuildPanel(int panelIndex, int index, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Fun.Blazor.NodeRenderFragment> node, Fun.Css.Internal.CombineKeyValue otherCss) {
		var isSelected = panelIndex == index;
		return new Fun.Blazor.NodeRenderFragment(new PanelRenderer(node, otherCss, isSelected).Invoke);
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class KeySetter {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public string k;
		public KeySetter(string k) {
			this.k = k;
		}
		/// <summary>
		/// Uses no sequence number and returns index unchanged, so the next attribute takes the
		/// same number.
		/// </summary>
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.SetKey(k);
			return index;
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class PanelRenderer {
		public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Fun.Blazor.NodeRenderFragment> node;
		public global::Fun.Css.Internal.CombineKeyValue otherCss;
		public bool isSelected;
		public PanelRenderer(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Fun.Blazor.NodeRenderFragment> node, global::Fun.Css.Internal.CombineKeyValue otherCss, bool isSelected) {
			this.node = node;
			this.otherCss = otherCss;
			this.isSelected = isSelected;
		}
		/// <summary>
		/// Uses index for the div, index + 1 for its style attribute and index + 2 for the first
		/// node of the content. The result is whatever the content returns.
		/// </summary>
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
			int result;
			var j = index + 1;
			int nodeIndex;
			var target = builder;
			var styleIndex = j;
			// The StringBuilder is borrowed from a shared pool and handed back in the finally
			// block, even if otherCss throws.
			var value = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
			try {
				var style = "style";
				// Base layout shared by every panel. flex: 1 lets the panel fill the height left
				// in PanelContext's column under the tab headers.
				var mapping = value.Append("flex").Append(": ").Append("1").Append("; ").Append("height").Append(": ").Append("100%").Append("; ").Append("width").Append(": ").Append("100%").Append("; ").Append("position").Append(": ").Append("relative").Append("; ").Append("overflow-x").Append(": ").Append("hidden").Append("; ").Append("overflow-y").Append(": ").Append("auto").Append("; ");
				global::System.Text.StringBuilder styles;
				// otherCss appends to the same builder and returns it, so the style order is base,
				// then max-width, then display. For the panel at position 1 when selected, this
				// gives "... overflow-y: auto; max-width: 800px; display: block; ".
				var combined = otherCss.Invoke(mapping);
				if (isSelected) {
					styles = combined.Append("display").Append(": ").Append("block").Append("; ");
				} else {
					styles = combined.Append("display").Append(": ").Append("none").Append("; ");
				}
				// ToString runs before the builder goes back to the pool, so the attribute keeps
				// its own copy of the text.
				target.AddAttribute(styleIndex, style, styles.ToString());
			} finally {
				global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(value);
			}
			nodeIndex = j + 1;
			// node takes unit, so null is passed. The fragment it returns is then run at the next
			// sequence number.
			result = node.Invoke(null).Invoke(comp, builder, nodeIndex);
			builder.CloseElement();
			return result;
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class AccountTabPanel {
		public global::Fun.Blazor.I18n.I18n i18n;
		public AccountTabPanel(global::Fun.Blazor.I18n.I18n i18n) {
			this.i18n = i18n;
		}
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			// Uses two sequence numbers, the component at index and Text at index + 1, and returns
			// index + 2.
			builder.OpenComponent<global::MudBlazor.MudTabPanel>(index);
			int result;
			var j = index + 1;
			// The label is looked up through i18n on each render, so it follows the current
			// language.
			var value = i18n.tran("WT.Account.cmtLbo");
			builder.AddAttribute(j, "Text", value);
			result = j + 1;
			builder.CloseComponent();
			return result;
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RoleActionTabPanel {
		public global::Fun.Blazor.I18n.I18n i18n;
		public RoleActionTabPanel(global::Fun.Blazor.I18n.I18n i18n) {
			this.i18n = i18n;
		}
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.OpenComponent<global::MudBlazor.MudTabPanel>(index);
			int result;
			var j = index + 1;
			var value = i18n.tran("WT.RoleActionAccount.RoleActionAccount");
			builder.AddAttribute(j, "Text", value);
			result = j + 1;
			builder.CloseComponent();
			return result;
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class AddressTabPanel {
		public global::Fun.Blazor.I18n.I18n i18n;
		public AddressTabPanel(global::Fun.Blazor.I18n.I18n i18n) {
			this.i18n = i18n;
		}
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.OpenComponent<global::MudBlazor.MudTabPanel>(index);
			int result;
			var j = index + 1;
			var value = i18n.tran("WT.Address.cmtLbo");
			builder.AddAttribute(j, "Text", value);
			result = j + 1;
			builder.CloseComponent();
			return result;
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class TabPanelList {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders;
		public TabPanelList(global::System.Collections.Generic.IEnumerable<global::Fun.Blazor.NodeRenderFragment> renders) {
			this.renders = renders;
		}
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			// Passes the list and the running index to LoadingFragments.Sequence, whose returned
			// index becomes this method's result.
			return global::LanriNor.Client.Logistics.LoadingFragments.Sequence(renders, comp, builder, index);
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class PanelIndexChangedHandler {
		public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex;
		public PanelIndexChangedHandler(global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex) {
			this.setPanelIndex = setPanelIndex;
		}
		internal void Invoke(int delegateArg0) {
			setPanelIndex.Invoke(delegateArg0);
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class ChildContentRenderer {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Fun.Blazor.NodeRenderFragment fragment;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
		public ChildContentRenderer(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp) {
			this.fragment = fragment;
			this.comp = comp;
		}
		internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb) {
			// Child content renders in its own fragment, so its sequence numbers start again at 0.
			// The returned next index is not needed and is dropped. A missing owner becomes a null
			// component.
			int fsharpLambdaResult = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, null), tb, 0);
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class TabsRenderer {
		public global::Fun.Blazor.I18n.I18n i18n;
		public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex;
		public int panelIndex;
		public TabsRenderer(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex, int panelIndex) {
			this.i18n = i18n;
			this.setPanelIndex = setPanelIndex;
			this.panelIndex = panelIndex;
		}
		/// <summary>
		/// Sequence numbers run from index (MudTabs) through Centered, Outlined, ActivePanelIndex
		/// and ActivePanelIndexChanged to ChildContent at index + 5, and the method returns index +
		/// 6.
		/// </summary>
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.OpenComponent<global::MudBlazor.MudTabs>(index);
			int result;
			var j = index + 1;
			// The header order here must match the 0, 1 and 2 passed to BuildPanel in
			// PanelContext, or a tab would reveal the wrong panel.
			var panels = global::Microsoft.FSharp.Collections.ListModule.OfArray<global::Fun.Blazor.NodeRenderFragment>(new global::Fun.Blazor.NodeRenderFragment[] { new Fun.Blazor.NodeRenderFragment(new AccountTabPanel(i18n).Invoke), new Fun.Blazor.NodeRenderFragment(new RoleActionTabPanel(i18n).Invoke), new Fun.Blazor.NodeRenderFragment(new AddressTabPanel(i18n).Invoke) });
			var fragment = new Fun.Blazor.NodeRenderFragment(new TabPanelList(panels).Invoke);
			builder.AddAttribute(j, "Centered", false);
			int childIndex;
			var outlinedIndex = j + 1;
			builder.AddAttribute(outlinedIndex, "Outlined", true);
			var activeIndex = outlinedIndex + 1;
			builder.AddAttribute(activeIndex, "ActivePanelIndex", panelIndex);
			var changedIndex = activeIndex + 1;
			// comp is given as the callback receiver, so Blazor notifies that component after the
			// handler runs.
			builder.AddAttribute(changedIndex, "ActivePanelIndexChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(comp, new global::System.Action<int>(new PanelIndexChangedHandler(setPanelIndex).Invoke)));
			childIndex = changedIndex + 1;
			var target = builder;
			var childAttrIndex = childIndex;
			var name = "ChildContent";
			var childFragment = fragment;
			// The owner is the component that renders the tabs. ChildContentRenderer passes it on
			// to the header fragments.
			global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
			target.AddAttribute(childAttrIndex, name, new global::Microsoft.AspNetCore.Components.RenderFragment(new ChildContentRenderer(childFragment, owner).Invoke));
			result = childIndex + 1;
			builder.CloseComponent();
			return result;
		}
	}
	[global::System.Serializable]
	internal sealed class ManagerPanelFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Fun.Blazor.NodeRenderFragment> {
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ManagerPanelFactory() {
		}
		public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
			return global::LanriNor.Client.Logistics.m.manager();
		}
		internal static readonly ManagerPanelFactory Instance = new ManagerPanelFactory();
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class MaxWidth600Style {
		/// <summary>
		/// Appends "max-width: 600px; " to the builder it is given and returns that same builder.
		/// The int is appended as its decimal text.
		/// </summary>
		internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x) {
			return x.Append("max-width").Append(": ").Append(600).Append("px; ");
		}
	}
	[global::System.Serializable]
	internal sealed class ManagerPanelFactoryO : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Fun.Blazor.NodeRenderFragment> {
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ManagerPanelFactoryO() {
		}
		public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
			return global::LanriNor.Client.Logistics.o.manager();
		}
		internal static readonly ManagerPanelFactoryO Instance = new ManagerPanelFactoryO();
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class MaxWidth800Style {
		/// <summary>
		/// Appends "max-width: 800px; " and returns the same builder.
		/// </summary>
		internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x) {
			return x.Append("max-width").Append(": ").Append(800).Append("px; ");
		}
	}
	[global::System.Serializable]
	internal sealed class ManagerPanelFactoryW : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Fun.Blazor.NodeRenderFragment> {
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ManagerPanelFactoryW() {
		}
		public override global::Fun.Blazor.NodeRenderFragment Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
			return global::LanriNor.Client.Logistics.w.manager();
		}
		internal static readonly ManagerPanelFactoryW Instance = new ManagerPanelFactoryW();
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class MaxWidth1200Style {
		/// <summary>
		/// Appends "max-width: 1200px; " and returns the same builder.
		/// </summary>
		internal static global::System.Text.StringBuilder Invoke(global::System.Text.StringBuilder x) {
			return x.Append("max-width").Append(": ").Append(1200).Append("px; ");
		}
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class PanelContext {
		public global::Fun.Blazor.I18n.I18n i18n;
		public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex;
		public int panelIndex;
		public PanelContext(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex, int panelIndex) {
			this.i18n = i18n;
			this.setPanelIndex = setPanelIndex;
			this.panelIndex = panelIndex;
		}
		/// <summary>
		/// A column of the tab headers, then the three manager panels in tab order (cost centres
		/// 600px wide, booking rules per role 800px, suppliers 1200px), each panel taking the height
		/// below the headers (its flex: 1); only the panel of the active tab shows.
		/// </summary>
		internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			// Uses index for the div and index + 1 for its style. The children start at index + 2,
			// and TabsRenderer comes first so the headers sit above the panels in the column.
			builder.OpenElement(index, "div");
			builder.AddAttribute(index + 1, "style", "height: 100%; width: 100%; display: flex; flex-direction: column; ");
			// The positions passed to BuildPanel decide which panel each tab reveals, and the
			// captured panelIndex picks the visible one.
			var nodes = new global::Fun.Blazor.NodeRenderFragment[] {
				new global::Fun.Blazor.NodeRenderFragment(new TabsRenderer(i18n, setPanelIndex, panelIndex).Invoke),
				BuildPanel(panelIndex, 0, ManagerPanelFactory.Instance, new global::Fun.Css.Internal.CombineKeyValue(MaxWidth600Style.Invoke)),
				BuildPanel(panelIndex, 1, ManagerPanelFactoryO.Instance, new global::Fun.Css.Internal.CombineKeyValue(MaxWidth800Style.Invoke)),
				BuildPanel(panelIndex, 2, ManagerPanelFactoryW.Instance, new global::Fun.Css.Internal.CombineKeyValue(MaxWidth1200Style.Invoke)),
			};
			int next = global::LanriNor.Client.Logistics.LoadingFragments.Sequence(nodes, comp, builder, index + 2);
			builder.CloseElement();
			return next;
		}
	}
	[global::System.Serializable]
	internal sealed class PanelIndexMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
		public global::Fun.Blazor.I18n.I18n i18n;
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PanelIndexMapper(global::Fun.Blazor.I18n.I18n i18n) {
			this.i18n = i18n;
		}
		public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> pair) {
			var setPanelIndex = pair.Item2;
			var panelIndex = pair.Item1;
			// A constant is enough here, because change arrives through the bind that calls this
			// method, not through the value returned.
			return global::FSharp.Data.Adaptive.AValModule.constant<global::Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new PanelContext(i18n, setPanelIndex, panelIndex).Invoke));
		}
	}
	[global::System.Serializable]
	internal sealed class SetPanelIndexTransaction : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
		public global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public int x;
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal SetPanelIndexTransaction(global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex, int x) {
			this.panelIndex = panelIndex;
			this.x = x;
		}
		public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
			panelIndex.Value = x;
			// null is the unit result.
			return null;
		}
	}
	[global::System.Serializable]
	internal sealed class PanelIndexSetter : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> {
		public global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex;
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PanelIndexSetter(global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex) {
			this.panelIndex = panelIndex;
		}
		public override global::Microsoft.FSharp.Core.Unit Invoke(int x) {
			return global::FSharp.Data.Adaptive.TransactionModule.transact<global::Microsoft.FSharp.Core.Unit>(new SetPanelIndexTransaction(panelIndex, x));
		}
	}
	[global::System.Serializable]
	internal sealed class PanelIndexPairer : global::Microsoft.FSharp.Core.FSharpFunc<int, global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>> {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setValue;
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PanelIndexPairer(global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setValue) {
			this.setValue = setValue;
		}
		public override global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>> Invoke(int x) {
			return new global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>(x, setValue);
		}
	}
	[global::System.Serializable]
	internal sealed class PanelBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.I18n.I18n, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>> {
		public global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex;
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal PanelBinder(global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex) {
			this.panelIndex = panelIndex;
		}
		public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.I18n.I18n i18n) {
			var resultCreator = new PanelIndexMapper(i18n);
			// The setter is made once per I18n value and reused for each index change that
			// follows.
			global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit> setPanelIndex = new PanelIndexSetter(panelIndex);
			// map pairs each index with the setter, and bind turns each pair into a fragment. For
			// example, if the value goes from 0 to 2, a new pair (2, setter) yields a PanelContext
			// with panelIndex 2.
			return global::FSharp.Data.Adaptive.AValModule.bind<global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>, global::Fun.Blazor.NodeRenderFragment>(resultCreator, global::FSharp.Data.Adaptive.AValModule.map<int, global::System.Tuple<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.Unit>>>(new PanelIndexPairer(setPanelIndex), panelIndex));
		}
	}
	[global::System.Serializable]
	internal sealed class ShareStorePanelFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Fun.Blazor.IShareStore, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>> {
		[global::System.Diagnostics.DebuggerNonUserCode]
		internal ShareStorePanelFactory() {
		}
		public override global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Fun.Blazor.IShareStore store) {
			// The index is taken from the store under this key, with 0 (the first tab) as its
			// initial value.
			global::FSharp.Data.Adaptive.ChangeableValue<int> panelIndex = store.CreateCVal<int>("logistics-config-panelindex", 0);
			// The work is synchronous, so the fragment is wrapped in a completed task. The outer
			// bind also rebuilds the view when the store's I18n changes, and adapt.Run renders the
			// adaptive fragment as it changes.
			return global::System.Threading.Tasks.Task.FromResult<global::Fun.Blazor.NodeRenderFragment>(global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<global::Fun.Blazor.I18n.I18n, global::Fun.Blazor.NodeRenderFragment>(new PanelBinder(panelIndex), global::LanriNor.Client.Share.ShareStore.GetI18n(store))));
		}
		internal static readonly ShareStorePanelFactory Instance = new ShareStorePanelFactory();
	}
	[global::System.Serializable]
	[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal static class DIComponentRenderer {
		/// <summary>
		/// Uses index for the component. KeySetter takes no number, so RenderFn gets index + 1 and
		/// IsStatic gets index + 2, and the method returns index + 3.
		/// </summary>
		internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index) {
			builder.OpenComponent<global::Fun.Blazor.DIComponent<global::Fun.Blazor.IShareStore>>(index);
			int result;
			var j = index + 1;
			// A new GUID gives the key a new value on every run of this fragment. Blazor therefore
			// treats the DIComponent as a different component each time its parent re-renders, and
			// replaces the old instance instead of updating it.
			var keyAttr = new Fun.Blazor.AttrRenderFragment(new KeySetter("DIComponent-" + global::System.Convert.ToString(global::System.Guid.NewGuid())).Invoke);
			var i = keyAttr.Invoke(comp, builder, j);
			builder.AddAttribute(i, "RenderFn", (object)ShareStorePanelFactory.Instance);
			var staticIndex = i + 1;
			builder.AddAttribute(staticIndex, "IsStatic", false);
			result = staticIndex + 1;
			builder.CloseComponent();
			return result;
		}
	}
}
