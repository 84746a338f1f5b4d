/*
 * Picks how to show a selected archive file from its extension: PDFs go to a report viewer with a
 * download link, STL and DXF files to their own displayers, images to a pan-and-zoom photo, videos
 * to a video element, and anything else to a detail view. It also renders a small inline preview
 * strip whose image source sits in a changeable value that an adaptive binding rebuilds whenever
 * the source changes. The many small FSharpFunc subclasses are closures. Some write a captured
 * choice into a shared selection cell, some compare a file with the current selection, one unwraps
 * a loading state, and a filter trims the file list to the default file plus editable files unless
 * a preview-everything flag is set. The render helpers take a Blazor sequence index, emit
 * attributes and return the next free index, so they can be chained.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using static LanriNor.Client.CNC.CNCArchiveManager.NCFileUpdator;
using LanriNor.Client.Components;
using LanriNor.Client.Components.Report;
using LanriNor.Client.Share;
using LanriNor.Share.CNC;
namespace LanriNor.Client.CNC.CNCArchiveManager;

public static partial class NCFileExplorer
{
    /// <summary>
    /// Reads selectedFile.Item without checking it, so this assumes the selection holds a value.
    /// The Unit parameter lets the method be used as a curried F# function.
    /// </summary>
    internal static NodeRenderFragment BuildFileViewer(ISystemComponent sysComp, ICNCComponent cncComp, IToolComponent toolComp,
        Fun.Blazor.I18n.I18n i18n, IDialogService dialog, string dialogActionsSectionName, NCFileUpdatorProps ncFileUpdatorProps,
        FSharpValueOption<NCFolderObjectFile> selectedFile, Unit unitVar)
    {
        NCFolderObjectFile file = selectedFile.Item;
        NCObjectFile ncObjFile = file.NcobjectsFilesNrNavigation;
        // If the object type has an extension it becomes the suffix with a dot added, so "pdf"
        // gives ".pdf". With no extension the whole file name is used, for example "part.stl", and
        // the matchers below test that instead.
        FSharpOption<string> suffixTmp = ncObjFile.NcobjectTypeNrNavigation.FileExtension;
        FSharpFunc<string, string> addDot = new ChainedStringFunc(
            PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(".%s")));
        FSharpOption<string> suffixTmp1 = suffixTmp != null
            ? FSharpOption<string>.Some(addDot.Invoke(suffixTmp.Value))
            : null;
        string suffix = suffixTmp1 != null ? suffixTmp1.Value : ncObjFile.FileName;

        // The checks run in order and the first match returns, so a suffix is tried as PDF, then
        // STL, DXF, image and video before falling back to the detail view.
        FSharpOption<Unit> ifPdf = MatchPdfFile(suffix);
        if (ifPdf != null)
        {
            // The same URL is given to the loader and to the download URL builder, so the viewer
            // and the download link point at one source.
            string fileSrc = makeFileSrc.Invoke(ncObjFile.Nr);
            return ReportDialog.Viewer(new ReportDataLoader(ncObjFile, fileSrc), dialogActionsSectionName,
                FSharpOption<FSharpFunc<string, string>>.Some(new DownloadUrlBuilder(fileSrc)));
        }
        FSharpOption<Unit> ifStl = MatchStlFile(suffix);
        if (ifStl != null)
        {
            return STLDisplayer.Create(makeFileSrc.Invoke(ncObjFile.Nr));
        }
        FSharpOption<Unit> ifDxf = MatchDxfFile(suffix);
        if (ifDxf != null)
        {
            return DxfDisplayer.Create(makeFileSrc.Invoke(ncObjFile.Nr));
        }
        FSharpOption<Unit> ifPic = LanriNor.Share.CNC.Utils.TryMatchImageType(suffix);
        if (ifPic != null)
        {
            // The source URL goes through withSize with 1920 and 1920 before it reaches the
            // pan-and-zoom component.
            return Photo.Panzoom(withSize(1920, 1920, makeFileSrc.Invoke(ncObjFile.Nr)));
        }
        FSharpOption<Unit> ifVideo = LanriNor.Share.CNC.Utils.TryMatchVideoType(suffix);
        if (ifVideo != null)
        {
            return new NodeRenderFragment(new VideoElementRenderer(ncObjFile).Invoke);
        }
        // No viewer matched, so the file gets the detail view. The final null fills the Unit
        // argument.
        return RenderFileDetail(sysComp, cncComp, toolComp, i18n, dialog, dialogActionsSectionName, ncFileUpdatorProps, file, ncObjFile, suffix, null);
    }

    /// <summary>
    /// The returned fragment defers all work to ExplorerComponentBuilder, which holds the default
    /// file and the close callback.
    /// </summary>
    internal static NodeRenderFragment ncFileExplorerDialog(NCObjectFile defaultSelectedFile, FSharpFunc<Unit, Unit> onClose)
    {
        var componentBuilder = new ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore, ISystemComponent, ICNCComponent, IToolComponent>>>();
        return new NodeRenderFragment(new ExplorerComponentBuilder(defaultSelectedFile, onClose).Invoke);
    }

    /// <summary>
    /// Sequence numbers run as follows: i is the outer style, i+1 and i+2 are click flags, i+3
    /// opens a div, i+4 is its style, and the adaptive content starts at i+5. The first three
    /// attributes come before OpenElement, so they attach to the element the caller already has
    /// open. The return value is whatever index the adaptive content hands back.
    /// </summary>
    internal static int RenderPreviewBlock(NCObjectFile defaultSelectedFile, IComponentHook hook, IComponent comp, RenderTreeBuilder builder, int i, Unit unitVar)
    {
        // The pooled builder goes back to the pool in finally, even if AddAttribute throws. The
        // string is taken with ToString before that, and here it is "display: inline-block; ".
        StringBuilder outerStyle = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
            builder.AddAttribute(i, "style", outerStyle.Append("display").Append(": ").Append("inline-block").Append("; ").ToString());
        }
        finally
        {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(outerStyle);
        }
        // Stopping propagation and preventing the default on click keep a click on the preview
        // from reaching the surrounding element.
        builder.AddEventStopPropagationAttribute(i + 1, "onclick", true);
        builder.AddEventPreventDefaultAttribute(i + 2, "onclick", true);
        builder.OpenElement(i + 3, ((IElementBuilder)DslElements_generated.div).Name);

        int styleIndex = i + 4;
        StringBuilder innerStyle = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
        try
        {
            // Builds "height: 25px; overflow: hidden; display: flex; align-items: center;
            // justify-content: center; ", which gives a 25-pixel strip with centred content that
            // clips anything taller.
            builder.AddAttribute(styleIndex, "style", innerStyle
                .Append("height").Append(": ").Append(25).Append("px; ")
                .Append("overflow").Append(": ").Append("hidden").Append("; ")
                .Append("display").Append(": ").Append("flex").Append("; ")
                .Append("align-items").Append(": ").Append("center").Append("; ")
                .Append("justify-content").Append(": ").Append("center").Append("; ")
                .ToString());
        }
        finally
        {
            Fun.Blazor.Utils.Internal.stringBuilderPool.Return(innerStyle);
        }

        var imageFactory = new ImageAdaptiveFactory(defaultSelectedFile, hook);
        // The source starts as the default file's URL. The setter lets the rendered image swap it
        // later, and the map pairs each current value with that setter so the factory gets both.
        var source = new ChangeableValue<string>(makeFileSrc.Invoke(defaultSelectedFile.Nr));
        FSharpFunc<string, Unit> setSource = new TransactSetter(source);
        IAdaptiveValue<Tuple<string, FSharpFunc<string, Unit>>> sourceWithSetter =
            AValModule.map<string, Tuple<string, FSharpFunc<string, Unit>>>(new PairWithSetter(setSource), source);
        // bind reruns the image factory whenever the source changes, and the adapted fragment
        // renders from styleIndex + 1, which is i + 5.
        int next = DslAdaptive.adapt
            .Run(AValModule.bind<Tuple<string, FSharpFunc<string, Unit>>, NodeRenderFragment>(imageFactory, sourceWithSetter))
            .Invoke(comp, builder, styleIndex + 1);
        // Closes the div opened at i + 3. The outer element belongs to the caller and stays open.
        builder.CloseElement();
        return next;
    }

    /// <summary>
    /// Forwards each call to the wrapped function unchanged, so a plain FSharpFunc becomes this
    /// sealed type.
    /// </summary>
    internal sealed class IndexToStringForwarder : FSharpFunc<int, string>
    {
        public FSharpFunc<int, string> Inner;

        internal IndexToStringForwarder(FSharpFunc<int, string> inner)
        {
            Inner = inner;
        }

        public override string Invoke(int index)
        {
            return Inner.Invoke(index);
        }
    }

    /// <summary>
    /// When the first int argument arrives, the partial result is wrapped again, so each step of
    /// the curried chain stays in these wrapper types.
    /// </summary>
    internal sealed class IndexToStringCurried : FSharpFunc<int, FSharpFunc<int, string>>
    {
        public FSharpFunc<int, FSharpFunc<int, string>> Inner;

        internal IndexToStringCurried(FSharpFunc<int, FSharpFunc<int, string>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<int, string> Invoke(int index)
        {
            return new IndexToStringForwarder(Inner.Invoke(index));
        }
    }

    /// <summary>
    /// Outermost layer of a string, int, int to string curried function: applying text returns the
    /// next wrapper, then two ints give the final string.
    /// </summary>
    internal sealed class StringToIndexedCurried : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>>
    {
        public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> Inner;

        internal StringToIndexedCurried(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, string>>> inner)
        {
            Inner = inner;
        }

        public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(string text)
        {
            return new IndexToStringCurried(Inner.Invoke(text));
        }
    }

    /// <summary>
    /// Single shared instance that maps a data id to its preview URL through PreviewSource.
    /// </summary>
    internal sealed class ContentRoutes : FSharpFunc<int, string>
    {
        internal static readonly ContentRoutes Instance = new ContentRoutes();

        internal ContentRoutes()
        {
        }

        public override string Invoke(int dataId)
        {
            return PreviewSource.Invoke(dataId);
        }
    }

    internal sealed class UnitToCompletedTask : FSharpFunc<Unit, Task<Unit>>
    {
        internal static readonly UnitToCompletedTask Instance = new UnitToCompletedTask();

        internal UnitToCompletedTask()
        {
        }

        /// <summary>
        /// Returns a finished task holding null, which is how F# unit is represented at run time.
        /// </summary>
        public override Task<Unit> Invoke(Unit unitVar)
        {
            return Task.FromResult<Unit>(null);
        }
    }

    internal sealed class LoadingStateToFileList : FSharpFunc<LoadingState<FSharpList<NCFolderObjectFile>>, FSharpList<NCFolderObjectFile>>
    {
        internal static readonly LoadingStateToFileList Instance = new LoadingStateToFileList();

        internal LoadingStateToFileList()
        {
        }

        /// <summary>
        /// Both Loaded and Reloading yield their list, so files stay listed while a reload runs.
        /// Every other state gives an empty list rather than null.
        /// </summary>
        public override FSharpList<NCFolderObjectFile> Invoke(LoadingState<FSharpList<NCFolderObjectFile>> data)
        {
            FSharpOption<FSharpList<NCFolderObjectFile>> files = data switch
            {
                LoadingState<FSharpList<NCFolderObjectFile>>.Loaded loaded => FSharpOption<FSharpList<NCFolderObjectFile>>.Some(loaded.Item),
                LoadingState<FSharpList<NCFolderObjectFile>>.Reloading reloading => FSharpOption<FSharpList<NCFolderObjectFile>>.Some(reloading.Item),
                _ => null
            };
            return files != null ? files.Value : FSharpList<NCFolderObjectFile>.Empty;
        }
    }

    internal sealed class PreviewFilePredicate : FSharpFunc<NCFolderObjectFile, bool>
    {
        public NCObjectFile defaultSelectedFile;

        internal PreviewFilePredicate(NCObjectFile defaultSelectedFile)
        {
            this.defaultSelectedFile = defaultSelectedFile;
        }

        /// <summary>
        /// Keeps a file if its Nr matches the default file, even when that file is not editable, or
        /// if its name passes MatchNcEditableFile. Every other file is dropped.
        /// </summary>
        public override bool Invoke(NCFolderObjectFile x)
        {
            NCObjectFile ncFile = x.NcobjectsFilesNrNavigation;
            if (ncFile.Nr == defaultSelectedFile.Nr)
            {
                return true;
            }
            if (MatchNcEditableFile(ncFile.FileName) != null)
            {
                return true;
            }
            return false;
        }
    }

    internal sealed class PreviewFilterFunc : FSharpFunc<bool, FSharpList<NCFolderObjectFile>>
    {
        public NCObjectFile defaultSelectedFile;
        public FSharpList<NCFolderObjectFile> allFiles;

        internal PreviewFilterFunc(NCObjectFile defaultSelectedFile, FSharpList<NCFolderObjectFile> allFiles)
        {
            this.defaultSelectedFile = defaultSelectedFile;
            this.allFiles = allFiles;
        }

        /// <summary>
        /// When previewEverything is true, the captured list is returned as is and the predicate is
        /// skipped.
        /// </summary>
        public override FSharpList<NCFolderObjectFile> Invoke(bool previewEverything)
        {
            if (previewEverything)
            {
                return allFiles;
            }
            return ListModule.Filter<NCFolderObjectFile>(new PreviewFilePredicate(defaultSelectedFile), allFiles);
        }
    }

    internal sealed class PreviewFilesMapper : FSharpFunc<FSharpList<NCFolderObjectFile>, IAdaptiveValue<FSharpList<NCFolderObjectFile>>>
    {
        public NCObjectFile defaultSelectedFile;
        public IComponentHook hook;

        internal PreviewFilesMapper(NCObjectFile defaultSelectedFile, IComponentHook hook)
        {
            this.defaultSelectedFile = defaultSelectedFile;
            this.hook = hook;
        }

        /// <summary>
        /// Each new file list produces a new adaptive value, built from the preview-everything
        /// flag, that refilters that list whenever the flag changes.
        /// </summary>
        public override IAdaptiveValue<FSharpList<NCFolderObjectFile>> Invoke(FSharpList<NCFolderObjectFile> allFiles)
        {
            return AValModule.map<bool, FSharpList<NCFolderObjectFile>>(
                new PreviewFilterFunc(defaultSelectedFile, allFiles),
                Hooks.CreatePreviewEverything(hook));
        }
    }

    internal sealed class FileEqualsSelectedFilter : FSharpFunc<NCFolderObjectFile, bool>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;

        internal FileEqualsSelectedFilter(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile)
        {
            this.selectedFile = selectedFile;
        }

        /// <summary>
        /// Wraps the file in ValueSome and compares it with the current selection using F# generic
        /// equality, so a ValueNone selection never matches.
        /// </summary>
        public override bool Invoke(NCFolderObjectFile x)
        {
            return FSharpValueOption<NCFolderObjectFile>.NewValueSome(x)
                .Equals(selectedFile.Value, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed class SelectedFileSetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public FSharpValueOption<NCFolderObjectFile> arg;

        internal SelectedFileSetter(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> arg)
        {
            this.selectedFile = selectedFile;
            this.arg = arg;
        }

        /// <summary>
        /// Writes the captured choice, which may be ValueNone to clear the selection, into the
        /// shared cell and returns unit as null.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            selectedFile.Value = arg;
            return null;
        }
    }

    internal sealed class SelectedFileResetter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public FSharpValueOption<NCFolderObjectFile> arg;

        internal SelectedFileResetter(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> arg)
        {
            this.selectedFile = selectedFile;
            this.arg = arg;
        }

        /// <summary>
        /// Does the same write of the captured value into the selection cell, for the call sites
        /// that use this type.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            selectedFile.Value = arg;
            return null;
        }
    }

    internal sealed class FileMatchesSelectedValue : FSharpFunc<NCFolderObjectFile, bool>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;

        internal FileMatchesSelectedValue(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile)
        {
            this.selectedFile = selectedFile;
        }

        /// <summary>
        /// Matches a file against the current selection using the same ValueSome and structural
        /// equality rule as FileEqualsSelectedFilter.
        /// </summary>
        public override bool Invoke(NCFolderObjectFile x)
        {
            return FSharpValueOption<NCFolderObjectFile>.NewValueSome(x)
                .Equals(selectedFile.Value, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed class SelectedFileAssigner : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public FSharpValueOption<NCFolderObjectFile> arg;

        internal SelectedFileAssigner(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> arg)
        {
            this.selectedFile = selectedFile;
            this.arg = arg;
        }

        /// <summary>
        /// Assigns the captured option to the selection when called with unit. Whatever depends on
        /// the cell sees the new file.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            selectedFile.Value = arg;
            return null;
        }
    }

    internal sealed class SelectedFileUpdater : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public FSharpValueOption<NCFolderObjectFile> arg;

        internal SelectedFileUpdater(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> arg)
        {
            this.selectedFile = selectedFile;
            this.arg = arg;
        }

        /// <summary>
        /// Replaces the selection with the captured value. Each instance always writes the value it
        /// was built with.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            selectedFile.Value = arg;
            return null;
        }
    }

    internal sealed class SelectedFileWriter : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile;
        public FSharpValueOption<NCFolderObjectFile> arg;

        internal SelectedFileWriter(ChangeableValue<FSharpValueOption<NCFolderObjectFile>> selectedFile, FSharpValueOption<NCFolderObjectFile> arg)
        {
            this.selectedFile = selectedFile;
            this.arg = arg;
        }

        /// <summary>
        /// Stores the captured option as the new selection. Calling it again writes the same value.
        /// </summary>
        public override Unit Invoke(Unit unitVar)
        {
            selectedFile.Value = arg;
            return null;
        }
    }

    internal static class PassThroughRenderStep
    {
        /// <summary>
        /// Emits nothing and returns i unchanged, so the next step reuses the same sequence number.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int i)
        {
            return i;
        }
    }

    internal static class FlexLayoutRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            // The gap is formatted with the invariant culture, so it is always "8px" whatever the
            // UI culture.
            string gap = 8.ToString(CultureInfo.InvariantCulture) + "px";
            StringBuilder style = Fun.Blazor.Utils.Internal.stringBuilderPool.Get();
            try
            {
                // Lays children out in a centred flex row with an 8px gap.
                builder.AddAttribute(index, "style", style
                    .Append("display").Append(": ").Append("flex").Append("; ")
                    .Append("align-items").Append(": ").Append("center").Append("; ")
                    .Append("gap").Append(": ").Append(gap).Append("; ")
                    .ToString());
            }
            finally
            {
                Fun.Blazor.Utils.Internal.stringBuilderPool.Return(style);
            }
            // Typo and Color are added as attributes on whatever the caller has open, after the
            // style. Three slots are used, so the next free index is index + 3.
            builder.AddAttribute(index + 1, "Typo", (object)MudBlazor.Typo.subtitle2);
            builder.AddAttribute(index + 2, "Color", (object)MudBlazor.Color.Primary);
            return index + 3;
        }
    }

    internal sealed class SourceAttributeRenderer
    {
        public string Source;

        public SourceAttributeRenderer(string source)
        {
            Source = source;
        }

        /// <summary>
        /// Adds the captured URL as the Src attribute at index and returns index + 1 for the next
        /// step.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.AddAttribute(index, "Src", (object)Source);
            return index + 1;
        }
    }
}
