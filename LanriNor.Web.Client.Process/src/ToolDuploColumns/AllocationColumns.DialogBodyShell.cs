/*
 * Builds a MudBlazor dialog out of small render pieces. Each piece writes frames into a
 * RenderTreeBuilder starting at a given sequence index and returns the next free index, so a chain
 * of pieces passes each return value on as the next piece's start. DialogShellRenderer opens the
 * MudDialog, picks a title from the caller or a translation, and nests JobToolbarPanel as the
 * DialogContent. JobToolbarPanel lays out a flex column: a warning region, the toolbar, a divider,
 * a transfer-target region and the table. The warning and transfer-target regions come from
 * adaptive values, so they can re-render when those values change. The alert pieces wrap content
 * in a MudAlert with error severity.
 */
using Fun.Blazor;

namespace ToolDuploColumns;

static partial class AllocationColumns
{
  /// <summary>
  /// Wraps an AttrRenderFragment so it can be passed around as a method delegate.
  /// DialogShellRenderer uses it for the non-empty title branch.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class AttrFragmentInvoker
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment render2;
    public AttrFragmentInvoker(global::Fun.Blazor.AttrRenderFragment render2)
    {
      this.render2 = render2;
    }

    /// <summary>
    /// Returns exactly the index the wrapped fragment returns, so the caller continues numbering
    /// where the title attributes stopped.
    /// </summary>
    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      return render2.Invoke(comp, builder, index);
    }
  }

  /// <summary>
  /// Writes a single attribute that sets MudAlert severity to Error, and consumes exactly one
  /// sequence number.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class SeverityAttrFragment
  {
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Severity", (object)global::MudBlazor.Severity.Error);
      // For example, at index 5 the attribute sits at 5 and the next piece starts at 6.
      return index + 1;
    }
  }

  /// <summary>
  /// Writes msg as one text frame, consuming one sequence number.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class ContentFragment3
  {
    public string msg;
    public ContentFragment3(string msg)
    {
      this.msg = msg;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, msg);
      return index + 1;
    }
  }

  /// <summary>
  /// Adapts a NodeRenderFragment, together with the component that owns it, to the one-argument
  /// shape that Blazor's RenderFragment delegate expects, so it can be handed over as ChildContent.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class NodeFragmentRunner
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment content;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.AspNetCore.Components.IComponent comp;
    public NodeFragmentRunner(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
    {
      this.content = content;
      this.comp = comp;
    }

    internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
    {
      // Child content is rendered as its own frame range, so numbering restarts at 0 here. Nothing
      // follows inside this fragment, so the returned index is not needed.
      int next = content.Invoke(comp, tb, 0);
    }
  }

  /// <summary>
  /// Renders a MudAlert with the given attributes and puts the node content inside it as
  /// ChildContent.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class MudAlertFragment
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment attributes;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment content;
    public MudAlertFragment(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment content)
    {
      this.attributes = attributes;
      this.content = content;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<global::MudBlazor.MudAlert>(index);
      // Attributes start one after the component's own sequence number, and next is wherever they
      // stopped. With the severity piece at index 10: component at 10, Severity at 11, next is 12.
      int next = attributes.Invoke(comp, builder, index + 1);
      // ChildContent takes the slot after the attributes. The runner keeps comp, so the content
      // renders with the same owner when MudAlert invokes it later.
      builder.AddAttribute(next, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeFragmentRunner(content, comp).Invoke));
      builder.CloseComponent();
      // Slot next was used by ChildContent, so the caller resumes one past it: 13 in the example
      // above.
      return next + 1;
    }
  }

  /// <summary>
  /// Writes nothing and returns index unchanged, so it can fill an attribute position without
  /// consuming a sequence number.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class NoOpAttrFragment
  {
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [global::System.Serializable]
  internal sealed partial class EmptyMessageMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal EmptyMessageMapper()
    {
    }

    /// <summary>
    /// The constructor takes no arguments, so this one shared instance serves as the mapper in
    /// JobToolbarPanel's bind over jobWarningMessage. There it turns each optional message into an
    /// adaptive fragment.
    /// </summary>
    internal static readonly EmptyMessageMapper Instance = new EmptyMessageMapper();
  }

  /// <summary>
  /// The node counterpart of NoOpAttrFragment: it renders nothing and leaves the index as it was.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class NoOpNodeFragment
  {
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  /// <summary>
  /// Behaves the same as SeverityAttrFragment: one Severity=Error attribute, one sequence number.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal static class SeverityAttrFragmentAlt
  {
    internal static int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Severity", (object)global::MudBlazor.Severity.Error);
      return index + 1;
    }
  }

  /// <summary>
  /// Writes text as a single content frame and returns the following index.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class TextContentFragment
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public string text;
    public TextContentFragment(string text)
    {
      this.text = text;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.AddContent(index, text);
      return index + 1;
    }
  }

  /// <summary>
  /// Same adaptation as NodeFragmentRunner, restarting at 0 inside the child content;
  /// MudAlertWithContent uses this one.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class NodeFragmentRunnerAlt
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment content;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.AspNetCore.Components.IComponent comp;
    public NodeFragmentRunnerAlt(global::Fun.Blazor.NodeRenderFragment content, global::Microsoft.AspNetCore.Components.IComponent comp)
    {
      this.content = content;
      this.comp = comp;
    }

    internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
    {
      int next = content.Invoke(comp, tb, 0);
    }
  }

  /// <summary>
  /// Uses the same numbering as MudAlertFragment: the component at index, attributes from index+1,
  /// ChildContent at the attributes' returned index, and the result is one past that.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class MudAlertWithContent
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.AttrRenderFragment attributes;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment content;
    public MudAlertWithContent(global::Fun.Blazor.AttrRenderFragment attributes, global::Fun.Blazor.NodeRenderFragment content)
    {
      this.attributes = attributes;
      this.content = content;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<global::MudBlazor.MudAlert>(index);
      int next = attributes.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new NodeFragmentRunnerAlt(content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  [global::System.Serializable]
  internal sealed partial class ToolCartIdMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
  {
    public global::Fun.Blazor.I18n.I18n i18n;
    /// <summary>
    /// Holds the toolCartId value that TransferTargetBinder received from its outer bind. This
    /// mapper is then applied to each transferTargetLoc value, so both values are at hand when the
    /// fragment is produced.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ToolCartIdMapper(global::Fun.Blazor.I18n.I18n i18n, global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId)
    {
      this.i18n = i18n;
      this.toolCartId = toolCartId;
    }
  }

  /// <summary>
  /// The outer function of a nested bind. It is applied to each toolCartId value and yields the
  /// adaptive fragment for the transfer-target region.
  /// </summary>
  [global::System.Serializable]
  internal sealed class TransferTargetBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>
  {
    public global::Fun.Blazor.I18n.I18n i18n;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal TransferTargetBinder(global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc)
    {
      this.i18n = i18n;
      this.transferTargetLoc = transferTargetLoc;
    }

    public override global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment> Invoke(global::Microsoft.FSharp.Core.FSharpOption<int> toolCartId)
    {
      // For the current toolCartId, this binds again on transferTargetLoc with a new mapper
      // holding that id. The resulting fragment therefore follows changes to either value, and a
      // new toolCartId swaps in a fresh inner binding.
      return global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Core.FSharpOption<int>, global::Fun.Blazor.NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>)new ToolCartIdMapper(i18n, toolCartId), (global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>>)transferTargetLoc);
    }
  }

  /// <summary>
  /// The dialog body: a full-height flex column with hidden overflow that holds the warning, the
  /// toolbar, a divider, the transfer-target region and the table, in that order. It also decides
  /// the sequence numbers they use.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class JobToolbarPanel
  {
    public global::Fun.Blazor.I18n.I18n i18n;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<string>> jobWarningMessage;
    public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
    public global::Fun.Blazor.NodeRenderFragment toolbar;
    public global::Fun.Blazor.NodeRenderFragment table;
    public JobToolbarPanel(global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<string>> jobWarningMessage, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::Fun.Blazor.NodeRenderFragment toolbar, global::Fun.Blazor.NodeRenderFragment table)
    {
      this.i18n = i18n;
      this.jobWarningMessage = jobWarningMessage;
      this.toolCartId = toolCartId;
      this.transferTargetLoc = transferTargetLoc;
      this.toolbar = toolbar;
      this.table = table;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      // The div takes sequence index and its style attribute takes index+1. The children are
      // numbered after both.
      builder.OpenElement(index, ((global::Fun.Blazor.IElementBuilder)global::Fun.Blazor.DslElements_generated.div).Name);
      int styleIndex = index + 1;
      // The StringBuilder is borrowed from a shared pool. The finally block hands it back even if
      // AddAttribute throws, and the style string is taken with ToString before that happens.
      System.Text.StringBuilder style = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(styleIndex, "style", style.Append("height").Append(": ").Append("100%").Append("; ").Append("display").Append(": ").Append("flex").Append("; ").Append("flex-direction").Append(": ").Append("column").Append("; ").Append("align-items").Append(": ").Append("stretch").Append("; ").Append("overflow").Append(": ").Append("hidden").Append("; ").Append("height").Append(": ").Append("calc(100vh - 200px)").Append("; ").Append("background-color").Append(": ").Append("var(--mud-palette-background-grey)").Append("; ").ToString());
      }

      finally
      {
        global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
      }

      // adapt.Run turns the adaptive fragment into a plain NodeRenderFragment, so the warning
      // region is drawn from the current jobWarningMessage and can update when that value changes.
      global::Fun.Blazor.NodeRenderFragment warning = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Fun.Blazor.NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<string>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>)EmptyMessageMapper.Instance, (global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<string>>)jobWarningMessage));
      // The warning starts two past index. For example, with index 0: div at 0, style at 1,
      // warning from 2.
      int afterWarning = warning.Invoke(comp, builder, styleIndex + 1);
      // The toolbar picks up numbering from whatever index the warning region returned, however
      // many frames that region used.
      int afterToolbar = toolbar.Invoke(comp, builder, afterWarning);

      // The divider component is opened at the toolbar's returned index.
      builder.OpenComponent<global::MudBlazor.MudDivider>(afterToolbar);
      int dividerStyleIndex = afterToolbar + 1;
      style = global::Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
      try
      {
        // Append(0) writes the digit, giving "flex-grow: 0; ", so the divider keeps its own size
        // inside the column.
        builder.AddAttribute(dividerStyleIndex, "style", style.Append("flex-grow").Append(": ").Append(0).Append("; ").ToString());
      }

      finally
      {
        global::Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
      }

      builder.CloseComponent();
      // The divider used two numbers, its component and its style, so numbering resumes two after
      // afterToolbar. For example, afterToolbar 7 puts the divider at 7, its style at 8, and
      // afterDivider is 9.
      int afterDivider = dividerStyleIndex + 1;

      // The transfer-target region depends first on toolCartId and then, through
      // TransferTargetBinder, on transferTargetLoc.
      global::Fun.Blazor.NodeRenderFragment transferTarget = global::Fun.Blazor.DslAdaptive.adapt.Run(global::FSharp.Data.Adaptive.AValModule.bind<global::Microsoft.FSharp.Core.FSharpOption<int>, global::Fun.Blazor.NodeRenderFragment>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<int>, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Fun.Blazor.NodeRenderFragment>>)new TransferTargetBinder(i18n, transferTargetLoc), toolCartId));
      int afterTransferTarget = transferTarget.Invoke(comp, builder, afterDivider);
      // The table's returned index becomes the panel's result, because CloseElement takes no
      // sequence number.
      int result = table.Invoke(comp, builder, afterTransferTarget);
      builder.CloseElement();
      return result;
    }
  }

  /// <summary>
  /// Like NodeFragmentRunner, but the owning component is optional.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DefaultComponentFragment
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Fun.Blazor.NodeRenderFragment fragment;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp;
    public DefaultComponentFragment(global::Fun.Blazor.NodeRenderFragment fragment, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
    {
      // DefaultArg yields the wrapped component when comp is Some and null when it is None. The
      // fragment starts at 0 inside its own content.
      int next = fragment.Invoke(global::Microsoft.FSharp.Core.Operators.DefaultArg<global::Microsoft.AspNetCore.Components.IComponent>(comp, (global::Microsoft.AspNetCore.Components.IComponent)null), tb, 0);
    }
  }

  /// <summary>
  /// Renders the MudDialog. It chooses the title attributes, then adds the JobToolbarPanel body as
  /// DialogContent, using shared state from its fields.
  /// </summary>
  [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  internal sealed class DialogShellRenderer
  {
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
    public global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle;
    public global::Fun.Blazor.I18n.I18n i18n;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<string>> jobWarningMessage;
    public global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId;
    public global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc;
    public global::Fun.Blazor.NodeRenderFragment toolbar;
    public global::Fun.Blazor.NodeRenderFragment table;
    public DialogShellRenderer(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle, global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<string>> jobWarningMessage, global::FSharp.Data.Adaptive.IAdaptiveValue<global::Microsoft.FSharp.Core.FSharpOption<int>> toolCartId, global::FSharp.Data.Adaptive.ChangeableValue<global::Microsoft.FSharp.Core.FSharpOption<int>> transferTargetLoc, global::Fun.Blazor.NodeRenderFragment toolbar, global::Fun.Blazor.NodeRenderFragment table)
    {
      this.onClose = onClose;
      this.dialogTitle = dialogTitle;
      this.i18n = i18n;
      this.jobWarningMessage = jobWarningMessage;
      this.toolCartId = toolCartId;
      this.transferTargetLoc = transferTargetLoc;
      this.toolbar = toolbar;
      this.table = table;
    }

    internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<global::MudBlazor.MudDialog>(index);
      int attrIndex = index + 1;
      // An F# None option is represented as null, so this test picks the caller's title when one
      // was given and the translated default otherwise. A given title that is null or empty still
      // leads to the branch below.
      string title = (object)dialogTitle != null
        ? dialogTitle.Value
        : i18n.tran("Domain.MachiningLean.ToolOffloader.Title", System.Array.Empty<object>());

      global::Fun.Blazor.AttrRenderFragment titleAttributes;
      // With no title text, only a close control built from onClose is placed in the title. No
      // title text is rendered in that case.
      if (string.IsNullOrEmpty(title))
      {
        global::Fun.Blazor.NodeRenderFragment closeIcon = new global::Fun.Blazor.NodeRenderFragment(new CloseIconRenderer(onClose).Invoke);
        global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new TitleContentWriter(closeIcon).Invoke));
        global::Fun.Blazor.AttrRenderFragment titleFragment = wrapper.Item;
        titleAttributes = new global::Fun.Blazor.AttrRenderFragment(new AttributeFragmentForwarder(titleFragment).Invoke);
      }
      else
      {
        // With title text, the text is wrapped as content and handed, together with onClose, to
        // the header renderer.
        object titleText = title;
        global::Fun.Blazor.NodeRenderFragment titleContent = new global::Fun.Blazor.NodeRenderFragment(new ContentAdder(titleText).Invoke);
        global::Fun.Blazor.NodeRenderFragment header = new global::Fun.Blazor.NodeRenderFragment(new DialogHeaderRenderer(onClose, titleContent).Invoke);
        global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper wrapper = global::Fun.Blazor.Utils.Internal.AttrRenderFragmentWrapper.NewAttrRenderFragmentWrapper(new global::Fun.Blazor.AttrRenderFragment(new DefaultTitleContentWriter(header).Invoke));
        global::Fun.Blazor.AttrRenderFragment titleFragment = wrapper.Item;
        titleAttributes = new global::Fun.Blazor.AttrRenderFragment(new AttrFragmentInvoker(titleFragment).Invoke);
      }

      // The body is only set up here. It renders when MudDialog invokes DialogContent, so its
      // frames are numbered from 0 inside that content.
      global::Fun.Blazor.NodeRenderFragment body = new global::Fun.Blazor.NodeRenderFragment(new JobToolbarPanel(i18n, jobWarningMessage, toolCartId, transferTargetLoc, toolbar, table).Invoke);
      // Title attributes begin at index+1, and contentIndex is wherever they stopped.
      int contentIndex = titleAttributes.Invoke(comp, builder, attrIndex);
      // Wrapping comp in Some makes DefaultComponentFragment pass the real owner on, rather than
      // falling back to null.
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent> owner = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.AspNetCore.Components.IComponent>.Some(comp);
      builder.AddAttribute(contentIndex, "DialogContent", (object)new global::Microsoft.AspNetCore.Components.RenderFragment(new DefaultComponentFragment(body, owner).Invoke));
      // DialogContent takes one number. For example, with index 0 and title attributes that use
      // only slot 1, DialogContent sits at 2 and the method returns 3.
      int result = contentIndex + 1;

      builder.CloseComponent();
      return result;
    }
  }

  [global::System.Serializable]
  internal sealed partial class DialogBodyRenderer : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Fun.Blazor.IComponentHook, global::Fun.Blazor.IShareStore, global::LanriNor.Client.Components.ProcessApi, global::MudBlazor.IDialogService>, global::System.Threading.Tasks.Task<global::Fun.Blazor.NodeRenderFragment>>
  {
    /// <summary>
    /// DialogBodyRenderer is a function from a component hook, share store, ProcessApi and dialog
    /// service to a Task of a fragment. These fields hold the mlocationId and job id, the onClose
    /// callback, and the optional allowEdit, onFinished and dialogTitle it was created with.
    /// </summary>
    public int mlocationId;
    public int jobId;
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose;
    public global::Microsoft.FSharp.Core.FSharpOption<bool> allowEdit;
    public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished;
    public global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle;
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DialogBodyRenderer(int mlocationId, int jobId, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Microsoft.FSharp.Core.FSharpOption<bool> allowEdit, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> onFinished, global::Microsoft.FSharp.Core.FSharpOption<string> dialogTitle)
    {
      this.mlocationId = mlocationId;
      this.jobId = jobId;
      this.onClose = onClose;
      this.allowEdit = allowEdit;
      this.onFinished = onFinished;
      this.dialogTitle = dialogTitle;
    }
  }
}
