/*
 * Renders the toolbar for an NC folder as Fun.Blazor node and attribute fragments. The toolbar
 * holds copy and paste icon buttons driven by the selected and copied file ids, a row of four
 * RC-state toggle buttons, upload and photo handlers that share an isUploading flag, and callbacks
 * that reload folder data through Hooks. Most types here are small function objects. Each captures
 * the folder, the component hook, the API client or a dialog service, and the render tree or an
 * FSharp.Data.Adaptive map or bind invokes it later. Every render fragment takes a component, a
 * builder and a sequence index, writes frames, and returns the next free index so fragments can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.Utils;
using Fun.Result;
using MudBlazor;
using LanriNor.Share;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace LanriNor.Client.CNC.CNCArchiveManager;

[AutoOpen]
public static partial class NCFolderToolbar
{
  /// <summary>
  /// Passes the folder number and this file's id to RunCNCInterface.Btn, with true and a
  /// RefreshFolderOnRender callback. When invoked, the callback reloads the folder and then runs
  /// Hooks.aty for it.
  /// </summary>
  internal static NodeRenderFragment BuildFileToolbarButton(NCFolderDetail ncFolder, IComponentHook hook, NCFolderObjectFile file)
  {
    return RunCNCInterface.Btn(ncFolder.NrValue, file.NcobjectsFilesNr, true, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RefreshFolderOnRender(ncFolder, hook)));
  }

  /// <summary>
  /// Returns false only when the list is non-empty and its head's changeToState is Some 3 or Some
  /// 4. Only the head is looked at, so an empty list, a head with None, or any other state gives
  /// true. For example, a head with Some 3 gives false, while [Some 1; Some 3] gives true because
  /// the later entry is ignored.
  /// </summary>
  internal static bool HasNoPendingReversion(FSharpList<FileReversion> revisions)
  {
    // An F# list is empty exactly when TailOrNull is null, so this guards the HeadOrDefault read
    // below.
    if (revisions.TailOrNull != null)
    {
      FileReversion head = revisions.HeadOrDefault;
      // Structural option equality: None never equals Some 3, so a revision with no target state
      // falls through to true.
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<short>>(head.changeToState, FSharpOption<short>.Some((short) 3)))
        return false;
      if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<FSharpOption<short>>(head.changeToState, FSharpOption<short>.Some((short) 4)))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Walks the F# list from the head and returns true on the first element equal to stateId. It
  /// returns false once the empty tail is reached, including for an empty list. For example,
  /// stateId 2 in [1;2;4] returns true on the second step.
  /// </summary>
  internal static bool ContainsState<T>(short stateId, T element, FSharpList<short> states)
  {
    while (states.TailOrNull != null)
    {
      if (stateId == states.HeadOrDefault)
        return true;
      states = states.TailOrNull;
    }
    return false;
  }

  /// <summary>
  /// Builds one RC-state toggle. Whether stateId is currently in rcState decides the style. The
  /// attributes (style, size, click toggle) come from StateButtonRenderer, the text content comes
  /// from Rcstate.getBriefName, and AttrNodeFragmentPair joins the two into a single node fragment.
  /// </summary>
  internal static NodeRenderFragment BuildStateButton(ISystemComponent coreComp, FSharpFunc<FSharpList<short>, Unit> setRCState, FSharpList<short> rcState, short stateId)
  {
    // Computed once per build. The click handler captures this same rcState, so the button and its
    // toggle both reflect the list as of this render.
    bool isSelected = ContainsState<short>(stateId, stateId, rcState);
    AttrRenderFragment attrs = new AttrRenderFragment(new StateButtonRenderer(coreComp, setRCState, rcState, stateId, isSelected).Invoke);
    string briefName = Rcstate.getBriefName.Invoke(stateId);
    NodeRenderFragment content = new NodeRenderFragment(new TextContentRenderer(briefName).Invoke);
    return new NodeRenderFragment(new AttrNodeFragmentPair(attrs, content).Invoke);
  }

  [Serializable]
  public class FolderToolbarRenderer
  {
    /// <summary>
    /// The key becomes "ncfolder-toolbar-" followed by NrValue; folder 42 gives
    /// "ncfolder-toolbar-42". Because KeyedDIComponentRenderer passes it to SetKey, Blazor treats a
    /// toolbar for another folder number as a new component instance rather than reusing the old
    /// one.
    /// </summary>
    public static NodeRenderFragment Create(NCFolderDetail ncFolder, [OptionalArgument] FSharpOption<bool> hideJobBtn)
    {
      string key = PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, int>("ncfolder-toolbar-%P()", new object[] { ncFolder.NrValue }, null));
      return new NodeRenderFragment(new KeyedDIComponentRenderer(ncFolder, hideJobBtn, key).Invoke);
    }
  }

  [Serializable]
  internal sealed class FileNameMatcher : FSharpFunc<NCFolderObjectFile, bool>
  {
    /// <summary>
    /// Name without extension to look for, as captured from the caller.
    /// </summary>
    public string fileName;

    [DebuggerNonUserCode]
    internal FileNameMatcher(string fileName)
    {
      this.fileName = fileName;
    }

    /// <summary>
    /// Strips the extension from the stored file name and compares case-insensitively. A stored
    /// "Part01.nc" matches the name "part01", and a stored name that is null or has no extension is
    /// compared as it is.
    /// </summary>
    public override bool Invoke(NCFolderObjectFile x)
    {
      return Path.GetFileNameWithoutExtension(x.NcobjectsFilesNrNavigation.FileName).Equals(this.fileName, StringComparison.OrdinalIgnoreCase);
    }
  }

  /// <summary>
  /// Validator for a new file name: it returns a tuple whose first item tells whether the name is
  /// free in the selected folder, and whose second item is the message to use.
  /// </summary>
  [Serializable]
  internal sealed class DuplicateFileNameCheck : FSharpFunc<string, Tuple<bool, string>>
  {
    public IComponentHook hook;

    public string fileNameIsDuplicateMsg;

    [DebuggerNonUserCode]
    internal DuplicateFileNameCheck(IComponentHook hook, string fileNameIsDuplicateMsg)
    {
      this.hook = hook;
      this.fileNameIsDuplicateMsg = fileNameIsDuplicateMsg;
    }

    public override Tuple<bool, string> Invoke(string fileName)
    {
      // Reads the current value of the selected folder's file list from the hook at validation
      // time, so it checks against whatever was last loaded.
      LoadingState<FSharpList<NCFolderObjectFile>> state = Hooks.CreateSelectedFolderFiles(this.hook).Value;
      FSharpList<NCFolderObjectFile> files;
      // The Loaded and Reloading states both carry a list, and reloading still checks against the
      // previous list. Any other state yields an empty list, so every name passes while nothing is
      // loaded.
      if (state.IsLoaded)
        files = ((LoadingState<FSharpList<NCFolderObjectFile>>.Loaded) state).Item;
      else if (state.IsReloading)
        files = ((LoadingState<FSharpList<NCFolderObjectFile>>.Reloading) state).Item;
      else
        files = FSharpList<NCFolderObjectFile>.Empty;
      bool exists = SeqModule.Exists<NCFolderObjectFile>(new FileNameMatcher(fileName), files);
      // The first item is true when no existing file matches. The duplicate message is returned in
      // both cases.
      return new Tuple<bool, string>(!exists, this.fileNameIsDuplicateMsg);
    }
  }

  [Serializable]
  internal sealed class StartUploading : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Shared upload-in-progress flag; the start and stop handlers and the upload handlers all
    /// write to it.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal StartUploading(ChangeableValue<bool> isUploading)
    {
      this.isUploading = isUploading;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Returning null is how the F# unit value is represented in C#.
      this.isUploading.Value = true;
      return null;
    }
  }

  [Serializable]
  internal sealed class StopUploading : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Same shared flag as in StartUploading; this handler only clears it.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal StopUploading(ChangeableValue<bool> isUploading)
    {
      this.isUploading = isUploading;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      this.isUploading.Value = false;
      return null;
    }
  }

  [Serializable]
  internal static class PassThroughRenderZero
  {
    /// <summary>
    /// Empty fragment: it writes no frames and hands the index back unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal sealed class RefreshFolderOnInit : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Folder whose number is passed to both refresh calls.
    /// </summary>
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal RefreshFolderOnInit(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Starts the folder reload and then Hooks.aty for the same folder number. Neither task is
      // awaited, so the callback returns before either finishes, and the second call is issued
      // without waiting for the first.
      Task<Unit> refresh = Hooks.ReloadNCFolder(this.hook, this.ncFolder.NrValue);
      refresh = Hooks.aty(this.hook, this.ncFolder.NrValue);
      return null;
    }
  }

  [Serializable]
  internal sealed partial class FileListAdaptiveMapper : FSharpFunc<FSharpList<NCFolderObjectFile>, IAdaptiveValue<NodeRenderFragment>>
  {
    /// <summary>
    /// Folder and hook captured for mapping a file list into an adaptive fragment.
    /// </summary>
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal FileListAdaptiveMapper(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }
  }

  [Serializable]
  internal sealed class RefreshFolderOnRender : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Folder captured for the refresh passed to RunCNCInterface.Btn in BuildFileToolbarButton.
    /// </summary>
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal RefreshFolderOnRender(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Like RefreshFolderOnInit, it fires ReloadNCFolder and then aty for the folder without
      // awaiting either.
      Task<Unit> refresh = Hooks.ReloadNCFolder(this.hook, this.ncFolder.NrValue);
      refresh = Hooks.aty(this.hook, this.ncFolder.NrValue);
      return null;
    }
  }

  [Serializable]
  internal static class ButtonVariantSizeAttributes
  {
    /// <summary>
    /// Adds Variant Filled and Size Small on two consecutive sequence numbers, so a start index of
    /// 5 uses 5 and 6 and returns 7.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Variant", (object) Variant.Filled);
      int index1 = index + 1;
      builder.AddAttribute(index1, "Size", (object) Size.Small);
      return index1 + 1;
    }
  }

  [Serializable]
  internal sealed class PhotoTakenHandler : FSharpFunc<PhotoTakenResult, Unit>
  {
    public NCFolderDetail ncFolder;

    /// <summary>
    /// API client passed through to the photo upload call.
    /// </summary>
    public CNCApi cncApi;

    public IComponentHook hook;

    /// <summary>
    /// Upload flag handed to NCFolderToolbar.are together with the photo.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal PhotoTakenHandler(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, ChangeableValue<bool> isUploading)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.isUploading = isUploading;
    }

    public override Unit Invoke(PhotoTakenResult result)
    {
      // Forwards the captured folder, client, hook and flag along with the photo's title and data
      // to NCFolderToolbar.are. The returned value is discarded, so the handler does not wait for
      // that call.
      _ = NCFolderToolbar.are(this.ncFolder, this.cncApi, this.hook, this.isUploading, result.Title, result.Photo);
      return null;
    }
  }

  [Serializable]
  internal sealed partial class InputFileUploadHandler : FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>>
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    /// <summary>
    /// Shared upload flag for file-input uploads, the same kind of value the start and stop
    /// handlers toggle.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal InputFileUploadHandler(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, ChangeableValue<bool> isUploading)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.isUploading = isUploading;
    }
  }

  [Serializable]
  internal static class MarginStyleRenderer
  {
    /// <summary>
    /// Writes a style attribute of "margin: 0px; " built in a pooled StringBuilder. The string is
    /// produced before the finally block returns the builder, and the finally block gives the
    /// builder back to the pool even if AddAttribute throws.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try
      {
        builder.AddAttribute(index, "style", ((object) stringBuilder.Append("margin").Append(": ").Append(0).Append("px; ")).ToString());
      }
      finally
      {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class StartUploadingFlag : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Flag set by this handler; it has the same effect as StartUploading.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal StartUploadingFlag(ChangeableValue<bool> isUploading)
    {
      this.isUploading = isUploading;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      this.isUploading.Value = true;
      return null;
    }
  }

  [Serializable]
  internal sealed class StopUploadingFlag : FSharpFunc<Unit, Unit>
  {
    /// <summary>
    /// Flag cleared by this handler; it has the same effect as StopUploading.
    /// </summary>
    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal StopUploadingFlag(ChangeableValue<bool> isUploading)
    {
      this.isUploading = isUploading;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      this.isUploading.Value = false;
      return null;
    }
  }

  [Serializable]
  internal sealed partial class UploadIndexHandler : FSharpFunc<int, Unit>
  {
    /// <summary>
    /// Folder, client, hook and upload flag captured for an upload selected by integer index.
    /// </summary>
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public ChangeableValue<bool> isUploading;

    [DebuggerNonUserCode]
    internal UploadIndexHandler(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, ChangeableValue<bool> isUploading)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.isUploading = isUploading;
    }
  }

  /// <summary>
  /// Bundles the folder, API client, hook, i18n, tool component, upload flag and a prepared
  /// fragment so they can be captured together by later render steps.
  /// </summary>
  [Serializable]
  internal sealed class ToolbarClosureState
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public Fun.Blazor.I18n.I18n i18n;

    public IToolComponent toolComp;

    public ChangeableValue<bool> isUploading;

    public NodeRenderFragment render1;

    public ToolbarClosureState(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, Fun.Blazor.I18n.I18n i18n, IToolComponent toolComp, ChangeableValue<bool> isUploading, NodeRenderFragment render1)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.i18n = i18n;
      this.toolComp = toolComp;
      this.isUploading = isUploading;
      this.render1 = render1;
    }
  }

  [Serializable]
  internal sealed class InitialRenderInvoker
  {
    public NodeRenderFragment fragment;

    public IComponent comp;

    public InitialRenderInvoker(NodeRenderFragment fragment, IComponent comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    /// <summary>
    /// Adapts a node fragment to a plain builder callback: it starts at sequence 0 and drops the
    /// final index, since nothing follows it in that callback.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      int x = this.fragment.Invoke(this.comp, tb, 0);
    }
  }

  [Serializable]
  internal sealed class IconAttrNodeFragments
  {
    /// <summary>
    /// Attribute fragment paired with the content fragment below.
    /// </summary>
    public AttrRenderFragment attrs;

    public NodeRenderFragment content;

    public IconAttrNodeFragments(AttrRenderFragment attrs, NodeRenderFragment content)
    {
      this.attrs = attrs;
      this.content = content;
    }
  }

  [Serializable]
  internal sealed class HtmlFileUrlBuilder : FSharpFunc<string, string>
  {
    public NCFolderDetail ncFolder;

    [DebuggerNonUserCode]
    internal HtmlFileUrlBuilder(NCFolderDetail ncFolder)
    {
      this.ncFolder = ncFolder;
    }

    /// <summary>
    /// Builds a relative URL from the folder number and name. Folder 42 and name "abc" give
    /// "/api/v1/NCFolder/42/NCFile/html/abc.html".
    /// </summary>
    public override string Invoke(string name)
    {
      return PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Tuple<int, string>>("/api/v1/NCFolder/%P()/NCFile/html/%P().html", new object[] { this.ncFolder.NrValue, name }, null));
    }
  }

  [Serializable]
  internal sealed class RefreshFolderOnCallback : FSharpFunc<Unit, Unit>
  {
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal RefreshFolderOnCallback(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Unlike the other refresh callbacks, this one only starts Hooks.aty and does not call
      // ReloadNCFolder first. The task is not awaited.
      Task<Unit> refresh = Hooks.aty(this.hook, this.ncFolder.NrValue);
      return null;
    }
  }

  [Serializable]
  internal static class ButtonVariantSizeFragment
  {
    /// <summary>
    /// Writes the same two attributes as ButtonVariantSizeAttributes and also consumes two sequence
    /// numbers.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.AddAttribute(index, "Variant", (object) Variant.Filled);
      int index1 = index + 1;
      builder.AddAttribute(index1, "Size", (object) Size.Small);
      return index1 + 1;
    }
  }

  [Serializable]
  internal sealed class CopyIconAttributes
  {
    /// <summary>
    /// True when the copy button should be disabled, that is, when the selection is empty.
    /// </summary>
    public bool disabled;

    public CopyIconAttributes(bool disabled)
    {
      this.disabled = disabled;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // The icon is passed as inline SVG markup. Icon and Disabled take two consecutive sequence
      // numbers.
      builder.AddAttribute(index, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm-1 4l6 6v10c0 1.1-.9 2-2 2H7.99C6.89 23 6 22.1 6 21l.01-14c0-1.1.89-2 1.99-2h7zm-1 7h5.5L14 6.5V12z\"/>");
      int index1 = index + 1;
      builder.AddAttribute(index1, "Disabled", this.disabled);
      return index1 + 1;
    }
  }

  [Serializable]
  internal sealed class FileIdSelector : FSharpFunc<NCFolderObjectFile, int>
  {
    [DebuggerNonUserCode]
    internal FileIdSelector()
    {
    }

    public override int Invoke(NCFolderObjectFile x)
    {
      return x.NcobjectsFilesNr;
    }

    /// <summary>
    /// Holds no state, so one shared instance serves every ListModule.Map call.
    /// </summary>
    internal static readonly FileIdSelector Instance = new FileIdSelector();
  }

  [Serializable]
  internal sealed class SetSelectedFilesAction : FSharpFunc<Unit, Unit>
  {
    public FSharpList<int> ids;

    /// <summary>
    /// Copied-files value to overwrite.
    /// </summary>
    public ChangeableValue<FSharpList<int>> target;

    [DebuggerNonUserCode]
    internal SetSelectedFilesAction(FSharpList<int> ids, ChangeableValue<FSharpList<int>> target)
    {
      this.ids = ids;
      this.target = target;
    }

    /// <summary>
    /// Replaces the whole list rather than appending. It is run through TransactionModule.transact
    /// so dependents of the value are marked out of date.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      this.target.Value = this.ids;
      return null;
    }
  }

  [Serializable]
  internal sealed class SelectedFilesClickHandler
  {
    public IComponentHook hook;

    public FSharpList<NCFolderObjectFile> selectedFiles;

    public SelectedFilesClickHandler(IComponentHook hook, FSharpList<NCFolderObjectFile> selectedFiles)
    {
      this.hook = hook;
      this.selectedFiles = selectedFiles;
    }

    internal void Invoke(MouseEventArgs delegateArg0)
    {
      // Maps each selected file to its id in order; for example, files with ids 5 and 9 give
      // [5;9]. The ids, not the file objects, are stored for a later paste.
      FSharpList<int> ids = ListModule.Map<NCFolderObjectFile, int>(FileIdSelector.Instance, this.selectedFiles);
      ChangeableValue<FSharpList<int>> copiedFiles = Hooks.CreateCopiedFiles(this.hook);
      // Any earlier copied list is replaced by this selection.
      TransactionModule.transact<Unit>(new SetSelectedFilesAction(ids, copiedFiles));
    }
  }

  [Serializable]
  internal sealed class SelectedFilesButtonRenderer
  {
    public IComponentHook hook;

    public FSharpList<NCFolderObjectFile> selectedFiles;

    public SelectedFilesButtonRenderer(IComponentHook hook, FSharpList<NCFolderObjectFile> selectedFiles)
    {
      this.hook = hook;
      this.selectedFiles = selectedFiles;
    }

    /// <summary>
    /// Renders the copy button. The button is disabled when the selection list is empty, and
    /// clicking it stores the selected ids. Sequence use from a start of 10: component at 10, Icon
    /// at 11, Disabled at 12, OnClick at 13, and the method returns 14.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudIconButton>(index);
      int index1 = index + 1;
      AttrRenderFragment attrs = new AttrRenderFragment(new CopyIconAttributes(this.selectedFiles.TailOrNull == null).Invoke);
      int x = attrs.Invoke(comp, builder, index1);
      builder.AddAttribute<MouseEventArgs>(x, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new SelectedFilesClickHandler(this.hook, this.selectedFiles).Invoke)));
      int index2 = x + 1;
      builder.CloseComponent();
      return index2;
    }
  }

  [Serializable]
  internal sealed class SelectedFilesFragmentMapper : FSharpFunc<FSharpList<NCFolderObjectFile>, IAdaptiveValue<NodeRenderFragment>>
  {
    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal SelectedFilesFragmentMapper(IComponentHook hook)
    {
      this.hook = hook;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<NCFolderObjectFile> selectedFiles)
    {
      // A constant per selection. Used with a bind, the button is rebuilt only when the
      // selected-files value changes, and each rebuild captures the new list.
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new SelectedFilesButtonRenderer(this.hook, selectedFiles).Invoke));
    }
  }

  [Serializable]
  internal sealed class PasteIconAttributes
  {
    public bool disabled;

    public PasteIconAttributes(bool disabled)
    {
      this.disabled = disabled;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Inline SVG icon markup. It uses the same two-attribute layout as the copy icon, so the
      // index advances by two.
      builder.AddAttribute(index, "Icon", (object) "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 2h-4.18C14.4.84 13.3 0 12 0c-1.3 0-2.4.84-2.82 2H5c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zm-7 0c.55 0 1 .45 1 1s-.45 1-1 1-1-.45-1-1 .45-1 1-1zm7 18H5V4h2v3h10V4h2v16z\"/>");
      int index1 = index + 1;
      builder.AddAttribute(index1, "Disabled", this.disabled);
      return index1 + 1;
    }
  }

  [Serializable]
  internal sealed partial class PasteFilesHandler
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public IDialogService dialog;

    /// <summary>
    /// Copied ids as of the render that created this handler; a later copy needs a new render to
    /// reach it.
    /// </summary>
    public FSharpList<int> copiedFiles;

    public PasteFilesHandler(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, IDialogService dialog, FSharpList<int> copiedFiles)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.dialog = dialog;
      this.copiedFiles = copiedFiles;
    }
  }

  [Serializable]
  internal sealed class PasteButtonRenderer
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public IDialogService dialog;

    public FSharpList<int> copiedFiles;

    public PasteButtonRenderer(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, IDialogService dialog, FSharpList<int> copiedFiles)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.dialog = dialog;
      this.copiedFiles = copiedFiles;
    }

    /// <summary>
    /// Renders the paste button, which is disabled when no ids have been copied. OnClick is wired
    /// as a Func returning a Task, so Blazor's EventCallback awaits the asynchronous paste before
    /// re-rendering. Index use matches the copy button: start plus four is returned.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudIconButton>(index);
      int index1 = index + 1;
      AttrRenderFragment attrs = new AttrRenderFragment(new PasteIconAttributes(this.copiedFiles.TailOrNull == null).Invoke);
      int x = attrs.Invoke(comp, builder, index1);
      builder.AddAttribute<MouseEventArgs>(x, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Func<MouseEventArgs, Task>(new PasteFilesHandler(this.ncFolder, this.cncApi, this.hook, this.dialog, this.copiedFiles).Invoke)));
      int index2 = x + 1;
      builder.CloseComponent();
      return index2;
    }
  }

  [Serializable]
  internal sealed class PasteButtonFragmentMapper : FSharpFunc<FSharpList<int>, IAdaptiveValue<NodeRenderFragment>>
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public IDialogService dialog;

    [DebuggerNonUserCode]
    internal PasteButtonFragmentMapper(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, IDialogService dialog)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.dialog = dialog;
    }

    /// <summary>
    /// Called by the bind each time the copied-files value changes. It produces a constant fragment
    /// whose handler captures that exact list.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(FSharpList<int> copiedFiles)
    {
      return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new PasteButtonRenderer(this.ncFolder, this.cncApi, this.hook, this.dialog, copiedFiles).Invoke));
    }
  }

  [Serializable]
  internal sealed class ToolbarBindingRenderer
  {
    public NCFolderDetail ncFolder;

    public CNCApi cncApi;

    public IComponentHook hook;

    public IDialogService dialog;

    public NodeRenderFragment render1;

    public ToolbarBindingRenderer(NCFolderDetail ncFolder, CNCApi cncApi, IComponentHook hook, IDialogService dialog, NodeRenderFragment render1)
    {
      this.ncFolder = ncFolder;
      this.cncApi = cncApi;
      this.hook = hook;
      this.dialog = dialog;
      this.render1 = render1;
    }

    /// <summary>
    /// Renders render1 first, then continues from its returned index with the paste button. The
    /// button is bound adaptively to the copied-files value, and adapt.Run turns the adaptive
    /// fragment into a plain one, so the paste button updates when a copy happens elsewhere.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      int index1 = this.render1.Invoke(comp, builder, index);
      return Fun.Blazor.DslAdaptive.adapt.Run(AValModule.bind<FSharpList<int>, NodeRenderFragment>(new PasteButtonFragmentMapper(this.ncFolder, this.cncApi, this.hook, this.dialog), (IAdaptiveValue<FSharpList<int>>) Hooks.CreateCopiedFiles(this.hook))).Invoke(comp, builder, index1);
    }
  }

  [Serializable]
  internal sealed class TreeRenderInvoker
  {
    public NodeRenderFragment fragment;

    public IComponent comp;

    public TreeRenderInvoker(NodeRenderFragment fragment, IComponent comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    /// <summary>
    /// Runs the fragment from sequence 0 and discards the final index, the same way
    /// InitialRenderInvoker does.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      int x = this.fragment.Invoke(this.comp, tb, 0);
    }
  }

  [Serializable]
  internal sealed class AttrNodeFragmentHolder
  {
    /// <summary>
    /// Attribute and content fragments kept together for a single element.
    /// </summary>
    public AttrRenderFragment attrs;

    public NodeRenderFragment content;

    public AttrNodeFragmentHolder(AttrRenderFragment attrs, NodeRenderFragment content)
    {
      this.attrs = attrs;
      this.content = content;
    }
  }

  [Serializable]
  internal sealed class RefreshFolderOnChange : FSharpFunc<Unit, Unit>
  {
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal RefreshFolderOnChange(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }

    public override Unit Invoke(Unit unitVar0)
    {
      // Handed to RunMachineSpecialFunction.Btn. It fires ReloadNCFolder and then aty for the
      // folder without awaiting either.
      Task<Unit> refresh = Hooks.ReloadNCFolder(this.hook, this.ncFolder.NrValue);
      refresh = Hooks.aty(this.hook, this.ncFolder.NrValue);
      return null;
    }
  }

  [Serializable]
  internal sealed class OptionalButtonRegion
  {
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    public OptionalButtonRegion(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }

    /// <summary>
    /// Wraps the machine button in its own region, so its inner numbering restarts at 0 and does
    /// not clash with the outer sequence. The button is rendered only when the folder has a machine
    /// number; otherwise the region stays empty. Either way exactly one outer sequence number is
    /// used, so the siblings that follow keep stable numbers.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence)
    {
      builder.OpenRegion(sequence);
      FSharpOption<int> machineNr = this.ncFolder.NcmachineNrValue;
      if (machineNr != null)
      {
        int nr = machineNr.Value;
        // The inner fragment starts at 0 because numbering inside a region is separate from the
        // caller's sequence.
        RunMachineSpecialFunction.Btn(this.ncFolder.NrValue, nr, FSharpOption<FSharpFunc<Unit, Unit>>.Some(new RefreshFolderOnChange(this.ncFolder, this.hook))).Invoke(comp, builder, 0);
      }
      builder.CloseRegion();
      return sequence + 1;
    }
  }

  [Serializable]
  internal static class PassThroughRenderOne
  {
    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal static class PassThroughRenderTwo
  {
    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal sealed class ImportInterfacesHolder
  {
    public NCFolderDetail ncFolder;

    /// <summary>
    /// Fragment for import interfaces, kept with its folder.
    /// </summary>
    public NodeRenderFragment importInterfaces;

    public ImportInterfacesHolder(NCFolderDetail ncFolder, NodeRenderFragment importInterfaces)
    {
      this.ncFolder = ncFolder;
      this.importInterfaces = importInterfaces;
    }
  }

  [Serializable]
  internal static class PassThroughRenderThree
  {
    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal static class PassThroughRenderFour
  {
    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal sealed partial class FileListFragmentMapper : FSharpFunc<FSharpList<NCFolderObjectFile>, IAdaptiveValue<NodeRenderFragment>>
  {
    /// <summary>
    /// Folder and hook captured for mapping the file list to an adaptive fragment.
    /// </summary>
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    [DebuggerNonUserCode]
    internal FileListFragmentMapper(NCFolderDetail ncFolder, IComponentHook hook)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
    }
  }

  [Serializable]
  internal static class PassThroughRenderFive
  {
    /// <summary>
    /// Writes nothing and returns the index unchanged.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      return index;
    }
  }

  [Serializable]
  internal sealed class RenderSequenceHolder
  {
    /// <summary>
    /// Sequence of fragments captured for rendering one after another.
    /// </summary>
    public IEnumerable<NodeRenderFragment> renders;

    public RenderSequenceHolder(IEnumerable<NodeRenderFragment> renders)
    {
      this.renders = renders;
    }
  }

  [Serializable]
  internal sealed class OptionalComponentFragment
  {
    public NodeRenderFragment fragment;

    public FSharpOption<IComponent> comp;

    public OptionalComponentFragment(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    /// <summary>
    /// When no component is present, DefaultArg passes null as the component, so the fragment must
    /// not rely on one. Rendering starts at sequence 0.
    /// </summary>
    internal void Invoke(RenderTreeBuilder tb)
    {
      int x = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
    }
  }

  [Serializable]
  internal sealed class ImportInterfacesState
  {
    public NCFolderDetail ncFolder;

    public IComponentHook hook;

    /// <summary>
    /// Import-interfaces fragment stored alongside the folder and hook that produce it.
    /// </summary>
    public NodeRenderFragment importInterfaces;

    public ImportInterfacesState(NCFolderDetail ncFolder, IComponentHook hook, NodeRenderFragment importInterfaces)
    {
      this.ncFolder = ncFolder;
      this.hook = hook;
      this.importInterfaces = importInterfaces;
    }
  }

  [Serializable]
  internal static class SpacerRenderer
  {
    /// <summary>
    /// Opens and closes a MudSpacer with no attributes and uses one sequence number.
    /// </summary>
    internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<MudSpacer>(index);
      builder.CloseComponent();
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class StateIdEquals : FSharpFunc<short, bool>
  {
    public short stateId;

    [DebuggerNonUserCode]
    internal StateIdEquals(short stateId)
    {
      this.stateId = stateId;
    }

    /// <summary>
    /// Predicate used to split rcState by equality with the clicked state id.
    /// </summary>
    public override bool Invoke(short y)
    {
      return this.stateId == y;
    }
  }

  [Serializable]
  internal sealed class StateToggleClickHandler
  {
    public FSharpFunc<FSharpList<short>, Unit> setRCState;

    public FSharpList<short> rcState;

    public short stateId;

    public StateToggleClickHandler(FSharpFunc<FSharpList<short>, Unit> setRCState, FSharpList<short> rcState, short stateId)
    {
      this.setRCState = setRCState;
      this.rcState = rcState;
      this.stateId = stateId;
    }

    /// <summary>
    /// Toggles the clicked state in the selected list and passes the result to the setter. The list
    /// is partitioned into entries equal to stateId and the rest. If nothing matched, stateId is
    /// put in front of the rest; otherwise the rest is used, which removes every copy. For [1;3],
    /// clicking 2 gives [2;1;3], clicking 3 gives [1], and [3;3] clicking 3 gives [].
    /// </summary>
    internal void Invoke(MouseEventArgs delegateArg0)
    {
      FSharpFunc<FSharpList<short>, Unit> fsFunc = this.setRCState;
      Tuple<FSharpList<short>, FSharpList<short>> tuple = ListModule.Partition<short>(new StateIdEquals(this.stateId), this.rcState);
      // An empty match list means the state was off, so it is switched on. Dropping the matches
      // switches it off.
      FSharpList<short> obj = tuple.Item1.TailOrNull == null ? FSharpList<short>.Cons(this.stateId, tuple.Item2) : tuple.Item2;
      fsFunc.Invoke(obj);
    }
  }

  [Serializable]
  internal sealed class StateButtonRenderer
  {
    public ISystemComponent coreComp;

    public FSharpFunc<FSharpList<short>, Unit> setRCState;

    public FSharpList<short> rcState;

    public short stateId;

    public bool isSelected;

    public StateButtonRenderer(ISystemComponent coreComp, FSharpFunc<FSharpList<short>, Unit> setRCState, FSharpList<short> rcState, short stateId, bool isSelected)
    {
      this.coreComp = coreComp;
      this.setRCState = setRCState;
      this.rcState = rcState;
      this.stateId = stateId;
      this.isSelected = isSelected;
    }

    /// <summary>
    /// Writes style, size and click attributes for one state button, using three sequence numbers
    /// from the start index. A selected button gets the style that coreComp.RCStateStyle adds for
    /// its state id; an unselected one gets an empty style string.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      StringBuilder stringBuilder = Internal.stringBuilderPool.Get();
      try
      {
        // RCStateStyle returns a function that appends to the pooled builder. The result is turned
        // into a string before the finally block returns the builder to the pool.
        StringBuilder style = this.isSelected ? this.coreComp.RCStateStyle(this.stateId).Invoke(stringBuilder) : stringBuilder;
        builder.AddAttribute(index, "style", ((object) style).ToString());
      }
      finally
      {
        Internal.stringBuilderPool.Return(stringBuilder);
      }
      int index1 = index + 1;
      builder.AddAttribute(index1, "Size", (object) Size.Small);
      int index2 = index1 + 1;
      // The handler captures the rcState of this render, so a click computes the toggle from that
      // list.
      builder.AddAttribute<MouseEventArgs>(index2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>((object) comp, new Action<MouseEventArgs>(new StateToggleClickHandler(this.setRCState, this.rcState, this.stateId).Invoke)));
      return index2 + 1;
    }
  }

  [Serializable]
  internal sealed class TextContentRenderer
  {
    public string text;

    public TextContentRenderer(string text)
    {
      this.text = text;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Writes the text as a content frame and uses one sequence number.
      builder.AddContent(index, this.text);
      return index + 1;
    }
  }

  [Serializable]
  internal sealed class SingleFragmentRunner
  {
    public NodeRenderFragment fragment;

    public IComponent comp;

    public SingleFragmentRunner(NodeRenderFragment fragment, IComponent comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
      // Runs the fragment from sequence 0 and drops the final index.
      int x = this.fragment.Invoke(this.comp, tb, 0);
    }
  }

  [Serializable]
  internal sealed partial class AttrNodeFragmentPair
  {
    /// <summary>
    /// Attributes for the pair's element; content holds its children.
    /// </summary>
    public AttrRenderFragment attrs;

    public NodeRenderFragment content;

    public AttrNodeFragmentPair(AttrRenderFragment attrs, NodeRenderFragment content)
    {
      this.attrs = attrs;
      this.content = content;
    }
  }

  [Serializable]
  internal sealed class FirstThenSecondFragments
  {
    public NodeRenderFragment render1;

    public NodeRenderFragment render2;

    public FirstThenSecondFragments(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Threads the index through: render2 starts at the index render1 returns. For example, 0 to
      // 3 for render1 and then 3 to 6 for render2 returns 6.
      return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
    }
  }

  [Serializable]
  internal sealed class ChainedFragmentCombiner : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal ChainedFragmentCombiner(NodeRenderFragment render1)
    {
      this.render1 = render1;
    }

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      // Prefixes the captured render1 onto whichever render2 the adaptive map supplies.
      return new NodeRenderFragment(new FirstThenSecondFragments(this.render1, render2).Invoke);
    }
  }

  [Serializable]
  internal sealed class AdaptiveCombineFirst : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal AdaptiveCombineFirst(IAdaptiveValue<NodeRenderFragment> val2)
    {
      this.val2 = val2;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      // Maps the second adaptive value, so the combined fragment is rebuilt whenever val2 changes,
      // with render1 always in front.
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainedFragmentCombiner(render1), this.val2);
    }
  }

  [Serializable]
  internal sealed class FragmentChainRenderer
  {
    public NodeRenderFragment render1;

    public NodeRenderFragment render2;

    public FragmentChainRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Same index threading as FirstThenSecondFragments.
      return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
    }
  }

  [Serializable]
  internal sealed class ChainedFragmentCombinerAlt : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal ChainedFragmentCombinerAlt(NodeRenderFragment render1)
    {
      this.render1 = render1;
    }

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      // Prefixes render1 onto render2, like ChainedFragmentCombiner.
      return new NodeRenderFragment(new FragmentChainRenderer(this.render1, render2).Invoke);
    }
  }

  [Serializable]
  internal sealed class AdaptiveCombineSecond : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal AdaptiveCombineSecond(IAdaptiveValue<NodeRenderFragment> val2)
    {
      this.val2 = val2;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      // Same map-and-prefix step, used for the middle level of the button chain.
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainedFragmentCombinerAlt(render1), this.val2);
    }
  }

  [Serializable]
  internal sealed class FragmentPairRenderer
  {
    public NodeRenderFragment render1;

    public NodeRenderFragment render2;

    public FragmentPairRenderer(NodeRenderFragment render1, NodeRenderFragment render2)
    {
      this.render1 = render1;
      this.render2 = render2;
    }

    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      // Same index threading: render1's result is render2's start index.
      return this.render2.Invoke(comp, builder, this.render1.Invoke(comp, builder, index));
    }
  }

  [Serializable]
  internal sealed class ChainedFragmentCombinerPlain : FSharpFunc<NodeRenderFragment, NodeRenderFragment>
  {
    public NodeRenderFragment render1;

    [DebuggerNonUserCode]
    internal ChainedFragmentCombinerPlain(NodeRenderFragment render1)
    {
      this.render1 = render1;
    }

    public override NodeRenderFragment Invoke(NodeRenderFragment render2)
    {
      // Prefixes render1 onto render2 for the outermost level of the chain.
      return new NodeRenderFragment(new FragmentPairRenderer(this.render1, render2).Invoke);
    }
  }

  [Serializable]
  internal sealed class AdaptiveCombineThird : FSharpFunc<NodeRenderFragment, IAdaptiveValue<NodeRenderFragment>>
  {
    public IAdaptiveValue<NodeRenderFragment> val2;

    [DebuggerNonUserCode]
    internal AdaptiveCombineThird(IAdaptiveValue<NodeRenderFragment> val2)
    {
      this.val2 = val2;
    }

    public override IAdaptiveValue<NodeRenderFragment> Invoke(NodeRenderFragment render1)
    {
      // Same map-and-prefix step, used for the first button in front of the rest.
      return AValModule.map<NodeRenderFragment, NodeRenderFragment>(new ChainedFragmentCombinerPlain(render1), this.val2);
    }
  }

  [Serializable]
  internal sealed class ToolbarAdaptiveBuilder : FSharpFunc<Tuple<FSharpList<short>, FSharpFunc<FSharpList<short>, Unit>>, IAdaptiveValue<NodeRenderFragment>>
  {
    public ISystemComponent coreComp;

    [DebuggerNonUserCode]
    internal ToolbarAdaptiveBuilder(ISystemComponent coreComp)
    {
      this.coreComp = coreComp;
    }

    /// <summary>
    /// Receives the current state list and its setter, builds constant buttons for state ids 1 to
    /// 4, and nests binds so they render in order 1, 2, 3, 4. Button 4 is prefixed by 3, that pair
    /// is prefixed by 2, and the result is prefixed by 1. All four inputs are constants, so a
    /// changed state list reaches the buttons only through a new call to this builder.
    /// </summary>
    public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<short>, FSharpFunc<FSharpList<short>, Unit>> stateAndSetter)
    {
      // Item2 is the setter and Item1 the current list, so the order here follows the tuple's
      // layout.
      FSharpFunc<FSharpList<short>, Unit> setRCState = stateAndSetter.Item2;
      FSharpList<short> rcState = stateAndSetter.Item1;
      IAdaptiveValue<NodeRenderFragment> button1 = AValModule.constant<NodeRenderFragment>(NCFolderToolbar.BuildStateButton(this.coreComp, setRCState, rcState, (short) 1));
      IAdaptiveValue<NodeRenderFragment> button2 = AValModule.constant<NodeRenderFragment>(NCFolderToolbar.BuildStateButton(this.coreComp, setRCState, rcState, (short) 2));
      IAdaptiveValue<NodeRenderFragment> button3 = AValModule.constant<NodeRenderFragment>(NCFolderToolbar.BuildStateButton(this.coreComp, setRCState, rcState, (short) 3));
      IAdaptiveValue<NodeRenderFragment> button4 = AValModule.constant<NodeRenderFragment>(NCFolderToolbar.BuildStateButton(this.coreComp, setRCState, rcState, (short) 4));
      IAdaptiveValue<NodeRenderFragment> buttons34 = AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new AdaptiveCombineFirst(button4), button3);
      IAdaptiveValue<NodeRenderFragment> buttons234 = AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new AdaptiveCombineSecond(buttons34), button2);
      return AValModule.bind<NodeRenderFragment, NodeRenderFragment>(new AdaptiveCombineThird(buttons234), button1);
    }
  }

  [Serializable]
  internal sealed class RenderSequenceCapture
  {
    /// <summary>
    /// Sequence of fragments captured for rendering in order.
    /// </summary>
    public IEnumerable<NodeRenderFragment> renders;

    public RenderSequenceCapture(IEnumerable<NodeRenderFragment> renders)
    {
      this.renders = renders;
    }
  }

  [Serializable]
  internal sealed class OptionalComponentRunner
  {
    public NodeRenderFragment fragment;

    public FSharpOption<IComponent> comp;

    public OptionalComponentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp)
    {
      this.fragment = fragment;
      this.comp = comp;
    }

    internal void Invoke(RenderTreeBuilder tb)
    {
      // Same as OptionalComponentFragment: the fragment receives a null component when none is
      // given, and rendering starts at 0.
      int x = this.fragment.Invoke(Microsoft.FSharp.Core.Operators.DefaultArg<IComponent>(this.comp, (IComponent) null), tb, 0);
    }
  }

  [Serializable]
  internal sealed class CoreComponentContext
  {
    public IComponentHook hook;

    /// <summary>
    /// Core component, paired with the hook for later styling and state lookups.
    /// </summary>
    public ISystemComponent coreComp;

    public CoreComponentContext(IComponentHook hook, ISystemComponent coreComp)
    {
      this.hook = hook;
      this.coreComp = coreComp;
    }
  }

  [Serializable]
  internal sealed partial class DIComponentRenderFn : FSharpFunc<Tuple<IShareStore, CNCApi, IComponentHook, ISystemComponent, IProcessComponent>, Task<NodeRenderFragment>>
  {
    public NCFolderDetail ncFolder;

    /// <summary>
    /// Optional flag passed from Create, carried into the DI render function.
    /// </summary>
    public FSharpOption<bool> hideJobBtn;

    [DebuggerNonUserCode]
    internal DIComponentRenderFn(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn)
    {
      this.ncFolder = ncFolder;
      this.hideJobBtn = hideJobBtn;
    }
  }

  [Serializable]
  internal sealed class KeyedDIComponentRenderer
  {
    public NCFolderDetail ncFolder;

    public FSharpOption<bool> hideJobBtn;

    public string Key;

    public KeyedDIComponentRenderer(NCFolderDetail ncFolder, FSharpOption<bool> hideJobBtn, string key)
    {
      this.ncFolder = ncFolder;
      this.hideJobBtn = hideJobBtn;
      this.Key = key;
    }

    /// <summary>
    /// Opens a DIComponent over the five-service tuple and keys it with the folder-based key.
    /// SetKey takes no sequence number, so from a start index n the component uses n, RenderFn n+1
    /// and IsStatic n+2, and the method returns n+3.
    /// </summary>
    internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
    {
      builder.OpenComponent<DIComponent<Tuple<IShareStore, CNCApi, IComponentHook, ISystemComponent, IProcessComponent>>>(index);
      int index1 = index + 1;
      builder.SetKey((object) this.Key);
      builder.AddAttribute(index1, "RenderFn", (object) new DIComponentRenderFn(this.ncFolder, this.hideJobBtn));
      int index2 = index1 + 1;
      builder.AddAttribute(index2, "IsStatic", (object) true);
      int index3 = index2 + 1;
      builder.CloseComponent();
      return index3;
    }
  }
}
