/*
 * Builds the NC folder toolbar. On each render the service tuple is unpacked into the API, the
 * hook, the dialog service and the tool, process and system components, and one isUploading flag
 * is made for the toolbar. The buttons are then listed in display order and joined by sequence
 * inside Toolbar.Wrapper. Every upload path follows the same steps: raise the flag in a
 * transaction, call the CNC API, lower the flag, then reload the folder's files through Hooks.aty.
 * The export and import buttons follow the selected files and appear only when exactly one file is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace LanriNor.Client.CNC.CNCArchiveManager;

// The bodies NCFolderToolbar's closures lost (written from the closures beside them): uploads
// (a file, a photo, a tool list's file), copy and paste of files, the selected file's export
// and import buttons, the state buttons, and the toolbar that holds them.
public static partial class NCFolderToolbar
{
  /// <summary>
  /// Sets or clears the flag inside a transaction so adaptive views see the change. The work is
  /// synchronous, and the returned task is already complete.
  /// </summary>
  static Task<Unit> uploading(ChangeableValue<bool> isUploading, bool value) =>
    Task.FromResult(TransactionModule.transact<Unit>(value ? (FSharpFunc<Unit, Unit>)new StartUploadingFlag(isUploading) : new StopUploadingFlag(isUploading)));

  /// <summary>A photo (or any bytes) into the folder as a file named by its title, then the files reload.</summary>
  internal static async Task<FSharpResult<Unit, string>> are(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, ChangeableValue<bool> isUploading, string fileName, byte[] content)
  {
    await uploading(isUploading, true);
    var result = await cncApi.UploadNCFile(ncFolder.NrValue, fileName, content);
    await uploading(isUploading, false);
    // The reload starts without being awaited, so the result is returned while the files may still
    // be loading.
    _ = Hooks.aty(hook, ncFolder.NrValue);
    // An API error becomes its Message text; success carries no value.
    return result.IsOk ? FSharpResult<Unit, string>.NewOk(null) : FSharpResult<Unit, string>.NewError(result.ErrorValue.Message);
  }

  internal sealed partial class InputFileUploadHandler
  {
    public override Task<FSharpResult<Unit, string>> Invoke(InputFileData file) =>
      are(ncFolder, cncApi, hook, isUploading, file.Name, file.Data);
  }

  internal sealed partial class UploadIndexHandler
  {
    /// <summary>
    /// Returns at once: the upload runs on its own task, and its outcome is not looked at.
    /// </summary>
    public override Unit Invoke(int toolListNr)
    {
      _ = upload(toolListNr);
      return null;
    }

    async Task upload(int toolListNr)
    {
      await uploading(isUploading, true);
      await cncApi.UploadNCFileToolList(ncFolder.NrValue, toolListNr);
      await uploading(isUploading, false);
      // Unlike the single-file upload, this path waits for the reload.
      await Hooks.aty(hook, ncFolder.NrValue);
    }
  }

  internal sealed partial class PasteFilesHandler
  {
    internal async Task Invoke(MouseEventArgs args)
    {
      // Loads the copied files by number in one OData query; copied numbers 4 and 9 give the
      // filter Nr in (4,9).
      var files = await cncApi.GetNCFiles<NCObjectFile>(FSharpOption<FSharpList<Fun.OData.Query.Query>>.Some(FSharpList<Fun.OData.Query.Query>.Cons(
        Fun.OData.Query.Query.NewFilter($"Nr in ({string.Join(",", copiedFiles)})"), FSharpList<Fun.OData.Query.Query>.Empty)), null, null);
      if (files.IsOk)
        foreach (NCObjectFile file in files.ResultValue.Value)
        {
          // Each file's content is fetched and uploaded into this folder under the same name. A
          // file whose content cannot be fetched is skipped.
          var content = await cncApi.GetNCFileContent(file.Nr);
          if (content.IsOk)
            await cncApi.UploadNCFileHtml(ncFolder.NrValue, file.FileName, content.ResultValue);
        }
      // The copied list is emptied even when loading the files failed, and then the folder
      // reloads.
      TransactionModule.transact(new SetSelectedFilesAction(FSharpList<int>.Empty, Hooks.CreateCopiedFiles(hook)));
      await Hooks.aty(hook, ncFolder.NrValue);
    }
  }

  internal sealed partial class AttrNodeFragmentPair
  {
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudButton>(index);
      int next = attrs.Invoke(comp, builder, index + 1);
      builder.AddAttribute(next, "ChildContent", new RenderFragment(new SingleFragmentRunner(content, comp).Invoke));
      builder.CloseComponent();
      return next + 1;
    }
  }

  /// <summary>The export button of the one selected file (none for no or several files).</summary>
  internal sealed partial class FileListAdaptiveMapper
  {
    /// <summary>
    /// files.Head is read only when the list has exactly one element.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<NCFolderObjectFile> files) =>
      AValModule.constant(files.Length == 1 ? BuildFileToolbarButton(ncFolder, hook, files.Head) : new NodeRenderFragment(PassThroughRenderOne.Invoke));
  }

  /// <summary>The import button of the one selected file (none for no or several files).</summary>
  internal sealed partial class FileListFragmentMapper
  {
    /// <summary>
    /// Passes the folder number and the single selected file's number, plus a callback that holds
    /// the folder and the hook.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<NCFolderObjectFile> files) =>
      AValModule.constant(files.Length == 1
        ? RunCNCInterface.Btn(ncFolder.NrValue, files.Head.NcobjectsFilesNr, false, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RefreshFolderOnCallback(ncFolder, hook)))
        : new NodeRenderFragment(PassThroughRenderTwo.Invoke));
  }

  /// <summary>
  /// Threads the index through the items: if the first item writes from 0 and returns 4, the second
  /// starts at 4.
  /// </summary>
  static NodeRenderFragment sequence(IEnumerable<NodeRenderFragment> items) => new NodeRenderFragment((comp, builder, index) =>
  {
    foreach (var item in items)
      index = item.Invoke(comp, builder, index);
    return index;
  });

  internal sealed partial class DIComponentRenderFn
  {
    public override Task<NodeRenderFragment> Invoke(Tuple<IShareStore, CNCApi, IComponentHook, ISystemComponent, IProcessComponent> services)
    {
      IShareStore store = services.Item1;
      CNCApi cncApi = services.Item2;
      IComponentHook hook = services.Item3;
      ISystemComponent coreComp = services.Item4;
      IProcessComponent processComp = services.Item5;
      IToolComponent toolComp = hook.ServiceProvider.GetRequiredService<IToolComponent>();
      IDialogService dialog = hook.ServiceProvider.GetRequiredService<IDialogService>();
      // A new flag is made per render call and shared by the three upload handlers below.
      var isUploading = new ChangeableValue<bool>(false);
      Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;

      // The copy fragment follows the selected files and is handed to the toolbar binding
      // renderer.
      var copy = DslAdaptive.adapt.Run(AValModule.bind(new SelectedFilesFragmentMapper(hook), Hooks.CreateSelectedFiles(hook)));
      // The list order is the order in which the toolbar shows the items.
      var items = new List<NodeRenderFragment>
      {
        InputFile.Upload($"ncfolder-upload-{ncFolder.NrValue}", new InputFileUploadHandler(ncFolder, cncApi, hook, isUploading),
          FSharpOption<string>.Some(i18n.tran("Common.Upload")), null, FSharpOption<Size>.Some(Size.Small), null, FSharpOption<Variant>.Some(Variant.Filled), null, null, null, null, null, null),
        Photo.TakerBtn(i18n.tran("Widgets.CNCArchive.TakePhoto"), new PhotoTakenHandler(ncFolder, cncApi, hook, isUploading), FSharpOption<Variant>.Some(Variant.Filled), FSharpOption<bool>.Some(true), null,
          FSharpOption<FSharpFunc<string, Tuple<bool, string>>>.Some(new DuplicateFileNameCheck(hook, i18n.tran("Widgets.CNCArchive.FileNameIsDuplicate"))), null),
        toolComp.ToolListSelectorDialogBtn(FSharpOption<FSharpFunc<int, Unit>>.Some(new UploadIndexHandler(ncFolder, cncApi, hook, isUploading)), FSharpOption<Variant>.Some(Variant.Filled), null, FSharpOption<Size>.Some(Size.Small), null, null, null),
        new NodeRenderFragment(new ToolbarBindingRenderer(ncFolder, cncApi, hook, dialog, copy).Invoke),
        DslAdaptive.adapt.Run(AValModule.bind(new FileListAdaptiveMapper(ncFolder, hook), Hooks.CreateSelectedFiles(hook))),
        DslAdaptive.adapt.Run(AValModule.bind(new FileListFragmentMapper(ncFolder, hook), Hooks.CreateSelectedFiles(hook))),
        new NodeRenderFragment(new OptionalButtonRegion(ncFolder, hook).Invoke),
        hideJobBtn != null && hideJobBtn.Value
          ? new NodeRenderFragment(PassThroughRenderThree.Invoke)
          : processComp.JobTableDialogBtn(FSharpOption<int>.Some(ncFolder.NrValue), null, FSharpOption<bool>.Some(true), null, null),
        new NodeRenderFragment(SpacerRenderer.Invoke),
        DslAdaptive.adapt.Run(AValModule.bind(FuncConvert.FromFunc<AdaptiveForm<NCFileFilter, string>, IAdaptiveValue<NodeRenderFragment>>(
          form => AValModule.bind(new ToolbarAdaptiveBuilder(coreComp), form.UseField(x => x.RCState))), Hooks.CreateFileFilterForm(hook))),
      };
      // All items go into the wrapper as one sequenced fragment.
      return Task.FromResult(Toolbar.Wrapper(new[] { sequence(items) }));
    }
  }
}
