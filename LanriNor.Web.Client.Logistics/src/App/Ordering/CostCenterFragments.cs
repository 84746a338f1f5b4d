/*
 * Renders a cost center manager as a Blazor render tree. CostCenterManagerRenderer mounts a keyed
 * DIComponent whose render function yields a full-height flex div that consumes the dashboard
 * context cascade. From that context the code decides whether the view is read-only, then binds
 * the hook's selected cost center to a ListDetail<CostCenter> component. That component's
 * attributes come from a chain of small renderer objects, each running the fragment it wraps first
 * and then adding its own attribute at the returned sequence index, so each step must return the
 * next free index. Clearing the selection runs an adaptive transaction that sets the selected
 * value to none.
 */
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
namespace App.Ordering;

internal static partial class CostCenterFragments
{
	internal sealed partial class SelectionSetter : FSharpFunc<Unit, Unit>
	{
		public ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> @this;
		public FSharpOption<LanriNor.Share.Logistics.CostCenter> Selection;

		internal SelectionSetter(ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> thisArg, FSharpOption<LanriNor.Share.Logistics.CostCenter> SelectionArg)
		{
		    this.@this = thisArg;
		    this.Selection = SelectionArg;
		}

		public override Unit Invoke(Unit unit)
		{
			@this.Value = Selection;
			// F# unit is represented as null, so null is the unit result.
			return null;
		}
	}

	/// <summary>
	/// Handler behind the UnSelect attribute. Each call looks up the hook's selected cost center at
	/// that moment and clears it in a transaction.
	/// </summary>
	internal sealed class SelectionTransaction : FSharpFunc<Unit, Unit>
	{
		public IComponentHook hook;

		internal SelectionTransaction(IComponentHook hook)
		{
			this.hook = hook;
		}

		public override Unit Invoke(Unit unit)
		{
			ChangeableValue<FSharpOption<LanriNor.Share.Logistics.CostCenter>> selected = LanriNor.Client.Logistics.CostCenter.Hooks.SelectedCostCenter(hook);
			// A null FSharpOption is None, so the selection becomes empty.
			FSharpOption<LanriNor.Share.Logistics.CostCenter> none = null;
			return TransactionModule.transact<Unit>(new SelectionSetter(selected, none));
		}
	}

	internal sealed class UnSelectRenderer
	{
		public FSharpFunc<Unit, Unit> Handler;

		public UnSelectRenderer(FSharpFunc<Unit, Unit> handler)
		{
			this.Handler = handler;
		}

		/// <summary>
		/// Innermost attribute fragment: adds UnSelect at the given sequence index and returns
		/// index + 1 for the next attribute.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.AddAttribute(index, "UnSelect", (object)Handler);
			return index + 1;
		}
	}

	internal sealed class SelectedItemRenderer
	{
		public FSharpOption<LanriNor.Share.Logistics.CostCenter> selectedCostCenter;
		public AttrRenderFragment render;

		public SelectedItemRenderer(FSharpOption<LanriNor.Share.Logistics.CostCenter> selectedCostCenter, AttrRenderFragment render)
		{
			this.selectedCostCenter = selectedCostCenter;
			this.render = render;
		}

		/// <summary>
		/// Runs the wrapped fragment first, then adds SelectedItem at the index it returned, which
		/// keeps sequence numbers increasing; starting at 1, UnSelect takes 1 and SelectedItem
		/// takes 2, and 3 is returned.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int next = render.Invoke(comp, builder, index);
			builder.AddAttribute(next, "SelectedItem", (object)selectedCostCenter);
			return next + 1;
		}
	}

	/// <summary>
	/// Shared stateless function returning a cost center's Caption; it is passed to the builder's
	/// TitleStr along with the preceding attributes.
	/// </summary>
	internal sealed class CaptionSelector : FSharpFunc<LanriNor.Share.Logistics.CostCenter, string>
	{
		internal CaptionSelector()
		{
		}

		public override string Invoke(LanriNor.Share.Logistics.CostCenter x)
		{
			return x.Caption;
		}

		internal static readonly CaptionSelector Instance = new CaptionSelector();
	}

	internal sealed class ListRenderer
	{
		public AttrRenderFragment render;
		public NodeRenderFragment List;

		public ListRenderer(AttrRenderFragment render, NodeRenderFragment list)
		{
			this.render = render;
			this.List = list;
		}

		/// <summary>
		/// Adds List after whatever the wrapped title fragment emitted, at the index it returned.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int next = render.Invoke(comp, builder, index);
			builder.AddAttribute(next, "List", (object)List);
			return next + 1;
		}
	}

	internal sealed class ListWidthRenderer
	{
		public AttrRenderFragment render;
		public FSharpOption<int> ListWidth;

		public ListWidthRenderer(AttrRenderFragment render, FSharpOption<int> listWidth)
		{
			this.render = render;
			this.ListWidth = listWidth;
		}

		/// <summary>
		/// Adds ListWidth after the List attribute and returns the following index.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			int next = render.Invoke(comp, builder, index);
			builder.AddAttribute(next, "ListWidth", (object)ListWidth);
			return next + 1;
		}
	}

	/// <summary>
	/// Value of the Detail attribute: builds the cost center form for the item it receives, passing
	/// the read-only flag captured when the view was rendered.
	/// </summary>
	internal sealed class DetailRenderer : FSharpFunc<LanriNor.Share.Logistics.CostCenter, NodeRenderFragment>
	{
		public bool isDisabled;

		internal DetailRenderer(bool isDisabled)
		{
			this.isDisabled = isDisabled;
		}

		public override NodeRenderFragment Invoke(LanriNor.Share.Logistics.CostCenter costCenter)
		{
			return LanriNor.Client.Logistics.CostCenter.CostCenterForm.costCenterFormView(isDisabled, costCenter);
		}
	}

	internal sealed partial class ListDetailRenderer
	{
		public IComponentHook hook;
		public bool isDisabled;
		/// <summary>
		/// Selection captured when DetailViewFactory ran; it becomes the SelectedItem attribute.
		/// </summary>
		public FSharpOption<LanriNor.Share.Logistics.CostCenter> selectedCostCenter;
		public LanriNor.Client.Share.ListDetailBuilder<LanriNor.Share.Logistics.CostCenter> ele;

		public ListDetailRenderer(IComponentHook hook, bool isDisabled, FSharpOption<LanriNor.Share.Logistics.CostCenter> selectedCostCenter, LanriNor.Client.Share.ListDetailBuilder<LanriNor.Share.Logistics.CostCenter> listDetail)
		{
			this.hook = hook;
			this.isDisabled = isDisabled;
			this.selectedCostCenter = selectedCostCenter;
			ele = listDetail;
		}

		/// <summary>
		/// Opens ListDetail&lt;CostCenter&gt; at index, emits UnSelect, SelectedItem, the title,
		/// List and ListWidth in that order through the nested fragments, adds Detail at the index
		/// they return, then closes the component. The returned value is the next free sequence
		/// number for the caller.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<LanriNor.Client.Share.ListDetail<LanriNor.Share.Logistics.CostCenter>>(index);
			int next = index + 1;
			LanriNor.Client.Share.ListDetailBuilder<LanriNor.Share.Logistics.CostCenter> listDetail = ele;
			// A new handler is built on each render; it reads the selected cost center from the
			// hook when invoked, not when built.
			FSharpFunc<Unit, Unit> unSelect = new SelectionTransaction(hook);
			AttrRenderFragment unSelectAttr = new AttrRenderFragment(new UnSelectRenderer(unSelect).Invoke);
			AttrRenderFragment titleAttr = listDetail.TitleStr(new AttrRenderFragment(new SelectedItemRenderer(selectedCostCenter, unSelectAttr).Invoke), CaptionSelector.Instance);
			NodeRenderFragment list = LanriNor.Client.Logistics.CostCenter.CostCenterList.costCenterList(isDisabled);
			AttrRenderFragment listAttr = new AttrRenderFragment(new ListRenderer(titleAttr, list).Invoke);
			// The list pane width is fixed at 250.
			FSharpOption<int> listWidth = FSharpOption<int>.Some(250);
			AttrRenderFragment widthAttr = new AttrRenderFragment(new ListWidthRenderer(listAttr, listWidth).Invoke);
			FSharpFunc<LanriNor.Share.Logistics.CostCenter, NodeRenderFragment> detail = new DetailRenderer(isDisabled);
			// Invoking the outermost fragment runs the whole chain from UnSelect outward, starting
			// at the index after the component's own.
			int last = widthAttr.Invoke(comp, builder, next);
			builder.AddAttribute(last, "Detail", (object)detail);
			int result = last + 1;
			builder.CloseComponent();
			return result;
		}
	}

	/// <summary>
	/// AVal.bind calls this each time the selected cost center changes. It returns a constant
	/// because the reactivity comes from the bind, so each change produces a fresh ListDetail tree
	/// with a new ListDetailBuilder and the new selection.
	/// </summary>
	internal sealed class DetailViewFactory : FSharpFunc<FSharpOption<LanriNor.Share.Logistics.CostCenter>, IAdaptiveValue<NodeRenderFragment>>
	{
		public IComponentHook hook;
		public bool isDisabled;

		internal DetailViewFactory(IComponentHook hook, bool isDisabled)
		{
			this.hook = hook;
			this.isDisabled = isDisabled;
		}

		public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<LanriNor.Share.Logistics.CostCenter> selectedCostCenter)
		{
			LanriNor.Client.Share.ListDetailBuilder<LanriNor.Share.Logistics.CostCenter> listDetail = new LanriNor.Client.Share.ListDetailBuilder<LanriNor.Share.Logistics.CostCenter>();
			return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ListDetailRenderer(hook, isDisabled, selectedCostCenter, listDetail).Invoke));
		}
	}

	internal sealed class DashboardContextRenderer : FSharpFunc<FSharpOption<LanriNor.Client.Components.DashboardContext>, NodeRenderFragment>
	{
		public IComponentHook hook;

		internal DashboardContextRenderer(IComponentHook hook)
		{
			this.hook = hook;
		}

		/// <summary>
		/// With no dashboard context the view is read-only; otherwise it is editable only when the
		/// share store grants Update on that dashboard.
		/// </summary>
		public override NodeRenderFragment Invoke(FSharpOption<LanriNor.Client.Components.DashboardContext> ctx)
		{
			bool isDisabled;
			if (ctx == null)
			{
				isDisabled = true;
			}
			else
			{
				// The permission is read once with AdaptiveToken.Top instead of being bound, so
				// its value is fixed for this invocation; only the selected cost center below is
				// bound.
				isDisabled = !LanriNor.Client.Components.Stores.HasPermission(LanriNor.Client.Share.Hooks.GetShareStore(hook), LanriNor.Share.Permission.PermissionTarget.NewDashboard(ctx.Value.DashboardId), LanriNor.Share.Permission.Right.Update).GetValue(AdaptiveToken.Top);
			}
			// Binds the selected cost center to DetailViewFactory and wraps the resulting adaptive
			// fragment with adapt so the rendered detail follows selection changes.
			return DslAdaptive.adapt.Run(AValModule.bind<FSharpOption<LanriNor.Share.Logistics.CostCenter>, NodeRenderFragment>(new DetailViewFactory(hook, isDisabled), LanriNor.Client.Logistics.CostCenter.Hooks.SelectedCostCenter(hook)));
		}
	}

	internal sealed class ContainerRenderer
	{
		public IComponentHook hook;

		public ContainerRenderer(IComponentHook hook)
		{
			this.hook = hook;
		}

		/// <summary>
		/// Opens a div that fills its parent as a column flex container with overflow hidden, then
		/// renders the dashboard context consumer inside it. The style uses index + 1 and the
		/// content starts at index + 2.
		/// </summary>
		internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
			int next = index + 1;
			// The pooled StringBuilder goes back to the pool in finally even if building the
			// attribute throws; ToString has already run by then.
			StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
			try
			{
				builder.AddAttribute(next, "style", (object)style.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; ").ToString());
			}
			finally
			{
				Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
			}
			int content = next + 1;
			int result = LanriNor.Client.Components.DashboardContextCascade.consume(new DashboardContextRenderer(hook)).Invoke(comp, builder, content);
			builder.CloseElement();
			return result;
		}
	}

	internal sealed class RenderTask : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
	{
		internal RenderTask()
		{
		}

		/// <summary>
		/// No asynchronous work happens here: the fragment is wrapped in an already completed task.
		/// </summary>
		public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
		{
			return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ContainerRenderer(hook).Invoke));
		}

		internal static readonly RenderTask Instance = new RenderTask();
	}

	internal static class CostCenterManagerRenderer
	{
		/// <summary>
		/// Mounts a DIComponent keyed by a fixed string so that Blazor matches it by that key on
		/// re-render, with RenderTask as its render function and IsStatic set. It uses index, index
		/// + 1 and index + 2, and returns index + 3.
		/// </summary>
		internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
		{
			builder.OpenComponent<DIComponent<IComponentHook>>(index);
			int next = index + 1;
			builder.SetKey((object)"CostCenterManager");
			builder.AddAttribute(next, "RenderFn", (object)RenderTask.Instance);
			int isStatic = next + 1;
			builder.AddAttribute(isStatic, "IsStatic", (object)true);
			int result = isStatic + 1;
			builder.CloseComponent();
			return result;
		}
	}
}
