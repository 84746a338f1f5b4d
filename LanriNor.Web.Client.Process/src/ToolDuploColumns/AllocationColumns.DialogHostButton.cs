/*
 * Builds a dialog that lists allocations in a data grid, and an icon button that opens that
 * dialog. On the button side, IconButtonHostFragment mounts a DIComponent that resolves the
 * component hook and hands it to IconButtonRenderer. That renderer's click action,
 * OpenDialogAction, shows a MudBlazor dialog whose content DialogPropsRenderer produces through
 * ToolOffloader.Dialog. On the dialog side, DialogHostFragment mounts a DIComponent that resolves
 * four services for DialogBodyRenderer. DialogBodyRenderer creates the dialog's adaptive state,
 * registers its loading task and composes the shell, body and grid fragments around that shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using static Fun.Blazor.DslAdaptive;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;

namespace ToolDuploColumns
{
  internal static partial class AllocationColumns
  {
    internal sealed partial class DialogBodyRenderer : FSharpFunc<Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService>, Task<NodeRenderFragment>>
    {
      /// <summary>
      /// Runs once the DI component has resolved the hook, share store, process API and dialog
      /// service, in that tuple order. Every changeable value made here lives only as long as this
      /// call's component instance, and the renderers built below share it by reference.
      /// </summary>
      public override System.Threading.Tasks.Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService> services)
      {
        IComponentHook hook = services.Item1;
        IShareStore shareStore = services.Item2;
        ProcessApi processApi = services.Item3;
        IDialogService dialogService = services.Item4;

        Fun.Blazor.I18n.I18n i18n = LanriNor.Client.Share.ShareStore.GetI18n(shareStore).Value;
        // An absent allowEdit counts as true, so editing is allowed unless a caller passes
        // Some(false) explicitly.
        bool editAllowed = FSharpOption<bool>.get_IsNone(this.allowEdit) ? true : this.allowEdit.Value;

        // Holding either of the two listed rights sets this flag. It is kept apart from
        // editAllowed, and both go to the markup renderer.
        bool hasEditRights = LanriNor.Client.Components.Stores.HasRights(shareStore, new LanriNor.Share.SystemRight[]
        {
          LanriNor.Share.SystemRight.ToolProcessEdit, 
          LanriNor.Share.SystemRight.AdministratorRead
        });

        // Starts as NotStartYet so the UI can tell that loading has not begun; the initialization
        // task registered below is handed this cell.
        ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>> allocations = new ChangeableValue<Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>>(Fun.Result.LoadingState<FSharpList<LanriNor.Client.Process.MachiningToolLean.Allocation>>.NotStartYet);

        ChangeableValue<bool> affectedToolsOnly = new ChangeableValue<bool>(true);

        // The null here and in the cells below is F# None, so each of them starts empty.
        ChangeableValue<FSharpOption<string>> transferTarget = new ChangeableValue<FSharpOption<string>>(null);

        ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>> dataGrid = new ChangeableValue<FSharpOption<MudBlazor.MudDataGrid<LanriNor.Client.Process.MachiningToolLean.Allocation>>>(null);

        ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>> job = new ChangeableValue<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>>(null);

        // Derived from job instead of being stored, so it changes whenever job is replaced and
        // stays None while job is None. The mapping itself lives in JobIdSelector.
        IAdaptiveValue<FSharpOption<int>> validJobId = AValModule.map<FSharpOption<LanriNor.Client.Process.MachiningToolLean.Job>, FSharpOption<int>>
        (
          JobIdSelector.Instance,
          job
        );

        ChangeableValue<FSharpOption<int>> toolCartId = new ChangeableValue<FSharpOption<int>>(null);

        // Builds the grid context under the key "tool-offloader". GridAccessor gives the context
        // access to the dataGrid cell, which holds the MudDataGrid reference once the grid exists.
        // Slots passed as default are F# None and leave those settings to the context's own
        // handling.
        LanriNor.Client.Components.DataGridExtensions.DataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object> dataGridContext = LanriNor.Client.Components.DataGridExtensions.CreateDataGridContext<LanriNor.Client.Process.MachiningToolLean.Allocation, object>
        (
          hook,
          "tool-offloader",
          new GridAccessor(dataGrid),
          FSharpOption<bool>.Some(true),
          default(FSharpOption<ChangeableValue<object>>),
          default(FSharpOption<FSharpFunc<Unit, Unit>>),
          default(FSharpOption<IEnumerable<string>>),
          FSharpOption<int>.Some(50),
          FSharpOption<bool>.Some(false),
          default(FSharpOption<bool>),
          FSharpOption<bool>.Some(false),
          FSharpOption<bool>.Some(true),
          FSharpOption<bool>.Some(true),
          default(FSharpOption<FSharpFunc<Unit, Unit>>),
          default(FSharpOption<FSharpFunc<LanriNor.Client.Share.Table.DataGridState<object>, LanriNor.Client.Share.Table.DataGridState<object>>>),
          default(FSharpOption<bool>)
        );

        // Registered with the hook rather than run here, so the loading work happens during
        // component initialization. It gets the ids and the same cells that the renderers below
        // read: allocations, job, validJobId and toolCartId.
        hook.AddInitializedTask(new InitializationTask(mlocationId, jobId, hook, processApi, dialogService, allocations, job, validJobId, toolCartId));

        // The markup renderer receives both the edit flag and the rights flag, plus the
        // affectedToolsOnly cell, so the filter toggle and the grid share one value.
        NodeRenderFragment dialogContent = new NodeRenderFragment(new DialogMarkupRenderer(mlocationId, jobId, this.onClose, this.onFinished, hook, processApi, dialogService, i18n, editAllowed, hasEditRights, allocations, affectedToolsOnly, job, validJobId, toolCartId).Invoke);
        // Binding on gridRefreshKey means any new key value makes GridRefreshBinder produce a
        // fresh grid fragment, while the surrounding dialog content is left as it is. The binder
        // gets the dataGrid cell and the context so the rebuilt grid is wired to the same state.
        NodeRenderFragment gridContent = adapt.Run(
          AValModule.bind<string, NodeRenderFragment>(
            new GridRefreshBinder(mlocationId, jobId, hook, processApi, dialogService, i18n, editAllowed, allocations, affectedToolsOnly, dataGrid, job, validJobId, toolCartId, dataGridContext),
            dataGridContext.gridRefreshKey
          )
        );

        // The task is already complete; the shell wraps the content and grid fragments and also
        // reads transferTarget, validJobId and toolCartId, which are not passed to the content
        // renderer.
        return Task.FromResult<NodeRenderFragment>(new NodeRenderFragment(new DialogShellRenderer(onClose, this.dialogTitle, i18n, transferTarget, validJobId, toolCartId, dialogContent, gridContent).Invoke));
      }
    }

    /// <summary>
    /// Renders the dialog body as a keyed DIComponent so that the services DialogBodyRenderer needs
    /// are resolved before it runs.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class DialogHostFragment
    {
      public int mlocationId;
      public int jobId;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<bool> allowEdit;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public FSharpOption<string> dialogTitle;
      /// <summary>
      /// Used as the Blazor element key. When the key changes, the old component is discarded along
      /// with all state DialogBodyRenderer created; when it stays equal, the instance is reused.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<string, int, int> Key;

      public DialogHostFragment(int mlocationId, int jobId, FSharpFunc<Unit, Unit> onClose, FSharpOption<bool> allowEdit, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, Tuple<string, int, int> key)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onClose = onClose;
        this.allowEdit = allowEdit;
        this.onFinished = onFinished;
        this.dialogTitle = dialogTitle;
        this.Key = key;
      }

      /// <summary>
      /// Uses three sequence numbers, index for the component and index + 1 and index + 2 for its
      /// attributes, so the caller continues at index + 3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // The generic argument fixes which services are resolved and their order in the tuple
        // DialogBodyRenderer unpacks.
        builder.OpenComponent < DIComponent < Tuple<IComponentHook, IShareStore, ProcessApi, IDialogService> > > (index);
        builder.SetKey(Key);
        builder.AddAttribute(index + 1, "RenderFn", new DialogBodyRenderer(mlocationId, jobId, onClose, allowEdit, onFinished, dialogTitle));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
      }
    }

    /// <summary>
    /// Turns the props given to a shown dialog into its content, forwarding the dialog's own close
    /// callback as onClose.
    /// </summary>
    [Serializable]
    internal sealed class DialogPropsRenderer : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public int mlocationId;
      public int jobId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public FSharpOption<string> dialogTitle;
      public FSharpOption<bool> allowEdit;

      [DebuggerNonUserCode]
      internal DialogPropsRenderer(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<bool> allowEdit)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onFinished = onFinished;
        this.dialogTitle = dialogTitle;
        this.allowEdit = allowEdit;
      }

      public override NodeRenderFragment Invoke(LanriNor.Client.Share.Dialogs.FunDialogProps ctx)
      {
        // allowEdit is normalized here, so the dialog always receives Some: an absent value
        // becomes Some(true).
        return LanriNor.Client.Process.ToolOffloader.Dialog(this.mlocationId, this.jobId, ctx.Close, FSharpOption<bool>.Some(
          FSharpOption<bool>.get_IsNone(this.allowEdit) ? true : this.allowEdit.Value
        ), this.onFinished, this.dialogTitle);
      }
    }

    /// <summary>
    /// Click handler that opens the dialog with the ids and options captured when the button was
    /// rendered.
    /// </summary>
    [Serializable]
    internal sealed class OpenDialogAction : FSharpFunc<Unit, Unit>
    {
      public int mlocationId;
      public int jobId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public FSharpOption<string> dialogTitle;
      public FSharpOption<bool> allowEdit;
      public IComponentHook hook;

      [DebuggerNonUserCode]
      internal OpenDialogAction(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<bool> allowEdit, IComponentHook hook)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onFinished = onFinished;
        this.dialogTitle = dialogTitle;
        this.allowEdit = allowEdit;
        this.hook = hook;
      }

      /// <summary>
      /// The hook is captured from the rendering DIComponent, so the dialog is shown through that
      /// component's context.
      /// </summary>
      public override Unit Invoke(Unit _arg7)
      {
        IComponentHook hook = this.hook;

        // An extra-small maximum width combined with FullWidth makes the dialog fill that narrow
        // width.
        DialogOptions dialogOptions = new DialogOptions();
        dialogOptions.MaxWidth = MaxWidth.ExtraSmall;
        dialogOptions.FullWidth = true;

        LanriNor.Client.Share.Dialogs.ShowDialog
        (
          hook,
          dialogOptions,
          new DialogPropsRenderer(this.mlocationId, this.jobId, this.onFinished, this.dialogTitle, this.allowEdit)
        );

        // null is the F# unit value this function type must return.
        return null;
      }
    }

    /// <summary>
    /// Writes one content value into the render tree; DialogPropsRenderer does not use it,
    /// IconButtonRenderer uses it for the label.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ContentFragment4
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public object Content;

      public ContentFragment4(object content)
      {
        this.Content = content;
      }

      /// <summary>
      /// Uses a single sequence number, so the next free one is index + 1.
      /// </summary>
      internal int Invoke(IComponent _arg7, RenderTreeBuilder builder, int index)
      {
        builder.AddContent(index, this.Content);
        return index + 1;
      }
    }

    [Serializable]
    internal sealed class IconButtonRenderer : FSharpFunc<IComponentHook, Task<NodeRenderFragment>>
    {
      public int mlocationId;
      public int jobId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public FSharpOption<string> dialogTitle;
      public FSharpOption<string> label;
      public FSharpOption<MudBlazor.Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;
      public FSharpOption<bool> allowEdit;
      public FSharpOption<bool> disableElevation;
      public FSharpOption<bool> disabled;

      [DebuggerNonUserCode]
      internal IconButtonRenderer(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<string> label, FSharpOption<MudBlazor.Variant> variant, FSharpOption<MudBlazor.Color> color, FSharpOption<string> icon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<bool> disableElevation, FSharpOption<bool> disabled)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onFinished = onFinished;
        this.dialogTitle = dialogTitle;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.size = size;
        this.vertical = vertical;
        this.allowEdit = allowEdit;
        this.disableElevation = disableElevation;
        this.disabled = disabled;
      }

      /// <summary>
      /// Builds a new click action for each render, carrying the current hook and every captured
      /// option into the dialog.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(IComponentHook hook)
      {
        OpenDialogAction onClick = new OpenDialogAction(this.mlocationId, this.jobId, this.onFinished, this.dialogTitle, this.allowEdit, hook);
        // Stays None when no label is given, so IconButton.Build receives no label fragment rather
        // than an empty one.
        FSharpOption<NodeRenderFragment> label = null;

        if (FSharpOption<string>.get_IsSome(this.label))
        {
          label = FSharpOption<NodeRenderFragment>.Some(new NodeRenderFragment(new ContentFragment4(this.label.Value).Invoke));
        }

        // A None icon (null) is replaced with GetIconSvgPath(null), and an absent disableElevation
        // becomes Some(false). The three trailing options are passed as None.
        return Task.FromResult(LanriNor.Client.Share.BasicControls.IconButton.Build(onClick, label, this.variant, this.color, this.icon == null ? GetIconSvgPath(null) : this.icon, this.size, this.vertical, this.disabled, FSharpOption<bool>.Some(
          FSharpOption<bool>.get_IsNone(this.disableElevation) ? false : this.disableElevation.Value
        ), (FSharpOption<bool>)null, (FSharpOption<bool>)null, (FSharpOption<bool>)null));
      }
    }

    /// <summary>
    /// Mounts the icon button inside a keyed DIComponent that resolves only the component hook for
    /// IconButtonRenderer.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class IconButtonHostFragment
    {
      public int mlocationId;
      public int jobId;
      public FSharpOption<FSharpFunc<Unit, Unit>> onFinished;
      public FSharpOption<string> dialogTitle;
      public FSharpOption<string> label;
      public FSharpOption<MudBlazor.Variant> variant;
      public FSharpOption<MudBlazor.Color> color;
      public FSharpOption<string> icon;
      public FSharpOption<MudBlazor.Size> size;
      public FSharpOption<bool> vertical;
      public FSharpOption<bool> allowEdit;
      public FSharpOption<bool> disableElevation;
      public FSharpOption<bool> disabled;
      /// <summary>
      /// The element key is an int paired with an optional flag. A different key makes Blazor
      /// rebuild the button component instead of reusing it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<int, FSharpOption<bool>> Key;

      public IconButtonHostFragment(int mlocationId, int jobId, FSharpOption<FSharpFunc<Unit, Unit>> onFinished, FSharpOption<string> dialogTitle, FSharpOption<string> label, FSharpOption<MudBlazor.Variant> variant, FSharpOption<MudBlazor.Color> color, FSharpOption<string> icon, FSharpOption<MudBlazor.Size> size, FSharpOption<bool> vertical, FSharpOption<bool> allowEdit, FSharpOption<bool> disableElevation, FSharpOption<bool> disabled, Tuple<int, FSharpOption<bool>> key)
      {
        this.mlocationId = mlocationId;
        this.jobId = jobId;
        this.onFinished = onFinished;
        this.dialogTitle = dialogTitle;
        this.label = label;
        this.variant = variant;
        this.color = color;
        this.icon = icon;
        this.size = size;
        this.vertical = vertical;
        this.allowEdit = allowEdit;
        this.disableElevation = disableElevation;
        this.disabled = disabled;
        this.Key = key;
      }

      /// <summary>
      /// Like the dialog host, this takes sequence numbers index to index + 2 and returns index + 3
      /// for the caller's next element.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent < DIComponent < IComponentHook > > (index);
        builder.SetKey(Key);
        builder.AddAttribute(index + 1, "RenderFn", new IconButtonRenderer(mlocationId, jobId, onFinished, dialogTitle, label, variant, color, icon, size, vertical, allowEdit, disableElevation, disabled));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
      }
    }
  }
}
