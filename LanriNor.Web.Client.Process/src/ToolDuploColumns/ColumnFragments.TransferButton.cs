/*
 * Builds the Blazor render-tree fragments for a table column's transfer icon button and the
 * service scope around it. DuploScopedComponent opens a DIComponent<IComponentHook> and passes
 * DuploButtonRenderer as its RenderFn. When that component supplies a scoped hook, the renderer
 * builds a DuploButtonAction and an IconButton whose look and enabled state come from the captured
 * target ids and rights. Every fragment takes the next free sequence number, writes its frames
 * from that number, and returns the next free one, so fragments can be chained in any order. The
 * state-machine structs hold the data for the asynchronous transfer requests.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using MudBlazor;
using LanriNor.Client.Process.ToolDuplo;
using static LanriNor.Client.Share.BasicControls;
using LanriNor.Share.Process;
using HttpError = AppHttpClientExtensions.HttpError;

namespace ToolDuploColumns
{
  internal static partial class ColumnFragments
  {
    /// <summary>
    /// Wraps another attribute fragment and appends a "Sortable" attribute after whatever that
    /// fragment wrote.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SortableAttributeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool? Sortable;

      public SortableAttributeFragment(AttrRenderFragment render, bool? Sortable)
      {
        this.render = render;
        this.Sortable = Sortable;
      }

      /// <summary>
      /// Runs the wrapped fragment first and uses the number it returns. For example, if render is
      /// given 4 and writes two attributes, it returns 6; Sortable goes at 6 and 7 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render(comp, builder, index);
        // Boxing a bool? with no value gives null, so an unset Sortable passes a null attribute
        // value rather than false.
        builder.AddAttribute(next, "Sortable", (object) this.Sortable);
        return next + 1;
      }
    }

    /// <summary>
    /// Follows the same chaining as SortableAttributeFragment, but appends a "Hideable" attribute.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HideableAttributeFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool? Hideable;

      public HideableAttributeFragment(AttrRenderFragment render, bool? Hideable)
      {
        this.render = render;
        this.Hideable = Hideable;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = this.render(comp, builder, index);
        builder.AddAttribute(next, "Hideable", (object) this.Hideable);
        return next + 1;
      }
    }

    /// <summary>
    /// A callback taking an int that ignores its argument and resets the captured hook through
    /// Hooks.resetOnce.
    /// </summary>
    [Serializable]
    internal sealed class ComponentHookFunc : FSharpFunc<int, Unit>
    {
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal ComponentHookFunc(IComponentHook hook) => this.hook = hook;

      public override Unit Invoke(int x)
      {
        // The returned task is stored but not awaited, so Invoke returns as soon as resetOnce
        // hands back its task.
        Task<Unit> task = LanriNor.Client.Process.ToolDuplo.Hooks.resetOnce(this.hook, null, null);
        return (Unit) null;
      }
    }

    /// <summary>
    /// Puts a render key on the frame that is currently open.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeyFragment(string Key) => this.Key = Key;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.Key);
        // SetKey uses no sequence number, so the incoming index is returned unchanged for the next
        // fragment.
        return index;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct TransferArgStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      /// <summary>
      /// Data holds the result and builder state for the Result&lt;unit, HttpError&gt; task.
      /// ResumptionPoint records where execution picks up after an await; it is exposed through
      /// IResumableStateMachine.
      /// </summary>
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;
      public int ResumptionPoint;
      /// <summary>
      /// The pending transfer call produces a ToolDuploTransferResp result, while the machine
      /// itself completes with a Unit result, so the response value is not passed on.
      /// </summary>
      public Task<FSharpResult<ToolDuploTransferResp, HttpError>> arg;
      public TaskAwaiter<FSharpResult<ToolDuploTransferResp, HttpError>> awaiter;

      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => this.ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => this.Data;
        set => this.Data = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct UnitStateMachine : 
      IAsyncStateMachine,
      IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;
      public int ResumptionPoint;
      /// <summary>
      /// Request is the pending Unit-result call. There are two awaiter slots, so this machine can
      /// suspend at two separate await points.
      /// </summary>
      public Task<FSharpResult<Unit, HttpError>> Request;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter0;

      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => this.ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => this.Data;
        set => this.Data = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct TransferArgAwaitStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;
      public int ResumptionPoint;
      public Task<FSharpResult<ToolDuploTransferResp, HttpError>> arg;
      public TaskAwaiter<FSharpResult<ToolDuploTransferResp, HttpError>> awaiter;

      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => this.ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => this.Data;
        set => this.Data = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct UnitTaskStateMachine : 
      IAsyncStateMachine,
      IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;
      public int ResumptionPoint;
      public Task<FSharpResult<Unit, HttpError>> Request;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter0;

      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => this.ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => this.Data;
        set => this.Data = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct TransformStateMachine : 
      IAsyncStateMachine,
      IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;
      public int ResumptionPoint;
      /// <summary>
      /// The optional callback is copied into the machine so it can be called after the request
      /// finishes; when it is None there is nothing to call.
      /// </summary>
      public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
      public Task<FSharpResult<Unit, HttpError>> Request;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;
      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter0;

      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint => this.ResumptionPoint;

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get => this.Data;
        set => this.Data = value;
      }
    }

    [Serializable]
    internal sealed partial class DuploButtonAction : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// Captures everything the button click needs: optional target place and location ids, the
      /// optional completion callback, the column's hook, the row's ToolDuplo, and the scoped hook.
      /// </summary>
      public FSharpOption<int> targetPlaceId;
      public FSharpOption<int> targetLocationId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
      public IComponentHook hook;
      public ToolDuplo duplo;
      /// <summary>
      /// The scoped hook comes from the DIComponent at render time, not from the column, so a new
      /// action is built on each render.
      /// </summary>
      public IComponentHook scopedHook;

      [DebuggerNonUserCode]
      internal DuploButtonAction(
        FSharpOption<int> targetPlaceId,
        FSharpOption<int> targetLocationId,
        FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        IComponentHook hook,
        ToolDuplo duplo,
        IComponentHook scopedHook)
      {
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.onTransformed = onTransformed;
        this.hook = hook;
        this.duplo = duplo;
        this.scopedHook = scopedHook;
      }
    }

    /// <summary>
    /// Produces the button fragment once the DIComponent supplies its scoped IComponentHook. The
    /// result is wrapped in an already-completed task.
    /// </summary>
    [Serializable]
    internal sealed class DuploButtonRenderer : 
      FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public FSharpOption<int> targetPlaceId;
      public FSharpOption<int> targetLocationId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
      public IComponentHook hook;
      public bool hasAllWriteRightsForEditDuplo;
      public bool hasATransferRightsForDuplo;
      public ToolDuplo duplo;

      [DebuggerNonUserCode]
      internal DuploButtonRenderer(
        FSharpOption<int> targetPlaceId,
        FSharpOption<int> targetLocationId,
        FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        IComponentHook hook,
        bool hasAllWriteRightsForEditDuplo,
        bool hasATransferRightsForDuplo,
        ToolDuplo duplo)
      {
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.onTransformed = onTransformed;
        this.hook = hook;
        this.hasAllWriteRightsForEditDuplo = hasAllWriteRightsForEditDuplo;
        this.hasATransferRightsForDuplo = hasATransferRightsForDuplo;
        this.duplo = duplo;
      }

      public override Task<NodeRenderFragment> Invoke(IComponentHook scopedHook)
      {
        // The outer hook and the scoped hook are both passed, so the click handler can reach both
        // the column's state and the per-button scope.
        DuploButtonAction action = new DuploButtonAction(this.targetPlaceId, this.targetLocationId, this.onTransformed, this.hook, this.duplo, scopedHook);
        // A set target place selects Filled/Primary and an unset one selects Text/Default, so the
        // button looks active only when a destination is chosen.
        FSharpOption<Variant> variant = FSharpOption<Variant>.Some(this.targetPlaceId != null ? Variant.Filled : Variant.Text);
        Color color = this.targetPlaceId != null ? Color.Primary : Color.Default;
        FSharpOption<Color> colorOption = FSharpOption<Color>.Some(color);
        // Inline SVG path markup used as the icon content.
        FSharpOption<string> icon = FSharpOption<string>.Some((string) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>");
        FSharpOption<MudBlazor.Size> size = FSharpOption<MudBlazor.Size>.Some(MudBlazor.Size.Medium);
        // The disabled flag is !write && !transfer, so the button is disabled only when the user
        // lacks both rights. For example, write=false and transfer=true gives disabled=false. The
        // other options are passed as null (None) so IconButton uses its defaults.
        return Task.FromResult<NodeRenderFragment>(IconButton.Create((FSharpFunc<Unit, Unit>) action, (FSharpOption<string>) null, variant, colorOption, icon, size, (FSharpOption<bool>) null, FSharpOption<bool>.Some(!this.hasAllWriteRightsForEditDuplo && !this.hasATransferRightsForDuplo), (FSharpOption<bool>) null, (FSharpOption<bool>) null));
      }
    }

    /// <summary>
    /// Renders a DIComponent&lt;IComponentHook&gt; whose RenderFn is a DuploButtonRenderer carrying
    /// this object's captured values.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DuploScopedComponent
    {
      public FSharpOption<int> targetPlaceId;
      public FSharpOption<int> targetLocationId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onTransformed;
      public IComponentHook hook;
      public bool hasAllWriteRightsForEditDuplo;
      public bool hasATransferRightsForDuplo;
      public ToolDuplo duplo;

      public DuploScopedComponent(
        FSharpOption<int> targetPlaceId,
        FSharpOption<int> targetLocationId,
        FSharpOption<FSharpFunc<Unit, Unit>> onTransformed,
        IComponentHook hook,
        bool hasAllWriteRightsForEditDuplo,
        bool hasATransferRightsForDuplo,
        ToolDuplo duplo)
      {
        this.targetPlaceId = targetPlaceId;
        this.targetLocationId = targetLocationId;
        this.onTransformed = onTransformed;
        this.hook = hook;
        this.hasAllWriteRightsForEditDuplo = hasAllWriteRightsForEditDuplo;
        this.hasATransferRightsForDuplo = hasATransferRightsForDuplo;
        this.duplo = duplo;
      }

      /// <summary>
      /// Sequence trace starting at index 0: the component opens at 0, the key fragment gets 1 and
      /// returns 1, RenderFn goes at 1, IsStatic at 2, and 3 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<IComponentHook>>(index);
        int keyIndex = index + 1;
        string str = "DIComponent-";
        // A new Guid is made on every render, so the key never matches the previous render. Blazor
        // then discards the old DIComponent instance and creates a new one instead of updating it.
        Guid guid = Guid.NewGuid();
        string k = str + guid.ToString();
        int next = new AttrRenderFragment(new KeyFragment(k).Invoke)(comp, builder, keyIndex);
        builder.AddAttribute(next, "RenderFn", (object) new DuploButtonRenderer(this.targetPlaceId, this.targetLocationId, this.onTransformed, this.hook, this.hasAllWriteRightsForEditDuplo, this.hasATransferRightsForDuplo, this.duplo));
        int staticIndex = next + 1;
        // IsStatic is set to false on the DIComponent.
        builder.AddAttribute(staticIndex, "IsStatic", (object) false);
        int endIndex = staticIndex + 1;
        builder.CloseComponent();
        return endIndex;
      }
    }

    /// <summary>
    /// Does the same as KeyFragment: sets the key on the open frame and uses no sequence number.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ElementKeyFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public ElementKeyFragment(string Key) => this.Key = Key;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object) this.Key);
        return index;
      }
    }

    /// <summary>
    /// Disposes the captured service scope when one exists and does nothing otherwise. This makes
    /// it suitable as a cleanup callback.
    /// </summary>
    [Serializable]
    internal sealed class ScopeDisposer : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpValueOption<IServiceScope> scope;

      [DebuggerNonUserCode]
      internal ScopeDisposer(FSharpValueOption<IServiceScope> scope) => this.scope = scope;

      public override Unit Invoke(Unit _arg1)
      {
        FSharpValueOption<IServiceScope> scope = this.scope;
        // Tag 1 is ValueSome in FSharpValueOption, so a ValueNone scope returns without disposing
        // anything.
        if (scope.Tag != 1)
          return (Unit) null;
        scope.Item.Dispose();
        return (Unit) null;
      }
    }

    /// <summary>
    /// Writes the Name, IsFixed and Value attributes for a CascadingValue&lt;IServiceProvider&gt;.
    /// For example, with index 5 it writes at 5, 6 and 7 and returns 8.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScopedServicesFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IServiceProvider Services;

      public ScopedServicesFragment(IServiceProvider Services) => this.Services = Services;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Name", (object) "fun-blazor-scoped-services");
        int fixedIndex = index + 1;
        // IsFixed true means the cascading value is not expected to change, so descendants do not
        // subscribe to updates of Services.
        builder.AddAttribute(fixedIndex, "IsFixed", (object) true);
        int valueIndex = fixedIndex + 1;
        builder.AddAttribute(valueIndex, "Value", (object) this.Services);
        return valueIndex + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate by supplying the component
    /// it was created with.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public NodeFragmentInvoker(NodeRenderFragment node, IComponent comp)
      {
        this.node = node;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Starts at 0 because child content renders into its own fresh sequence. The returned
        // index is not needed after that.
        int index = this.node(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Wraps a node in CascadingValue&lt;IServiceProvider&gt;, with attributes supplied by attrs
    /// (for example ScopedServicesFragment), so descendants receive the scoped services.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CascadingServicesFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;

      public CascadingServicesFragment(NodeRenderFragment node, AttrRenderFragment attrs)
      {
        this.node = node;
        this.attrs = attrs;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<CascadingValue<IServiceProvider>>(index);
        // attrs starts at index + 1 because the opened component takes index; its return value is
        // where ChildContent goes.
        int next = this.attrs(comp, builder, index + 1);
        // ChildContent keeps the current comp, so the inner node renders as if it belonged to the
        // component building this cascade.
        builder.AddAttribute(next, "ChildContent", (MulticastDelegate) new RenderFragment(new NodeFragmentInvoker(this.node, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    [Serializable]
    internal sealed partial class NodeHookFunc : 
      FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// The node fragment that this hook callback returns once it is given an IComponentHook.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment node;

      [DebuggerNonUserCode]
      internal NodeHookFunc(NodeRenderFragment node) => this.node = node;
    }
  }
}
