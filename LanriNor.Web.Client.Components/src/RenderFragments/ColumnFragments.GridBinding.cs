/*
 * Builds the render tree for a MudDataGrid of tool parts out of small closure objects. Each one
 * captures the values it needs and exposes an Invoke that either writes frames starting at a
 * sequence index and returns the next free index, or serves as an F# function.
 * ToolPartsBindingState opens a flex div and binds the grid to the data grid context's refresh
 * key. For each key, ToolPartsBindingFactory maps the toolParts loading state to a (parts,
 * isLoading) pair and binds ToolPartsBinding to it. ToolPartsBinding assembles attributes, columns
 * and pager content, and DataGridComponentBuilder wraps them in the grid component with a
 * reference capture that stores the grid in gridRef. The toolParts and gridRef changeable values
 * and the dataGrid context are handed down unchanged through every closure that needs them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using MudBlazor;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Fun.Blazor.I18n;
using static LanriNor.Client.Components.DataGridExtensions;
using LanriNor.Client.Components;
using Tool = LanriNor.Client.Components.Tool;
namespace RenderFragments
{
  internal static partial class ColumnFragments
  {
    /// <summary>
    /// Joins several node fragments into one, so that a list such as the grid's columns can be
    /// passed where a single fragment is expected.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentSequence
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public IEnumerable<Fun.Blazor.NodeRenderFragment> fragments;

      public FragmentSequence(IEnumerable<Fun.Blazor.NodeRenderFragment> fragments)
      {
        this.fragments = fragments;
      }

      /// <summary>
      /// The fragments one after the other, each starting at the index the one before returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = index;
        foreach (Fun.Blazor.NodeRenderFragment fragment in this.fragments)
          next = fragment.Invoke(comp, builder, next);
        // With no fragments the index comes back unchanged, so an empty sequence writes nothing
        // and uses no sequence numbers.
        return next;
      }

    }
    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate shape, which takes only a
    /// builder and returns nothing, so that it can be given as a component parameter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Fun.Blazor.NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpOption<IComponent> comp;

      public ComponentFragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }
      internal void Invoke(RenderTreeBuilder tb)
      {
        // A RenderFragment builds into its own frame range, so numbering restarts at 0, and the
        // final index is dropped because the delegate returns nothing. When comp is None, the
        // fragments receive a null component.
        int nextIndex = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
      }
    }

    /// <summary>
    /// Attribute fragment that hands a node fragment to the enclosing component as its Columns
    /// parameter.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ColumnsAttributeBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public Fun.Blazor.NodeRenderFragment fragment;

      public ColumnsAttributeBuilder(Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder target = builder;
        int sequence = index;
        string attributeName = "Columns";
        FSharpOption<IComponent> component = FSharpOption<IComponent>.Some(comp);
        // The columns are not written inline: they become a delegate that the grid runs when it
        // renders its own content, and the current component is carried along for them.
        target.AddAttribute(sequence, attributeName, (object) new RenderFragment(new ColumnFragments.ComponentFragmentInvoker(this.fragment, component).Invoke));
        // Only the attribute frame is written here, so exactly one sequence number is used; for
        // example, index 7 returns 8.
        return index + 1;
      }
    }

    /// <summary>
    /// Runs two attribute fragments back to back. render2 starts where render stopped, so their
    /// sequence numbers never overlap; this puts the Columns attribute after the grid's other
    /// attributes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChainedRenderFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public AttrRenderFragment render2;

      public ChainedRenderFragment(AttrRenderFragment render, AttrRenderFragment render2)
      {
        this.render = render;
        this.render2 = render2;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
      }
    }

    /// <summary>
    /// F# callback of type int -&gt; unit handed to the part picker button. Each call starts
    /// RefreshToolParts with the captured tool number, api, toolParts and grid context, plus the
    /// int the button passes in.
    /// </summary>
    [Serializable]
    internal sealed class ToolPartsRefresher : FSharpFunc<int, Unit>
    {
      public int toolNr;

      public ToolApi toolApi;

      public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

      public DataGridContext<Tool.ToolParts, object> dataGrid;

      [DebuggerNonUserCode]
      internal ToolPartsRefresher(int toolNr, ToolApi toolApi, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts, DataGridContext<Tool.ToolParts, object> dataGrid)
      {
        this.toolNr = toolNr;
        this.toolApi = toolApi;
        this.toolParts = toolParts;
        this.dataGrid = dataGrid;
      }
      public override Unit Invoke(int x)
      {
        // The task is started but not awaited, so Invoke returns before the refresh finishes, and
        // anything the task throws stays in the task instead of reaching the caller.
        Task<Unit> refreshTask = ColumnFragments.RefreshToolParts(this.toolNr, this.toolApi, this.toolParts, this.dataGrid, x);
        // F# represents unit as null.
        return null;
      }
    }

    /// <summary>
    /// F# unit -&gt; unit callback that writes the captured grid option into gridRef each time it
    /// runs.
    /// </summary>
    [Serializable]
    internal sealed class GridOptionAssigner : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpOption<MudDataGrid<Tool.ToolParts>> GridOption;

      [DebuggerNonUserCode]
      internal GridOptionAssigner(ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef, FSharpOption<MudDataGrid<Tool.ToolParts>> gridOption)
      {
        this.gridRef = gridRef;
        this.GridOption = gridOption;
      }
      public override Unit Invoke(Unit unitVar0)
      {
        this.gridRef.Value = this.GridOption;
        return null;
      }
    }

    /// <summary>
    /// Receives the grid instance from the reference capture and stores it through SetGridRef,
    /// wrapped in Some.
    /// </summary>
    [Serializable]
    internal sealed class GridCaptureHandler : FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit>
    {
      public ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef;

      [DebuggerNonUserCode]
      internal GridCaptureHandler(ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef)
      {
        this.gridRef = gridRef;
      }
      public override Unit Invoke(MudDataGrid<Tool.ToolParts> x)
      {
        ColumnFragments.SetGridRef(this.gridRef, FSharpOption<MudDataGrid<Tool.ToolParts>>.Some(x));
        return null;
      }
    }

    /// <summary>
    /// Bridges Blazor's Action&lt;object&gt; reference-capture callback to the typed F# handler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridObjectAdapter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit> Handler;

      public GridObjectAdapter(FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit> handler)
      {
        this.Handler = handler;
      }
      internal void Invoke(object x)
      {
        FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit> handler = this.Handler;
        // The cast throws InvalidCastException for any other component type. In this file the
        // capture is attached to the MudDataGrid<Tool.ToolParts> that DataGridComponentBuilder
        // opens.
        MudDataGrid<Tool.ToolParts> grid = (MudDataGrid<Tool.ToolParts>) x;
        handler.Invoke(grid);
      }
    }

    /// <summary>
    /// Post-render fragment that registers the typed grid handler as the component reference
    /// capture.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class GridReferenceCaptureBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit> Handler;

      public GridReferenceCaptureBuilder(FSharpFunc<MudDataGrid<Tool.ToolParts>, Unit> handler)
      {
        this.Handler = handler;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        Action<object> captureAction = new Action<object>(new ColumnFragments.GridObjectAdapter(this.Handler).Invoke);
        // Blazor calls the capture action with the component instance once the renderer creates
        // it. The capture frame takes a single sequence number.
        builder.AddComponentReferenceCapture(index, captureAction);
        return index + 1;
      }
    }

    /// <summary>
    /// Writes the whole MudDataGrid component: the open frame, the attribute fragments, the
    /// post-render fragment and the close frame.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DataGridComponentBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public PostRenderFragment postRender;

      public DataGridComponentBuilder(AttrRenderFragment render, PostRenderFragment postRender)
      {
        this.render = render;
        this.postRender = postRender;
      }
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudDataGrid<Tool.ToolParts>>(index);
        int nextIndex;
        // The component frame itself takes index, so attributes start one higher; for example,
        // index 0 gives the component 0 and the first attribute 1.
        int attrIndex = index + 1;
        // Attributes run first because Blazor accepts attribute frames only directly after the
        // open component frame. The reference capture therefore has to follow them.
        nextIndex = this.postRender.Invoke(comp, builder, this.render.Invoke(comp, builder, attrIndex));
        builder.CloseComponent();
        return nextIndex;
      }
    }

    /// <summary>
    /// The function bound to the adaptive (parts, isLoading) pair. It holds the refresh key that
    /// was current when ToolPartsBindingFactory created it.
    /// </summary>
    [Serializable]
    internal sealed class ToolPartsBinding : FSharpFunc<Tuple<FSharpList<Tool.ToolParts>, bool>, IAdaptiveValue<NodeRenderFragment>>
    {
      public int toolNr;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISystemComponent basicComp;

      public IToolComponent toolComp;

      public ISystemComponent sysComp;

      public I18n i18n;

      /// <summary>
      /// Decides whether the pager gets the spacer and the part picker, and is also passed to the
      /// actions column.
      /// </summary>
      public bool canEdit;

      public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

      /// <summary>
      /// Receives the rendered grid through the reference capture attached in Invoke.
      /// </summary>
      public ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef;

      public DataGridContext<Tool.ToolParts, object> dataGrid;

      /// <summary>
      /// Refresh key value for this binding, given to DataGridRenderFragment along with the items.
      /// </summary>
      public string gridRefreshKey;

      [DebuggerNonUserCode]
      internal ToolPartsBinding(int toolNr, IComponentHook hook, ToolApi toolApi, ISystemComponent basicComp, IToolComponent toolComp, ISystemComponent sysComp, I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts, ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef, DataGridContext<Tool.ToolParts, object> dataGrid, string gridRefreshKey)
      {
        this.toolNr = toolNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.basicComp = basicComp;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolParts = toolParts;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
        this.gridRefreshKey = gridRefreshKey;
      }

      /// <summary>
      /// The grid for one (parts, isLoading) pair: its attributes, the columns in their order, the
      /// pager (with the part picker that adds a part when the user may edit) and the reference
      /// capture that fills gridRef.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<Tool.ToolParts>, bool> tupledArg)
      {
        FSharpList<Tool.ToolParts> items = tupledArg.Item1;
        bool isLoading = tupledArg.Item2;
        // The attribute chain is built from the inside out: each wrapper receives the previous
        // fragment. The items and refresh key end up innermost and the column resize mode
        // outermost.
        AttrRenderFragment attrs = new AttrRenderFragment(new ColumnFragments.DataGridRenderFragment(this.gridRefreshKey, items).Invoke);
        // isLoading enters the chain here. A state that still carries a list, such as Reloading,
        // therefore keeps its items visible while the grid is flagged as loading.
        attrs = new AttrRenderFragment(new ColumnFragments.LoadingRenderFragment(isLoading, attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.HoverRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.ElevationRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.DenseRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.StripedRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.BorderedRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.FixedHeaderRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.BreakpointRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.FilterModeRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.ColumnsPanelReorderingRenderFragment(attrs).Invoke);
        attrs = new AttrRenderFragment(new ColumnFragments.ColumnResizeModeRenderFragment(attrs).Invoke);
        // The array order is the column order. Only the actions column receives the items along
        // with the shared toolParts and grid context.
        NodeRenderFragment[] columns = new NodeRenderFragment[]
        {
          new NodeRenderFragment(new ColumnFragments.ActionsColumn(this.toolNr, this.toolApi, this.basicComp, this.canEdit, this.toolParts, this.dataGrid, items).Invoke),
          new NodeRenderFragment(new ColumnFragments.PropertyColumnBuilder(this.sysComp).Invoke),
          new NodeRenderFragment(ColumnFragments.IntColumnFragment.Invoke),
          new NodeRenderFragment(new ColumnFragments.NullableIntColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.UidColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.MidColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.DesignColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.DescriptColumnHolder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.DmcColumn(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.LengthColumn(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.LengthColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.RadiusColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.MainArcColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.ActiveColumnBuilder(this.i18n).Invoke),
          new NodeRenderFragment(new ColumnFragments.CutterColumnBuilder(this.i18n).Invoke)
        };
        NodeRenderFragment columnsNode = new NodeRenderFragment(new ColumnFragments.FragmentSequence(columns).Invoke);
        AttrRenderFragment columnsAttr = new AttrRenderFragment(new ColumnFragments.ColumnsAttributeBuilder(columnsNode).Invoke);
        // Columns is added after all other attributes through ChainedRenderFragment, so its
        // sequence number comes after theirs.
        AttrRenderFragment allAttrs = new AttrRenderFragment(new ColumnFragments.ChainedRenderFragment(attrs, columnsAttr).Invoke);
        List<NodeRenderFragment> pagerContent = new List<NodeRenderFragment>();
        // Without edit rights the pager content is an empty array, so neither the spacer nor the
        // part picker appears.
        if (this.canEdit)
        {
          pagerContent.Add(global::LanriNor.Client.Share.BasicControls.spaceH4);
          // A new ToolPartsRefresher is passed as the button's callback so that the picker can
          // trigger a reload of toolParts for this tool.
          pagerContent.Add(this.toolComp.PartSelectorDialogBtn(
            FSharpOption<FSharpFunc<int, Unit>>.Some(new ColumnFragments.ToolPartsRefresher(this.toolNr, this.toolApi, this.toolParts, this.dataGrid)),
            FSharpOption<Variant>.Some(Variant.Filled),
            null,
            null,
            FSharpOption<bool>.Some(false),
            null,
            FSharpOption<string>.Some("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>"),
            null));
        }
        // BuildDataGrid combines the chained attributes, the hook, the grid context and the pager
        // content into the grid's attribute fragment.
        AttrRenderFragment gridContent = global::LanriNor.Client.Components.DataGridExtensions.BuildDataGrid<Tool.ToolParts, object>(null, allAttrs, this.hook, this.dataGrid, FSharpOption<IEnumerable<NodeRenderFragment>>.Some(pagerContent.ToArray()));
        // Placed after the attributes by DataGridComponentBuilder, so gridRef is filled once
        // Blazor creates the grid.
        PostRenderFragment gridRefCapture = new PostRenderFragment(new ColumnFragments.GridReferenceCaptureBuilder(new ColumnFragments.GridCaptureHandler(this.gridRef)).Invoke);
        // The value is constant: the grid fragment changes only when bind runs this function again
        // for a new pair.
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ColumnFragments.DataGridComponentBuilder(gridContent, gridRefCapture).Invoke));
      }
    }

    /// <summary>
    /// Turns a loading state into the (parts, isLoading) pair that ToolPartsBinding expects, using
    /// defaultValue where the state carries no list.
    /// </summary>
    [Serializable]
    internal sealed class LoadingStateMapper : FSharpFunc<LoadingState<FSharpList<Tool.ToolParts>>, Tuple<FSharpList<Tool.ToolParts>, bool>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpList<Tool.ToolParts> defaultValue;

      [DebuggerNonUserCode]
      internal LoadingStateMapper(FSharpList<Tool.ToolParts> defaultValue)
      {
        this.defaultValue = defaultValue;
      }
      public override Tuple<FSharpList<Tool.ToolParts>, bool> Invoke(LoadingState<FSharpList<Tool.ToolParts>> x)
      {
        LoadingState<FSharpList<Tool.ToolParts>> state = x;
        // Tags 0 and 1 carry no list, so both yield the default, which ToolPartsBindingFactory
        // sets to the empty list. Tag 1 reports loading and tag 0 does not. For example, Reloading
        // with three parts gives (those three parts, true).
        switch (state.Tag)
        {
          case 0:
            return new Tuple<FSharpList<Tool.ToolParts>, bool>(this.defaultValue, false);
          case 1:
            return new Tuple<FSharpList<Tool.ToolParts>, bool>(this.defaultValue, true);
          case 2:
            LoadingState<FSharpList<Tool.ToolParts>>.Loaded loaded = (LoadingState<FSharpList<Tool.ToolParts>>.Loaded) state;
            return new Tuple<FSharpList<Tool.ToolParts>, bool>(loaded.Item, false);
          // Every tag other than 0, 1 and 2 is handled as Reloading.
          default:
            LoadingState<FSharpList<Tool.ToolParts>>.Reloading reloading = (LoadingState<FSharpList<Tool.ToolParts>>.Reloading) state;
            return new Tuple<FSharpList<Tool.ToolParts>, bool>(reloading.Item, true);
        }
      }
    }

    /// <summary>
    /// Bound to the grid refresh key, it builds a fresh ToolPartsBinding for each key value and
    /// ties it to the current toolParts state.
    /// </summary>
    [Serializable]
    internal sealed class ToolPartsBindingFactory : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
      public int toolNr;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISystemComponent basicComp;

      public IToolComponent toolComp;

      public ISystemComponent sysComp;

      public I18n i18n;

      public bool canEdit;

      public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

      public ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef;

      public DataGridContext<Tool.ToolParts, object> dataGrid;

      [DebuggerNonUserCode]
      internal ToolPartsBindingFactory(int toolNr, IComponentHook hook, ToolApi toolApi, ISystemComponent basicComp, IToolComponent toolComp, ISystemComponent sysComp, I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts, ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef, DataGridContext<Tool.ToolParts, object> dataGrid)
      {
        this.toolNr = toolNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.basicComp = basicComp;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolParts = toolParts;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
      }
      public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey)
      {
        ColumnFragments.ToolPartsBinding binding = new ColumnFragments.ToolPartsBinding(this.toolNr, this.hook, this.toolApi, this.basicComp, this.toolComp, this.sysComp, this.i18n, this.canEdit, this.toolParts, this.gridRef, this.dataGrid, gridRefreshKey);
        // Shown while no list is loaded yet, so the grid starts empty instead of null.
        FSharpList<Tool.ToolParts> emptyParts = FSharpList<Tool.ToolParts>.Empty;
        // map turns each toolParts state into a pair, and bind then rebuilds the grid fragment
        // whenever that pair changes.
        IAdaptiveValue<Tuple<FSharpList<Tool.ToolParts>, bool>> mapped = AValModule.map<LoadingState<FSharpList<Tool.ToolParts>>, Tuple<FSharpList<Tool.ToolParts>, bool>>(new ColumnFragments.LoadingStateMapper(emptyParts), (IAdaptiveValue<LoadingState<FSharpList<Tool.ToolParts>>>) this.toolParts);
        return AValModule.bind<Tuple<FSharpList<Tool.ToolParts>, bool>, NodeRenderFragment>(binding, mapped);
      }
    }

    /// <summary>
    /// Renders the tool parts area, holding the captured state until Blazor calls Invoke.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolPartsBindingState
    {
      public int toolNr;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISystemComponent basicComp;

      public IToolComponent toolComp;

      public ISystemComponent sysComp;

      public I18n i18n;

      public bool canEdit;

      public ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts;

      public ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef;

      public DataGridContext<Tool.ToolParts, object> dataGrid;

      public ToolPartsBindingState(int toolNr, IComponentHook hook, ToolApi toolApi, ISystemComponent basicComp, IToolComponent toolComp, ISystemComponent sysComp, I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<Tool.ToolParts>>> toolParts, ChangeableValue<FSharpOption<MudDataGrid<Tool.ToolParts>>> gridRef, DataGridContext<Tool.ToolParts, object> dataGrid)
      {
        this.toolNr = toolNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.basicComp = basicComp;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolParts = toolParts;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
      }

      /// <summary>
      /// A flex column holding the grid, which is built anew each time the grid's refresh key
      /// changes.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenElement(index, "div");
        // The div takes index and its style takes index + 1, so the adaptive grid starts at index
        // + 2.
        builder.AddAttribute(index + 1, "style", "display: flex; flex-direction: column; gap: 15px; ");
        // Binding on gridRefreshKey builds a new factory result, and so a new grid fragment, each
        // time the key changes. Changes to toolParts are handled inside through the factory's own
        // bind.
        IAdaptiveValue<NodeRenderFragment> grid = AValModule.bind<string, NodeRenderFragment>(
          new ColumnFragments.ToolPartsBindingFactory(this.toolNr, this.hook, this.toolApi, this.basicComp, this.toolComp, this.sysComp, this.i18n, this.canEdit, this.toolParts, this.gridRef, this.dataGrid),
          this.dataGrid.gridRefreshKey);
        // adapt.Run turns the adaptive fragment into a plain one that writes its current value.
        // The index it returns becomes this method's result once the div is closed.
        int next = DslAdaptive.adapt.Run(grid).Invoke(comp, builder, index + 2);
        builder.CloseElement();
        return next;
      }
    }

    [Serializable]
    internal sealed partial class ToolPartsRenderFunction : FSharpFunc<Tuple<IComponentHook, ToolApi, ISystemComponent, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Tool number captured for the render function, which maps a tuple of hook, ToolApi and
      /// three components to a task of NodeRenderFragment.
      /// </summary>
      public int toolNr;

      /// <summary>
      /// Edit flag captured alongside the tool number for the same render function.
      /// </summary>
      public bool isEditable;

      [DebuggerNonUserCode]
      internal ToolPartsRenderFunction(int toolNr, bool isEditable)
      {
        this.toolNr = toolNr;
        this.isEditable = isEditable;
      }
    }
  }
}
