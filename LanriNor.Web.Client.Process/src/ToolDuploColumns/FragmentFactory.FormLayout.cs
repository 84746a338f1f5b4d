/*
 * Builds the Blazor render fragments for a job detail dialog through the Fun.Blazor fragment
 * delegates: MudGrid rows holding pairs of two-column fields, a spaced MudDivider, a title bar
 * with an absolute-positioned close button, and a scrolling panel that shows a linear loader or
 * the form depending on the job's loading state. Each NodeRenderFragment-style Invoke takes the
 * owning component, the RenderTreeBuilder and the next free sequence number, writes its frames and
 * returns the next free number, so callers chain them by feeding one result into the next. Several
 * small classes hold captured values and adapt a NodeRenderFragment to a plain RenderFragment so
 * it can be passed as a component parameter such as ChildContent, TitleContent or DialogContent.
 * Style strings are assembled in a StringBuilder taken from a shared pool and always returned in a
 * finally block.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using LanriNor.Share.Process;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;
using Fun.Blazor.I18n;
using Fun.Blazor.Utils;
using Fun.Result;
using LanriNor.Client.Share;
using LanriNor.Client.Process.Job;

namespace ToolDuploColumns
{
  internal static partial class FragmentFactory
  {
    internal sealed partial class JobStatusQuantityRow
    {
      /// <summary>
      /// Renders one MudGrid with zero spacing whose child content is the job status and quantity
      /// fields, each wrapped by twoColumnField. Sequence numbers advance by one per frame: with
      /// index 5 the grid opens at 5, Spacing goes at 6, ChildContent at 7, and 8 is returned.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index;
        int num = sequence + 1;
        renderTreeBuilder.OpenComponent<global::MudBlazor.MudGrid>(sequence);
        int arg0;
        int sequence2;
        IEnumerable<NodeRenderFragment> renders = new NodeRenderFragment[2]
        {
          JobDetailDialogModule.twoColumnField(jobStatusField),
          JobDetailDialogModule.twoColumnField(quantityField)
        };
        // The two wrapped fields are combined into a single fragment so the grid receives them as
        // one ChildContent parameter.
        NodeRenderFragment fragment = new NodeRenderFragment(new GenericRowSequence(renders).Invoke);
        builder.AddAttribute(num, "Spacing", (object)0);
        int num2 = num + 1;
        // The component is wrapped in Some so the child content renders against the same component
        // when Blazor later invokes it.
        builder.AddAttribute(num2, "ChildContent", (object)new RenderFragment(new RowContent(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
        arg0 = num2 + 1;
        sequence2 = arg0;
        builder.CloseComponent();
        return sequence2;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class RenderFragmentList
    {
      /// <summary>
      /// Holds the fragments that the closure's Invoke renders in order when it is used as a
      /// NodeRenderFragment.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<NodeRenderFragment> renders;

      public RenderFragmentList(IEnumerable<NodeRenderFragment> renders)
      {
        this.renders = renders;
      }
    }

    /// <summary>
    /// Adapts a NodeRenderFragment to a RenderFragment for use as a component parameter. Its
    /// sequence restarts at 0 because a child RenderFragment has its own numbering scope, and the
    /// returned next-sequence value is discarded since nothing follows it.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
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
        // DefaultArg yields null when comp is None, so the fragment then runs without a component.
        int num = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Captures the expected start and end time fields so they can be rendered later as one grid
    /// row.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ScheduleGridBuilder
    {
      public NodeRenderFragment expectedStartTimeField;

      public NodeRenderFragment expectedEndTimeField;

      public ScheduleGridBuilder(NodeRenderFragment expectedStartTimeField, NodeRenderFragment expectedEndTimeField)
      {
        this.expectedStartTimeField = expectedStartTimeField;
        this.expectedEndTimeField = expectedEndTimeField;
      }

      /// <summary>
      /// Works the same way as the status/quantity row: MudGrid at index, Spacing 0 at index+1,
      /// ChildContent at index+2, returning index+3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index;
        int num = sequence + 1;
        renderTreeBuilder.OpenComponent<global::MudBlazor.MudGrid>(sequence);
        int arg0;
        int sequence2;
        IEnumerable<NodeRenderFragment> renders = new NodeRenderFragment[2]
        {
          JobDetailDialogModule.twoColumnField(expectedStartTimeField),
          JobDetailDialogModule.twoColumnField(expectedEndTimeField)
        };
        NodeRenderFragment fragment = new NodeRenderFragment(new RenderFragmentList(renders).Invoke);
        builder.AddAttribute(num, "Spacing", (object)0);
        int num2 = num + 1;
        builder.AddAttribute(num2, "ChildContent", (object)new RenderFragment(new FragmentInvoker(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
        arg0 = num2 + 1;
        sequence2 = arg0;
        builder.CloseComponent();
        return sequence2;
      }
    }

    /// <summary>
    /// Stateless fragment that writes a MudDivider with vertical spacing only.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DividerBuilder
    {
      internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        RenderTreeBuilder renderTreeBuilder = builder;
        int sequence = index;
        int num = sequence + 1;
        renderTreeBuilder.OpenComponent<global::MudBlazor.MudDivider>(sequence);
        int arg0;
        StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
        try
        {
          // The resulting style string is "margin: 12px 0px; ". ToString runs before the finally
          // block returns the builder to the pool, so the attribute keeps no reference to the
          // pooled builder.
          builder.AddAttribute(num, "style", stringBuilder.Append("margin: ").Append(12).Append("px ")
            .Append(0)
            .Append("px; ")
            .ToString());
        }
        finally
        {
          Internal.stringBuilderPool.Return(stringBuilder);
        }
        // Only two frames are used, the component and its style, so index+2 is returned.
        arg0 = num + 1;
        builder.CloseComponent();
        return arg0;
      }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class JobFormFields
    {
      public AdaptiveForm<JobCuo, string> jobForm;

      public NodeRenderFragment jobNameField;

      public NodeRenderFragment toolCartField;

      public NodeRenderFragment machineField;

      public NodeRenderFragment toolListField;

      public NodeRenderFragment ncFolderField;

      public NodeRenderFragment jobStatusField;

      public NodeRenderFragment expectedStartTimeField;

      public NodeRenderFragment expectedEndTimeField;

      public NodeRenderFragment quantityField;

      public NodeRenderFragment remarkField;

      public NodeRenderFragment detailInfo;

      public JobFormFields(AdaptiveForm<JobCuo, string> jobForm, NodeRenderFragment jobNameField, NodeRenderFragment toolCartField, NodeRenderFragment machineField, NodeRenderFragment toolListField, NodeRenderFragment ncFolderField, NodeRenderFragment jobStatusField, NodeRenderFragment expectedStartTimeField, NodeRenderFragment expectedEndTimeField, NodeRenderFragment quantityField, NodeRenderFragment remarkField, NodeRenderFragment detailInfo)
      {
        this.jobForm = jobForm;
        this.jobNameField = jobNameField;
        this.toolCartField = toolCartField;
        this.machineField = machineField;
        this.toolListField = toolListField;
        this.ncFolderField = ncFolderField;
        this.jobStatusField = jobStatusField;
        this.expectedStartTimeField = expectedStartTimeField;
        this.expectedEndTimeField = expectedEndTimeField;
        this.quantityField = quantityField;
        this.remarkField = remarkField;
        this.detailInfo = detailInfo;
      }
    }

    /// <summary>
    /// Writes an arbitrary value as a single content frame, which is how a plain string becomes a
    /// NodeRenderFragment.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentWriter
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentWriter(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// The component argument is ignored because text content needs no event receiver.
      /// </summary>
      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, Content);
        return index + 1;
      }
    }

    /// <summary>
    /// F# function that turns a job name into a constant adaptive fragment showing that text. A
    /// constant never signals a change, so the output only differs when the function is called
    /// again with a new name.
    /// </summary>
    [Serializable]
    internal sealed class JobNameBinder : FSharpFunc<string, IAdaptiveValue<NodeRenderFragment>>
    {
      [DebuggerNonUserCode]
      internal JobNameBinder()
      {
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(string jobName)
      {
        string jobName2 = jobName;
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new ContentWriter(jobName2).Invoke));
      }

      /// <summary>
      /// Shared singleton, since the function captures no state.
      /// </summary>
      internal static readonly JobNameBinder Instance = new JobNameBinder();
    }

    /// <summary>
    /// Bridges a Blazor mouse callback to the F# close function and ignores the event arguments.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(MouseEventArgs delegateArg0)
      {
        // Unit is passed as null, which is how F# represents the unit value at runtime.
        onClose.Invoke((Unit)null);
      }
    }

    /// <summary>
    /// Renders the dialog title text followed by a close icon button that invokes onClose.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseButtonRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment title;

      public CloseButtonRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      /// <summary>
      /// Inside a region the local sequence numbers restart at 0, so the div takes 0, its class 1
      /// and the title starts at 2. The button continues from whatever number the title returns. To
      /// the outer tree the whole region uses one slot, which is why sequence+1 is returned no
      /// matter how many frames the title wrote.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((IElementBuilder)DslElements_generated.div).Name);
        NodeRenderFragment nodeRenderFragment = title;
        IComponent c = comp;
        RenderTreeBuilder renderTreeBuilder = builder;
        // The class attribute is added before the title content because Blazor requires an
        // element's attributes to come before its children.
        builder.AddAttribute(1, "class", "dialog-title");
        int arg1 = nodeRenderFragment.Invoke(c, renderTreeBuilder, 2);
        builder.CloseElement();
        int arg2 = arg1;
        RenderTreeBuilder renderTreeBuilder2 = builder;
        int sequence3 = arg2;
        int num = sequence3 + 1;
        renderTreeBuilder2.OpenComponent<global::MudBlazor.MudIconButton>(sequence3);
        StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
        try
        {
          // Pins the button to the top-right corner of its positioned container and gives it the
          // palette background so it stays readable over the title. The string is "position:
          // absolute; top: 0px; right: 0px; background-color: var(--mud-palette-background); ".
          builder.AddAttribute(num, "style", stringBuilder.Append("position").Append(": ").Append("absolute")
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
          Internal.stringBuilderPool.Return(stringBuilder);
        }
        int num3 = num + 1;
        // The icon is passed as inline SVG path markup rather than a named icon constant.
        builder.AddAttribute(num3, "Icon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        int num4 = num3 + 1;
        // Using comp as the callback receiver lets Blazor treat the click as an event on that
        // component, so the component can re-render after onClose runs.
        builder.AddAttribute<MouseEventArgs>(num4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object)comp, new Action<MouseEventArgs>(new CloseHandler(onClose).Invoke)));
        builder.CloseComponent();
        builder.CloseRegion();
        return sequence + 1;
      }
    }

    /// <summary>
    /// Same adapter as FragmentInvoker; here it backs the TitleContent parameter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Emits the captured fragment as the TitleContent parameter of the component currently open in
    /// the builder, so it must run between that component's open and close calls.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentAttributeWrapper
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public FragmentAttributeWrapper(NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "TitleContent", (object)new RenderFragment(new FragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
        // Adds one attribute frame, so index+1 is returned.
        return index + 1;
      }
    }

    /// <summary>
    /// Wraps an attribute fragment so it can be invoked through the same component, builder and
    /// index shape as the other closures here.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttributeRenderer
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render2;

      public AttributeRenderer(AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        return render2.Invoke(comp, builder, index);
      }
    }

    /// <summary>
    /// Chooses what the panel shows for each loading state of the job detail.
    /// </summary>
    [Serializable]
    internal sealed class LoadingFormSelector : FSharpFunc<LoadingState<JobDetail>, IAdaptiveValue<NodeRenderFragment>>
    {
      public NodeRenderFragment formDetail;

      [DebuggerNonUserCode]
      internal LoadingFormSelector(NodeRenderFragment formDetail)
      {
        this.formDetail = formDetail;
      }

      public override IAdaptiveValue<NodeRenderFragment> Invoke(LoadingState<JobDetail> job)
      {
        LoadingState<JobDetail> job2 = job;
        switch (job2.Tag)
        {
          // Tags 1 and 3 show the linear loader and every other tag shows the form. Because the
          // result is a constant for that state, content only switches when the bound state itself
          // changes.
          case 1:
          case 3:
            return AValModule.constant<NodeRenderFragment>(Loader.linearLoader);
          default:
            return AValModule.constant<NodeRenderFragment>(formDetail);
        }
      }
    }

    /// <summary>
    /// Renders a scrolling column container whose content follows the job detail loading state.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class JobDetailPanelBuilder
    {
      /// <summary>
      /// The changeable value is what the panel reacts to; setting it re-runs the selector.
      /// </summary>
      public ChangeableValue<LoadingState<JobDetail>> jobDetail;

      public NodeRenderFragment formDetail;

      public JobDetailPanelBuilder(ChangeableValue<LoadingState<JobDetail>> jobDetail, NodeRenderFragment formDetail)
      {
        this.jobDetail = jobDetail;
        this.formDetail = formDetail;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int arg0;
        int sequence;
        builder.OpenElement(index, ((IElementBuilder)DslElements_generated.div).Name);
        int num = index + 1;
        StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
        try
        {
          // Caps the height at the viewport minus 200px, keeps at least 300px, and lays children
          // out as a stretched flex column. Vertical overflow first gets scroll with horizontal
          // overflow hidden, but the later "overflow: hidden" shorthand comes after them in the
          // same declaration list, so by CSS ordering it overrides both axes.
          builder.AddAttribute(num, "style", stringBuilder.Append("max-height").Append(": ").Append("calc(100vh - 200px)")
            .Append("; ")
            .Append("min-height")
            .Append(": ")
            .Append(300)
            .Append("px; ")
            .Append("padding")
            .Append(": ")
            .Append(5)
            .Append("px; ")
            .Append("overflow-y")
            .Append(": ")
            .Append("auto")
            .Append("; ")
            .Append("overflow-x")
            .Append(": ")
            .Append("hidden")
            .Append("; ")
            .Append("height")
            .Append(": ")
            .Append("100%")
            .Append("; ")
            .Append("display")
            .Append(": ")
            .Append("flex")
            .Append("; ")
            .Append("flex-direction")
            .Append(": ")
            .Append("column")
            .Append("; ")
            .Append("align-items")
            .Append(": ")
            .Append("stretch")
            .Append("; ")
            .Append("overflow")
            .Append(": ")
            .Append("hidden")
            .Append("; ")
            .ToString());
        }
        finally
        {
          Internal.stringBuilderPool.Return(stringBuilder);
        }
        int num2 = num + 1;
        // bind maps each loading state to a fragment via LoadingFormSelector, and the adaptive
        // view renders whichever fragment is current starting at num2. For index 10 the div is at
        // 10, the style at 11 and the adaptive content starts at 12; its returned sequence becomes
        // the result.
        arg0 = new AdaptiviewBuilder((FSharpOption<object>)null, FSharpOption<bool>.Some(true), (FSharpOption<bool>)null).Run(AValModule.bind<LoadingState<JobDetail>, NodeRenderFragment>(new LoadingFormSelector(formDetail), (IAdaptiveValue<LoadingState<JobDetail>>)jobDetail)).Invoke(comp, builder, num2);
        builder.CloseElement();
        sequence = arg0;
        return sequence;
      }
    }

    /// <summary>
    /// Same adapter as FragmentInvoker; here it backs the DialogContent parameter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FormFragmentRunner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpOption<IComponent> comp;

      public FormFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(RenderTreeBuilder tb)
      {
        int num = fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(comp, (IComponent)null), tb, 0);
      }
    }

    /// <summary>
    /// Writes the captured attribute fragment first, then the form fragment as DialogContent at the
    /// sequence it returns. The attributes must come first because Blazor rejects attributes added
    /// after child content.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttributeCombiner
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public AttrRenderFragment render;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public NodeRenderFragment fragment;

      public AttributeCombiner(AttrRenderFragment render, NodeRenderFragment fragment)
      {
        this.render = render;
        this.fragment = fragment;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int num = render.Invoke(comp, builder, index);
        builder.AddAttribute(num, "DialogContent", (object)new RenderFragment(new FormFragmentRunner(fragment, FSharpOption<IComponent>.Some(comp)).Invoke));
        // With render returning 7, DialogContent sits at 7 and 8 is returned.
        return num + 1;
      }
    }

    /// <summary>
    /// Attribute fragment that writes nothing and returns the index unchanged, serving as an empty
    /// starting point when fragments are combined.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughRender
    {
      internal static int Invoke(IComponent _arg2, RenderTreeBuilder _arg1, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class JobLocationFragmentFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      public int jobId;

      public int locationId;

      [DebuggerNonUserCode]
      internal JobLocationFragmentFactory(I18n i18n, int jobId, int locationId)
      {
        this.i18n = i18n;
        this.jobId = jobId;
        this.locationId = locationId;
      }
    }

    [Serializable]
    internal sealed partial class JobFormFragmentFactory : FSharpFunc<int, IAdaptiveValue<NodeRenderFragment>>
    {
      public I18n i18n;

      public AdaptiveForm<JobCuo, string> jobForm;

      public int jobId;

      [DebuggerNonUserCode]
      internal JobFormFragmentFactory(I18n i18n, AdaptiveForm<JobCuo, string> jobForm, int jobId)
      {
        this.i18n = i18n;
        this.jobForm = jobForm;
        this.jobId = jobId;
      }
    }
  }
}
