/*
 * Builds a keyed tool-list panel whose content follows a grid refresh key and a loading state.
 * ToolListComponentNode opens a DIComponent keyed by a tuple and hands it a
 * ToolListComponentFactory as its render function. When the factory gets the hook and services, it
 * works out edit rights, creates the shared changeable cells and a data-grid context, registers an
 * after-render task and a refresh-key callback, and returns a fragment backed by ToolListRenderer.
 * The renderer writes a flex-column div whose content is bound first to the refresh key through
 * GridRefreshBinding and then to the loading state, so it is rebuilt when either changes.
 */
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;
using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;

using ToolList = LanriNor.Client.Components.ToolList;
namespace RenderFragments {
  internal static partial class ColumnFactories {
    internal sealed partial class GridRefreshBinding : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>> {
      [System.Diagnostics.DebuggerNonUserCode]
      internal GridRefreshBinding(int toolListNr, IComponentHook hook, ToolApi toolApi, IToolComponent toolComp, ISystemComponent sysComp, IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, ChangeableValue<bool> isUpdatingFields, ChangeableValue<FSharpOption<int>> selectedToolListsNr, ChangeableValue<FSharpOption<MudDataGrid<ToolList.ToolLists>>> gridRef, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid) {
        this.toolListNr = toolListNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolLists = toolLists;
        this.isUpdatingFields = isUpdatingFields;
        this.selectedToolListsNr = selectedToolListsNr;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
      }

      /// <summary>
      /// Each new value of the refresh key starts a nested bind over toolLists, so ToolListsBinding
      /// gets both the current key and the current loading state. A change to either cell produces
      /// a new fragment.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(string gridRefreshKey) {
        return AValModule.bind((FSharpFunc<LoadingState<FSharpList<ToolList.ToolLists>>, IAdaptiveValue<NodeRenderFragment>>) (new ColumnFactories.ToolListsBinding(toolListNr, hook, toolApi, toolComp, sysComp, dialog, i18n, canEdit, toolLists, isUpdatingFields, selectedToolListsNr, gridRef, dataGrid, gridRefreshKey)), (IAdaptiveValue<LoadingState<FSharpList<ToolList.ToolLists>>>) toolLists);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListRenderer
    {
      /// <summary>
      /// These fields hold the same ChangeableValue instances and context that the factory created,
      /// so a write to any of them elsewhere is seen here on the next adaptive evaluation.
      /// </summary>
      public int toolListNr;
      public IComponentHook hook;
      public ToolApi toolApi;
      public IToolComponent toolComp;
      public ISystemComponent sysComp;
      public IDialogService dialog;
      public global::Fun.Blazor.I18n.I18n i18n;
      public bool canEdit;
      public ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists;
      public ChangeableValue<bool> isUpdatingFields;
      public ChangeableValue<FSharpOption<int>> selectedToolListsNr;
      public ChangeableValue<FSharpOption<MudDataGrid<ToolList.ToolLists>>> gridRef;
      public DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid;

      public ToolListRenderer(int toolListNr, IComponentHook hook, ToolApi toolApi, IToolComponent toolComp, ISystemComponent sysComp, IDialogService dialog, global::Fun.Blazor.I18n.I18n i18n, bool canEdit, ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> toolLists, ChangeableValue<bool> isUpdatingFields, ChangeableValue<FSharpOption<int>> selectedToolListsNr, ChangeableValue<FSharpOption<MudDataGrid<ToolList.ToolLists>>> gridRef, DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid) {
        this.toolListNr = toolListNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.toolComp = toolComp;
        this.sysComp = sysComp;
        this.dialog = dialog;
        this.i18n = i18n;
        this.canEdit = canEdit;
        this.toolLists = toolLists;
        this.isUpdatingFields = isUpdatingFields;
        this.selectedToolListsNr = selectedToolListsNr;
        this.gridRef = gridRef;
        this.dataGrid = dataGrid;
      }

      /// <summary>
      /// Sequence numbers run as follows: the div takes index, its style attribute takes index + 1,
      /// and the adapted content starts at index + 2. The value returned is whatever the adapted
      /// content's Invoke returns.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenElement(index,((IElementBuilder) DslElements_generated.div).Name);
        int num1;
        int index1 = index + 1;
        StringBuilder stringBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try {
          RenderTreeBuilder renderTreeBuilder = builder;
          int sequence = index1;
          string str = "style";
          // With the invariant culture this always gives "15px", whatever the user's locale.
          string gap = 15.ToString((string) null, CultureInfo.InvariantCulture) + "px";
          // The result is "display: flex; flex-direction: column; gap: 15px; ", with a trailing
          // separator after the last pair.
          string style = stringBuilder.Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("gap").Append(": ").Append(gap).Append("; ").ToString();
          renderTreeBuilder.AddAttribute(sequence, str, style);
        } finally {
          // The builder goes back to the pool even if building the string throws; ToString has
          // already copied the text, so reuse of the builder cannot change the value.
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder);
        }
        int index2 = index1 + 1;
        num1 = DslAdaptive.adapt.Run(AValModule.bind((FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>) (new ColumnFactories.GridRefreshBinding(toolListNr, hook, toolApi, toolComp, sysComp, dialog, i18n, canEdit, toolLists, isUpdatingFields, selectedToolListsNr, gridRef, dataGrid)), dataGrid.gridRefreshKey)).Invoke(comp, builder, index2);
        // The element is closed only after the adaptive content has been written, so that content
        // is nested inside the div.
        builder.CloseElement();
        return num1;
      }
    }

    /// <summary>
    /// Receives the hook and services as one tuple from the DIComponent and sets up all
    /// per-instance state. Because it runs per component instance, every keyed instance gets its
    /// own cells and grid context.
    /// </summary>
    [Serializable]
    internal sealed class ToolListComponentFactory : FSharpFunc<Tuple<IComponentHook, ToolApi, IToolComponent, ISystemComponent, IDialogService>, Task<NodeRenderFragment>> {
      public int toolListNr;
      public bool isEditable;
      [System.Diagnostics.DebuggerNonUserCode]
      internal ToolListComponentFactory(int toolListNr, bool isEditable) {
        this.toolListNr = toolListNr;
        this.isEditable = isEditable;
      }

      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ToolApi, IToolComponent, ISystemComponent, IDialogService> x) {
        IComponentHook hook = x.Item1;
        ToolApi toolApi = x.Item2;
        IToolComponent toolComp = x.Item3;
        ISystemComponent sysComp = x.Item4;
        IDialogService dialog = x.Item5;
        // The I18n instance is read from the share store at setup time and passed down unchanged
        // to the renderer.
        global::Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value;
        bool canEdit;
        // Editing is allowed only when the node was made editable and the store also reports the
        // EditToolLists right. For example, isEditable = false gives canEdit = false without
        // checking the store.
        if (isEditable)
        {
          canEdit = Stores.HasAnyRight(LanriNor.Client.Share.Hooks.GetShareStore(hook), new SystemRight[] { SystemRight.EditToolLists });
        }
        else
          canEdit = false;
        // Initial state: the loading state is NotStartYet, the updating flag is false, and both
        // the selected number and the grid reference start as None, because a null FSharpOption is
        // None.
        ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>> v1 = new ChangeableValue<LoadingState<FSharpList<ToolList.ToolLists>>>((LoadingState<FSharpList<ToolList.ToolLists>>) LoadingState<FSharpList<ToolList.ToolLists>>.NotStartYet);
        ChangeableValue<bool> v2 = new ChangeableValue<bool>(false);
        ChangeableValue<FSharpOption<int>> v3 = new ChangeableValue<FSharpOption<int>>((FSharpOption<int>) null);
        ChangeableValue<FSharpOption<MudDataGrid<ToolList.ToolLists>>> v4 = new ChangeableValue<FSharpOption<MudDataGrid<ToolList.ToolLists>>>((FSharpOption<MudDataGrid<ToolList.ToolLists>>) null);
        // v4 reaches the context through GridRefGetter and is also given to the renderer, so both
        // read the same grid-reference cell. The fields listed in ToolLists.HiddenFields are
        // passed as an option.
        DataGridExtensions.DataGridContext<ToolList.ToolLists, object> dataGrid = DataGridExtensions.CreateDataGridContext<ToolList.ToolLists, object>(hook, "toollists-tools-table", new ColumnFactories.GridRefGetter(v4), FSharpOption<bool>.Some(true), null, null, FSharpOption<IEnumerable<string>>.Some((IEnumerable<string>) ToolList.ToolLists.HiddenFields), FSharpOption<int>.Some(50), FSharpOption<bool>.Some(false), null, FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(true), null, null, null, null);
        FSharpFunc<Unit, Task> task = (FSharpFunc<Unit, Task>) new ColumnFactories.AfterRenderLoader(toolListNr, toolApi, v1, dataGrid);
        // The loader task is added as a first-after-render task and gets the loading cell and grid
        // context, so it runs only after the initial render has been written.
        hook.AddFirstAfterRenderTask(task);
        // The disposable returned for the refresh-key callback is handed to the hook, so the
        // subscription is released when the component is disposed.
        hook.AddDispose(DslAdaptive.Extensions.AddLazyCallback<string>(dataGrid.gridRefreshKey, (FSharpFunc<string, Unit>) new ColumnFactories.GridRefreshHandler2(toolListNr, toolApi, v1, dataGrid)));
        // The renderer's Invoke method is used as the fragment delegate, so every render reuses
        // the cells captured here.
        NodeRenderFragment nodeRenderFragment = new NodeRenderFragment(new ColumnFactories.ToolListRenderer(toolListNr, hook, toolApi, toolComp, sysComp, dialog, i18n, canEdit, v1, v2, v3, v4, dataGrid).Invoke);
        // All setup is synchronous, so an already-completed task is returned.
        return Task.FromResult<NodeRenderFragment>(nodeRenderFragment);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolListComponentNode
    {
      public int toolListNr;
      public bool isEditable;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<string, int, bool> Key;

      public ToolListComponentNode(int toolListNr, bool isEditable, Tuple<string, int, bool> k) {
        this.toolListNr = toolListNr;
        this.isEditable = isEditable;
        this.Key = k;
      }

      /// <summary>
      /// Trace with index = 0: the component opens at 0, RenderFn is added at 1 and IsStatic at 2,
      /// and the method returns 3. SetKey uses no sequence number.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, ToolApi, IToolComponent, ISystemComponent, IDialogService>>>(index);
        int num;
        int index1 = index + 1;
        // SetKey has to come right after OpenComponent and before any attribute, as Blazor
        // requires for keyed frames.
        builder.SetKey(this.Key);
        int sequence2 = index1;
        builder.AddAttribute(sequence2, "RenderFn", (object) new ColumnFactories.ToolListComponentFactory(this.toolListNr, this.isEditable));
        int num1 = sequence2 + 1;
        builder.AddAttribute(num1, "IsStatic", (object) true);
        num = num1 + 1;
        builder.CloseComponent();
        return num;
      }
    }
  }
}
