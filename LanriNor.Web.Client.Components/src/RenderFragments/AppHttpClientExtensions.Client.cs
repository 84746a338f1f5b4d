/*
 * Renders MudBlazor pieces for a dialog (close buttons, a header with a title, and title content),
 * and holds the state used by asynchronous work on a part form that talks to ToolApi. Each
 * rendering helper takes a component, a RenderTreeBuilder and a starting sequence number, writes
 * its frames, and returns the next free number so calls can be chained. Small capture classes hold
 * values such as onClose and adapt them to Blazor delegate types like Action<MouseEventArgs> and
 * RenderFragment. The resumable structs keep the locals an F# task needs across its awaits, plus
 * the resume point and task data. Chained CombineKeyValue wrappers append inline CSS declarations
 * to one shared StringBuilder.
 */
using Fun.Blazor;
using Fun.Css.Internal;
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
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using LanriNor.Client.Components;
using LanriNor.Share.Tool;
namespace RenderFragments
{
  internal static partial class ComponentFragments
  {
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct SavePartStateMachine<TPartId> : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Data holds the F# task builder state and result, and ResumptionPoint marks which await to
      /// continue from. The remaining fields keep the values the task still needs after it resumes:
      /// the optional onSaved callback, onClose, the hook, ToolApi, the isLoading flag, partId, and
      /// the awaiter for a Unit-or-HttpError result.
      /// </summary>
      public TaskStateMachineData<Unit> Data;
      public int ResumptionPoint;
      public FSharpOption<FSharpFunc<Unit, Unit>> onSaved;
      public FSharpFunc<Unit, Unit> onClose;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ChangeableValue<bool> isLoading;
      public TPartId partId;
      public TaskAwaiter<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> awaiter;

      public int get_ResumptionPoint() => this.ResumptionPoint;

      public TaskStateMachineData<Unit> get_Data() => this.Data;

      /// <summary>
      /// Data is a field of a struct, so this setter changes only the copy it is called on; the
      /// machine has to be used by reference for the new value to be seen.
      /// </summary>
      public void set_Data(TaskStateMachineData<Unit> value) => this.Data = value;
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct LoadPartCountStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>>>
    {
      /// <summary>
      /// The task this machine completes yields FSharpResult&lt;Unit, HttpError&gt;, so callers
      /// receive Ok or Error as a value. arg keeps the awaited task of an ODataResult, awaiter
      /// keeps that task's awaiter between suspending and resuming, and partForm stays reachable
      /// across the await.
      /// </summary>
      public TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> Data;
      public int ResumptionPoint;
      public AdaptiveForm<PartCuo, string> partForm;
      public Task<FSharpResult<AppHttpClientExtensions.ODataResult<cvt<FSharpOption<int>>>, AppHttpClientExtensions.HttpError>> arg;
      public TaskAwaiter<FSharpResult<AppHttpClientExtensions.ODataResult<cvt<FSharpOption<int>>>, AppHttpClientExtensions.HttpError>> awaiter;

      public int get_ResumptionPoint() => this.ResumptionPoint;

      public TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> get_Data() => this.Data;

      public void set_Data(
        TaskStateMachineData<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> value)
      {
        this.Data = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct AwaitResultStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// Awaits a single Unit-or-HttpError task kept in arg. Its own result is Unit, so the Error
      /// case of the awaited value cannot be passed out through this task's result.
      /// </summary>
      public TaskStateMachineData<Unit> Data;
      public int ResumptionPoint;
      public Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> arg;
      public TaskAwaiter<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> awaiter;

      public int get_ResumptionPoint() => this.ResumptionPoint;

      public TaskStateMachineData<Unit> get_Data() => this.Data;

      public void set_Data(TaskStateMachineData<Unit> value) => this.Data = value;
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct PartFormLoadStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
      /// <summary>
      /// There are two TaskAwaiter&lt;Unit&gt; slots, awaiter and awaiter0, one for each awaited
      /// Unit task. The rest of the fields carry the hook, ToolApi, the isLoading and rcState
      /// changeable values, the optional partId and the form across those awaits.
      /// </summary>
      public TaskStateMachineData<Unit> Data;
      public int ResumptionPoint;
      public IComponentHook hook;
      public ToolApi toolApi;
      public ChangeableValue<bool> isLoading;
      public ChangeableValue<short> rcState;
      public FSharpOption<int> partId;
      public AdaptiveForm<PartCuo, string> partForm;
      public TaskAwaiter<Unit> awaiter;
      public TaskAwaiter<Unit> awaiter0;

      public int get_ResumptionPoint() => this.ResumptionPoint;

      public TaskStateMachineData<Unit> get_Data() => this.Data;

      public void set_Data(TaskStateMachineData<Unit> value) => this.Data = value;
    }

    [Serializable]
    internal sealed partial class PartFormHandler : FSharpFunc<Unit, Task>
    {
      /// <summary>
      /// An F# function from unit to Task. Its fields match those of PartFormLoadStateMachine one
      /// to one (hook, toolApi, isLoading, rcState, partId, partForm).
      /// </summary>
      public IComponentHook hook;
      public ToolApi toolApi;
      public ChangeableValue<bool> isLoading;
      public ChangeableValue<short> rcState;
      public FSharpOption<int> partId;
      public AdaptiveForm<PartCuo, string> partForm;

      /// <summary>
      /// Only stores references. ChangeableValue is a class, so isLoading and rcState remain shared
      /// with the code that created them, and any change made through them is visible there too.
      /// </summary>
      [DebuggerNonUserCode]
      internal PartFormHandler(
        IComponentHook hook,
        ToolApi toolApi,
        ChangeableValue<bool> isLoading,
        ChangeableValue<short> rcState,
        FSharpOption<int> partId,
        AdaptiveForm<PartCuo, string> partForm)
      {
        this.hook = hook;
        this.toolApi = toolApi;
        this.isLoading = isLoading;
        this.rcState = rcState;
        this.partId = partId;
        this.partForm = partForm;
      }
    }

    /// <summary>
    /// Turns onClose into the Action&lt;MouseEventArgs&gt; shape that EventCallback.Factory
    /// accepts; the mouse event args are ignored.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose) => this.onClose = onClose;

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        FSharpFunc<Unit, Unit> onClose = this.onClose;
        // F# represents unit as null, so null is the argument handed to onClose.
        onClose.Invoke((Unit) null);
      }
    }

    /// <summary>
    /// Renders one absolutely positioned MudIconButton pinned to the top right corner, which calls
    /// onClose when clicked.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseButtonRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseButtonRenderer(FSharpFunc<Unit, Unit> onClose) => this.onClose = onClose;

      /// <summary>
      /// Uses four sequence numbers starting at index. For example, with index 5 the component
      /// opens at 5, style is 6, Icon is 7 and OnClick is 8, and the method returns 9 for the
      /// caller's next frame.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int num = index + 1;
        string str = "style";
        // The StringBuilder is borrowed from a shared pool and returned in the finally block, so
        // it goes back to the pool even if AddAttribute throws. ToString runs before it is
        // returned, so the style string no longer depends on the pooled builder.
        StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          StringBuilder stringBuilder2 = stringBuilder1.Append("position").Append(": ");
          string str1 = "absolute";
          stringBuilder2.Append(str1).Append("; ");
          StringBuilder stringBuilder3 = stringBuilder1.Append("top").Append(": ");
          stringBuilder3.Append(0).Append("px; ");
          StringBuilder stringBuilder4 = stringBuilder1.Append("right").Append(": ");
          stringBuilder4.Append(0).Append("px; ");
          StringBuilder stringBuilder5 = stringBuilder1.Append("background-color").Append(": ");
          string str4 = "var(--mud-palette-background)";
          stringBuilder5.Append(str4).Append("; ");
          // The result is "position: absolute; top: 0px; right: 0px; background-color:
          // var(--mud-palette-background); ", ending with a trailing "; ".
          string str5 = stringBuilder1.ToString();
          builder.AddAttribute(num, str, (object) str5);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }
        int sequence1 = num + 1;
        // The icon is passed to the Icon parameter as a string of SVG path markup.
        builder.AddAttribute(sequence1, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int sequence2 = sequence1 + 1;
        string str6 = "OnClick";
        EventCallbackFactory factory = EventCallback.Factory;
        object receiver = (object) comp;
        Action<MouseEventArgs> callback = new Action<MouseEventArgs>(new ComponentFragments.CloseClickHandler(this.onClose).Invoke);
        // Passing comp as the receiver ties the callback to that component, so Blazor handles the
        // event through it, which normally rerenders it after onClose runs.
        EventCallback<MouseEventArgs> eventCallback = factory.Create<MouseEventArgs>(receiver, callback);
        builder.AddAttribute<MouseEventArgs>(sequence2, str6, eventCallback);
        int num1 = sequence2 + 1;
        builder.CloseComponent();
        return num1;
      }
    }

    /// <summary>
    /// Turns a NodeRenderFragment plus an optional component into the RenderTreeBuilder callback
    /// that Blazor's RenderFragment delegate expects.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ComponentFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        // Numbering restarts at 0 because each RenderFragment call builds its own frame range. A
        // None component becomes null through DefaultArg.
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Sets a component's TitleContent parameter to a RenderFragment that renders the given
    /// fragment with the current component.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleContentRenderer(NodeRenderFragment fragment) => this.fragment = fragment;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index;
        string attributeName = "TitleContent";
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
        // Wrapping comp in Some means the invoker hands this same component to the fragment later,
        // when Blazor actually renders TitleContent.
        RenderFragment renderFragment = new RenderFragment(new ComponentFragments.ComponentFragmentInvoker(this.fragment, comp1).Invoke);
        renderTreeBuilder.AddAttribute(sequence, attributeName, (object) renderFragment);
        // The attribute takes exactly one sequence number, whatever the fragment renders inside
        // it.
        return index + 1;
      }
    }

    /// <summary>
    /// Forwards all three arguments to render2 unchanged, so the next sequence number is whatever
    /// render2 returns.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttrFragmentWrapper(AttrRenderFragment render2) => this.render2 = render2;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, index);
    }

    /// <summary>
    /// Writes the captured object as a single content frame.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ContentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object x;

      public ContentRenderer(object x) => this.x = x;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // With a static type of object, this call writes the value as text through ToString, and a
        // null value gives empty text.
        builder.AddContent(index, this.x);
        return index + 1;
      }
    }

    /// <summary>
    /// Same adapter as CloseClickHandler, used by DialogHeaderRenderer: the click args are dropped
    /// and onClose gets the unit value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class DialogCloseHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose) => this.onClose = onClose;

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        FSharpFunc<Unit, Unit> onClose = this.onClose;
        onClose.Invoke((Unit) null);
      }
    }

    /// <summary>
    /// Renders a dialog header: a div with class dialog-title holding the title fragment, followed
    /// by the same top-right close button that CloseButtonRenderer draws.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class DialogHeaderRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;

      public DialogHeaderRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        // The region lets the numbers inside start again at 0 without clashing with the caller's
        // sequence. That is why the div uses 0, class uses 1 and the title starts at 2.
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder) DslElements_generated.div).Name);
        NodeRenderFragment node = this.title;
        IComponent comp1 = comp;
        RenderTreeBuilder builder1 = builder;
        // The class attribute must come before the title is rendered, because Blazor accepts
        // attributes only directly after an element is opened and before its children.
        builder.AddAttribute(1, "class", "dialog-title");
        // The button follows on from the number the title returns. For example, if the title
        // returns 4, the button opens at 4, style is 5, Icon is 6 and OnClick is 7.
        int num1 = node.Invoke(comp1, builder1, 2);
        builder.CloseElement();
        int num2 = num1;
        builder.OpenComponent<MudIconButton>(num2);
        int num3 = num2 + 1;
        string str = "style";
        StringBuilder stringBuilder1 = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
          StringBuilder stringBuilder2 = stringBuilder1.Append("position").Append(": ");
          string str1 = "absolute";
          stringBuilder2.Append(str1).Append("; ");
          StringBuilder stringBuilder3 = stringBuilder1.Append("top").Append(": ");
          stringBuilder3.Append(0).Append("px; ");
          StringBuilder stringBuilder4 = stringBuilder1.Append("right").Append(": ");
          stringBuilder4.Append(0).Append("px; ");
          StringBuilder stringBuilder5 = stringBuilder1.Append("background-color").Append(": ");
          string str4 = "var(--mud-palette-background)";
          stringBuilder5.Append(str4).Append("; ");
          string str5 = stringBuilder1.ToString();
          builder.AddAttribute(num3, str, (object) str5);
        }
        finally
        {
          Fun.Blazor.Utils.Internal.stringBuilderPool.Return(stringBuilder1);
        }
        int sequence1 = num3 + 1;
        builder.AddAttribute(sequence1, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int sequence2 = sequence1 + 1;
        string str6 = "OnClick";
        EventCallbackFactory factory = EventCallback.Factory;
        object receiver = (object) comp;
        Action<MouseEventArgs> callback = new Action<MouseEventArgs>(new ComponentFragments.DialogCloseHandler(this.onClose).Invoke);
        EventCallback<MouseEventArgs> eventCallback = factory.Create<MouseEventArgs>(receiver, callback);
        builder.AddAttribute<MouseEventArgs>(sequence2, str6, eventCallback);
        builder.CloseComponent();
        // The region counts as one frame in the caller's numbering, so the method returns sequence
        // + 1 no matter how many frames were written inside it.
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Same role as ComponentFragmentInvoker: it runs the title fragment from sequence 0 inside the
    /// RenderFragment it backs, with None becoming a null component.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TitleFragmentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public TitleFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = this.fragment.Invoke(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
      }
    }

    /// <summary>
    /// Same pattern as TitleContentRenderer: it fills TitleContent with a RenderFragment bound to
    /// the current component and uses one sequence number.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class TitleFragmentRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public TitleFragmentRenderer(NodeRenderFragment fragment) => this.fragment = fragment;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index;
        string attributeName = "TitleContent";
        FSharpOption<IComponent> comp1 = FSharpOption<IComponent>.Some(comp);
        RenderFragment renderFragment = new RenderFragment(new ComponentFragments.TitleFragmentInvoker(this.fragment, comp1).Invoke);
        renderTreeBuilder.AddAttribute(sequence, attributeName, (object) renderFragment);
        return index + 1;
      }
    }

    /// <summary>
    /// Passes the call straight through to render2 and returns whatever number render2 returns.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AttributeFragmentWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttributeFragmentWrapper(AttrRenderFragment render2) => this.render2 = render2;

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, index);
    }

    /// <summary>
    /// Writes the base of an inline style: absolute positioning plus the captured background color.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class BackgroundStyleBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string color;

      public BackgroundStyleBuilder(string color) => this.color = color;

      internal StringBuilder Invoke(StringBuilder sb)
      {
        // For example, with color "red" the builder receives "position: absolute;
        // background-color: red; ".
        sb.Append("position").Append(": ").Append("absolute").Append("; ");
        StringBuilder stringBuilder1 = sb.Append("background-color").Append(": ");
        string str3 = this.color;
        // Appending a null string adds nothing, so a null color leaves "background-color: ; " in
        // the style.
        stringBuilder1.Append(str3).Append("; ");
        return sb;
      }
    }

    /// <summary>
    /// Each of these wrappers runs its inner comb first and then appends its own declaration, so
    /// inner declarations come earlier in the final style string.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class HeightStyleBuilder2
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CombineKeyValue comb;

      public HeightStyleBuilder2(CombineKeyValue comb) => this.comb = comb;

      internal StringBuilder Invoke(StringBuilder sb)
      {
        StringBuilder stringBuilder = this.comb.Invoke(sb);
        // Appends "height: 4px; " after whatever comb wrote.
        return stringBuilder.Append("height").Append(": ").Append(4).Append("px; ");
      }
    }

    /// <summary>
    /// Appends "left: 0px; " after the output of the wrapped comb.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    internal sealed class LeftStyleBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CombineKeyValue comb;

      public LeftStyleBuilder(CombineKeyValue comb) => this.comb = comb;

      internal StringBuilder Invoke(StringBuilder sb)
      {
        StringBuilder stringBuilder = this.comb.Invoke(sb);
        return stringBuilder.Append("left").Append(": ").Append(0).Append("px; ");
      }
    }

    /// <summary>
    /// Appends "top: 0px; " after the output of the wrapped comb. For example, wrapping
    /// HeightStyleBuilder2 gives its text followed by "height: 4px; top: 0px; ".
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TopStyleBuilder
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CombineKeyValue comb;

      public TopStyleBuilder(CombineKeyValue comb) => this.comb = comb;

      internal StringBuilder Invoke(StringBuilder sb)
      {
        StringBuilder stringBuilder = this.comb.Invoke(sb);
        return stringBuilder.Append("top").Append(": ").Append(0).Append("px; ");
      }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class RightAlignedDiv
    {
      /// <summary>
      /// Stores the short ColorId passed to the constructor; no range check is made on it.
      /// </summary>
      public short ColorId;

      public RightAlignedDiv(short colorId) => this.ColorId = colorId;
    }
  }
}
