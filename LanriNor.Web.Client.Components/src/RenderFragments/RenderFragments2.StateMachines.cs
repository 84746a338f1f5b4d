/*
 * Holds the state and captured values behind the asynchronous work and render fragments of a tool
 * form dialog. Each struct is a resumable task state machine for FSharp.Core task code: Data
 * carries the builder and result, ResumptionPoint marks where to continue after an await, and the
 * other fields keep inputs and awaiters alive across suspensions. The small FSharpFunc classes set
 * or clear a shared ChangeableValue<bool> loading flag. The renderer classes write into a Blazor
 * RenderTreeBuilder, passing sequence numbers forward so each one continues where the previous
 * stopped.
 */
namespace RenderFragments
{
  using static AppHttpClientExtensions;

  using Fun.Blazor;
  using Fun.Blazor.I18n;
  using FSharp.Data.Adaptive;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Core.CompilerServices;
  using MudBlazor;
  using System;
  using System.Diagnostics;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Threading.Tasks;
  using LanriNor.Client.Components;

  using LanriNor.Share.Tool;



  internal static partial class RenderFragments2
  {
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct ToolFormSubmitStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>
    {
      /// <summary>
      /// Task builder state, including the method builder and the eventual FSharpResult&lt;Unit,
      /// HttpError&gt; result.
      /// </summary>
      public TaskStateMachineData<FSharpResult<Unit, HttpError>> Data;

      /// <summary>
      /// Marks which await to resume at when MoveNext runs again; it is read back through the
      /// explicit interface property below.
      /// </summary>
      public int ResumptionPoint;

      public AdaptiveForm<ToolCuo, string> toolForm;

      /// <summary>
      /// The pending task whose awaiter is stored below, kept as a field so it survives suspension.
      /// </summary>
      public Task<FSharpResult<ToolCuo, HttpError>> arg;

      /// <summary>
      /// Kept as a field rather than a local because a suspended struct must still hold the awaiter
      /// when it resumes.
      /// </summary>
      public TaskAwaiter<FSharpResult<ToolCuo, HttpError>> awaiter;

      /// <summary>
      /// Explicit interface members expose the public fields to the resumable-code runner without
      /// adding more public surface.
      /// </summary>
      int IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<FSharpResult<Unit, HttpError>> IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, HttpError>>>.Data
      {
        get { return this.Data; }
        // The setter writes the updated builder state back into this struct's field, so later
        // steps see it.
        set { this.Data = value; }
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct SaveResultStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Holds the Unit task result; any HttpError from the awaited call has to be handled inside
      /// the machine, because the result type has no room for it.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      public int ResumptionPoint;

      /// <summary>
      /// The awaited call produces FSharpResult&lt;Unit, HttpError&gt;, the same shape
      /// ToolFormSubmitStateMachine returns.
      /// </summary>
      public Task<FSharpResult<Unit, HttpError>> arg;

      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    /// <summary>
    /// Turns the loading flag off when invoked; it takes and returns unit, so it can be passed
    /// where an F# unit callback is expected.
    /// </summary>
    [Serializable]
    internal sealed class ClearIsLoadingAction : FSharpFunc<Unit, Unit>
    {
      /// <summary>
      /// Shared adaptive value; writing to it updates anything bound to the flag.
      /// </summary>
      public ChangeableValue<bool> isLoading;

      [DebuggerNonUserCode]
      internal ClearIsLoadingAction(ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = false;
        // Null is the runtime value of F# unit.
        return null;
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct LoadToolStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Drives an async load for a single int tool number, with isLoading, rcState and toolForm
      /// available as its outputs.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      public int ResumptionPoint;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      /// <summary>
      /// Adaptive short state value, updated alongside the form during loading.
      /// </summary>
      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolCuo, string> toolForm;

      public int toolNr;

      /// <summary>
      /// Two separate Unit awaiters exist because the machine has two distinct await points, and
      /// each needs its own slot while suspended.
      /// </summary>
      public TaskAwaiter<Unit> awaiter;

      public TaskAwaiter<Unit> awaiter0;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    /// <summary>
    /// Same shape as ClearIsLoadingAction, but sets the flag to true, so loading can be marked
    /// before the awaited work starts.
    /// </summary>
    [Serializable]
    internal sealed class SetIsLoadingAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isLoading;

      [DebuggerNonUserCode]
      internal SetIsLoadingAction(ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = true;
        return null;
      }
    }

    /// <summary>
    /// Identical in behaviour to ClearIsLoadingAction; it writes false to the captured flag.
    /// </summary>
    [Serializable]
    internal sealed class ClearIsLoadingContinuation : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isLoading;

      [DebuggerNonUserCode]
      internal ClearIsLoadingContinuation(ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = false;
        return null;
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct SaveToolStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Save flow state: it captures the form, the edited ToolCuo and UI services (snackbar, i18n)
      /// so the result can be reported after the await.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      public int ResumptionPoint;

      /// <summary>
      /// Optional callback; None means no extra action after a save, while onClose is required.
      /// </summary>
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public FSharpFunc<Unit, Unit> onClose;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ISnackbar snackbar;

      public I18n i18n;

      public ChangeableValue<bool> isLoading;

      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolCuo, string> toolForm;

      /// <summary>
      /// Value taken from the form and held across the awaits.
      /// </summary>
      public ToolCuo tool;

      /// <summary>
      /// The Unit await and the int-result await need distinct fields because their types differ.
      /// </summary>
      public TaskAwaiter<Unit> awaiter;

      /// <summary>
      /// The awaited call yields either an int on success or an HttpError.
      /// </summary>
      public TaskAwaiter<FSharpResult<int, HttpError>> awaiter0;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    /// <summary>
    /// Sets the captured loading flag to true; it duplicates SetIsLoadingAction in behaviour.
    /// </summary>
    [Serializable]
    internal sealed class SetIsLoadingContinuation : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isLoading;

      [DebuggerNonUserCode]
      internal SetIsLoadingContinuation(ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = true;
        return null;
      }
    }

    /// <summary>
    /// Sets the captured loading flag back to false, matching the other clear helpers.
    /// </summary>
    [Serializable]
    internal sealed class ClearIsLoadingFinalizer : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<bool> isLoading;

      [DebuggerNonUserCode]
      internal ClearIsLoadingFinalizer(ChangeableValue<bool> isLoading)
      {
        this.isLoading = isLoading;
      }

      public override Unit Invoke(Unit unitVar0)
      {
        this.isLoading.Value = false;
        return null;
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct ToolIdStateMachine<T> : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Generic over the tool number's type, so the same layout works for whatever T the caller
      /// passes.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      public int ResumptionPoint;

      /// <summary>
      /// Both callbacks are captured so they can run after the awaited FSharpResult&lt;Unit,
      /// HttpError&gt; completes.
      /// </summary>
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;

      public FSharpFunc<Unit, Unit> onClose;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public T toolNr;

      public TaskAwaiter<FSharpResult<Unit, HttpError>> awaiter;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal partial struct LoadToolNumberStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Loads using an optional tool number; None and Some n can be told apart when the machine
      /// runs.
      /// </summary>
      public TaskStateMachineData<Unit> Data;

      public int ResumptionPoint;

      public FSharpOption<int> toolNr;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolCuo, string> toolForm;

      /// <summary>
      /// Only one Unit awaiter is needed, so this machine has a single await slot.
      /// </summary>
      public TaskAwaiter<Unit> awaiter;

      int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }

      TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    [Serializable]
    internal sealed partial class ToolLoadClosure : FSharpFunc<Unit, Task>
    {
      /// <summary>
      /// Captures the same values as LoadToolNumberStateMachine's input fields, as a unit-to-Task
      /// function.
      /// </summary>
      public FSharpOption<int> toolNr;

      public IComponentHook hook;

      public ToolApi toolApi;

      public ChangeableValue<bool> isLoading;

      public ChangeableValue<short> rcState;

      public AdaptiveForm<ToolCuo, string> toolForm;

      /// <summary>
      /// Stores each argument as it is; no argument is checked for null here.
      /// </summary>
      [DebuggerNonUserCode]
      internal ToolLoadClosure(FSharpOption<int> toolNr, IComponentHook hook, ToolApi toolApi, ChangeableValue<bool> isLoading, ChangeableValue<short> rcState, AdaptiveForm<ToolCuo, string> toolForm)
      {
        this.toolNr = toolNr;
        this.hook = hook;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        this.rcState = rcState;
        this.toolForm = toolForm;
      }
    }

    /// <summary>
    /// Adapts a click handler that takes MouseEventArgs to the unit callback onClose; the event
    /// arguments are ignored.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CloseButtonHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseButtonHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        // Null is passed as F# unit.
        this.onClose.Invoke((Unit)null);
      }
    }

    /// <summary>
    /// Renders a MudIconButton pinned to the top-right corner that calls onClose when clicked.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CloseIconButtonRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseIconButtonRenderer(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      /// <summary>
      /// Uses four sequence numbers from index: the component, style, Icon and OnClick; for index 5
      /// it returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int num = index + 1;
        // A pooled StringBuilder avoids a new allocation on each render; the finally returns it to
        // the pool even if AddAttribute throws.
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          // Builds "position: absolute; top: 0px; right: 0px; background-color:
          // var(--mud-palette-background); " and calls ToString before the builder goes back to
          // the pool.
          builder.AddAttribute(num, "style", styleBuilder.Append("position").Append(": ").Append("absolute")
            .Append("; ")
            .Append("top")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("right")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("background-color")
            .Append(": ")
            .Append("var(--mud-palette-background)")
            .Append("; ")
            .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }

        int num2 = num + 1;
        // Icon markup is passed unchanged to MudIconButton's Icon parameter.
        builder.AddAttribute(num2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int num3 = num2 + 1;
        // Using comp as the receiver means the component is notified after the click is handled;
        // each render wraps onClose in a new handler object.
        builder.AddAttribute(num3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RenderFragments2.CloseButtonHandler(this.onClose).Invoke)));
        int num4 = num3 + 1;
        builder.CloseComponent();
        // Returns the next free sequence number for the caller.
        return num4;
      }
    }

    /// <summary>
    /// Wraps a NodeRenderFragment as a Blazor RenderFragment, turning the option component into a
    /// plain reference.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class FragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // None becomes a null component. Numbering restarts at 0 because each RenderFragment has
        // its own sequence space, and the returned count is not needed.
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Sets a TitleContent parameter on the enclosing component, with the fragment run through
    /// FragmentInvoker.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TitleContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentRenderer(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      /// <summary>
      /// Uses exactly one sequence slot; for index 3 the attribute takes 3 and it returns 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder builder2 = builder;
        int seq = index;
        string name = "TitleContent";
        FSharpOption<IComponent> some = FSharpOption<IComponent>.Some(comp);
        // The current component is wrapped in Some so FragmentInvoker passes it, not null, to the
        // fragment.
        builder2.AddAttribute(seq, name, new RenderFragment(new RenderFragments2.FragmentInvoker(this.fragment, some).Invoke));
        return index + 1;
      }
    }

    /// <summary>
    /// Forwards to render2 without change, so the number of sequence slots it uses is decided by
    /// render2.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AttributeFragmentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttributeFragmentRenderer(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      /// <summary>
      /// The returned index is whatever render2 reports as its next free slot.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// Writes the captured object as text content in one sequence slot; the component argument is
    /// not consulted.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class ContentRenderer3
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object x;

      public ContentRenderer3(object x)
      {
        this.x = x;
      }

      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Behaves the same as CloseButtonHandler; DialogTitleRenderer uses it for the button's click.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke((Unit)null);
      }
    }

    /// <summary>
    /// Renders a div of class dialog-title holding the title fragment, followed by the top-right
    /// close button, all inside a region.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DialogTitleRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;

      public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      /// <summary>
      /// The region takes one outer slot, so it returns sequence + 1 however many numbers it uses
      /// inside; for sequence 7 it returns 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // Numbering inside the region restarts from 0, so the inner numbers do not clash with the
        // caller's.
        builder.OpenRegion(sequence);
        // The div is at 0 and its class at 1, so the title fragment starts at 2.
        builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
        NodeRenderFragment nodeRenderFragment = this.title;
        IComponent comp2 = comp;
        RenderTreeBuilder builder2 = builder;
        builder.AddAttribute(1, "class", "dialog-title");
        // The title returns its next free number, and the button starts there; for a title using
        // one slot, the button opens at 3.
        int num = nodeRenderFragment.Invoke(comp2, builder2, 2);
        builder.CloseElement();
        int num2 = num;
        // The button's component, style, Icon and OnClick take four consecutive numbers starting
        // at num2.
        builder.OpenComponent<MudIconButton>(num2);
        int num3 = num2 + 1;
        // The pooled builder is returned in finally, just as in CloseIconButtonRenderer.
        StringBuilder styleBuilder = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          builder.AddAttribute(num3, "style", styleBuilder.Append("position").Append(": ").Append("absolute")
            .Append("; ")
            .Append("top")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("right")
            .Append(": ")
            .Append(0)
            .Append("px; ")
            .Append("background-color")
            .Append(": ")
            .Append("var(--mud-palette-background)")
            .Append("; ")
            .ToString());
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(styleBuilder);
        }

        int num4 = num3 + 1;
        builder.AddAttribute(num4, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int num5 = num4 + 1;
        // onClose is wrapped so the MouseEventArgs from the click are ignored.
        builder.AddAttribute(num5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RenderFragments2.CloseClickHandler(this.onClose).Invoke)));
        int num6 = num5 + 1;
        builder.CloseComponent();
        // The region must be closed after the button component, or the tree would be unbalanced.
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Same behaviour as FragmentInvoker; it is kept as a separate type for the dialog body
    /// fragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class BodyFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public BodyFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      /// <summary>
      /// A None component is passed as null, and numbering starts at 0 in the fragment's own
      /// sequence space.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, (IComponent)null), tb, 0);
      }
    }
  }
}
