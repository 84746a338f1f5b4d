using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
namespace ToolDuploColumns
{
    using FSharp.Data.Adaptive;
    using Fun.Blazor;
    using Fun.Blazor.I18n;
    using Fun.Result;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.RenderTree;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using MudBlazor;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using LanriNor.Client.Components;
    using LanriNor.Client.Process;
    using LanriNor.Client.Process.ToolDuplo;
    using static LanriNor.Client.Share.Table;
    
    internal static partial class AllocationFragments
    {
        internal sealed partial class AllocationLoadContext
        {
            [DebuggerNonUserCode]
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int startIndex = MachiningToolLean.ViewUtils.checkedIndicator.Invoke(comp, builder, index);
                return ToolDuploTransferDialog.Btn(this.duplo.id, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new AllocationLoader(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc)), null, null, null, FSharpOption<string>.Some(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<int, int>>("%P()#%P()", new object[] { this.duplo.toolNr, this.duplo.duploNr }, null))), FSharpOption<string>.Some("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 15l-6 6-1.42-1.42L15.17 16H4V4h2v10h9.17l-3.59-3.58L13 9l6 6z\"/>"), FSharpOption<bool>.Some(true), null, FSharpOption<Variant>.Some(Variant.Text), null, FSharpOption<Color>.Some(Color.Default), null, FSharpOption<Size>.Some(Size.Large)).Invoke(comp, builder, startIndex);
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal static class PassthroughIndex
        {
            internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) => 
                i;
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AllocationColumnState
        {
            public int mlocationId;
            
            public int jobId;
            
            public IComponentHook hook;
            
            public ProcessApi processApi;
            
            public IDialogService dialog;
            
            public bool allowEdit;
            
            public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
            
            public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
            
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            
            public FSharpOption<int> toolCartId0;
            
            public FSharpOption<int> transferTargetLoc0;
            
            public CellContext<MachiningToolLean.Allocation> ctx;
            
            public MachiningToolLean.ToolDuplo duplo;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment render1;
            
            public AllocationColumnState(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0, CellContext<MachiningToolLean.Allocation> ctx, MachiningToolLean.ToolDuplo duplo, NodeRenderFragment render1)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc0 = transferTargetLoc0;
                this.ctx = ctx;
                this.duplo = duplo;
                this.render1 = render1;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal static class NoOpIndex
        {
            internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i) => 
                i;
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class AllocationCellState
        {
            public int mlocationId;
            
            public int jobId;
            
            public IComponentHook hook;
            
            public ProcessApi processApi;
            
            public IDialogService dialog;
            
            public bool allowEdit;
            
            public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
            
            public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
            
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            
            public FSharpOption<int> toolCartId0;
            
            public FSharpOption<int> transferTargetLoc0;
            
            public CellContext<MachiningToolLean.Allocation> ctx;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public AllocationCellState(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0, CellContext<MachiningToolLean.Allocation> ctx, FSharpOption<IComponent> comp)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc0 = transferTargetLoc0;
                this.ctx = ctx;
                this.comp = comp;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AllocationCellRenderer
        {
            public int mlocationId;
            
            public int jobId;
            
            public IComponentHook hook;
            
            public ProcessApi processApi;
            
            public IDialogService dialog;
            
            public bool allowEdit;
            
            public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
            
            public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
            
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            
            public FSharpOption<int> toolCartId0;
            
            public FSharpOption<int> transferTargetLoc0;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public AllocationCellRenderer(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0, FSharpOption<IComponent> comp)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc0 = transferTargetLoc0;
                this.comp = comp;
            }
            
            [DebuggerNonUserCode]
            internal RenderFragment Invoke(CellContext<MachiningToolLean.Allocation> ctx)
            {
                IComponent value = Operators.DefaultArg<IComponent>(this.comp, null);
                return new RenderFragment(new AllocationCellState(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allowEdit, this.allocations, this.job, this.toolCartId, this.transferTargetLoc, this.toolCartId0, this.transferTargetLoc0, ctx, FSharpOption<IComponent>.Some(value)).Invoke);
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AllocationRowsRenderer
        {
            public int mlocationId;
            
            public int jobId;
            
            public IComponentHook hook;
            
            public ProcessApi processApi;
            
            public IDialogService dialog;
            
            public I18n i18n;
            
            public bool allowEdit;
            
            public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
            
            public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
            
            public IAdaptiveValue<FSharpOption<int>> toolCartId;
            
            public ChangeableValue<FSharpOption<int>> transferTargetLoc;
            
            public FSharpOption<int> toolCartId0;
            
            public FSharpOption<int> transferTargetLoc0;
            
            public AllocationRowsRenderer(int mlocationId, int jobId, IComponentHook hook, ProcessApi processApi, IDialogService dialog, I18n i18n, bool allowEdit, ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations, ChangeableValue<FSharpOption<MachiningToolLean.Job>> job, IAdaptiveValue<FSharpOption<int>> toolCartId, ChangeableValue<FSharpOption<int>> transferTargetLoc, FSharpOption<int> toolCartId0, FSharpOption<int> transferTargetLoc0)
            {
                this.mlocationId = mlocationId;
                this.jobId = jobId;
                this.hook = hook;
                this.processApi = processApi;
                this.dialog = dialog;
                this.i18n = i18n;
                this.allowEdit = allowEdit;
                this.allocations = allocations;
                this.job = job;
                this.toolCartId = toolCartId;
                this.transferTargetLoc = transferTargetLoc;
                this.toolCartId0 = toolCartId0;
                this.transferTargetLoc0 = transferTargetLoc0;
            }
            
            [DebuggerNonUserCode]
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                builder.OpenComponent<DynamicColumn<MachiningToolLean.Allocation>>(index);
                int num = index + 1;
                AttrRenderFragment pa;
                AttrRenderFragment pa2;
                AttrRenderFragment pa3;
                AttrRenderFragment pa4;
                string title = this.i18n.tran("Domain.MachiningLean.NeededToolDuplo", Array.Empty<object>());
                pa4 = new AttrRenderFragment(new CurrentToolFieldFragment(title).Invoke);
                bool? flag2 = new bool?(false);
                pa3 = new AttrRenderFragment(new FilterableFragment(pa4, flag2).Invoke);
                flag2 = new bool?(false);
                pa2 = new AttrRenderFragment(new SortableFragment(pa3, flag2).Invoke);
                flag2 = new bool?(false);
                pa = new AttrRenderFragment(new HideableFragment(pa2, flag2).Invoke);
                int num2 = pa.Invoke(comp, builder, num);
                RenderTreeBuilder builder2 = builder;
                int sequence = num2;
                string text = "CellTemplate";
                FSharpOption<IComponent> fSharpOption = FSharpOption<IComponent>.Some(comp);
                builder2.AddAttribute(sequence, text, new RenderFragment<CellContext<MachiningToolLean.Allocation>>(new AllocationCellRenderer(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allowEdit, this.allocations, this.job, this.toolCartId, this.transferTargetLoc, this.toolCartId0, this.transferTargetLoc0, fSharpOption).Invoke));
                int num3 = num2 + 1;
                builder.CloseComponent();
                return num3;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class FragmentSequence
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NodeRenderFragment> fragments;
            
            public FragmentSequence(IEnumerable<NodeRenderFragment> fragments)
            {
                this.fragments = fragments;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FragmentRenderer
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<IComponent> comp;
            
            public FragmentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
            {
                this.fragment = fragment;
                this.comp = comp;
            }
            
            [DebuggerNonUserCode]
            internal void Invoke(RenderTreeBuilder tb)
            {
                int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ColumnsAttributeWriter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public NodeRenderFragment fragment;
            
            public ColumnsAttributeWriter(NodeRenderFragment fragment)
            {
                this.fragment = fragment;
            }
            
            [DebuggerNonUserCode]
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                RenderTreeBuilder builder2 = builder;
                int sequence = index;
                string text = "Columns";
                FSharpOption<IComponent> fSharpOption = FSharpOption<IComponent>.Some(comp);
                builder2.AddAttribute(sequence, text, new RenderFragment(new FragmentRenderer(this.fragment, fSharpOption).Invoke));
                return index + 1;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ComposedFragment2
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public AttrRenderFragment render2;
            
            public ComposedFragment2(AttrRenderFragment render, AttrRenderFragment render2)
            {
                this.render = render;
                this.render2 = render2;
            }
            
            [DebuggerNonUserCode]
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => 
                this.render2.Invoke(comp, builder, this.render.Invoke(comp, builder, index));
        }
        
        [Serializable]
        internal sealed class GridRefResetter : FSharpFunc<Unit, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<MudDataGrid<MachiningToolLean.Allocation>> GridValue;
            
            [DebuggerNonUserCode]
            internal GridRefResetter(ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef, FSharpOption<MudDataGrid<MachiningToolLean.Allocation>> fn)
            {
                this.gridRef = gridRef;
                this.GridValue = fn;
            }
            
            public override Unit Invoke(Unit unitVar0)
            {
                this.gridRef.Value = this.GridValue;
                return null;
            }
        }
        
        [Serializable]
        internal sealed class GridRefBinder : FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Unit>
        {
            public ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef;
            
            [DebuggerNonUserCode]
            internal GridRefBinder(ChangeableValue<FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>> gridRef)
            {
                this.gridRef = gridRef;
            }
            
            public override Unit Invoke(MudDataGrid<MachiningToolLean.Allocation> x)
            {
                AllocationFragments.TransactGrid(this.gridRef, FSharpOption<MudDataGrid<MachiningToolLean.Allocation>>.Some(x));
                return null;
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridCallbackAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Unit> Handler;
            
            public GridCallbackAdapter(FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Unit> fn)
            {
                this.Handler = fn;
            }
            
            [DebuggerNonUserCode]
            internal void Invoke(object x)
            {
                this.Handler.Invoke((MudDataGrid<MachiningToolLean.Allocation>) x);
            }
        }
        
        [Serializable, DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GridPostRenderAction
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Unit> Handler;
            
            public GridPostRenderAction(FSharpFunc<MudDataGrid<MachiningToolLean.Allocation>, Unit> fn)
            {
                this.Handler = fn;
            }
            
            [DebuggerNonUserCode]
            internal int Invoke(IComponent _arg15, RenderTreeBuilder builder, int index)
            {
                builder.AddComponentReferenceCapture(index, new Action<object>(new GridCallbackAdapter(this.Handler).Invoke));
                return index + 1;
            }
        }
    }
}
