namespace ToolDuploColumns
{
  using System;
  using Microsoft.FSharp.Core;
  
  internal static partial class AllocationFragments
  {
    [Serializable]
    internal sealed class GridRefreshBinder : FSharpFunc<string, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      public int mlocationId;

      public int jobId;

      public Fun.Blazor.IComponentHook hook;

      public LanriNor.Client.Components.ProcessApi processApi;

      public MudBlazor.IDialogService dialog;

      public Fun.Blazor.I18n.I18n i18n;

      public bool allowEdit;

      public FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations;

      public FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly;

      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef;

      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job;

      public FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> toolCartId;

      public FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc;

      public LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid;

      internal GridRefreshBinder(int mlocationId, int jobId, Fun.Blazor.IComponentHook hook, LanriNor.Client.Components.ProcessApi processApi, MudBlazor.IDialogService dialog, Fun.Blazor.I18n.I18n i18n, bool allowEdit, FSharp.Data.Adaptive.ChangeableValue<Fun.Result.LoadingState<Microsoft.FSharp.Collections.FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations, FSharp.Data.Adaptive.ChangeableValue<bool> showAffectedToolsOnly, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> gridRef, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job, FSharp.Data.Adaptive.IAdaptiveValue<FSharpOption<int>> toolCartId, FSharp.Data.Adaptive.ChangeableValue<FSharpOption<int>> transferTargetLoc, LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGrid)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.hook = hook;
        this.processApi = processApi;
        this.dialog = dialog;
        this.i18n = i18n;
        this.allowEdit = allowEdit;
        this.allocations = allocations;
        this.showAffectedToolsOnly = showAffectedToolsOnly;
        this.gridRef = gridRef;
        this.job = job;
        this.toolCartId = toolCartId;
        this.transferTargetLoc = transferTargetLoc;
        this.dataGrid = dataGrid;
      }

      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(string gridRefreshKey)
      {
        return
          FSharp.Data.Adaptive.AValModule.bind<FSharpOption<int>, Fun.Blazor.NodeRenderFragment>(
            new AllocationFragments.AllocationRowsBinder(
              this.mlocationId,
              this.jobId,
              this.hook,
              this.processApi,
              this.dialog,
              this.i18n,
              this.allowEdit,
              this.allocations,
              this.showAffectedToolsOnly,
              this.gridRef,
              this.job,
              this.toolCartId,
              this.transferTargetLoc,
              this.dataGrid,
              gridRefreshKey),
            this.toolCartId);
      }
    }

    internal sealed partial class AllocationRowsBinder : FSharpFunc<FSharpOption<int>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      public override FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(FSharpOption<int> toolCartId)
      {
        return
          FSharp.Data.Adaptive.AValModule.bind<FSharpOption<int>, Fun.Blazor.NodeRenderFragment>(
            new AllocationFragments.TransferTargetBinder(
              this.mlocationId,
              this.jobId,
              this.hook,
              this.processApi,
              this.dialog,
              this.i18n,
              this.allowEdit,
              this.allocations,
              this.showAffectedToolsOnly,
              this.gridRef,
              this.job,
              this.toolCartId0,
              this.transferTargetLoc,
              this.dataGrid,
              this.gridRefreshKey,
              toolCartId),
            this.transferTargetLoc);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseClickHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseClickHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs p1)
      {
        this.onClose.Invoke(null);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CloseActionFragment
    {
      public FSharpFunc<Unit, Unit> onClose;

      public CloseActionFragment(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        string s_3 = System.String.Concat("position", ": ", "absolute", "; ");
        string s_2 = System.String.Concat(System.String.Concat(s_3, "top", ": "), 0, "px; ");
        string s_1 = System.String.Concat(System.String.Concat(s_2, "right", ": "), 0, "px; ");
        string s_0 = System.String.Concat(System.String.Concat(s_1, "background-color", ": "), "var(--mud-palette-background)", "; ");
        builder.OpenComponent<MudBlazor.MudIconButton>(index);
        builder.AddAttribute(index + 1, "style", System.Convert.ToString(s_0));
        builder.AddAttribute(index + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        index = index + 3;
        builder.AddAttribute(index, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new AllocationFragments.CloseClickHandler(this.onClose).Invoke)));
        index = index + 1;
        builder.CloseComponent();

        return index;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class FragmentInvoker
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public FragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        int idx = this.fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleContentRenderer
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      public TitleContentRenderer(Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
        int attrIndex = index;
        string attrName = "TitleContent";
        FSharpOption<Microsoft.AspNetCore.Components.IComponent> someComp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        target.AddAttribute(attrIndex, attrName, new Microsoft.AspNetCore.Components.RenderFragment(new AllocationFragments.FragmentInvoker(this.fragment, someComp).Invoke));

        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttrFragmentFromItem
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public AttrFragmentFromItem(Fun.Blazor.AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ObjectContentRenderer
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public object Content;

      public ObjectContentRenderer(object content)
      {
        this.Content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogCloseHandler
    {
      public FSharpFunc<Unit, Unit> onClose;

      public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose)
      {
        this.onClose = onClose;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Web.MouseEventArgs p1)
      {
        this.onClose.Invoke(null);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogTitleRenderer
    {
      public FSharpFunc<Unit, Unit> onClose;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment title;

      public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, Fun.Blazor.NodeRenderFragment title)
      {
        this.onClose = onClose;
        this.title = title;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int sequence)
      {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, ((Fun.Blazor.IElementBuilder)Fun.Blazor.DslElements_generated.div).Name);

        Fun.Blazor.NodeRenderFragment titleFragment = this.title;
        Microsoft.AspNetCore.Components.IComponent titleComp = comp;
        Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder titleBuilder = builder;

        builder.AddAttribute(1, "class", "dialog-title");
        int idx = titleFragment.Invoke(titleComp, titleBuilder, 2);
        builder.CloseElement();
        int next = idx;
        builder.OpenComponent<MudBlazor.MudIconButton>(next);

        string s_3 = System.String.Concat("position", ": ", "absolute", "; ");
        string s_2 = System.String.Concat(System.String.Concat(s_3, "top", ": "), 0, "px; ");
        string s_1 = System.String.Concat(System.String.Concat(s_2, "right", ": "), 0, "px; ");
        string s_0 = System.String.Concat(System.String.Concat(s_1, "background-color", ": "), "var(--mud-palette-background)", "; ");
        builder.AddAttribute(next + 1, "style", System.Convert.ToString(s_0));
        builder.AddAttribute(next + 2, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
        next = next + 3;

        builder.AddAttribute(next, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(comp, new System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(new AllocationFragments.DialogCloseHandler(this.onClose).Invoke)));
        builder.CloseComponent();

        builder.CloseRegion();

        return sequence + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TitleFragmentInvoker
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp;

      public TitleFragmentInvoker(Fun.Blazor.NodeRenderFragment fragment, FSharpOption<Microsoft.AspNetCore.Components.IComponent> comp)
      {
        this.fragment = fragment;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        int idx = this.fragment.Invoke(FSharpOption<Microsoft.AspNetCore.Components.IComponent>.get_IsSome(this.comp) ? this.comp.Value : null, tb, 0);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogTitleContentRenderer
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment fragment;

      public DialogTitleContentRenderer(Fun.Blazor.NodeRenderFragment fragment)
      {
        this.fragment = fragment;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder target = builder;
        int attrIndex = index;
        string attrName = "TitleContent";
        FSharpOption<Microsoft.AspNetCore.Components.IComponent> someComp = FSharpOption<Microsoft.AspNetCore.Components.IComponent>.Some(comp);
        target.AddAttribute(attrIndex, attrName, new Microsoft.AspNetCore.Components.RenderFragment(new AllocationFragments.TitleFragmentInvoker(this.fragment, someComp).Invoke));

        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AlertRenderForwarder
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment render2;

      public AlertRenderForwarder(Fun.Blazor.AttrRenderFragment render2)
      {
        this.render2 = render2;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        return this.render2.Invoke(comp, builder, index);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityRenderer
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", MudBlazor.Severity.Error);
        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class MessageContentRenderer
    {
      public string msg;

      public MessageContentRenderer(string msg)
      {
        this.msg = msg;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.msg);
        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ChildContentInvoker
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment content;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;

      public ChildContentInvoker(Fun.Blazor.NodeRenderFragment content, Microsoft.AspNetCore.Components.IComponent comp)
      {
        this.content = content;
        this.comp = comp;
      }

      internal void Invoke(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder tb)
      {
        int idx = this.content.Invoke(this.comp, tb, 0);
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AlertRenderer
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.AttrRenderFragment attrs;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment content;

      public AlertRenderer(Fun.Blazor.AttrRenderFragment attrs, Fun.Blazor.NodeRenderFragment content)
      {
        this.attrs = attrs;
        this.content = content;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudBlazor.MudAlert>(index);
        int idx = this.attrs.Invoke(comp, builder, index + 1);
        builder.AddAttribute(idx, "ChildContent", new Microsoft.AspNetCore.Components.RenderFragment(new AllocationFragments.ChildContentInvoker(this.content, comp).Invoke));
        builder.CloseComponent();
        return idx + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class PassThroughRenderer
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable]
    internal sealed partial class EmptyKeyBinder : FSharpFunc<FSharpOption<string>, FSharp.Data.Adaptive.IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
      internal static readonly AllocationFragments.EmptyKeyBinder Instance = new AllocationFragments.EmptyKeyBinder();

      internal EmptyKeyBinder()
      {
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class EmptyRenderer
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int i)
      {
        return i;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SeverityComponentRenderer
    {
      internal static int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Severity", MudBlazor.Severity.Error);
        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class TextContentRenderer
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Text;

      public TextContentRenderer(string text)
      {
        this.Text = text;
      }

      internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Text);
        return index + 1;
      }
    }

    [Serializable, CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ContentFragmentBinder
    {
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Fun.Blazor.NodeRenderFragment content;

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.AspNetCore.Components.IComponent comp;
    }
  }
}
