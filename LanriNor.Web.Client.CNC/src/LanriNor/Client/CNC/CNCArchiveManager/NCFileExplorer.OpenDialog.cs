/*
 * Renders the NC file explorer dialog and the small thumbnail that opens it, using F#-style
 * closure classes that Blazor render fragments call. A DI component gets a DialogLoader, which
 * resolves the services, builds adaptive file lists and keeps a selected-folder cell set to the
 * entry that matches the default file each time the list re-evaluates. The thumbnail is a MudImage
 * whose attributes come from a chain of fragments. Each fragment takes the next free render-tree
 * sequence number and returns the one after its last use. Clicking the image opens the explorer
 * full screen, and a load error swaps in a placeholder image through a transactional setter.
 */
namespace LanriNor.Client.CNC.CNCArchiveManager
{
  using System;
  using System.Threading.Tasks;
  using Fun.Blazor;
  using Fun.Result;
  using FSharp.Data.Adaptive;
  using Microsoft.AspNetCore.Components;
  using Microsoft.AspNetCore.Components.Rendering;
  using Microsoft.AspNetCore.Components.Web;
  using Microsoft.Extensions.DependencyInjection;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  using MudBlazor;
  using LanriNor.Client.Components;
  using LanriNor.Client.Share;
  using Dialogs = LanriNor.Client.Share.Dialogs;

  public static partial class NCFileExplorer
  {
    internal sealed partial class DialogLoader : FSharpFunc<Tuple<IComponentHook, IShareStore, ISystemComponent, ICNCComponent, IToolComponent>, Task<NodeRenderFragment>>
    {
      internal DialogLoader(NCObjectFile defaultSelectedFile, FSharpFunc<Unit, Unit> onClose)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.onClose = onClose;
      }

      /// <summary>
      /// Unpacks the five injected services and builds the adaptive pipeline. It returns the dialog
      /// body as a fragment bound to a DialogState that holds every derived value.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(Tuple<IComponentHook, IShareStore, ISystemComponent, ICNCComponent, IToolComponent> services)
      {
        IComponentHook hook = services.Item1;
        IShareStore store = services.Item2;
        ISystemComponent systemComponent = services.Item3;
        ICNCComponent cncComponent = services.Item4;
        IToolComponent toolComponent = services.Item5;
        Fun.Blazor.I18n.I18n i18n = ShareStore.GetI18n(store).Value;
        IDialogService dialogService = hook.ServiceProvider.GetService<IDialogService>();
        // The selection starts empty and stays that way until the callback registered below first
        // runs on a file list.
        ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFolder = new ChangeableValue<FSharpValueOption<NCFolderObjectFile>>(FSharpValueOption<NCFolderObjectFile>.ValueNone);
        // The Random.Shared suffix makes this identifier differ between dialog instances with high
        // probability, but it is not guaranteed unique.
        string action = "NCFileExplorerDialogActions-" + Random.Shared.Next();
        // The updater starts with a callback that returns an already completed task and a flag
        // cell set to false.
        NCFileUpdator.NCFileUpdatorProps updaterProps = new NCFileUpdator.NCFileUpdatorProps(UnitToCompletedTask.Instance, new ChangeableValue<bool>(false));
        // Reduces the loading state of the filtered files to a plain list, so the callbacks below
        // only ever see lists.
        IAdaptiveValue<FSharpList<NCFolderObjectFile>> files = AValModule.map<LoadingState<FSharpList<NCFolderObjectFile>>, FSharpList<NCFolderObjectFile>>(LoadingStateToFileList.Instance, Hooks.CreateFilteredFiles(hook));
        IAdaptiveValue<FSharpList<NCFolderObjectFile>> previewFiles = AValModule.bind<FSharpList<NCFolderObjectFile>, FSharpList<NCFolderObjectFile>>(new PreviewFilesMapper(defaultSelectedFile, hook), files);
        // The content re-renders whenever previewFiles or the selected folder bound inside
        // SelectedFileBinder changes.
        NodeRenderFragment content = DslAdaptive.adapt.Run(AValModule.bind<FSharpList<NCFolderObjectFile>, NodeRenderFragment>(new SelectedFileBinder(selectedFolder), previewFiles));
        // These four lines compose one function. It tests entries against the default file, takes
        // the first match as an option, converts that to a value option and writes it into
        // selectedFolder.
        FSharpFunc<NCFolderObjectFile, bool> isDefaultFile = new DefaultSelectionPredicate(defaultSelectedFile);
        FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpOption<NCFolderObjectFile>> findFirst = new FirstMatchFinder(isDefaultFile);
        FSharpFunc<FSharpList<NCFolderObjectFile>, FSharpValueOption<NCFolderObjectFile>> toValueOption = new FileOptionToValueOption(findFirst);
        FSharpFunc<FSharpList<NCFolderObjectFile>, Unit> updateSelection = new SelectionUpdater(selectedFolder, toValueOption);
        // Runs updateSelection on every evaluation of files. AddCallback returns a disposable that
        // removes the callback, and handing it to the hook ties that removal to the component's
        // lifetime.
        hook.AddDispose(EvaluationCallbackExtensions.AddCallback<FSharpList<NCFolderObjectFile>>(files, new ListActionInvoker(updateSelection)));
        // Nothing here is awaited, so the result is wrapped in an already completed task.
        return Task.FromResult(new NodeRenderFragment(new DialogState(onClose, hook, systemComponent, cncComponent, toolComponent, i18n, dialogService, selectedFolder, action, updaterProps, previewFiles, content).Invoke));
      }
    }

    [Serializable]
    internal sealed class ExplorerComponentBuilder
    {
      public NCObjectFile defaultSelectedFile;
      public FSharpFunc<Unit, Unit> onClose;

      public ExplorerComponentBuilder(NCObjectFile defaultSelectedFile, FSharpFunc<Unit, Unit> onClose)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.onClose = onClose;
      }

      /// <summary>
      /// Emits one DI component and two attributes, so it uses index to index+2 and returns
      /// index+3.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent, ICNCComponent, IToolComponent>>>(index);
        // Keying on the default file makes Blazor discard the component and build a new one, with
        // a fresh DialogLoader, when a different file is passed in. Matching uses the file's
        // equality.
        builder.SetKey(defaultSelectedFile);
        builder.AddAttribute(index + 1, "RenderFn", (object)new DialogLoader(defaultSelectedFile, onClose));
        builder.AddAttribute(index + 2, "IsStatic", true);
        builder.CloseComponent();
        return index + 3;
      }
    }

    [Serializable]
    public class NCFileExpolorer
    {
      public static NodeRenderFragment Create(NCObjectFile defaultSelectedFile)
      {
        return new NodeRenderFragment(new DIComponentRenderer3(defaultSelectedFile).Invoke);
      }
    }

    [Serializable]
    internal sealed class ComponentIdFragment
    {
      public string key;

      public ComponentIdFragment(string key)
      {
        this.key = key;
      }

      /// <summary>
      /// Sets the key of the element or component that is currently open. It adds no frame, so it
      /// returns index unchanged.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.SetKey(key);
        return index;
      }
    }

    [Serializable]
    internal sealed class ExtensionPrefixer : FSharpFunc<string, string>
    {
      public FSharpFunc<string, string> mapper;

      internal ExtensionPrefixer(FSharpFunc<string, string> mapper)
      {
        this.mapper = mapper;
      }

      /// <summary>
      /// Forwards to the wrapped function and adds no behaviour of its own.
      /// </summary>
      public override string Invoke(string value)
      {
        return mapper.Invoke(value);
      }
    }

    [Serializable]
    internal sealed class ExplorerDialogRender : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public NCObjectFile defaultSelectedFile;

      internal ExplorerDialogRender(NCObjectFile defaultSelectedFile)
      {
        this.defaultSelectedFile = defaultSelectedFile;
      }

      public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
      {
        // Passes the dialog's Close function down so the explorer can dismiss its host dialog.
        return NCFileExplorer.ncFileExplorerDialog(defaultSelectedFile, ctx.Close);
      }
    }

    [Serializable]
    internal sealed class OpenExplorerDialogHandler
    {
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;

      public OpenExplorerDialogHandler(NCObjectFile defaultSelectedFile, IComponentHook hook)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
      }

      internal void Invoke(MouseEventArgs args)
      {
        DialogOptions options = new DialogOptions();
        // The explorer always opens full screen, without the dialog's title bar: it draws its own
        // header with its close button.
        options.FullScreen = true;
        options.NoHeader = true;
        // The render function is called with the dialog's props, so the explorer is built inside
        // the dialog with access to its Close.
        Dialogs.ShowDialog(hook, options, new ExplorerDialogRender(defaultSelectedFile));
      }
    }

    [Serializable]
    internal sealed class BrokenImageHandler
    {
      public FSharpFunc<string, Unit> setImgSrc;

      public BrokenImageHandler(FSharpFunc<string, Unit> setImgSrc)
      {
        this.setImgSrc = setImgSrc;
      }

      internal void Invoke(ErrorEventArgs args)
      {
        // The app-version query string changes the URL on each app version, so browsers cannot
        // reuse a cached copy from an older build.
        setImgSrc.Invoke("/_content/LanriNor.Web.Client.Share/assets/broken-image.png?" + SYS.cacheByAppVersion);
      }
    }

    [Serializable]
    internal sealed class ImageElementBuilder
    {
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;
      public FSharpFunc<string, Unit> setImgSrc;
      public string source;

      public ImageElementBuilder(NCObjectFile defaultSelectedFile, IComponentHook hook, FSharpFunc<string, Unit> setImgSrc, string source)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
        this.setImgSrc = setImgSrc;
        this.source = source;
      }

      /// <summary>
      /// Writes four attributes at index to index+3 and returns index+4.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        // Creating the callbacks with comp as receiver lets Blazor re-render that component after
        // the handler runs.
        builder.AddAttribute<MouseEventArgs>(index, "onclick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new OpenExplorerDialogHandler(defaultSelectedFile, hook).Invoke)));
        builder.AddAttribute<ErrorEventArgs>(index + 1, "onerror", EventCallback.Factory.Create<ErrorEventArgs>(comp, new Action<ErrorEventArgs>(new BrokenImageHandler(setImgSrc).Invoke)));
        builder.AddAttribute(index + 2, "class", "rounded-sm");
        builder.AddAttribute(index + 3, "Src", (object)source);
        return index + 4;
      }
    }

    [Serializable]
    internal sealed class ObjectPositionAttrRender
    {
      public AttrRenderFragment render;

      public ObjectPositionAttrRender(AttrRenderFragment render)
      {
        this.render = render;
      }

      /// <summary>
      /// Runs the wrapped fragment first and then adds its own attribute at the number that
      /// fragment returned. This keeps sequence numbers in order however many wrappers are stacked.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "ObjectPosition", ObjectPosition.Center);
        return next + 1;
      }
    }

    [Serializable]
    internal sealed class ObjectFitAttrRender
    {
      public AttrRenderFragment render;

      public ObjectFitAttrRender(AttrRenderFragment render)
      {
        this.render = render;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        builder.AddAttribute(next, "ObjectFit", ObjectFit.Cover);
        return next + 1;
      }
    }

    [Serializable]
    internal sealed class WidthAttrRender
    {
      public AttrRenderFragment render;
      public int? width;

      public WidthAttrRender(AttrRenderFragment render, int? width)
      {
        this.render = render;
        this.width = width;
      }

      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        int next = render.Invoke(comp, builder, index);
        // Width is boxed as a nullable int, so a null width is passed through as null.
        builder.AddAttribute(next, "Width", (object)width);
        return next + 1;
      }
    }

    [Serializable]
    internal sealed class MudImageBuilder
    {
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;
      public FSharpFunc<string, Unit> setImgSrc;
      public string imgSrc;

      public MudImageBuilder(NCObjectFile defaultSelectedFile, IComponentHook hook, FSharpFunc<string, Unit> setImgSrc, string imgSrc)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
        this.setImgSrc = setImgSrc;
        this.imgSrc = imgSrc;
      }

      /// <summary>
      /// Worked example with index 0: MudImage opens at 0, and ImageElementBuilder writes onclick,
      /// onerror, class and Src at 1 to 4. ObjectPosition, ObjectFit and Width follow at 5 to 7,
      /// Height at 8, and the method returns 9.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudImage>(index);
        // The source is passed through withSize with 25 by 25, matching the width and height set
        // on the image below.
        string source = NCFileExplorer.withSize(25, 25, imgSrc);
        AttrRenderFragment imageAttrs = new AttrRenderFragment(new ImageElementBuilder(defaultSelectedFile, hook, setImgSrc, source).Invoke);
        AttrRenderFragment withPosition = new AttrRenderFragment(new ObjectPositionAttrRender(imageAttrs).Invoke);
        AttrRenderFragment withFit = new AttrRenderFragment(new ObjectFitAttrRender(withPosition).Invoke);
        AttrRenderFragment withWidth = new AttrRenderFragment(new WidthAttrRender(withFit, 25).Invoke);
        int next = withWidth.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "Height", (object)(int?)25);
        builder.CloseComponent();
        return next + 1;
      }
    }

    [Serializable]
    internal sealed class ImageAdaptiveFactory : FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<NodeRenderFragment>>
    {
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;

      internal ImageAdaptiveFactory(NCObjectFile defaultSelectedFile, IComponentHook hook)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
      }

      /// <summary>
      /// Takes the source and setter pair from PairWithSetter and wraps the image fragment in a
      /// constant adaptive value. The pair's source and setter are the only inputs to that
      /// fragment.
      /// </summary>
      public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> sourceAndSetter)
      {
        FSharpFunc<string, Unit> setImgSrc = sourceAndSetter.Item2;
        string imgSrc = sourceAndSetter.Item1;
        return AValModule.constant<NodeRenderFragment>(new NodeRenderFragment(new MudImageBuilder(defaultSelectedFile, hook, setImgSrc, imgSrc).Invoke));
      }
    }

    [Serializable]
    internal sealed class SetValueAction : FSharpFunc<Unit, Unit>
    {
      public ChangeableValue<string> cell;
      public string value;

      internal SetValueAction(ChangeableValue<string> cell, string value) { this.cell = cell; this.value = value; }

      public override Unit Invoke(Unit unitVar)
      {
        cell.Value = value;
        // F# represents unit as null in .NET, so returning null is the unit result.
        return null;
      }
    }

    [Serializable]
    internal sealed class TransactSetter : FSharpFunc<string, Unit>
    {
      public ChangeableValue<string> cell;

      internal TransactSetter(ChangeableValue<string> cell) => this.cell = cell;

      public override Unit Invoke(string value)
      {
        // Performs the write inside a transaction, so values that depend on the cell are marked
        // out of date and re-evaluated once it ends. Setting a changeable value outside a
        // transaction is not allowed in FSharp.Data.Adaptive.
        return TransactionModule.transact<Unit>(new SetValueAction(cell, value));
      }
    }

    [Serializable]
    internal sealed class PairWithSetter : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
      public FSharpFunc<string, Unit> setValue;

      internal PairWithSetter(FSharpFunc<string, Unit> setValue)
      {
        this.setValue = setValue;
      }

      public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string value)
      {
        // Pairs each new source with the same setter, producing the tuple that
        // ImageAdaptiveFactory reads.
        return new Tuple<string, FSharpFunc<string, Unit>>(value, setValue);
      }
    }

    [Serializable]
    internal sealed class ExplorerDialogContent : FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>
    {
      public NCObjectFile defaultSelectedFile;

      internal ExplorerDialogContent(NCObjectFile defaultSelectedFile)
      {
        this.defaultSelectedFile = defaultSelectedFile;
      }

      public override NodeRenderFragment Invoke(Dialogs.FunDialogProps ctx)
      {
        // Gives the explorer the dialog's Close function, the same as ExplorerDialogRender.
        return NCFileExplorer.ncFileExplorerDialog(defaultSelectedFile, ctx.Close);
      }
    }

    [Serializable]
    internal sealed class FileClickHandler
    {
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;

      public FileClickHandler(NCObjectFile defaultSelectedFile, IComponentHook hook)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
      }

      internal void Invoke(MouseEventArgs args)
      {
        DialogOptions options = new DialogOptions();
        // Unlike OpenExplorerDialogHandler, this handler leaves NoHeader at its default, so the
        // dialog keeps MudBlazor's own header.
        options.FullScreen = true;
        Dialogs.ShowDialog(hook, options, new ExplorerDialogContent(defaultSelectedFile));
      }
    }

    [Serializable]
    internal sealed partial class ExplorerHookState
    {
      /// <summary>
      /// Keeps the default file and the hook that own this explorer instance, for the closures
      /// built from them.
      /// </summary>
      public NCObjectFile defaultSelectedFile;
      public IComponentHook hook;

      public ExplorerHookState(NCObjectFile defaultSelectedFile, IComponentHook hook)
      {
        this.defaultSelectedFile = defaultSelectedFile;
        this.hook = hook;
      }
    }
  }
}
