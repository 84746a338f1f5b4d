/*
 * Builds MudBlazor render-tree pieces for a column that shows a dialog button and an icon button,
 * both tied to a machining location and job. Every Invoke takes the next free sequence number and
 * returns the one after the frames it wrote. This lets attribute fragments, node fragments and
 * child-content fragments be chained: SequenceFragment, ComposeFragmentFunc and
 * AdaptiveComposeFunc thread that counter from one fragment into the next. The same location id,
 * job id, hook, ProcessApi, dialog service and adaptive values are handed on unchanged at each
 * step. They pass from TransferContext into StartTransferClosure, and from TransferIconButton into
 * TransferClickHandler and then ReloadJobAllocations.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using MachiningToolLean = LanriNor.Client.Process.MachiningToolLean;
using ToolDuplo = LanriNor.Client.Process.ToolDuplo;
using ToolDuploManager = LanriNor.Client.Process.ToolDuplo.ToolDuploManager;
using Location = LanriNor.Client.Process.ToolDuplo.Location;
#nullable enable

namespace ToolDuploColumns
{
  internal static partial class RenderFragments
  {
    internal sealed partial class TransferContext
    {
      /// <summary>
      /// Wraps its output in a region, so the caller's numbering advances by exactly one slot
      /// (sequence + 1) whether or not anything is rendered. Numbering inside the region restarts
      /// at 0, which is why DialogBtn is invoked at 0.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        // Without the transfer right the region is opened and closed empty, and the method still
        // returns sequence + 1.
        if (this.hasDuploTransferRight)
        {
          // A null FSharpOption is how F# represents None, so these arguments and the nulls below
          // leave DialogBtn's optional parameters unset.
          FSharpOption<int> optionalId1 = null;
          FSharpOption<int> optionalId2 = null;
          FSharpOption<int> optionalId3 = null;
          FSharpOption<int> optionalId4 = null;
          FSharpOption<int> optionalId5 = null;
          FSharpOption<bool> optionalFlag = null;
          // Only the completion callback is supplied. It is a new StartTransferClosure carrying
          // the same captured values this context holds, built on every render.
          FSharpOption<FSharpFunc<Unit, Unit>> onFinished = FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RenderFragments.StartTransferClosure(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc));
          FSharpOption<FSharpFunc<Unit, Unit>> onClose = null;
          FSharpOption<FSharpFunc<ToolDuplo.ToolDuplo, Unit>> choose = null;
          FSharpOption<FSharpFunc<ToolDuplo.Place, Unit>> onStartPlace = null;
          FSharpOption<FSharpFunc<Location, Unit>> onStart = null;
          // The button title is looked up through the localizer by key, with no format arguments.
          FSharpOption<string> title = FSharpOption<string>.Some(this.Localizer.tran("Domain.MachiningLean.TransferManually", Array.Empty<object>()));
          FSharpOption<MudBlazor.Variant> variant = FSharpOption<MudBlazor.Variant>.Some(MudBlazor.Variant.Text);
          FSharpOption<bool> disablePortal = null;
          FSharpOption<MudBlazor.Color> color = null;
          // True while the allocation list is either loading for the first time or reloading. For
          // example, IsLoading false with IsReloading true still gives true. The result is passed
          // to DialogBtn wrapped in Some.
          bool isLoading = this.allocations0.IsLoading || this.allocations0.IsReloading;
          // DialogBtn returns a fragment that is rendered at 0 inside the region. Its returned
          // counter is where the divider's numbering continues.
          int num = ToolDuploManager.DialogBtn(optionalId1, optionalId2, optionalId3, optionalId4, optionalId5, optionalFlag, onFinished, onClose, choose, onStartPlace, onStart, title, variant, disablePortal, color, FSharpOption<bool>.Some(isLoading), null, null, null).Invoke(comp, builder, 0);
          // The vertical divider follows the button in the same region. If DialogBtn returned 3,
          // the divider opens at 3, FlexItem takes 4 and Vertical takes 5.
          builder.OpenComponent<MudDivider>(num);
          int num1 = num + 1;
          builder.AddAttribute(num1, "FlexItem", true);
          int num2 = num1 + 1;
          builder.AddAttribute(num2, "Vertical", true);
          builder.CloseComponent();
        }
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Holds the values needed to reload a job's allocations, so the click callback can run without
    /// access to the rendering component.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TransferClickHandler
    {
      /// <summary>
      /// All nine fields are copied verbatim from TransferIconButton and forwarded unchanged to
      /// ReloadJobAllocations.
      /// </summary>
      public int mlocationId;
      public int jobId;
      public IComponentHook? hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public ChangeableValue<FSharpOption<int>> transferTargetLoc;

      public TransferClickHandler(
        int mlocationId,
        int jobId,
        IComponentHook? hook,
        ProcessApi processApi,
        IDialogService dialog,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        ChangeableValue<FSharpOption<MachiningToolLean.Job>> job,
        IAdaptiveValue<FSharpOption<int>> toolCartId,
        ChangeableValue<FSharpOption<int>> transferTargetLoc)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
      }

      /// <summary>
      /// The mouse event is ignored. The reload task is kept only in a local and never awaited, so
      /// the handler returns before the reload finishes. The trailing null passes None for
      /// ReloadJobAllocations' last parameter.
      /// </summary>
      internal void Invoke(MouseEventArgs delegateArg0)
      {
        Task<Unit> task = RenderFragments.ReloadJobAllocations(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc, null);
      }
    }

    /// <summary>
    /// Renders an icon button whose click triggers an allocation reload. It keeps its own copy of
    /// the captured values so that each render can build a fresh TransferClickHandler.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TransferIconButton
    {
      public int mlocationId;
      public int jobId;
      public IComponentHook? hook;
      public ProcessApi processApi;
      public IDialogService dialog;
      public ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations;
      public ChangeableValue<FSharpOption<MachiningToolLean.Job>> job;
      public IAdaptiveValue<FSharpOption<int>> toolCartId;
      public ChangeableValue<FSharpOption<int>> transferTargetLoc;

      public TransferIconButton(
        int mlocationId,
        int jobId,
        IComponentHook? hook,
        ProcessApi processApi,
        IDialogService dialog,
        ChangeableValue<LoadingState<FSharpList<MachiningToolLean.Allocation>>> allocations,
        ChangeableValue<FSharpOption<MachiningToolLean.Job>> job,
        IAdaptiveValue<FSharpOption<int>> toolCartId,
        ChangeableValue<FSharpOption<int>> transferTargetLoc)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.allocations = allocations;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
      }

      /// <summary>
      /// Writes three frames from index: the component at index, Icon at index + 1 and OnClick at
      /// index + 2. It returns index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIconButton>(index);
        int sequence1;
        int sequence = index + 1;
        builder.AddAttribute(sequence, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
        int num = sequence + 1;
        // The callback is created with comp as its receiver, so Blazor routes the event through
        // that component and lets it re-render after the handler runs.
        builder.AddAttribute<MouseEventArgs>(num, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RenderFragments.TransferClickHandler(this.mlocationId, this.jobId, this.hook, this.processApi, this.dialog, this.allocations, this.job, this.toolCartId, this.transferTargetLoc).Invoke)));
        sequence1 = num + 1;
        builder.CloseComponent();
        return sequence1;
      }
    }

    /// <summary>
    /// Contributes attributes only, with no OpenComponent. It must run while a component is open,
    /// such as inside the attrs of ButtonComponentFragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ButtonStyleAttributes
    {
      /// <summary>
      /// Passed straight through as the Disabled parameter.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsDisabled;

      public ButtonStyleAttributes(bool IsDisabled) => this.IsDisabled = IsDisabled;

      /// <summary>
      /// Adds Color, Variant and Disabled at index, index + 1 and index + 2, and returns index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, nameof (Color), MudBlazor.Color.Primary);
        int sequence = index + 1;
        builder.AddAttribute(sequence, "Variant", MudBlazor.Variant.Filled);
        int num = sequence + 1;
        builder.AddAttribute(num, "Disabled", this.IsDisabled);
        return num + 1;
      }
    }

    /// <summary>
    /// Click handler that runs a required close action and then an optional finish action.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<Unit, Unit>> onFinished)
      {
        this.onClose = onClose;
        this.onFinished = onFinished;
      }

      /// <summary>
      /// The order is fixed: onClose always runs first. onFinished runs afterwards only when it is
      /// Some, since a null option means None and the method returns early.
      /// </summary>
      internal void Invoke(MouseEventArgs delegateArg0)
      {
        this.onClose.Invoke(null);
        if (this.onFinished == null)
          return;
        this.onFinished.Value.Invoke(null);
      }
    }

    /// <summary>
    /// Decorates an attribute fragment with an OnClick that closes and then optionally finishes,
    /// via CloseClickHandler.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ClickableRenderFragment
    {
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public ClickableRenderFragment(
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<FSharpFunc<Unit, Unit>> onFinished,
        AttrRenderFragment render)
      {
        this.onClose = onClose;
        this.onFinished = onFinished;
        this.render = render;
      }

      /// <summary>
      /// The wrapped attributes are written first, and OnClick takes the slot they return. If
      /// render starts at 5 and adds two attributes, it returns 7, OnClick uses 7 and this method
      /// returns 8.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int sequence = this.render.Invoke(comp, builder, index);
        builder.AddAttribute<MouseEventArgs>(sequence, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new RenderFragments.CloseClickHandler(this.onClose, this.onFinished).Invoke)));
        return sequence + 1;
      }
    }

    /// <summary>
    /// Appends a StartIcon attribute after whatever the wrapped attribute fragment writes.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class StartIconRenderFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      public StartIconRenderFragment(AttrRenderFragment render) => this.render = render;

      /// <summary>
      /// StartIcon goes at the sequence number returned by render, and one more is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int sequence = this.render.Invoke(comp, builder, index);
        builder.AddAttribute(sequence, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 18v-2H8V4h2L7 1 4 4h2v2H2v2h4v8c0 1.1.9 2 2 2h8v2h-2l3 3 3-3h-2v-2h4zM10 8h6v6h2V8c0-1.1-.9-2-2-2h-6v2z\"/>");
        return sequence + 1;
      }
    }

    /// <summary>
    /// Renders a single text node holding the captured string.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TextContentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Text;

      public TextContentFragment(string Text) => this.Text = Text;

      /// <summary>
      /// Uses exactly one sequence number, at index, and returns index + 1.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to Blazor's RenderFragment delegate, so it can be passed as a
    /// component's ChildContent.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ChildContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public ChildContentInvoker(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      /// <summary>
      /// Numbering starts at 0 because child content is rendered by the child component in its own
      /// sequence space. The returned counter is not needed, so it is discarded.
      /// </summary>
      internal void Invoke(RenderTreeBuilder tb)
      {
        int sequence = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudButton whose parameters come from an attribute fragment and whose body comes
    /// from a node fragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ButtonComponentFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public ButtonComponentFragment(AttrRenderFragment attrs, NodeRenderFragment childContent)
      {
        this.attrs = attrs;
        this.childContent = childContent;
      }

      /// <summary>
      /// The component frame takes index, the attributes start at index + 1, and ChildContent takes
      /// the slot the attributes return. With index 0 and three attributes, ChildContent lands at 4
      /// and the method returns 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int index1 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new RenderFragments.ChildContentInvoker(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that sets Color to Error and Text to the captured label.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class ColoredTextAttributes
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Label;

      public ColoredTextAttributes(string Label) => this.Label = Label;

      /// <summary>
      /// Uses index and index + 1, and returns index + 2.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, nameof (Color), MudBlazor.Color.Error);
        int sequence = index + 1;
        builder.AddAttribute(sequence, "Text", this.Label);
        return sequence + 1;
      }
    }

    /// <summary>
    /// Has no captured state, so Invoke is static. It renders a MudIcon with error colour and a
    /// fixed SVG path.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class IconFragment
    {
      /// <summary>
      /// Writes the component at index, Color at index + 1 and Icon at index + 2, and returns index
      /// + 3.
      /// </summary>
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudIcon>(index);
        int sequence;
        int sequence1 = index + 1;
        builder.AddAttribute(sequence1, nameof (Color), MudBlazor.Color.Error);
        int num = sequence1 + 1;
        builder.AddAttribute(num, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>");
        sequence = num + 1;
        builder.CloseComponent();
        return sequence;
      }
    }

    /// <summary>
    /// Same adapter as ChildContentInvoker, used for the tooltip body. It renders from 0 and
    /// ignores the returned counter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TooltipContentInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IComponent comp;

      public TooltipContentInvoker(NodeRenderFragment childContent, IComponent comp)
      {
        this.childContent = childContent;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int sequence = this.childContent.Invoke(this.comp, tb, 0);
      }
    }

    /// <summary>
    /// Renders a MudTooltip with attributes from one fragment and its anchored content from a node
    /// fragment. The numbering follows the same layout as ButtonComponentFragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class TooltipFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment attrs;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment childContent;

      public TooltipFragment(AttrRenderFragment attrs, NodeRenderFragment childContent)
      {
        this.attrs = attrs;
        this.childContent = childContent;
      }

      /// <summary>
      /// If attrs starts at index + 1 and writes two attributes, ChildContent takes index + 3 and
      /// the method returns index + 4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudTooltip>(index);
        int index1 = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(index1, "ChildContent", new RenderFragment(new RenderFragments.TooltipContentInvoker(this.childContent, comp).Invoke));
        builder.CloseComponent();
        return index1 + 1;
      }
    }

    /// <summary>
    /// Empty fragment: it writes nothing and hands back the counter unchanged, so it can stand in
    /// wherever a fragment is required.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class PassThroughFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }

    /// <summary>
    /// Renders two fragments back to back, feeding the first one's returned counter into the
    /// second.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class SequenceFragment
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render2;

      public SequenceFragment(NodeRenderFragment render1, NodeRenderFragment render2)
      {
        this.render1 = render1;
        this.render2 = render2;
      }

      /// <summary>
      /// render1 always runs first. If render1 starts at 0 and uses three slots, it returns 3 and
      /// render2 starts numbering at 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
    }

    /// <summary>
    /// Curried form of SequenceFragment. It captures the fragment that goes first and, when given
    /// the second, returns their concatenation.
    /// </summary>
    [Serializable]
    internal sealed class ComposeFragmentFunc : 
      FSharpFunc<NodeRenderFragment, NodeRenderFragment>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment render1;

      [DebuggerNonUserCode]
      internal ComposeFragmentFunc(NodeRenderFragment render1) => this.render1 = render1;

      /// <summary>
      /// The captured render1 precedes the argument render2 in the produced fragment.
      /// </summary>
      public override NodeRenderFragment Invoke(NodeRenderFragment render2)
      {
        return new NodeRenderFragment(new RenderFragments.SequenceFragment(this.render1, render2).Invoke);
      }
    }

    /// <summary>
    /// Given a fixed fragment, produces an adaptive fragment that is that fragment followed by the
    /// current value of SourceValue.
    /// </summary>
    [Serializable]
    internal sealed class AdaptiveComposeFunc : 
      FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IAdaptiveValue<NodeRenderFragment> SourceValue;

      [DebuggerNonUserCode]
      internal AdaptiveComposeFunc(IAdaptiveValue<NodeRenderFragment> SourceValue) => this.SourceValue = SourceValue;

      /// <summary>
      /// AVal.map re-applies ComposeFragmentFunc whenever SourceValue changes. The result therefore
      /// always prefixes render1 to the latest source fragment, without rebuilding render1.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1) => AValModule.map<NodeRenderFragment, NodeRenderFragment>(new RenderFragments.ComposeFragmentFunc(render1), this.SourceValue);
    }

    /// <summary>
    /// Another empty fragment that returns its counter untouched, identical in behaviour to
    /// PassThroughFragment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal static class NoOpFragment
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i) => i;
    }
  }
}
