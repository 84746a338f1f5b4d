/*
 * Builds the Blazor fragments for a per-part cost-center availability feature: a MudButton that
 * opens a wide MudDialog, and the dialog body with site filters, a chart view and a data-grid
 * view. Most fragment classes share one contract: Invoke takes the owning component, the
 * RenderTreeBuilder and a starting sequence number, writes its frames or attributes, and returns
 * the next free sequence number, so callers chain them by passing each return value on.
 * SizedDIComponentHost and DIComponentHost host a DIComponent whose RenderFn
 * (ButtonFragmentFactory or DialogRenderFn) receives injected services and returns the real
 * fragment. A click goes through OpenDialogHandler and PartDialogRenderer to
 * PartCostCenterAvailableInfo.Dialog, while DialogRenderFn wires store values and a load callback
 * and hands the finished views to DashboardState for layout.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using System.Collections.Generic;
using Fun.Result;
using Microsoft.FSharp.Collections;
using LanriNor.Client.Components.Part;
using LanriNor.Share.Logistics;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Web = Microsoft.AspNetCore.Components.Web;


namespace RenderFragments
{
  internal static partial class CostCenterCharts
  {
    internal sealed partial class DashboardState
    {
      /// <summary>
      /// Holds the prebuilt views and the table/chart toggle; Invoke only arranges them, so content
      /// updates come from the adaptive fragments themselves.
      /// </summary>
      public DashboardState(FSharpFunc<Unit, Unit> onClose, Fun.Blazor.I18n.I18n i18n, ChangeableValue<bool> isTableView, Fun.Blazor.NodeRenderFragment filters, Fun.Blazor.NodeRenderFragment chartView, Fun.Blazor.NodeRenderFragment tableView)
      {
        this.onClose = onClose;
        this.Localizer = i18n;
        this.isTableView = isTableView;
        this.filters = filters;
        this.chartView = chartView;
        this.tableView = tableView;
      }
      /// <summary>
      /// Opens the MudDialog at index, writes the title attributes from index + 1, and then adds
      /// DialogContent at whatever number the title fragment returns. The method returns one past
      /// that number. Example: with index 10 the dialog frame is 10 and the title starts at 11; if
      /// the title returns 12, the content goes at 12 and 13 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudDialog>(index);
        int next;
        int start = index + 1;
        AttrRenderFragment titleAttr; 
        string title = Localizer.tran("Widgets.Toolpart.CostCenterStorage", Array.Empty<object>());
        AttrRenderFragment titleFragment;
        Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper;
        NodeRenderFragment node;
        object titleText;
        NodeRenderFragment titleNode;
        AttrRenderFragment attr;
        // An empty or missing translation gives a title that holds only the close button.
        // Otherwise ButtonContentFactory combines the title text with the close action.
        if (string.IsNullOrEmpty(title))
        {
          node = new NodeRenderFragment((new CloseIconButton(onClose)).Invoke);
          wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment((new ContentAttrFactory(node)).Invoke));
          titleFragment = wrapper.Item;
          attr = new AttrRenderFragment((new AttrFragmentForwarder(titleFragment)).Invoke);
        }
        else
        {
          titleText = title;
          node = new NodeRenderFragment((new ContentWrapper(titleText)).Invoke);
          titleNode = new NodeRenderFragment((new ButtonContentFactory(onClose, node)).Invoke);
          wrapper = Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new AttrRenderFragment((new DialogTitleBuilderAlt(titleNode)).Invoke));
          titleFragment = wrapper.Item;
          attr = new AttrRenderFragment((new AttrFragmentForwarderAlt(titleFragment)).Invoke);
        }
        titleAttr = attr;
        // node is reused here for the body: ViewModeState gets the toggle and all three views, so
        // it alone decides which view is shown.
        node = new NodeRenderFragment((new ViewModeState(isTableView, filters, chartView, tableView)).Invoke);
        int afterTitle = titleAttr.Invoke(comp, builder, start);
          RenderTreeBuilder target = builder;
          int seq = afterTitle;
          string name = "DialogContent";
          // The current component goes to ComponentFragmentInvokerB as Some, together with the
          // body node, when the DialogContent RenderFragment is built.
          FSharpOption<IComponent> owner = Microsoft.FSharp.Core.FSharpOption<IComponent>.Some(comp);
        target.AddAttribute(seq, name, (object)new RenderFragment((new ComponentFragmentInvokerB(node, owner)).Invoke));
        next = afterTitle + 1;
        // Blazor only accepts attributes right after OpenComponent, so every AddAttribute above
        // has to come before this close.
        builder.CloseComponent();
        return next;
      }
    }
    /// <summary>
    /// Render function for the dialog body. It receives the component hook and the logistics API
    /// from a DIComponent, sets up shared and local adaptive state, and returns the composed
    /// DashboardState fragment.
    /// </summary>
    internal sealed class DialogRenderFn : FSharpFunc<Tuple<IComponentHook, global::LanriNor.Client.Components.LogisticsApi>, Task<NodeRenderFragment>>
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      internal DialogRenderFn(int partId, FSharpFunc<Unit, Unit> onClose)
      {
        this.partId = partId;
        this.onClose = onClose;
      }
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, global::LanriNor.Client.Components.LogisticsApi> x)
      {
        IComponentHook hook = x.Item1;
        global::LanriNor.Client.Components.LogisticsApi api = x.Item2;
        Fun.Blazor.I18n.I18n i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        // The table/chart choice is kept in the share store under a fixed key, with true as its
        // default value.
        ChangeableValue<bool> isTableView = ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<bool>(
          "PartCostCenterAvailableInfoTableView",
          true);

        // A mutable cell that starts as None (null is None for F# options). ChartFragmentFactory
        // and CostCenterLoader both get this same cell.
        FSharpRef<FSharpOption<ApexCharts.ApexChart<Tuple<CostCenter, int>>>> chartRef =
          new FSharpRef<FSharpOption<ApexCharts.ApexChart<Tuple<CostCenter, int>>>>(
            (FSharpOption<ApexCharts.ApexChart<Tuple<CostCenter, int>>>)null);

        // The site selection has its own widget-scoped key. Its default is the current value of
        // the app-wide "SelectedSite", read once through .Value, so later changes to
        // "SelectedSite" do not flow into this key.
        ChangeableValue<FSharpOption<global::LanriNor.Share.SiteBrief>> selectedSite = ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<global::LanriNor.Share.SiteBrief>>(
          string.Concat( "PartCostCenterAvailableInfo", "-selected-site" ),
          ((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<FSharpOption<global::LanriNor.Share.SiteBrief>>("SelectedSite", (FSharpOption<global::LanriNor.Share.SiteBrief>)null).Value);

        // Local state that starts as Loaded with an empty map rather than NotStartYet, so
        // consumers see a finished, empty result until the loader writes one.
        ChangeableValue<LoadingState<FSharpMap<CostCenter, int>>> availability = new ChangeableValue<LoadingState<FSharpMap<CostCenter, int>>>(
          LoadingState<FSharpMap<CostCenter, int>>.NewLoaded( MapModule.Empty<CostCenter, int>()));

        // The cost-center list is derived from CostCentersHook's loading state through
        // SiteCostCentersSelector, which also holds the selected site, so the list can change when
        // either source changes.
        IAdaptiveValue<FSharpList<CostCenter>> costCenters = AValModule.bind<LoadingState<FSharpList<CostCenter>>, FSharpList<CostCenter>>((FSharpFunc<LoadingState<FSharpList<CostCenter>>, IAdaptiveValue<FSharpList<CostCenter>>>)new SiteCostCentersSelector(selectedSite), (IAdaptiveValue<LoadingState<FSharpList<CostCenter>>>)global::LanriNor.Client.Components.Hooks_AppBasic.CostCentersHook(hook, null));
        // CostCenterLoader runs as the evaluation callback of costCenters, with the part id, API,
        // chart cell and availability state. Its disposable is handed to the hook, so the
        // subscription ends when the hook is disposed.
        hook.AddDisposes(
          (IEnumerable<IDisposable>)FSharpList<IDisposable>.Cons(
            EvaluationCallbackExtensions.AddCallback<FSharpList<CostCenter>>(
              costCenters,
              (FSharpFunc<FSharpList<CostCenter>, Unit>)new CostCenterLoader(
                partId,
                api,
                chartRef,
                availability)),
            FSharpList<IDisposable>.Empty));
        // The filter view is rebuilt whenever the "UserSites" loading state in the share store
        // changes. That value defaults to NotStartYet.
        NodeRenderFragment filters = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>>, NodeRenderFragment>((FSharpFunc<LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>>, IAdaptiveValue<NodeRenderFragment>>)new SiteCostCenterBinding(hook, i18n, selectedSite),
          (IAdaptiveValue<LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>>>)((IStoreManager)global::LanriNor.Client.Share.Hooks.GetShareStore(hook)).CreateCVal<LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>>>("UserSites", LoadingState<FSharpList<global::LanriNor.Share.SiteBrief>>.NotStartYet)));
        // The chart view follows availability, so each write by the loader re-renders it.
        NodeRenderFragment chartView = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<FSharpMap<CostCenter, int>>, NodeRenderFragment>((FSharpFunc<LoadingState<FSharpMap<CostCenter, int>>, IAdaptiveValue<NodeRenderFragment>>)new ChartFragmentFactory(i18n, chartRef),
           (IAdaptiveValue<LoadingState<FSharpMap<CostCenter, int>>>)availability));
        global::Fun.Blazor.DslAdaptive.AdaptiviewBuilder adaptBuilder = Fun.Blazor.DslAdaptive.adapt;
        NodeRenderFragment tableView;
        // Starts as None; DataGridRefSetter, passed into the grid context, is what fills it.
        ChangeableValue<FSharpOption<MudDataGrid<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>> dataGridRef =
          new ChangeableValue<FSharpOption<MudDataGrid<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>>(
            (FSharpOption<MudDataGrid<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable>>)null);

        // The grid context uses the same store key string as isTableView. The remaining arguments
        // are positional options passed as given.
        global::LanriNor.Client.Components.DataGridExtensions.DataGridContext<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable, object> gridContext =
        global::LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfoModule.PartCostCenterAvailable, object>(hook, "PartCostCenterAvailableInfoTableView", new DataGridRefSetter(dataGridRef), null, null, null, null, FSharpOption<int>.Some( 50), FSharpOption<bool>.Some(false), null, null, null, null, null, null, FSharpOption<bool>.Some(true));
        // The table view is bound to gridContext.gridRefreshKey, so a change to that key rebuilds
        // the grid through CostCenterGridBuilder.
        tableView = adaptBuilder.Run(AValModule.bind<string, NodeRenderFragment>( new CostCenterGridBuilder(hook, i18n, availability, dataGridRef, gridContext), gridContext.gridRefreshKey));
        // Nothing is awaited here, so the task is already completed; loading happens later in the
        // registered callback.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new DashboardState(onClose, i18n, isTableView, filters, chartView, tableView).Invoke));
      }
    }
    /// <summary>
    /// Hosts a DIComponent that resolves the hook and the logistics API and renders through
    /// DialogRenderFn.
    /// </summary>
    internal sealed class DIComponentHost
    {
      public int partId;
      public FSharpFunc<Unit, Unit> onClose;
      public DIComponentHost(int partId, FSharpFunc<Unit, Unit> onClose)
      {
        this.partId = partId;
        this.onClose = onClose;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<Tuple<IComponentHook, global::LanriNor.Client.Components.LogisticsApi>>>(index);
        // A new Guid is made on each Invoke, so the key differs on every render of this fragment.
        string key = "DIComponent-" + Guid.NewGuid().ToString();
        Fun.Blazor.AttrRenderFragment
        keyAttr = new Fun.Blazor.AttrRenderFragment((new ComponentIdAttr(key)).Invoke);
        // The key attribute starts at index + 1 and returns the number where RenderFn goes.
        int renderIndex = keyAttr.Invoke(comp, builder, index + 1);
        builder.AddAttribute(renderIndex,
          "RenderFn", (object)new DialogRenderFn(partId, onClose));
        int staticIndex = renderIndex + 1;
        // IsStatic is set to false on the DIComponent.
        builder.AddAttribute(staticIndex, "IsStatic", (object)false);
        builder.CloseComponent();
        // Three numbers are used after the component frame (key, RenderFn, IsStatic), and the next
        // free one is returned.
        return staticIndex + 1;
      }
    }
    /// <summary>
    /// Attribute-style fragment that sets the Blazor key on the frame that is currently open.
    /// </summary>
    internal sealed class KeyBinder
    {
      public string key;
      public KeyBinder(string key)
      {
        this.key = key;
      }
      /// <summary>
      /// SetKey takes no sequence number, so index is returned unchanged. It has to run right after
      /// an OpenComponent or OpenElement, because Blazor only allows keys on those frames.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        return index;
      }
    }
    /// <summary>
    /// Maps the dialog props to the part dialog, passing the props' Close so the dialog can close
    /// itself.
    /// </summary>
    internal sealed class PartDialogRenderer : FSharpFunc<global::LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public int partId;
      internal PartDialogRenderer(int partId)
      {
        this.partId = partId;
      }
      public override NodeRenderFragment Invoke(
        global::LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
      {
        return global::LanriNor.Client.Components.Part.PartCostCenterAvailableInfo.Dialog(partId, ctx.Close);
      }
    }
    internal sealed class OpenDialogHandler
    {
      public int partId;
      public IDialogService dialog;
      public OpenDialogHandler(int partId, IDialogService dialog)
      {
        this.partId = partId;
        this.dialog = dialog;
      }
      /// <summary>
      /// The mouse event argument is ignored. The dialog closes on Escape and fills the width up to
      /// the extra-large limit.
      /// </summary>
      internal void Invoke(Web.MouseEventArgs delegateArg0)
      {
        IDialogService       dialog0  = dialog;
        DialogOptions  dialogOpt = new DialogOptions();
        dialogOpt.CloseOnEscapeKey = true;
        dialogOpt.MaxWidth         = MaxWidth.ExtraLarge;
        dialogOpt.FullWidth        = true;
        global::LanriNor.Client.Share.Dialogs.ShowFunDialog(dialog0, dialogOpt, new PartDialogRenderer(partId));
      }
    }
    internal sealed class DialogButtonRenderer
    {
      public int partId;
      public IDialogService dialog;
      public MudBlazor.Size buttonSize;
      public DialogButtonRenderer(int partId, IDialogService dialog, MudBlazor.Size size)
      {
        this.partId = partId;
        this.dialog = dialog;
        buttonSize = size;
      }
      /// <summary>
      /// Adds three button attributes (Size, OnClick, StartIcon) starting at index and returns
      /// index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Size", (object)buttonSize);
        int iconIndex;
        int clickIndex = index + 1;
        // comp is the EventCallback receiver, so Blazor notifies that component after the handler
        // runs.
        builder.AddAttribute<Web.MouseEventArgs>(clickIndex,
          "OnClick",
          EventCallback
          .Factory
          .Create<Web.MouseEventArgs>(comp, (Action<Web.MouseEventArgs>)new OpenDialogHandler(partId, dialog).Invoke));
        iconIndex = clickIndex + 1;
        // The icon is passed as inline SVG markup for MudButton's StartIcon.
        builder.AddAttribute(iconIndex, "StartIcon", (object)"<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><rect height=\"11\" width=\"4\" x=\"4\" y=\"9\"/><rect height=\"7\" width=\"4\" x=\"16\" y=\"13\"/><rect height=\"16\" width=\"4\" x=\"10\" y=\"4\"/></g></g>");
        return iconIndex + 1;
      }
    }
    internal sealed class TextContentRenderer
    {
      public string text;
      public TextContentRenderer(string text)
      {
        this.text = text;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // One sequence number is used for the text node.
        builder.AddContent(index, text);
        return index + 1;
      }
    }
    internal sealed class NodeContentRenderer
    {
      public NodeRenderFragment content;
      public IComponent comp;
      public NodeContentRenderer(NodeRenderFragment content, IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }
      /// <summary>
      /// Child content renders through its own RenderFragment, so numbering restarts at 0 and the
      /// returned index is not needed.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        content.Invoke(comp, tb, 0);
      }
    }
    internal sealed class ButtonComponentRenderer
    {
      public AttrRenderFragment attrs;
      public NodeRenderFragment content;
      public ButtonComponentRenderer(AttrRenderFragment attrs, NodeRenderFragment content)
      {
        this.attrs = attrs;
        this.content = content;
      }
      /// <summary>
      /// Opens a MudButton, lets attrs write from index + 1, and adds ChildContent at the number
      /// attrs returns. With index 5 and the three button attributes, ChildContent lands at 9 and
      /// 10 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::MudBlazor.MudButton>(index);
        int childIndex = attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(childIndex,
          "ChildContent", (MulticastDelegate)new RenderFragment((new NodeContentRenderer(content, comp)).Invoke));
        builder.CloseComponent();
        return childIndex + 1;
      }
    }
    internal sealed class ButtonFragmentFactory : FSharpFunc<Tuple<IDialogService, IShareStore>, Task<NodeRenderFragment>>
    {
      public int partId;
      public FSharpOption<MudBlazor.Size> size;
      internal ButtonFragmentFactory(int partId, FSharpOption<MudBlazor.Size> size)
      {
        this.partId = partId;
        this.size = size;
      }
      /// <summary>
      /// Builds the launch button from the injected dialog service and share store.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IDialogService, IShareStore> x)
      {
        IDialogService dialog = x.Item1;
        IShareStore store = x.Item2;
        global::Fun.Blazor.I18n.I18n
        i18n = global::LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
        // When no size is given, Medium is used.
        Fun.Blazor.AttrRenderFragment
        buttonAttrs = new Fun.Blazor.AttrRenderFragment((new DialogButtonRenderer(partId, dialog, Microsoft.FSharp.Core.Operators.DefaultArg<MudBlazor.Size>(size, MudBlazor.Size.Medium))).Invoke);
        NodeRenderFragment
        label;
        // This is the same translation key as the dialog title, so the button label and the dialog
        // title read the same.
        string text = i18n.tran("Widgets.Toolpart.CostCenterStorage", Array.Empty<object>());
        label = new NodeRenderFragment((new TextContentRenderer(text)).Invoke);
        NodeRenderFragment
        fragment = new NodeRenderFragment((new ButtonComponentRenderer(buttonAttrs, label)).Invoke);
        // The button fragment is wrapped in a new NodeRenderFragment and returned as an already
        // completed task.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(fragment.Invoke));
      }
    }
    /// <summary>
    /// Hosts a DIComponent that resolves the dialog service and share store and renders the launch
    /// button through ButtonFragmentFactory.
    /// </summary>
    internal sealed class SizedDIComponentHost
    {
      public int partId;
      public FSharpOption<MudBlazor.Size> size;
      public SizedDIComponentHost(int partId, FSharpOption<MudBlazor.Size> size)
      {
        this.partId = partId;
        this.size = size;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<global::Fun.Blazor.DIComponent<Tuple<IDialogService, IShareStore>>>(index);
        int next;
        int start = index + 1;
        string prefix = "DIComponent-";
        // The key is built from a fresh Guid through KeyBinder's SetKey, so on each re-render
        // Blazor's diff sees a different key and creates a new DIComponent instead of reusing the
        // old one.
        Guid id = Guid.NewGuid();
        string key = string.Concat(prefix, id.ToString());
        Fun.Blazor.AttrRenderFragment
        keyAttr = new Fun.Blazor.AttrRenderFragment((new KeyBinder(key)).Invoke);
        int renderIndex = keyAttr.Invoke(comp, builder, start);
        builder.AddAttribute(renderIndex,
          "RenderFn", (object)new ButtonFragmentFactory(partId, size));
        int staticIndex = renderIndex + 1;
        builder.AddAttribute(staticIndex, "IsStatic", (object)false);
        next = staticIndex + 1;
        builder.CloseComponent();
        // Same numbering as DIComponentHost: key, RenderFn, IsStatic, then the next free number is
        // returned.
        return next;
      }
    }
  }
}
