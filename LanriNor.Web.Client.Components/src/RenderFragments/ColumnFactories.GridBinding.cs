/*
 * Builds the adaptive render fragment for a MudDataGrid of ToolLists in three nested layers.
 * ToolListsBinding receives a LoadingState snapshot and binds on the isUpdatingFields cell.
 * ToolListBindFunc then binds on the selected tool list number. ToolListContentFunc turns those
 * three snapshots into the grid's attribute chain, its columns and an optional pager button, and
 * DataGridRenderClosure writes the finished grid component into the render tree. The changeable
 * cells, grid context and services pass unchanged through every layer, so a change to a bound cell
 * reruns only the layers beneath its bind.
 */
namespace RenderFragments {
  using FSharp.Data.Adaptive;
  using Fun.Blazor;
  using Fun.Result;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using MudBlazor;
  using MudBlazor.DslCE;
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using LanriNor.Client.Components;
  using LanriNor.Client.Components.ToolList;
  using LanriNor.Client.Share;
  using static LanriNor.Client.Components.DataGridExtensions;

  internal static partial class ColumnFactories
  {
    internal sealed partial class DataGridRenderClosure
    {
      /// <summary>
      /// Opens the grid component at the given sequence number and feeds index + 1 to _arg1_0.
      /// Whatever sequence number that returns is fed to _arg1_1. The number returned by _arg1_1 is
      /// handed back after closing, so the caller's next frames continue from there.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDataGrid<ToolLists>>(index);
        int next = this._arg1_1.Invoke(comp, builder, this._arg1_0.Invoke(comp, builder, index + 1));
        builder.CloseComponent();
        return next;
      }
    }

    [Serializable]
    internal sealed class ToolListContentFunc : FSharpFunc<FSharpOption<int>, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Number of the tool list being shown; it is passed to the first column renderer and to the
      /// loader behind the pager button.
      /// </summary>
      public int toolListNr;
      public LanriNor.Client.Components.ToolApi toolApi;
      public LanriNor.Client.Components.IToolComponent toolComp;
      public LanriNor.Client.Components.ISystemComponent sysComp;
      public Fun.Blazor.IComponentHook hook;
      public IDialogService dialog;
      public Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      /// <summary>
      /// Live cell holding the lists' loading state, handed to the first column renderer and to
      /// ToolListLoader; only the toolLists0 snapshot is read for rendering here.
      /// </summary>
      public ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists;
      /// <summary>
      /// Live selection cell: it is the source that ToolListBindFunc binds on, and it is also
      /// passed to RowClickRenderer.
      /// </summary>
      public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
      /// <summary>
      /// Filled after render by GridRefCaptureAttribute with the grid component instance.
      /// </summary>
      public ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef;
      public DataGridContext<ToolLists, object> dataGrid;
      public string gridRefreshKey;
      /// <summary>
      /// Snapshot of the loading state taken when the outer bind last fired; its items and loading
      /// flags drive this render.
      /// </summary>
      public LoadingState<FSharpList<ToolLists>> toolLists0;
      /// <summary>
      /// Snapshot of the update flag from the middle bind; it only feeds the loading indicator.
      /// </summary>
      public bool isUpdatingFields;
      [DebuggerNonUserCode]
      internal ToolListContentFunc(int toolListNr, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ToolApi toolApi, LanriNor.Client.Components.IToolComponent toolComp,
                   LanriNor.Client.Components.ISystemComponent sysComp, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool canEdit,
                   ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists, ChangeableValue<FSharpOption<int>> selectedToolListsNr, ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef,
                   DataGridContext<ToolLists, object> dataGrid, string gridRefreshKey, LoadingState<FSharpList<ToolLists>> toolLists0, bool isUpdatingFields)
      {
        this.toolListNr = toolListNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolLists = toolLists;
        this.selectedToolListsNr = selectedToolListsNr;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
        this.toolLists0 = toolLists0;
        this.isUpdatingFields = isUpdatingFields;
      }
      /// <summary>
      /// Receives the current selection snapshot from the bind on selectedToolListsNr.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpOption<int> selectedNr) {
        FSharpList<ToolLists> current;
        // Reloading still carries the previous list, so the rows stay visible while new data
        // loads; any state other than Reloading or Loaded renders an empty grid.
        if (toolLists0 is LoadingState<FSharpList<ToolLists>>.Reloading reloading) current = reloading.Item;
        else if (toolLists0 is LoadingState<FSharpList<ToolLists>>.Loaded loaded) current = loaded.Item;
        else current = FSharpList<ToolLists>.Empty;
        // Rows are ordered by the int key that ToolIdSelector yields, so the row order does not
        // depend on the order in which the lists arrived.
        FSharpList<ToolLists> items = SeqModule.ToList<ToolLists>(SeqModule.SortBy<ToolLists, int>(ToolIdSelector.Instance, current));
        var grid = new MudBlazor.DslCE.__n9dd69072024a873e77ee3f36<ToolLists>();

        // Each renderer below is built around the fragment made on the line before it, so the grid
        // attributes form one nested chain that ends in gridAttrs.
        AttrRenderFragment refreshAttr = new AttrRenderFragment(new GridRefreshRenderer(gridRefreshKey, items).Invoke);
        AttrRenderFragment fixedHeaderAttr = new AttrRenderFragment(new FixedHeaderRenderer(refreshAttr).Invoke);
        AttrRenderFragment hoverAttr = new AttrRenderFragment(new HoverRenderer(fixedHeaderAttr).Invoke);
        AttrRenderFragment elevationAttr = new AttrRenderFragment(new ElevationRenderer(hoverAttr).Invoke);
        AttrRenderFragment denseAttr = new AttrRenderFragment(new DenseRenderer(elevationAttr).Invoke);
        // The row class depends on selectedNr, which is why this whole fragment is rebuilt
        // whenever the selection changes.
        Func<ToolLists, int, string> rowClass = new Func<ToolLists, int, string>(new RowClassSelector(selectedNr).Invoke);
        AttrRenderFragment rowClassAttr = new AttrRenderFragment(new RowClassFuncRenderer(rowClass).Invoke);
        // Joins the dense/elevation/hover/header/refresh branch with the row class branch before
        // the row click handler wraps both.
        AttrRenderFragment chainedAttr = new AttrRenderFragment(new ChainedRenderer(denseAttr, rowClassAttr).Invoke);
        AttrRenderFragment rowClickAttr = new AttrRenderFragment(new RowClickRenderer(selectedToolListsNr, chainedAttr).Invoke);
        // The grid shows its loading state during an initial load, during a reload, or while
        // fields are being updated; it shows it if any one of the three is true.
        bool isLoading = toolLists0.IsLoading || toolLists0.IsReloading || isUpdatingFields;
        AttrRenderFragment loadingAttr = new AttrRenderFragment(new LoadingRenderer(rowClickAttr, isLoading).Invoke);
        AttrRenderFragment stripedAttr = new AttrRenderFragment(new StripedRenderer(loadingAttr).Invoke);
        AttrRenderFragment borderedAttr = new AttrRenderFragment(new BorderedRenderer(stripedAttr).Invoke);
        AttrRenderFragment fixedHeaderAttr2 = new AttrRenderFragment(new FixedHeaderRenderer2(borderedAttr).Invoke);
        AttrRenderFragment filterModeAttr = new AttrRenderFragment(new FilterModeRenderer(fixedHeaderAttr2).Invoke);
        AttrRenderFragment filterCaseAttr = new AttrRenderFragment(new FilterCaseSensitivityRenderer(filterModeAttr).Invoke);
        AttrRenderFragment reorderingAttr = new AttrRenderFragment(new ColumnsPanelReorderingRenderer(filterCaseAttr).Invoke);
        AttrRenderFragment gridAttrs = new AttrRenderFragment(new ColumnResizeModeRenderer(reorderingAttr).Invoke);

        // The array order gives the order of the columns. Only the first renderer gets the API,
        // the live list cell, the grid context and canEdit. The others get only i18n, except
        // ToolListPropertyColumn, which gets sysComp.
        NodeRenderFragment[] columns = new NodeRenderFragment[] {
          new NodeRenderFragment(new DynamicColumnRenderer(toolListNr, toolApi, sysComp, canEdit, toolLists, dataGrid, items).Invoke),
          new NodeRenderFragment(new TitledColumnRenderer(i18n).Invoke),
          new NodeRenderFragment(new TimeColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new QuantityColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new HowColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new RemarkColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new ToolListPropertyColumn(sysComp).Invoke),
          new NodeRenderFragment(new DescriptionColumn(i18n).Invoke),
          new NodeRenderFragment(new DesignColumn(i18n).Invoke),
          new NodeRenderFragment(new SortColumn(i18n).Invoke),
          new NodeRenderFragment(new DmcColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new OldNameColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new CLengthColumn(i18n).Invoke),
          new NodeRenderFragment(new RCollColumn(i18n).Invoke),
          new NodeRenderFragment(new CollColumnFragment(i18n).Invoke),
          new NodeRenderFragment(new RadiusColumnFragment(i18n).Invoke),
          new NodeRenderFragment(new I18nHolder(i18n).Invoke),
          new NodeRenderFragment(new ArcColumnBuilder(i18n).Invoke),
          new NodeRenderFragment(new I18nCarrier(i18n).Invoke),
          new NodeRenderFragment(new LengthColumnFragment(i18n).Invoke)
        };
        // The column fragments are wrapped into a single node and attached as the grid's columns
        // attribute, after the other grid attributes.
        NodeRenderFragment columnsNode = new NodeRenderFragment(new FragmentListHolder(columns).Invoke);
        AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnsAttribute(columnsNode).Invoke);
        AttrRenderFragment allAttrs = new AttrRenderFragment(new SequenceFragment(gridAttrs, columnsAttr).Invoke);

        List<NodeRenderFragment> pagerContent = new List<NodeRenderFragment>();
        // Users who can edit get a spacer and a filled tool selector button in the pager. The
        // ToolListLoader callback receives the chosen int and holds what it needs to act on this
        // tool list and the grid context.
        if (canEdit) {
          pagerContent.Add(BasicControls.spaceH4);
          pagerContent.Add(toolComp.ToolSelectorDialogBtn(
                                             FSharpOption<FSharpFunc<int, Microsoft.FSharp.Core.Unit>>.Some((FSharpFunc<int, Microsoft.FSharp.Core.Unit>)new ToolListLoader(toolListNr, toolApi, dialog, i18n,
                                                                                                                                               toolLists, dataGrid)),
                                             FSharpOption<Variant>.Some(Variant.Filled),
                                             null,
                                             null,
                                             FSharpOption<bool>.Some(false),
                                             null,
                                             FSharpOption<string>.Some(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z""/>"),
                                             null));
        }
        // Pager content is always passed as Some, so when canEdit is false the grid receives an
        // empty array rather than None.
        AttrRenderFragment gridContent = LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<ToolLists, object>(grid, allAttrs, hook, dataGrid, FSharpOption<IEnumerable<NodeRenderFragment>>.Some((IEnumerable<NodeRenderFragment>)pagerContent.ToArray()));
        // Runs after the grid is rendered to store the component instance in gridRef.
        PostRenderFragment gridRefCapture = new PostRenderFragment(new GridRefCaptureAttribute(gridRef).Invoke);
        // A constant is enough here because every input is already a snapshot; any change to the
        // lists, the update flag or the selection rebuilds this value through the outer binds.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new DataGridRenderClosure(gridContent, gridRefCapture).Invoke));
      }
    }

    [Serializable]
    internal sealed class ToolListBindFunc : FSharpFunc<bool, IAdaptiveValue<NodeRenderFragment>>
    {
      public int toolListNr;
      public Fun.Blazor.IComponentHook hook;
      public LanriNor.Client.Components.ToolApi toolApi;
      public LanriNor.Client.Components.IToolComponent toolComp;
      public LanriNor.Client.Components.ISystemComponent sysComp;
      public IDialogService dialog;
      public Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      public ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists;
      public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
      public ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef;
      public DataGridContext<ToolLists, object> dataGrid;
      public string gridRefreshKey;
      public LoadingState<FSharpList<ToolLists>> toolLists0;
      [DebuggerNonUserCode]
      internal ToolListBindFunc(int toolListNr, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ToolApi toolApi, LanriNor.Client.Components.IToolComponent toolComp,
                   LanriNor.Client.Components.ISystemComponent sysComp, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists,
                   ChangeableValue<FSharpOption<int>> selectedToolListsNr, ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef, DataGridContext<ToolLists, object> dataGrid,
                   string gridRefreshKey, LoadingState<FSharpList<ToolLists>> toolLists0)
      {
        this.toolListNr = toolListNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolLists = toolLists;
        this.selectedToolListsNr = selectedToolListsNr;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
        this.toolLists0 = toolLists0;
      }
      /// <summary>
      /// isUpdatingFields is the current value of the update cell. It is passed on as a plain bool
      /// while the selection stays adaptive.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(bool isUpdatingFields) {
        // Binding on selectedToolListsNr means a selection change rebuilds the grid without
        // reloading the lists or rereading the update flag.
        return AValModule.bind<FSharpOption<int>, NodeRenderFragment>(new ToolListContentFunc(toolListNr, hook, toolApi, toolComp, sysComp, dialog, i18n, canEdit, toolLists, selectedToolListsNr, gridRef, dataGrid, gridRefreshKey, toolLists0, isUpdatingFields), selectedToolListsNr);
      }
    }

    [Serializable]
    internal sealed class ToolListsBinding : FSharpFunc<LoadingState<FSharpList<ToolLists>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public int toolListNr;
      public Fun.Blazor.IComponentHook hook;
      public LanriNor.Client.Components.ToolApi toolApi;
      public LanriNor.Client.Components.IToolComponent toolComp;
      public LanriNor.Client.Components.ISystemComponent sysComp;
      public IDialogService dialog;
      public Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      /// <summary>
      /// Unlike in ToolListContentFunc, this field named toolLists0 is the live cell, not a
      /// snapshot.
      /// </summary>
      public ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists0;
      /// <summary>
      /// Live update flag cell that Invoke binds on.
      /// </summary>
      public ChangeableValue<bool> isUpdatingFields;
      public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
      public ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef;
      public DataGridContext<ToolLists, object> dataGrid;
      public string gridRefreshKey;
      [DebuggerNonUserCode]
      internal ToolListsBinding(int toolListNr, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ToolApi toolApi, LanriNor.Client.Components.IToolComponent toolComp,
                   LanriNor.Client.Components.ISystemComponent sysComp, IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists0,
                   ChangeableValue<bool> isUpdatingFields, ChangeableValue<FSharpOption<int>> selectedToolListsNr, ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef,
                   DataGridContext<ToolLists, object> dataGrid, string gridRefreshKey)
      {
        this.toolListNr = toolListNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolLists0 = toolLists0;
        this.isUpdatingFields = isUpdatingFields;
        this.selectedToolListsNr = selectedToolListsNr;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
      }
      /// <summary>
      /// toolLists is the snapshot produced by the outermost adaptive source of this chain.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<FSharpList<ToolLists>> toolLists) {
        // The names cross over here: the live cell field toolLists0 goes into the toolLists
        // parameter, and the snapshot toolLists goes into the toolLists0 parameter, so renaming
        // either side needs care.
        return AValModule.bind<bool, NodeRenderFragment>(new ToolListBindFunc(toolListNr, hook, toolApi, toolComp, sysComp, dialog, i18n, canEdit, toolLists0, selectedToolListsNr, gridRef, dataGrid, gridRefreshKey, toolLists), isUpdatingFields);
      }
    }

    [Serializable]
    internal sealed partial class GridRefreshBinding : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
      /// <summary>
      /// Holds the same captured inputs as ToolListsBinding, apart from gridRefreshKey, for a
      /// function that maps a string to an adaptive grid fragment.
      /// </summary>
      public int toolListNr;
      public Fun.Blazor.IComponentHook hook;
      public LanriNor.Client.Components.ToolApi toolApi;
      public LanriNor.Client.Components.IToolComponent toolComp;
      public LanriNor.Client.Components.ISystemComponent sysComp;
      public IDialogService dialog;
      public Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      public ChangeableValue<LoadingState<FSharpList<ToolLists>>> toolLists;
      public ChangeableValue<bool> isUpdatingFields;
      public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
      public ChangeableValue<FSharpOption<MudDataGrid<ToolLists>>> gridRef;
      public DataGridContext<ToolLists, object> dataGrid;
    }
  }
}
