/*
 * Builds the tool parts grid for one tool number. ToolPartsKeyedComponent opens a DIComponent
 * keyed by the (toolNr, isEditable) pair, whose render function, ToolPartsRenderFunction, receives
 * the hook, the tool API and three components from DI. Invoke works out edit rights, creates the
 * loading state and grid context, schedules the first load and a reload on each grid refresh, and
 * returns a fragment rendered by ToolPartsBindingState, which shares that state.
 */
namespace RenderFragments {
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Threading.Tasks;
  using System.Runtime;
  using System.Runtime.CompilerServices;
  using Microsoft.FSharp;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  
  using Microsoft.AspNetCore.Components;
  
  using Microsoft.AspNetCore.Components.Rendering;
  
  using Microsoft.AspNetCore.Components.Web;
  
  using Microsoft.JSInterop;
  
  using Blazored.LocalStorage;
  
  using LanriNor.Share;
  
  using FSharp.Data.Adaptive;
  
  using Fun.Result;
  
  using MudBlazor;
  
  using Fun.Blazor;
  
  using Fun.Blazor.I18n;
  
  using System.Text.Json;
  
  using LanriNor.Client.Share;
  
  using LanriNor.Client.Components;
  
  using LanriNor.Client.Components.Tool;
  
  using System.ComponentModel;
  using DataGridExtensions = LanriNor.Client.Components.DataGridExtensions;
  
  
  internal static partial class ColumnFragments {
    internal sealed partial class ToolPartsRenderFunction : FSharpFunc<Tuple<IComponentHook, ToolApi, ISystemComponent, IToolComponent, ISystemComponent>, Task<NodeRenderFragment>> {
      /// <summary>
      /// `i18n` is the store's current value, read once when the render function runs.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, ToolApi, ISystemComponent, IToolComponent, ISystemComponent> x) {
        IComponentHook comp = x.Item1;
        ToolApi toolApi = x.Item2;
        ISystemComponent database = x.Item3;
        IToolComponent toolAssembly = x.Item4;
        ISystemComponent toolInfo = x.Item5;
        I18n i18n = ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(comp)).Value;
        bool canEdit;
        
        // `canEdit` is true only when this column was made editable and the share store reports
        // the EditToolParts right.
        if (this.isEditable) {
          canEdit = Stores.HasRights(LanriNor.Client.Share.Hooks.GetShareStore(comp), new SystemRight[] { SystemRight.EditToolParts });
        } else {
          canEdit = false;
        }
        // The loader closures write to `state` and the rendered fragment reads it, so all three
        // share this one cell, which starts as NotStartYet.
        ChangeableValue<LoadingState<FSharpList<ToolParts>>> state = new ChangeableValue<LoadingState<FSharpList<ToolParts>>>(LoadingState<FSharpList<ToolParts>>.NotStartYet);
        
        // Starts empty, since null is the F# None. GridRefReader reads this cell and
        // GridRefClearer empties it; both go to the grid context, which is named
        // `tool-parts-table` and is given `ToolParts.HiddenFields`.
        ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>> table = new ChangeableValue<FSharpOption<MudDataGrid<ToolParts>>>(null);
        DataGridExtensions.DataGridContext<ToolParts, object> gridContext = DataGridExtensions.CreateDataGridContext<ToolParts, object>(comp, "tool-parts-table", new GridRefReader(table), FSharpOption<bool>.Some(true), null, null, FSharpOption<IEnumerable<string>>.Some(ToolParts.HiddenFields), FSharpOption<int>.Some(50), FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(false), FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(true), FSharpOption<FSharpFunc<Unit, Unit>>.Some(new GridRefClearer(table)), null, null);
        // The first load is queued to run after the first render rather than during Invoke, so
        // Invoke returns without waiting for the tool API.
        comp.AddFirstAfterRenderTask(new LoadToolPartsClosure(toolNr, toolApi, state, gridContext));
        // Each change of `gridRefreshKey` reloads the parts through the same state and context.
        // The subscription returned by AddLazyCallback is handed to AddDispose so that it ends
        // with the component.
        comp.AddDispose(Fun.Blazor.DslAdaptive.Extensions.AddLazyCallback<string>(gridContext.gridRefreshKey, new ToolPartsRefreshClosure(toolNr, toolApi, state, gridContext)));
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new ToolPartsBindingState(this.toolNr, comp, toolApi, database, toolAssembly, toolInfo, i18n, canEdit, state, table, gridContext).Invoke));
      }
    }
    
    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ToolPartsKeyedComponent {
      public int toolNr;
      
      public bool isEditable;
      
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<int, bool> Key;
      
      public ToolPartsKeyedComponent(int toolNr, bool isEditable, Tuple<int, bool> k) {
        this.toolNr = toolNr;
        this.isEditable = isEditable;
        this.Key = k;
      }
      
      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, RenderTreeBuilder builder, int index) {
        int nextIndex;
        
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, ToolApi, ISystemComponent, IToolComponent, ISystemComponent>>>(index);
        int index_1 = index + 1;
        // With the same (toolNr, isEditable) pair, the instance is kept across renders. A
        // different pair makes Blazor replace it, so a new render function runs, builds fresh
        // state and loads again. SetKey takes no sequence number, which is why `index_2` equals
        // `index_1`.
        builder.SetKey(Key);
        int index_2 = index_1;
        builder.AddAttribute(index_2, "RenderFn", new ToolPartsRenderFunction(this.toolNr, this.isEditable));
        int index_3 = index_2 + 1;
        builder.AddAttribute(index_3, "IsStatic", true);
        nextIndex = index_3 + 1;
        builder.CloseComponent();
        return nextIndex;
      }
    }
  }
}
